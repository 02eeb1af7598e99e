using UnityEngine;

public class WeaponManager : Singleton<WeaponManager> {
	// 무기 부품 리스트 - 인덱스로 모델 참조 : 무기DB enum으로 접근, 무기상점 / 부품을 구입할수 있는 인벤토리에서 검색해서 얻어오기
	public GameObject[] WeaponArray;

	// 무기 상점 리스트
	public GameObject[] StoreWeaponArray;

 	// 인벤토리 무기 리스트 (부품 판매 창에서 판매할 전체 리스트)
	public GameObject[] InvenWeaponArray;

	//각종 무기 발사 총알 목록
	public GameObject[]	DefaultRifleBulletArray;	//보유하지 않은 무기는 기본 무기 총알 모델 사용
	public GameObject[]	RifleBulletArray;
	public GameObject[]	MachingunBulletArray;
	public GameObject[]	ShotgunBulletArray;
	public GameObject[]	BazookaBulletArray;
	public GameObject[]	RocketBulletArray;
	public GameObject[]	SniperBulletArray;
	public GameObject[]	FiregunBulletArray;
	public GameObject[]	ElectricBulletArray;
	public GameObject[] GrenadeBulletArray;
	public GameObject[] MobBulletArray;

	//Giroro Skill Bullet ~*~
	public GameObject	GiroroSkillBullet;

	//Fury Mode Bullet ~*~
	public const int FuryModeWeaponIndex = 15;
	public static int	MAX_FURY_BULLET = 15;
	private MemoryPool	FuryBulletPool = new MemoryPool();	
	private uint		FuryBulletIndex = 0;
	public GameObject	FuryModeBullet;

	//차량 총알 목록	
	public GameObject[]	VehicleBulletArray;
	public GameObject[]	FullupVehicleBulletArray;

	// ** 무기 Index로 총알을 생성하기 위한 테이블
	public GameObject[] BulletByWeaponTable;

	// 일단 임시로 외부에서 참조
	public int	ShotgunWeaponIndex = 13;
	public int	ShotgunWeaponIndex2 = 14;

	// Give Me The Weapon Datas in Resources
	public bool	LoadCompleteWeapon = false;

	//Weapon Lobby
	GameObject	goCurrentLobbyWeapon = null;			// Lobby에서 사용되는 무기, 외부에서 접근시 CreateLobbyWeapon()을 먼저 호출하여 생성하여 주어야 함

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

	public void InitWeaponManager() {		
		//무기 정보 가져오기
		if( !LoadCompleteWeapon )
		{
			WeaponData.Instance().ParseWeapon();
			LoadCompleteWeapon = true;
		}
		
		//상점에서 판매하는 무기 > 무기 db -> 무기 리스트 > 총 무기 리스트에서 index 참조
		StoreWeaponArray = new GameObject[ 9 ] ;

		// The loop assumes WeaponData holds at least 38 weapons, and each ShopIndex of a sold
		// weapon must be below 9. Weapons with ShopID of 0 or less leave no entry, so slots can
		// stay null.
		for (int i = 0 ; i < 38 ; i ++ ) {
			// 상점에서 해당 무기를 파는지 확인 (무기 SHOP index가 0보다 크면 판매)
			if (WeaponData.Instance().Weapon[i].ShopID > 0 ){
				int idx = (int)WeaponData.Instance().Weapon[i].ShopIndex;
			
				StoreWeaponArray[ idx ] = WeaponArray[ i ];
			}
		}

		// Check 인벤토리에 있는 무기 리스트 긁어 오기
		InvenWeaponArray = new GameObject[ 31 ];
		
		// Slots for weapons the player does not own stay null. ItemID is used directly as an index
		// into WeaponArray.
		for (int i = 0 ; i < 31 ; i ++ ) {
			bool bHave = GameNetwork.Instance().InvenWeaponList[i].bHave ;

			if (bHave) {
				int idx = (int)GameNetwork.Instance().InvenWeaponList[i].ItemID;			
				InvenWeaponArray[ i ] = WeaponArray[ idx ];
			}
		}//for
	}//InitWeaponManager()

	public void InitBullet()
	{
		// InitBullet must run before GetFuryModeBulletInstance, because that method takes objects
		// from this pool.
		FuryBulletPool.Create(FuryModeBullet, MAX_FURY_BULLET);		
	}

	// Get Weapon Full Object By Index
	public GameObject GetWeaponObject( int index )
	{
		// The copy spawns far from the scene at (-100, -100, -100), and the caller moves it into
		// place.
		Vector3 vPos = new Vector3(-100.0f, -100.0f, -100.0f);
		GameObject instance = (GameObject)Instantiate(WeaponArray[index], vPos, transform.rotation);
		
		return	instance;
	}

