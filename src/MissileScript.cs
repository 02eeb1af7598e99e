/*
 * Drives a homing missile that speeds up each frame toward its target's hit point. It explodes
 * within 0.5 units and otherwise removes itself after five seconds. InitMissile supplies the
 * target, weapon data, damage and splash. Without a target, it flies straight along the heading
 * taken from the player in Start. On explosion it plays sound and effect, applies friend damage
 * for the two friend weapon types, splashes mobs, and shakes the camera if the player is within 3
 * units.
 */
using UnityEngine;

public class MissileScript : BulletBase
{
    public GameObject goTarget { get; set; }
    public float Range { get; set; }
	public int	WeaponIndex{ get; set; } 

	WeaponScript.WEAPON_CHAR_TYPE	eWeaponCharType;

    float Speed;
    /// <summary>
    /// Lifetime in seconds before InvokeDestroy removes a missile that has not hit.
    /// </summary>
    float countTime = 5;
    Vector3 vDirNor = Vector3.zero;
    Vector3 vTargetPos = Vector3.zero;

    void Start()
    {
        GameObject goPlayer = CharacterManager.Player;
        // The starting heading is the player's forward at spawn. It is still used after the target
        // disappears, since the last computed direction is kept.
        vDirNor = goPlayer.transform.forward;
        Invoke("InvokeDestroy", countTime);
    }

    void InvokeDestroy()
    {
        Destroy(transform.gameObject);  
    }

    public void InitMissile(GameObject go, WeaponScript.WEAPON_CHAR_TYPE eWCType, int WeaponIdx, float fDamage, float Splash)
    {
		goTarget = go;
		WeaponIndex = WeaponIdx;
		eWeaponCharType = eWCType;

        Damage = fDamage;
        Range = Splash;
    }

    void Update()
    {
        // Speed rises by 0.5 each frame, so after 60 frames the missile moves at 30 units per
        // second.
        Speed += 0.5f;

        if (goTarget)
        {
            // It aims at the target's position plus its HitPos offset.
            Vector3 GoHitPos = goTarget.GetComponent<GameEntity>().HitPos;
            vTargetPos = goTarget.transform.position + GoHitPos;
            vDirNor = vTargetPos - transform.position;
            vDirNor.Normalize();

            float fLenght = Vector3.Distance(vTargetPos, transform.position);

            // Destroy takes effect at the end of the frame, so the move below still runs once
            // after exploding.
            if (fLenght < 0.5f)
            {
                Explositon();
            }

            transform.position = transform.position + (vDirNor * Time.deltaTime * Speed);
            
			float fLenght2 = Vector3.Distance(vTargetPos, transform.position);
			// Rotation follows the heading only while more than 2 units remain after this step.
			if (fLenght2 > 2.0f)
			{
				SetRotationByLook(vDirNor, 2.0f);
			}
        }
        else
        {
            transform.position = transform.position + (vDirNor * Time.deltaTime * Speed);
            SetRotationByLook(vDirNor, 2.0f);
        }

    }

    public void SetRotationByLook(Vector3 vLook, float speed)
    {
        // Quaternion.Slerp clamps t to 0..1, so a speed of 2 or more sets the look rotation
        // immediately.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vLook), speed);
    }

    void Explositon()
    {
        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnTrapExplosion(transform);
        }

        if (SceneManager.EffectManager)
        {
            SceneManager.GetEffectManagerScript().OnEff_Bullet_Hit(false, transform, WeaponIndex);
        }

		// Only the two friend weapon types apply friend damage, with 0 or 1 choosing which one.
		if( eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1 )
		{
			SetFriendDamage( 0 );
		}
		else if( eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2 )
		{
			SetFriendDamage( 1 );
		}

		// 몹에게 폭발력 : 폭발유닛 (SplashAttack)
		Util.SplashAttack( transform.position, "Mob", Damage, Range, 0 );

        GameObject goPlayer = CharacterManager.Player;
        float fLenght = Vector3.Distance(goPlayer.transform.position, transform.position);

        // The camera shakes only when the blast is within 3 units of the player.
        if (fLenght < 3f)
        {
            if (SceneManager.GUIManager)
            {
                SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.1f);
            }
        }

        Destroy(transform.gameObject);

    }


}
