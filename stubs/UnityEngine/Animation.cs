// Stands in for Unity's Animation, AnimationState, AnimationClip and AnimationEvent. Clips have only a
// name, a length and events (placeholder builders make them with new AnimationClip(name, length) and
// AddClip). Engine.RunFrame advances playing states: a non-looping state stops once it has run its
// length; events send SendMessage(functionName) to the object when their time is passed.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationState
    {
        internal string name;
        internal float time;
        internal bool playing;

        public AnimationClip clip { get; internal set; }
        public WrapMode wrapMode;
        public float speed = 1f;
        public int layer;
    }

    public class Animation : Behaviour
    {
        private List<AnimationState> states = new List<AnimationState>();
        private bool started;

        public AnimationClip clip { get; set; }
        // Plays the default clip from the first frame the object is live.
        public bool playAutomatically = true;

        // null for a name that has no clip.
        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s == null)
            {
                s = new AnimationState { name = newName };
                states.Add(s);
            }
            s.clip = clip;
        }

        // Stops the other states of the same layer; a state already playing is not rewound.
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found! (" + name + ")");
                return false;
            }
            foreach (AnimationState other in states)
                if (other != s && other.layer == s.layer)
                    other.playing = false;
            if (!s.playing)
            {
                s.time = 0f;
                s.playing = true;
            }
            return true;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Like Play: the stand-in doesn't blend.
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                s.playing = false;
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
                s.playing = false;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        public bool isPlaying
        {
            get { return states.Exists(s => s.playing); }
        }

        internal void Step(float deltaTime)
        {
            if (!started)
            {
                started = true;
                if (playAutomatically && clip != null)
                    Play(clip.name);
            }
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.playing)
                    continue;
                float length = s.clip.length, from = s.time, to = s.time + deltaTime * s.speed;
                // PingPong is run like Loop, always forward from the start again, while Unity
                // plays a PingPong clip back and forth.
                if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong)
                {
                    if (length <= 0f)
                        continue;
                    while (to >= length)
                    {
                        Fire(s, from, length, false);
                        from = 0f;
                        to -= length;
                    }
                    Fire(s, from, to, false);
                    s.time = to;
                }
                else
                {
                    // Every mode but Loop and PingPong stops at the clip's end here. That includes
                    // ClampForever, which in Unity keeps the state playing on its last frame, so
                    // IsPlaying would stay true there.
                    bool ended = to >= length;
                    s.time = ended ? length : to;
                    if (ended)
                        s.playing = false;
                    Fire(s, from, s.time, ended);
                }
            }
        }

        private void Fire(AnimationState s, float from, float to, bool inclusive)
        {
            foreach (AnimationEvent e in s.clip.events.ToArray())
                if (e.time >= from && (e.time < to || inclusive && e.time <= to) && go.activeInHierarchy)
                    Messenger.Send(go, e.functionName, null, SendMessageOptions.RequireReceiver, false);
        }

        internal override void CopiedFrom(Component source)
        {
            states = new List<AnimationState>();
            foreach (AnimationState s in ((Animation)source).states)
                states.Add(new AnimationState { name = s.name, clip = s.clip, wrapMode = s.wrapMode, speed = s.speed, layer = s.layer });
        }
    }
}