	// 무기 종류별 무기 레벨에 맞는 총알 가져오기
	public GameObject GetWeaponBulletObjectByLevel(WeaponData.ATTACK_TYPE eType, int Index, uint level )  
	{
		switch ( eType )
		{
			case WeaponData.ATTACK_TYPE.RIFLE:	
				if (Index == 0) {
					// Level is 1-based, so level 1 maps to element 0. A level of 0 wraps the uint
					// subtraction and the lookup fails. Index 0 uses the default rifle bullets.
					return	DefaultRifleBulletArray[level - 1];
				}
				
				return	RifleBulletArray[level - 1];
			
			case WeaponData.ATTACK_TYPE.MACHINGUN:
				return	MachingunBulletArray[level - 1];
			
			case WeaponData.ATTACK_TYPE.SHOTGUN:
				return	ShotgunBulletArray[level - 1];
			
			case WeaponData.ATTACK_TYPE.BAZOOKA:
				return	BazookaBulletArray[level - 1];
				
			case WeaponData.ATTACK_TYPE.ROCKET:
				return	RocketBulletArray[level - 1];
				
			case WeaponData.ATTACK_TYPE.SNIPER:
				return	SniperBulletArray[level - 1];
				
			case WeaponData.ATTACK_TYPE.FIREGUN:
				return	FiregunBulletArray[level - 1];
				
			case WeaponData.ATTACK_TYPE.ELECTGUN:
				return	ElectricBulletArray[level - 1];
				
			case WeaponData.ATTACK_TYPE.GRENADE:
				return	GrenadeBulletArray[level - 1];
				
			// Attack types with no bullet list, such as Mob, return null, so callers must check
			// the result.
			default:
				return	null;
		}
	}

	//Index로 무기 총알 가져오기
	public GameObject GetBulletbyWeaponTable( int WeaponIndex )
	{
		return	BulletByWeaponTable[WeaponIndex];
	}

    //Index로 차량 총알 가져오기
	public GameObject GetVehicleWeaponBulletObject( int VehicleIndex )
	{
		return	VehicleBulletArray[VehicleIndex];
	}
    
	//Index로 만수니 차량 총알 가져오기
	public GameObject GetFullupVehicleWeaponBulletObject( int VehicleIndex )
	{
		return	FullupVehicleBulletArray[VehicleIndex];
	}

	//Index로 적 무기 총알 가져오기 
	public GameObject GetMobWeaponBulletObject( int WeaponIndex)
	{
		return	MobBulletArray[WeaponIndex];
	}

	//Giroro Skill Bullet Call
	public GameObject GetGiroroSkillBulletObject()
	{
		return	GiroroSkillBullet;
	}
	
	//FuryMode Bullet ~*~
	public GameObject GetFuryModeBulletObject()
	{
		return	FuryModeBullet;
	}
	
	//FuryMode Bullet Instance ~*~
	public GameObject GetFuryModeBulletInstance(Vector3 vPos, Quaternion rot)
	{
		GameObject pObj = FuryBulletPool.GetObject( );
		// The lifetime is tagged with this pool index, so ResetFuryBullet gets the same index back
		// when the 0.7 second life ends.
		pObj.GetComponent<ReuseObject>().SetLifeTime(FuryBulletIndex, 0.7f);
		pObj.GetComponent<ReuseObject>().SetResetFunc(ResetFuryBullet);
		pObj.transform.position = vPos;
		pObj.transform.rotation = rot;
		FuryBulletIndex++;
		// FuryBulletIndex wraps to 0 once it reaches MAX_FURY_BULLET, so it always stays within
		// the pool size created in InitBullet. With 15 bullets the indices cycle 0..14.
		if (FuryBulletIndex >= MAX_FURY_BULLET)
			FuryBulletIndex = 0;
		return pObj;
	}

	void ResetFuryBullet(uint idx)
	{
		FuryBulletPool.Reset(idx);
	}

	// Weapon 로비에서 뿌리기
	public GameObject CreateLobbyWeapon()
	{
		// Any earlier lobby weapon is destroyed first, so at most one lobby weapon is tracked at a
		// time.
		DestroyLobbyWeapon();
		
		Vector3 vPos = new Vector3(-100.0f, -100.0f, -100.0f);
		
		int weaponIndex = GameNetwork.Instance().Player.EquipWeaponIndex;
		
		GameObject	go = null;	
    
    //일단 전용무기도 그냥 보여준다.
    	go = (GameObject)Instantiate(WeaponArray[ weaponIndex ], vPos, transform.rotation);
		
		go.transform.rotation = Quaternion.Euler(0, 270, -90);
		
		// The placement and scale differ between 4:3 screens and other screen sizes.
		if (GameOption.eGlobalScreenSize == GameOption.SCREEN.SIZE_4_3)
		{
			go.transform.position = new Vector3(0.18f, -0.07f, -0.2f);
			go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
		else
		{
			go.transform.position = new Vector3(0.21f, -0.1f, -0.2f);
			go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
				
		go.GetComponent<WeaponScript>().IsLobbyWeapon = true;
		goCurrentLobbyWeapon = go;	
	
		return goCurrentLobbyWeapon;
	}
	
	// Lobby에 소환된 무기 파괴
	void DestroyLobbyWeapon()
	{
		Destroy(goCurrentLobbyWeapon);
	}
	
	// 로비 무기 Show/ Hide
	public void ShowLobbyWeapon( bool bShow )
	{
		// CreateLobbyWeapon must be called first, or goCurrentLobbyWeapon is null here.
		goCurrentLobbyWeapon.GetComponent<WeaponScript>().SetShow( bShow );
	}    
	

}//class
