/*
 * Plays a particle effect and, once the effect reference reads as null (as Unity reports for a
 * destroyed object), raises callFinishedPlay once per Play call from Update.
 */
using UnityEngine;

public class FinishEffectEvent : MonoBehaviour
{
    public ParticleSystem effect;

    private bool triggeredEvent;

    internal delegate void CallFinishedPlay();
    internal event CallFinishedPlay callFinishedPlay;

    public void Play()
    {
        effect.gameObject.SetActive(true);
        effect.Play();

        triggeredEvent = true;
    }

    public void Update()
    {
        if ((triggeredEvent == true) && (effect == null))
        {
            if (callFinishedPlay != null)
            {
                callFinishedPlay();
            }
            triggeredEvent = false;
        }
    }
}
