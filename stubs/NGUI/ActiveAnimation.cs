// Stand-in for the NGUI plug-in's ActiveAnimation: plays a legacy Animation and, once it has stopped playing, sends
// callWhenFinished to eventReceiver.
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
    public GameObject eventReceiver;
    public string callWhenFinished;

    private Animation mAnim;
    private bool mPlaying;

    // The direction is the game's AnimationOrTween.Direction (src/AnimationOrTween), which this assembly cannot name,
    // hence System.Enum. Every caller plays forward, and that is all that is played.
    public static ActiveAnimation Play(Animation anim, System.Enum playDirection)
    {
        return Play(anim, null, playDirection);
    }

    public static ActiveAnimation Play(Animation anim, string clipName, System.Enum playDirection)
    {
        // The ActiveAnimation already on the object is reused, so a receiver set before Play still gets the call.
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null)
        {
            aa = anim.gameObject.AddComponent<ActiveAnimation>();
        }
        aa.mAnim = anim;
        aa.mPlaying = true;
        aa.enabled = true;
        if (string.IsNullOrEmpty(clipName))
        {
            anim.Play();
        }
        else
        {
            anim.Play(clipName);
        }
        return aa;
    }

    void Update()
    {
        if (!mPlaying || (mAnim != null && mAnim.isPlaying))
        {
            return;
        }
        mPlaying = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
