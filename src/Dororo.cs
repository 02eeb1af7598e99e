/*
 * Runs one character's special skill: InitType sets the character type and a level-scaled damage,
 * and UpdateSkill stores the target. The skill-3 sequence runs through OnSkill3Gather,
 * OnSkill3Shooting and OnSkill3Finish, which play effects, sounds and camera changes. Shooting
 * aims the right-hand effect point at the target and fires a bullet that carries this damage and
 * splash range.
 */
using UnityEngine;

public class Dororo : KeronScript 
{
    public GameObject DororoSkill3Bullet;
    public float SkillDamage = 250;
    public float SkillSplashRange = 4;

	private GameObject Target;
	private Transform RH_EF;
    private bool UseSpecial = false;

	
	void Start () 
	{		
        // RH_EF is the hand effect point used for the gather effect, aiming and bullet spawn; a
        // missing bone only logs here.
        RH_EF = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/RH_EF");
        if (RH_EF == null)
            print("RH_EF is null !!!");
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	}

    public override void InitType()
    {
        Character playerScript = GetComponent<Character>();
        if (playerScript)
        {
            playerScript.CharacterType = (int)GamePlay.Eminence.Special1;
        }

        // 스킬 데미지 = 기본스킬 Damage + 기본스킬 Damage / 30 * 플레이어레벨
        LevelDamage = SkillDamage + (SkillDamage / 30) * GamePlay.Instance().GetPlayerLevel();
    }

    public override void InitSpecial()
    {
        // 스페셜 부활은 한번만 할 수 있다.
        if (!UseSpecial)
            SpecialRevivalCnt++;
        // The UseSpecial flag lets only the first call raise SpecialRevivalCnt.
        UseSpecial = true;
    }

    // 스킬3 타겟을 업데이트.
    public override void UpdateSkill(GameObject go)
    {
        Target = go;
    }

    public override void InitSkill3(int WeaponIndex)
    {
        SceneManager.GetEffectManagerScript().OnSkill3Ready((int)GamePlay.Eminence.Special1, this.transform);
    }
    void OnSkill3Gather()
    {
        SceneManager.GetEffectManagerScript().OnSkill3Gather((int)GamePlay.Eminence.Special1, RH_EF);
        SceneManager.GetSoundManagerScript().OnSkillGather((int)GamePlay.Eminence.Special1, transform);

        // Widens the camera for the skill; OnSkill3Finish returns it to normal.
        SceneManager.GetCameraManagerScript().OnWideCamera(50.0f);
    }
    void OnSkill3Shooting()
    {
        // Aims RH_EF first so the bullet below spawns with the aimed rotation.
        SetRotateAim();

        Rigidbody Shot = DororoSkill3Bullet.GetComponent<Rigidbody>();

        if (Shot)
        {
            Rigidbody bullet = (Rigidbody)Instantiate(Shot, RH_EF.position, RH_EF.rotation);

            // 스페셜 스킬의 데미지를 설정 해준다.
            bullet.gameObject.GetComponent<Bullet>().SkillBulletIndex = (int)GamePlay.Eminence.Special1;
            bullet.gameObject.GetComponent<Bullet>().Damage = LevelDamage;
            bullet.gameObject.GetComponent<Bullet>().SplashRange = SkillSplashRange;

            // Fires at 50 units per second along the hand's aimed forward axis.
            bullet.velocity = RH_EF.TransformDirection(new Vector3(0.0f, 0.0f, 50.0f));
        }

        SceneManager.GetSoundManagerScript().OnSkillShot((int)GamePlay.Eminence.Special1, transform);
    }

    public void SetRotateAim()
    {
        if (Target)
        {
            Vector3 TargetVector = Target.transform.position + Target.GetComponent<GameEntity>().HitPos;
            // A Slerp factor of 1 yields the target rotation itself, pointing at the target's
            // position plus its HitPos offset.
            Quaternion rotateAngle = Quaternion.Slerp(RH_EF.rotation, Quaternion.LookRotation(TargetVector - RH_EF.position), 1.0f);
            RH_EF.rotation = rotateAngle;
        }
    }

    void OnSkill3Finish()
    {
		SceneManager.GetSoundManagerScript().OnSkillFinish((int)GamePlay.Eminence.Special1, transform);

		// 보스 살아있는 있는지 확인후, 없으면 카메라를 최소 스케일 가 되게 한다.
		if (GamePlay.Instance().BossCount == 0 && GamePlay.Instance().BossCount <= 0) 
		{
			// The camera returns to normal only when no boss remains.
			SceneManager.GetCameraManagerScript().OnNormalCamera();
		}
    }
}
