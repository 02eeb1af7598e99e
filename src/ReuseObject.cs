/*
 * A pooled Unity object with a timed lifetime: SetLifeTime schedules Reset after the given
 * seconds, and Reset either hands the stored index to a registered callback or deactivates the
 * object. Each frame it can follow a target (the player when IsPlayerTarget is set), snapping to
 * that target's position plus a vertical offset. SetFadeOffTime must be called after SetLifeTime,
 * because it uses Life to time the fade start, after which Update lowers the mesh alpha toward
 * zero.
 */
using UnityEngine;

public class ReuseObject : MonoBehaviour
{
    private uint Index
    {
        get;
        set;
    }
    public float Life = 0;
    public delegate void Callback(uint idx);
    Vector3 vBasePos = new Vector3(100, 100, 100);

    float FadeOffTime = 1.0f;
    float alpha = 1.0f;

    float PlanOffsetY = 0.0f;
    GameObject Target;
    Transform trTarget;
    public bool IsTargetSamePos = false;
    public bool IsPlayerTarget = false;
    public bool bPlan = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsTargetSamePos)
        {
            if (IsPlayerTarget)
            {
                Target = CharacterManager.Player;
            }

            if (Target)
            {
                Vector3 vPos = Vector3.zero;
                Transform trBase = null;
                if (trTarget)
                {
                    trBase = trTarget;
                }
                else
                {
                    trBase = Target.transform;
                }

                if (bPlan)
                {
                    // When bPlan is set, PlanOffsetY is an absolute height and the target's own y
                    // is ignored.
                    vPos = new Vector3(trBase.position.x, PlanOffsetY, trBase.position.z);
                }
                else
                {
                    vPos = new Vector3(trBase.position.x, trBase.position.y + PlanOffsetY, trBase.position.z);
                }
                SetPosition(vPos);
            }
        }

        if (IsFadeOff)
        {
            // With FadeOffTime 0.5 at 60 fps, alpha drops by about 0.033 per frame and reaches
            // zero in half a second.
            alpha -= (Time.deltaTime / FadeOffTime);

            if (alpha <= 0.0f)
            {
                alpha = 0.0f;
            }

            Color clr = new Color(1, 1, 1, alpha);
            Util.RecusiveMeshRendererColor(this.transform.gameObject, clr);
        }
    }

    public void SetLifeTime(uint idx, float time)
    {
        Index = idx;
        Life = time;
        // Cancelling first means a repeat call restarts the timer instead of queuing a second
        // Reset.
        CancelInvoke("Reset");
        Invoke("Reset", time);
    }

    bool FadeOff = false;
    bool IsFadeOff = false;

    public void SetFadeOffTime(float time)
    {

        FadeOff = true;
        FadeOffTime = time;
        CancelInvoke("StartFadeOff");
        // With Life 3 and time 1 the fade starts after 2 seconds, so it finishes just as Reset
        // fires.
        Invoke("StartFadeOff", Life - FadeOffTime);
    }

    void StartFadeOff()
    {
        IsFadeOff = true;
    }

    Callback ResetFunc = null;
    public void SetResetFunc(Callback call)
    {
        ResetFunc = call;
    }

    public void Reset()
    {
        if (ResetFunc != null)
        {
            ResetFunc(Index);
        }
        else
        {
            this.transform.gameObject.SetActive(false);
        }

        // Restores full opacity so the object is opaque when it is reused.
        if (FadeOff)
        {
            alpha = 1.0f;
            Color clr = new Color(1, 1, 1, alpha);
            Util.RecusiveMeshRendererColor(this.transform.gameObject, clr);
            IsFadeOff = false;
        }
    }
    public void SetPosition(Vector3 v)
    {
        this.transform.position = v;
    }

    public void SetTarget(GameObject go, float offsetY)
    {
        Target = go;
        PlanOffsetY = offsetY;
    }

    /// <summary>
    /// When trTarget is set, Update positions from it instead of from go's transform.
    /// </summary>
    public void SetTargetByTrans(GameObject go, Transform Trans, float offsetY)
    {
        Target = go;
        trTarget = Trans;
        PlanOffsetY = offsetY;
    }
}
