// Stands in for Unity's YieldInstruction, WaitForSeconds, WaitForEndOfFrame and Coroutine.
// Engine.RunFrame resumes each coroutine when what it yielded is over: WaitForSeconds on the scaled
// clock, WWW when done, WaitForEndOfFrame after OnGUI, anything else on the next frame.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        private object waitFor;
        private float resumeAt;
        private int steppedFrame;

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
                return;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds w)
                resumeAt = Time.time + w.seconds;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitFor is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || steppedFrame == Time.frameCount)
                return false;
            if (waitFor is WaitForSeconds)
                return Time.time >= resumeAt;
            if (waitFor is WWW www)
                return www.isDone;
            return true;
        }
    }
}
