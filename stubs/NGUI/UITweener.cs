// Stand-in for the NGUI plug-in's UITweener: once Play is called it waits delay seconds, then moves its value from
// `from` to `to` (or back) over duration seconds of game time, once.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay = 0f;

    private bool mPlaying;
    private bool mForward = true;
    private float mTime;

    public void Play(bool forward)
    {
        mForward = forward;
        mTime = 0f;
        mPlaying = true;
        enabled = true;
    }

    // Stops the tween and puts its value back at the start.
    public void Reset()
    {
        mPlaying = false;
        mTime = 0f;
        Sample(mForward ? 0f : 1f);
    }

    void Update()
    {
        if (!mPlaying)
        {
            return;
        }
        mTime += Time.deltaTime;
        if (mTime < delay)
        {
            return;
        }
        float factor = duration > 0f ? (mTime - delay) / duration : 1f;
        if (factor >= 1f)
        {
            factor = 1f;
            mPlaying = false;
        }
        Sample(mForward ? factor : 1f - factor);
    }

    protected abstract void Sample(float factor);
}
