/*
 * Drives a spawned effect object every frame. It can remove the effect once it leaves the current
 * map's move range, keep it on a target (the player, a given GameObject or a given Transform) at a
 * height offset, and spin it around world up. It destroys itself when its lifetime runs out. Set a
 * target with SetTarget or SetTargetByTrans before enabling IsTargetSamePos without
 * IsPlayerTarget, or the next Update destroys the effect.
 */
using UnityEngine;

public class Eff_Life : MonoBehaviour 
{
    public float timeLife = 1.0f;                // 설정된 시간후 자신이 파괴되는 시간
    public bool IsTargetSamePos = false;         // 타켓과 같은 위치에 있을 경우(유닛)
    public bool IsPlayerTarget = false;          // 플레이어를 타켓으로 잡을 경우
    public bool bPlan = false;                   // 타켓으로가 plan에 있을 경우

    public bool SelfRotate = false;              // 자신도 회전하는 이팩트일 경우
    public float SelfRotateSpeed = 40.0f;        // 회전 속도
    public bool IsRangeCheck = false;            // 위치을 맵에서 벗어날 경우 삭제

    private float timeLifeStart;      



    private float PlanOffsetY = 0;               // 타켓 기준 높이

    // unit
    private GameObject Target;                  // target 설정
    private Transform trTarget;

    void Start () 
    {
        timeLifeStart = Time.time;        
    }

    // Update is called once per frame
    void Update ()
    {                
        if( IsRangeCheck )
        {
            // Distance is measured from the world origin, and the move range gets one extra unit
            // of margin before the effect is removed.
            float range = SingletonCShap<MapData>.Instance.GetMoveRange( GamePlay.Instance().CurrentMapIndex ) + 1;
            if( transform.position.magnitude > range )
            {
                Destroy();
                return;
            }
        }

        // unit같이 position을 타겟과 맞물리게 해야 될 경우
        if( IsTargetSamePos )
        {
            if( IsPlayerTarget )
            {
                // The player is read again every frame, so any target set earlier is replaced.
                Target = CharacterManager.Player;
            }

            if (Target)
            {
                Vector3 tPOs  = Vector3.zero;
                Transform tTrans = null;

                // An explicit Transform takes priority for position, but Target must still be
                // alive, or the branch below destroys the effect.
                if (trTarget != null)
                {
                    tTrans = trTarget;
                }
                else
                {
                    tTrans = Target.transform;
                }

                // With bPlan, the offset is an absolute height: an offset of 0.5 gives y = 0.5
                // whatever the target's height. Otherwise it is added to the target's y.
                if (bPlan)
                    tPOs = new Vector3(tTrans.position.x, PlanOffsetY, tTrans.position.z);
                else
                    tPOs = new Vector3(tTrans.position.x, tTrans.position.y + PlanOffsetY, tTrans.position.z);
                SetPosition(tPOs);
            }
            else
            {
                Destroy();
            }
        }

        if( SelfRotate )
        {
            transform.Rotate( Vector3.up * Time.deltaTime * SelfRotateSpeed, Space.World );
        }

     
        // A lifetime of -1 means the effect never expires. With 1.0 and a start at t = 5, it is
        // destroyed on the first frame after t = 6.
        if( timeLife != -1 && Time.time - timeLifeStart > timeLife )
        {
            Destroy(transform.gameObject);
        }
    }


    public void SetPosition( Vector3 v )
    {
        transform.position = v;
    }

    public void Destroy()
    {
        if (transform.gameObject)
        {
            Destroy(transform.gameObject);
        }
    }

    public void SetTarget( GameObject go, float offsetY )
    {
        Target = go;
        PlanOffsetY = offsetY;
    }

    public void SetTargetByTrans(GameObject go, Transform Trans, float offsetY)
    {
        Target = go;
        trTarget = Trans;
        PlanOffsetY = offsetY;
    }

    public void SetShow( bool bShow )
    {
        Util.RecusiveMeshRenderer( transform.gameObject, bShow );
        Util.RecusiveSkinnedMeshRenderer( transform.gameObject, bShow );
        Util.RecusiveParticleSystem( transform.gameObject, bShow );
    }

}
