/*
 * Vehicle entity whose weapon strength and three hit points are set by InitVehicle. Destroy plays
 * explosion effect and sound.
 */
using UnityEngine;

public class VehicleScript : GameEntity {
	public int Index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitVehicle()
	{
		uint nPlayerLevel = GamePlay.Instance().GetPlayerLevel();
		int weaponStr = 0;
		// Weapon strength by player level: 20 and up gives 4, 10 to 19 gives 3, 1 to 9 gives 1,
		// and level 0 gives 0.
		if(nPlayerLevel >= 20){
			weaponStr = 4;
		}
		else if(nPlayerLevel >= 10){
			weaponStr = 3;
		}
		else if (nPlayerLevel >= 1) {
			weaponStr = 1;
		}
		
		//WEAPON SETTING
		GetComponent<WeaponScript>().InitWeapon(weaponStr, 1f, WeaponScript.WEAPON_CHAR_TYPE.VEHICLE);
		
		MaxHP = 3f;
		HP = MaxHP;
	}
	
	public void Destroy()
	{
		// The object is removed only when an effect manager exists. The sound plays independently.
		if(SceneManager.EffectManager)
		{
			SceneManager.GetEffectManagerScript().OnVehicleExplosion(transform.position);
			Destroy(gameObject);
		}
		
		if(SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnVehicleExplosion(transform.position);
		}
	}
}
