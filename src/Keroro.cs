/*
 * Keroro's skill. InitType tags the character, finds the right-hand effect bone RH_EF and scales
 * damage by player level, and UpdateSkill records the current target. The gather, shooting and
 * finish steps then play effects and sound, fire a splash bullet from RH_EF toward that target,
 * and restore the camera.
 */
using UnityEngine;

public class Keroro : KeronScript 
{
    public float SkillDamage = 300f;
    public float SkillSplashRange = 5f;

    GameObject Target;
    Transform RH_EF;
    public GameObject KeroroSkill3Bullet;

	void Start () 
    {	
	}
	
	void Update () 
    {
	}
	
    public override void InitType(){
	
	    Character Char = GetComponent<Character>();
        if(Char) {
            Char.CharacterType = (int)CharacterData.CHAR_TYPE.KERORO;
        }

        // The gather, shooting and aim steps all read RH_EF, so they depend on this lookup
        // succeeding.
        RH_EF = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/RH_EF");
        if(RH_EF == null) {
            print("RH_EF is null !!!");
        }

        // Damage grows by one thirtieth of the base per level: with base 300 at level 30, 300 + 10
        // × 30 = 600.
        LevelDamage = SkillDamage + SkillDamage / 30f * GamePlay.Instance().GetPlayerLevel();
	}
    public override void InitSpecial() {
    }
	
	
	public override void UpdateSkill(GameObject go)
	{
		Target = go;
	}
	
	
	public override void InitSkill3(int WeaponIndex)
	{
	
	}
	
	void OnSkill3Gather()
	{
	    SceneManager.GetEffectManagerScript().OnSkill3Gather((int)CharacterData.CHAR_TYPE.KERORO, RH_EF.transform);
        SceneManager.GetSoundManagerScript().OnSkillGather((int)CharacterData.CHAR_TYPE.KERORO, transform);
        SceneManager.GetCameraManagerScript().OnWideCamera(50f);
	}
	void OnSkill3Shooting()
	{ 
		SetRotateAim();
	    Rigidbody projectile = null;
	    projectile = KeroroSkill3Bullet.GetComponent<Rigidbody>();
	    Rigidbody clone = (Rigidbody)Instantiate(projectile, RH_EF.position, RH_EF.rotation);
	    clone.gameObject.GetComponent<Bullet>().SkillBulletIndex = (int)CharacterData.CHAR_TYPE.KERORO;
	    clone.gameObject.GetComponent<Bullet>().Damage = LevelDamage;
	    clone.gameObject.GetComponent<Bullet>().SplashRange = SkillSplashRange;
	    // A local forward speed of 60 is turned into world space using the hand's rotation, which
	    // SetRotateAim has just pointed at the target.
	    clone.velocity = RH_EF.TransformDirection(new Vector3(0, 0, 60));
		SceneManager.GetSoundManagerScript().OnSkillShot((int)CharacterData.CHAR_TYPE.KERORO, transform);
	}
	void OnSkill3Finish()
	{
	    SceneManager.GetSoundManagerScript().OnSkillFinish((int)CharacterData.CHAR_TYPE.KERORO, transform);
        // The wide camera stays on while any boss remains.
        if(GamePlay.Instance().BossCount <= 0) {
            SceneManager.GetCameraManagerScript().OnNormalCamera();
        }
	}
	
	void SetRotateAim()
    {
	    Vector3 vAimPosition = Vector3.zero;
	    // With no target, the aim point is the world origin.
	    if(Target) {
	        vAimPosition = Target.transform.position + Target.GetComponent<GameEntity>().HitPos;
	    }
        Quaternion DestRot = Quaternion.Slerp(RH_EF.transform.rotation, Quaternion.LookRotation(vAimPosition - RH_EF.transform.position), 1f);
        RH_EF.rotation = DestRot;
	}
}
