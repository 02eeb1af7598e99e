/*
 * Plays every child Animation together and fires one completion event when the longest clip ends.
 * That event can disable this object and wake the target, then sends the target the message named
 * by functionName, with this GameObject as argument.
 */
using UnityEngine;

public class FinishAnimationsEvent : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public WhenDisabledTarget whenDisabledTarget;
    public AfterFinishedAnims afterFinishedAnims;
    public enum WhenDisabledTarget
    {
        NONE, WAKEUP_OBJECT
    }
    public enum AfterFinishedAnims
    {
        NONE, DISABLE_THIS
    }

    private bool isPlaying = false;
    public void PlayAnimations()
    {

        // isPlaying blocks re-entry until FinishedAnimation clears it.
        if (isPlaying == false)
        {
            isPlaying = true;
            Animation[] anims = GetComponentsInChildren<Animation>();
            if (anims == null || anims.Length == 0)
            {
                FinishedAnimation();
                return;
            }
            Animation playAnim = anims[0];
            // Holds back the longest clip and starts the rest now. For clips of 1s, 3s and 2s, the
            // 1s one starts when the 3s one replaces it, the 2s one starts directly, and the 3s
            // one is played below with the finish hook.
            foreach (Animation animation in anims)
            {
                if (animation.clip.length > playAnim.clip.length)
                {
                    if (playAnim.isPlaying == false)
                    {
                        playAnim.Play();
                    }
                    playAnim = animation;
                }
                else if (animation != playAnim && animation.isPlaying == false)
                {
                    animation.Play();
                }
            }
            ActiveAnimation aniObject = playAnim.gameObject.AddComponent<ActiveAnimation>();
            aniObject.eventReceiver = gameObject;
            aniObject.callWhenFinished = "FinishedAnimation";
            ActiveAnimation.Play(playAnim, AnimationOrTween.Direction.Forward);
        }
    }

    void FinishedAnimation()
    {
        // Disabling happens before the target is messaged, so the event still reaches the target
        // when this object is hidden.
        if (afterFinishedAnims == AfterFinishedAnims.DISABLE_THIS)
        {
            this.gameObject.SetActive(false);
        }

        if (target != null)
        {
            if (target.active == false)
            {
                if (whenDisabledTarget == WhenDisabledTarget.WAKEUP_OBJECT)
                {
                    target.SetActive(true);
                }
            }
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        isPlaying = false;
    }
}
