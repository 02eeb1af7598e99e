/*
 * Drives a hazard that rolls in a straight line to an end point. InitRoller hides the object, and
 * after StartTime a spawn phase plays warning effects; after SpawnTime more, the object appears,
 * faces the end point and gets a constant velocity. Update ends the roll at the end point or on
 * the item manager's state. Meanwhile, trigger contacts hit characters and mobs, and a DRUM
 * explodes when shot.
 */
using UnityEngine;

public class RollerScript : MonoBehaviour
{
    public enum ROLLER_TYPE
    {
        LOG,
        DRUM
    };
    public ROLLER_TYPE eType;
    public enum STATE { READY, SPAWN, ROLLING, FALLING, DESTROY };
    public float StartTime;
    public int Damage;
    public float SplashRange;

    bool IsSpawning;
	public float MoveSpeed = 5.0f;
    Vector3 StartPos;
    Vector3 FinishPos;
    public float SpawnTime = 2.0f;
    Vector3 vMoveDir = Vector3.zero;
    GameObject goShadow;

    void Start()
    {
    }

    public void InitRoller()
    {
        gameObject.SetActive(false);
        // SetFinishPos must have run before this delay ends, since the start step derives the roll
        // direction from FinishPos.
        Invoke("InvokeRollderStart", StartTime);
    }
	
    void InvokeRollderStart()
    {
        IsSpawning = true;
        if (SceneManager.EffectManager)
        {    
            SceneManager.GetEffectManagerScript().OnEff_SpawnTriggerRoller(transform);
            vMoveDir = FinishPos - transform.position;
            vMoveDir.Normalize();
            // Extends the end point 2 units along the roll: rolling from (0,0,0) toward (10,0,0)
            // gives (12,0,0). Without an effect manager this block is skipped and FinishPos stays
            // as set.
            FinishPos += (vMoveDir * 2.0f);

            SceneManager.GetEffectManagerScript().OnEff_TriggerRollerDirect(vMoveDir);
        }

        Invoke("InvokeRolling", SpawnTime);
    }
	
    public void SetFinishPos(Vector3 vec)
    {
        FinishPos = vec;
    }

    void InvokeRolling()
    {

        IsSpawning = false;
        gameObject.SetActive(true);
        if (SceneManager.EffectManager)
        {
            goShadow = SceneManager.GetEffectManagerScript().OnCloneShadow(gameObject, (int)ShadowScript.SHADOW_TYPE.MOB);
        }

        OnRolling();
    }

    void OnRolling()
    {
        // Putting the target at the roller's own height keeps the roll level.
        FinishPos.y = transform.position.y;
        Vector3 dir = FinishPos - transform.position;
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 1.0f);
        }
    
        // Velocity is local forward times MoveSpeed, so its direction comes from the rotation just
        // set; a Slerp factor of 1 there is simply the target rotation.
        rigidbody.velocity = transform.TransformDirection(0, 0, MoveSpeed);
        // The rolling sound first plays after 1 second and then repeats every 5 seconds.
        InvokeRepeating("InvokeRollerSound", 1.0f, 5.0f);
    }

    void InvokeRollerSound()
    {
        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnLogRollingSound(transform);
        }
    }

    void Update()
    {

        if (IsSpawning)
            return;

        if (!animation.IsPlaying("Take 001"))
        {
            animation.Play("Take 001");
        }

        float distance = Vector3.Distance(transform.position, FinishPos);

        // Within 0.1 units of the end point the shadow's life is cut to zero, gravity lets the
        // roller drop, and it is destroyed 2 seconds later.
        if (distance < 0.1f)
        {
            if (goShadow)
            {
                goShadow.GetComponent<Eff_Life>().timeLife = 0;
            }
            rigidbody.useGravity = true;
            Invoke("DestroyRoller", 2.0f);
        }

        if (SceneManager.ItemManager)
        {
            // Cool halts the roller and removes it after 1 second; Destroy removes it at once.
            if (SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Cool)
            {
                Rigidbody rigidbody = GetComponent<Rigidbody>();
                rigidbody.velocity = Vector3.zero;
                Invoke("DestroyRoller", 1.0f);
            }

            if (SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Destroy)
            {
                DestroyRoller();
            }
        }

    }

    void DestroyRoller()
    {
        if (transform.gameObject)
            Destroy(transform.gameObject);
    }

    void Explositon()
    {
        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnTrapExplosion(transform);
        }

        if (SceneManager.GUIManager)
        {
            SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.5f);
        }

        // Mobs in range take a tenth of Damage and players all of it: with Damage 50, mobs get 5
        // and players 50.
        Util.WideBlowupAttack(transform.position, "Mob", SplashRange, 0f, 0, Damage*0.1f);
        Util.WideBlowupAttack(transform.position, "Player", SplashRange, 0f, 0, (float)Damage);
        if (SceneManager.EffectManager)
        {
            SceneManager.GetEffectManagerScript().OnEff_Trigger_Drum_Explotion(transform.position);
            SceneManager.GetEffectManagerScript().OnEff_EarthQuake(transform.position, 5.0f);
        }
        DestroyRoller();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (eType == ROLLER_TYPE.DRUM)
        {
            // Only a DRUM reacts to bullets; Destroy takes effect after the frame, so the checks
            // below still run for this contact.
            if (collider.CompareTag("Bullet") || collider.CompareTag("MobBullet") || collider.CompareTag("SkillBullet"))
            {
                Explositon();
            }
        }

        if (collider.CompareTag("Player") || collider.CompareTag("Friend"))
        {
            if(!OnHitPlayer(collider))
                return;

        }

        if (collider.CompareTag("Mob"))
        {
            GameObject go = collider.transform.gameObject;
            go.GetComponent<MobScript>().OnBlowupByTrigger();
        }
    }

    /// <summary>
    /// A friend or Player that is using a skill is left alone and false is returned. Any other
    /// friend is knocked back without damage. Any other Character takes Damage and is knocked back.
    /// True is returned even when no Character is found.
    /// </summary>
    bool OnHitPlayer(Collider c)
    {
        GameObject go = c.transform.gameObject;

        if (go)
        {
            FriendScript FS = go.GetComponent<FriendScript>();
            if (FS)
            {
                if (FS.IsFriendSkilling)
                {
                    return false;
                }
                    
                go.GetComponent<Character>().OnBlowupByTrigger();

                return true;
            }

            Player player = go.GetComponent<Player>();
            if(player)
            {
                if (go.GetComponent<Player>().IsSkilling)
                    return false;
            }
            
            Character character = go.GetComponent<Character>();
            if (character)
            {
                go.GetComponent<Character>().OnDamage(Damage, true);
                go.GetComponent<Character>().OnBlowupByTrigger(); 
            }
        }

        return true;
    }
}
