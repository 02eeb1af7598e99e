/*
 * Runs a bomb projectile. A drop bomb falls each frame until it reaches low height. Dynamite,
 * traps and grenades go off on a timer armed at enable, and a grenade also goes off on touching a
 * mob. Each blast plays its sound and effects, deals splash damage, then parks and disables the
 * object for reuse or destroys it. InitBomb supplies the target, owner, damage and splash radius
 * before the blast.
 */
using UnityEngine;

public class BombScript : BulletBase 
{
    /// <summary>
    /// Seconds from enable to the blast for timed types; drop bombs ignore it.
    /// </summary>
    public float countTime = 5.0f;
    public bool Reuse = false;
    /// <summary>
    /// Splash radius of the mob blast, overwritten by InitBomb's Splash argument.
    /// </summary>
    public float Range = 0f;
	public BOMB_TYPE eBombType = BOMB_TYPE.DROP_BOMB;//모양에 따른 분류
    /// <summary>
    /// Owner side: FRIEND1 and FRIEND2 pick the index passed to SetFriendDamage, and any other
    /// value skips that call.
    /// </summary>
    WeaponScript.WEAPON_CHAR_TYPE eWeaponCharType = WeaponScript.WEAPON_CHAR_TYPE.FRIEND1;
    /// <summary>
    /// Set by the first blast, cleared in OnEnable, so each arming cycle blasts once.
    /// </summary>
    bool IsExploded = false;
   
    // Runs on each enable, so a reused bomb switched back on is armed again.
    void OnEnable () 
    {
        IsExploded = false;
        // Drop bombs get no timer; Update sets them off when they reach height.
        if(eBombType == BOMB_TYPE.DINAMITE ||
            eBombType == BOMB_TYPE.TRAP || 
            eBombType == BOMB_TYPE.GRENADE) 
            Invoke("Explositon", countTime);

    }

    public GameObject goTarget { get; set; }
    public int WeaponIndex { get; set; }
    
    public void InitBomb(GameObject go, WeaponScript.WEAPON_CHAR_TYPE eWCType, int WeaponIdx, float fDamage, float Splash)
    {
        goTarget = go;
        eWeaponCharType = eWCType;
        WeaponIndex = WeaponIdx;
        Damage = fDamage;
        Range = Splash;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (eBombType == BOMB_TYPE.DROP_BOMB)
        {
            // Falls at 10 units per second, so a bomb starting at y = 5.6 takes 0.5 s to reach 0.6
            // and go off.
            if (transform.position.y > 0.6f)
            {
                float fSpeed = Time.deltaTime * 10;
                Vector3 vPosition = new Vector3(transform.position.x, transform.position.y - fSpeed, transform.position.z);
                transform.position = vPosition;
            }
            else
                Explositon();
        }
    }

    public void SetRotationByLook(Vector3 vLook, float speed)
    {
        // Turns only part of the way per call, so it must be called every frame to finish facing
        // vLook.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vLook), speed * Time.smoothDeltaTime);
    }
	
	void Explositon()
	{
        // Two mob colliders touched in one step call this twice before Destroy takes effect. An
        // early blast also drops the pending timer, so a reused bomb does not go off again later.
        if (IsExploded)
            return;
        IsExploded = true;
        CancelInvoke("Explositon");

        if (SceneManager.SoundManager != null)
            SceneManager.GetSoundManagerScript().OnTrapExplosion(transform);
		
        // Drop bombs, dynamite and traps always shake the camera; a grenade gets a hit effect and
        // shakes only near the player.
        if(eBombType == BOMB_TYPE.DROP_BOMB || eBombType == BOMB_TYPE.DINAMITE || eBombType == BOMB_TYPE.TRAP)
        {
            if (SceneManager.EffectManager != null)
            {
                SceneManager.GetEffectManagerScript().OnTrapExplosion(transform);
                SceneManager.GetEffectManagerScript().OnEff_EarthQuake(transform.position, 2.0f);
            }
            if (SceneManager.GUIManager != null)
            {
                SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.1f);
            }
        }
        else if (eBombType == BOMB_TYPE.GRENADE)
        {
            if (SceneManager.EffectManager != null)
                SceneManager.GetEffectManagerScript().OnEff_Bullet_Hit(false, transform, WeaponIndex);

            GameObject player = CharacterManager.Player;


            float dist = Vector3.Distance(player.transform.position, this.transform.position);
            // A grenade 2.5 units from the player shakes the camera; one at 3.0 does not.
            if (dist < 3.0f)
            {

                if (SceneManager.GUIManager != null)
                {
                    SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.1f);
                }
            }
        }

        

        //데미지 처리부분
        if (eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1)
        {
            //player
            int iPlayerIndex = 0;
            SetFriendDamage(iPlayerIndex);
        }
        else if (eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2)
        {
            //shy
            int iPlayerIndex = 1;
            SetFriendDamage(iPlayerIndex);
        }

        // Mobs are hit with the damage and radius set by InitBomb, and goTarget is passed along.
        Util.WideBlowupAttack(transform.position, "Mob", Range, 0.0f, 0, Damage, false, false, goTarget);
        if (eBombType == BOMB_TYPE.DINAMITE)
        {
            // Dynamite also hits anything tagged Player within a fixed 3 units, for 1 damage.
            Util.WideBlowupAttack(transform.position, "Player", 3.0f, 0.0f, 0, 1, false, false);
        }
		
        if (Reuse)
        {
            // Moved to a fixed far point before disabling; the next enable re-arms it through
            // OnEnable.
            transform.position = new Vector3(100, 100, 100);
            transform.gameObject.SetActive(false);
        }
        else
        {
            Destroy(transform.gameObject);
        }
	}

    void  OnTriggerEnter( Collider collider  )
	{
		// Only grenades react to contact, and only with Mob-tagged colliders; the early blast
		// cancels the pending timer.
		if(eBombType == BOMB_TYPE.GRENADE && collider.transform.tag == "Mob")
		{
			Explositon();
		}
	}
	
	public void MoveTowards(Vector3 TargetPos)
	{
        float speed = 1f;
        Vector3 target = TargetPos;
        
        // The target in local space gives, through Atan2 of its y and x, the turn angle about z,
        // applied as a per-frame share.
        Vector3 dir = transform.InverseTransformPoint(target);
        float fAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        transform.Rotate(new Vector3(0, 0, fAngle) * Time.deltaTime * speed);

        // Steps x and y toward the target at one unit per second and forces z to 0 on every call.
        transform.position = new Vector3(Mathf.MoveTowards(transform.position.x, target.x, speed * Time.deltaTime),
                                         Mathf.MoveTowards(transform.position.y, target.y, speed * Time.deltaTime), 0);
                        
        
	}

    /// <summary>
    /// DROP_BOMB is set off by falling, the rest by the timer, and GRENADE also by contact.
    /// </summary>
    public enum BOMB_TYPE
    {
        DROP_BOMB,
        DINAMITE,
        TRAP,
        GRENADE,
    }
}
