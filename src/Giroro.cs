/*
 * Giroro's KeronScript subclass. InitType sets the character type and a level-scaled damage, and
 * the skill-3 methods manage two weapon props and a shooting window. InitSkill3 instantiates both
 * props, Update keeps them attached to the character's prop bones at fixed local offsets, and
 * DestroySkill3 removes them. Between OnSkill3Shooting and OnSkill3Finish, each UpdateSkill call
 * aims the equipped weapon at the given target and fires.
 */
using UnityEngine;

public class Giroro : KeronScript {
	
	public GameObject GiroroSkill3WeaponProp1;
	public GameObject GiroroSkill3WeaponProp2;
	protected	GameObject	GiroroWeaponProp1 = null;
	protected	GameObject	GiroroWeaponProp2 = null;
	
	private GameObject Target = null;
	private bool		EnableGiroroSkill3Shot = false;

	public float		SkillDamage	= 50.0f;

	// Use this for initialization
	void Start () {
	}
	
	public override void InitType() {
		Character character = GetComponent<Character>();
	
		if( character )
		{
			character.CharacterType = (int)CharacterData.CHAR_TYPE.GIRORO;
		}
		
		// Damage grows by one thirtieth of SkillDamage per player level: 50 at level 6 gives 50 +
		// (50/30)*6 = 60.
		LevelDamage = SkillDamage  + ( (SkillDamage / 30.0f) * GamePlay.Instance().GetPlayerLevel() );
	}

	public override void InitSpecial() {
	}	
	
	/// <summary>
	/// Prints a message when either prop fails to load, but still signals skill readiness to the
	/// effect manager.
	/// </summary>
	public override void InitSkill3(int WeaponIndex) {
		GiroroWeaponProp1 = GetGiroroSkillWeaponProp1();
		if( GiroroWeaponProp1 == null ){
			print("!!! Load GiroroWeaponProp1 Fail  !!!");
		}
		
		GiroroWeaponProp2 = GetGiroroSkillWeaponProp2();
		if( GiroroWeaponProp2 == null ){
			print("!!! Load GiroroWeaponProp2 Fail  !!!");
		}
		
		SceneManager.GetEffectManagerScript().OnSkill3Ready((int)CharacterData.CHAR_TYPE.GIRORO, transform);
	}
	
	public override void DestroySkill3()
	{
		Destroy( GiroroWeaponProp1 );
		Destroy( GiroroWeaponProp2 );
	}

	/// <summary>
	/// Reassigned every frame while each prop exists, so the props stay on their bones at these
	/// fixed local positions and rotations.
	/// </summary>
	void Update() {
		if( GiroroWeaponProp1 ) {
			GiroroWeaponProp1.transform.parent = (GetComponent<Character>().tBip01Prop1).transform;
			GiroroWeaponProp1.transform.localPosition = new Vector3(0.284036f, 0.4632313f, -0.04552808f);
			GiroroWeaponProp1.transform.localRotation = Quaternion.Euler(0.04437914f, 359.9843f, 182.8566f);
		}
		
		if( GiroroWeaponProp2 ) {
			GiroroWeaponProp2.transform.parent = (GetComponent<Character>().tBip01Prop2).transform;
			GiroroWeaponProp2.transform.localPosition = new Vector3(0.2880559f, -0.4608279f, -0.0446487f);
			GiroroWeaponProp2.transform.localRotation = Quaternion.Euler(359.8464f, 359.9834f, 357.6419f);
		}
	}
	
	public override void UpdateSkill(GameObject go) {
		
		// The target is stored even outside the shooting window.
		Target = go;
		
		if( EnableGiroroSkill3Shot ) {
			GameObject WeaponObj = GetComponent<Player>().GetCurrentEquipWeapon();
			WeaponScript wScript = WeaponObj.GetComponent<WeaponScript>();
			if( wScript ) {
				wScript.SetRotateAimByTarget( Target, 1.0f, true, true );
				wScript.GiroroShooting();
			}
		}
	}
	
	/// <summary>
	/// Opens the shooting window that UpdateSkill checks and switches to the wide camera.
	/// </summary>
	public void OnSkill3Shooting() {
		EnableGiroroSkill3Shot = true;
		SceneManager.GetCameraManagerScript().OnWideCamera(50.0f);
	}
	
	public void OnSkill3Finish() {
		EnableGiroroSkill3Shot = false;
		// Returns to the normal camera only when no boss remains; otherwise the camera is left
		// unchanged here.
		if( GamePlay.Instance().BossCount <= 0 ) {
			SceneManager.GetCameraManagerScript().OnNormalCamera();
		}
		SceneManager.GetSoundManagerScript().OnSkillFinish((int)CharacterData.CHAR_TYPE.GIRORO, transform);
	}
	
	public GameObject GetGiroroSkillWeaponProp1() {
		GameObject goWeapon = (GameObject)Instantiate(GiroroSkill3WeaponProp1, GiroroSkill3WeaponProp1.transform.localPosition, GiroroSkill3WeaponProp1.transform.localRotation);
		return goWeapon;
	}
	
	public GameObject GetGiroroSkillWeaponProp2() {
		GameObject goWeapon = (GameObject)Instantiate(GiroroSkill3WeaponProp2, GiroroSkill3WeaponProp1.transform.position, GiroroSkill3WeaponProp1.transform.rotation);
		return goWeapon;
	}
}
