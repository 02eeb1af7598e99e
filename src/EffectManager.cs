/*
 * A Unity singleton component that holds effect prefabs assigned as public fields and places them
 * in the world when game code asks for them. Most calls instantiate a prefab at a transform or
 * position, sometimes raised on y. When an effect has to follow something, the call passes the
 * target and a height offset to the clone's Eff_Life component and often sets its timeLife.
 * Monster spawn, monster shield, monster fade-off and earthquake effects come instead from
 * MemoryPool instances filled by InitEffectManager, and each gets a reset callback that hands its
 * index back to its pool. A few effects keep state here: one shared attack-target marker, a
 * 25-slot ring of mind-control effects, the current armor effect and the current full-up weapon
 * effect.
 */
using UnityEngine;

public class EffectManager : Singleton<EffectManager> {
	/// 타겟이펙트
	public GameObject	Eff_Target_Move;					// 캐릭터 또는 들것이 움직일 타겟 표시
	public GameObject	Eff_Target_Attack;					// 보스 타겟
	public GameObject	Eff_Target_Attack_Big;				// 보스 타겟
	/// <summary>
	/// Single live attack marker shared by every OnTargetAttackEffect call. Later calls re-aim this
	/// one clone instead of spawning another.
	/// </summary>
	private GameObject	Eff_Target_Attack_Instance = null;	// 현재 표시된 타겟이펙트
	
	public GameObject	Eff_Hit_Char;					// 캐릭터의 어썰트라이플 피격
	public GameObject	Eff_Hit_Char_B;					// 캐릭터의 어썰트라이플 피격
	
	public GameObject	Eff_Move_Player;				// 들것이나 캐릭터 이동 효과
	
	public	GameObject[] Eff_Dead_CharacterArray;		// 캐릭터 파괴 효과
	
	public	GameObject	Eff_Dead_Mob;					// 몬스터 파괴 효과 - 졸개
	public	GameObject	Eff_Dead_Mob_B;					// 몬스터 파괴 효과 - 큰놈
	public	GameObject[]Eff_Dead_Mobs;					// 몬스터 파괴 효과
	
	public	GameObject	Eff_Player_Bottom;				// 들것 부서질때 효과
	
	public	GameObject	Eff_Melee_Pancakefx;			// 메카 근접공격
	public	GameObject	Eff_Melee_Octopus;				// 문어 근접공격
	public	GameObject	Eff_Melee_Androhusky;			// Androhusky 근접공격
	public	GameObject	Eff_Melee_Kerberos;				// Kerberos 근접공격
	public	GameObject	Eff_Melee_Dangl;				// Dangl 근접공격

	public	GameObject	Eff_Trigger_Meteroroid_Explotion;	// 트리거 메테로이드 폭파 이펙트
	public	GameObject	Eff_Trigger_Drum_Explotion;			// 트리거 드럼통 폭파 이펙트
	
	public	GameObject	Eff_Monster_Spawn;				// 몬스터 나타나는 효과
	
	public	GameObject	Eff_MobShield;					// 몬스터 쉴드
	public	GameObject	Eff_FadeOff_Mob;				// 몬스터 사라지는 효과
	public	GameObject	Eff_FadeOff_Boss;				// 보스몹 사라지는 효과
	
	public	GameObject	Eff_EarthQuake;					// 지진
	public	GameObject	Eff_Trigger_Spawn;				// 트리거 발동시 지진
	public	GameObject	Eff_Trigger_Direct;				// 트리거 발동시 특정 방향으로 효과
	public  GameObject	Eff_Trigger_SpawnMeteoroid;				// 트리거 발동시 메테오로이드
	
	public	GameObject[]Eff_Shadow;						// 그림자 효과
	public	GameObject	Eff_Shadow_Mob_Bullet;			// 코어 몬스터 공격 그림자
	public	GameObject[]Eff_MoneyShadow;				// 그림자 효과
	public	GameObject[]Eff_Item_Buff;					// 아이템 버프
	public	GameObject	Eff_Item_Moa;					// 모아시즌8 사용 효과
	public	GameObject	Eff_Item_Moa_Armageddon;		// 모아시즌8 아마겟돈 효과
	public	GameObject	Eff_Item_KeronShield;			// 아이템 사용시 
	public	GameObject	Eff_MercenaryShield;			// 용병 쉴드
	public	GameObject	Eff_Item_RapidCool;				// 빙
	public	GameObject	Eff_Item_Frozen_Hit;			// 빙결된 몬스터 파괴용 충격파
	public	GameObject 	Eff_Item_Magnetic;				// 자석
	public	GameObject	Eff_Item_Fury;					// 다람쥐
	public	GameObject	Eff_Item_MindControl_Mob;		// 마인드컨트롤 몬스터
	public	GameObject	Eff_Item_FullUpWeapon;			// 풀업 이펙트
	
	public	GameObject[]Eff_Weapon_Hit;					// 캐릭터 피격
	public  GameObject[]Eff_Monster_Hit;				// 몬스터 피격
	
	public	GameObject[]Eff_WeaponMuzzleList;			// 총 종류
	public	GameObject[]Eff_MobMuzzleList;				// 몹 총 종류
	public	GameObject[]Eff_ElectricWeaponMuzzleList;	// 전격총 단계별 효과
	
	public	GameObject	Eff_Wea_Rifle_Muzzle;			// 라이플 총구
	public	GameObject	Eff_Wea_Machine_Muzzle;			// 머신건 총구
	public	GameObject	Eff_Wea_Rocket_Muzzle;			// 로켓런처 총구
	public	GameObject	Eff_Wea_Shotgun_Muzzle;			// 샷건 총구
	public	GameObject	Eff_Wea_Sniper_Muzzle;			// 스나이퍼 총구
	public	GameObject	Eff_Octopus_Muzzle;				// 기관총 총구
	public	GameObject	Eff_Wea_GiroroSkill_Muzzle;		// 루비 스킬 사용시 총구
	
	public GameObject[]	Eff_Skill3_Ready;				// 스킬4 준비 이펙트
	public GameObject[]	Eff_Skill3_Gather;				// 스킬4 모이는 이펙트
	public GameObject[]	Eff_Skill3_Bullet_Hit;			// 캐릭터별 Skill 3 공격 효과
	public GameObject	Eff_Tamama_Skill3_Beam;			// 타마 스킬 3 빔
	public GameObject	Eff_Kururu_Skill3_Beam;			// 쿠루루 스킬 3 빔
	
	public	GameObject	Eff_DropShip;					// DropShip
	public	GameObject	Eff_TrapExplosion;				// 지뢰 폭파
	public	GameObject	Eff_VehicleExplosion;			// 우주선 폭파 효과
	public	GameObject	Eff_Revival;					// 부활

	public	GameObject[]Eff_Keroball;					// 케로볼의 종류별 활성화시 이팩트
	public	GameObject	Eff_Item_Armor;					// 아머 이펙트
	public	GameObject	Eff_CharmMob;					// 유혹?
	public	GameObject	Eff_Chain;						// 용병 사슬 이펙트
	
	/// <summary>
	/// Only the latest armor clone is kept. A second OnArmorEffect call overwrites this reference,
	/// and OnEndArmorEffect can only reach the newest one.
	/// </summary>
	private GameObject	goArmorEff;						// 아머 이펙트(몸에 붙는다)
	
	public	GameObject	Eff_SkillZion;					// 제온 스킬
	public	GameObject	Eff_blackhole;					// 제온 스킬 블랙홀
	
	MemoryPool			MobSpawnEffectPool = new MemoryPool();		// 몬스터 등장머티리얼 풀
	MemoryPool			MobShieldEffectPool = new MemoryPool();		// 몬스터 쉴드 메모리풀
	MemoryPool			MobFadeOffEffectPool = new MemoryPool();	// 몬스터 사라질때 메모리풀
	MemoryPool			EarthQuakeEffectPool = new MemoryPool();	// 지진 메모리풀

	/// <summary>
	/// Ring buffer of mind-control clones. MobMindControlIndex is the next slot to write and wraps
	/// from 24 back to 0, so the 26th effect replaces the reference to the 1st.
	/// </summary>
	private GameObject[]MObMindControlEffectList = new GameObject[25];
	int	MobMindControlIndex;
	
	/// <summary>
	/// Holds the clone made by OnItemFullUpWeapon, not a prefab. That method destroys whatever is
	/// here before it spawns a new one.
	/// </summary>
	public	GameObject	goEff_FullupWeapon;
	
	public	GameObject	Eff_MercenarySkillStart;	// 용병 스킬사용시
	
	/// <summary>
	/// Builds all four pools with 25 objects each from their prefabs. The pools are filled only
	/// here, so this has to run before any pooled spawn, shield, fade-off or earthquake call.
	/// </summary>
	public void InitEffectManager()
	{
		MobSpawnEffectPool.Create( Eff_Monster_Spawn, 25 );
		MobShieldEffectPool.Create( Eff_MobShield, 25 );
		MobFadeOffEffectPool.Create( Eff_FadeOff_Mob, 25 );
		EarthQuakeEffectPool.Create( Eff_EarthQuake, 25 );
	}
	
	public void OnEff_SpawnMonster(Transform Trans)
	{
		// 등장 메터리얼
		uint nIdx = MobSpawnEffectPool.GetCurrentIndex();
		
		GameObject goSpawnEff = MobSpawnEffectPool.GetObject();
		goSpawnEff.SetActive(true);
		goSpawnEff.transform.position = Trans.position;
		// The effect lives for 2 seconds. The callback below takes the same uint index and returns
		// it to MobSpawnEffectPool.
		goSpawnEff.GetComponent<ReuseObject>().SetLifeTime(nIdx, 2.0f );
		goSpawnEff.GetComponent<ReuseObject>().SetResetFunc(new ReuseObject.Callback( ResetSpawnEffect ));
		goSpawnEff.GetComponent<ParticleSystem>().Play();
	}
	
	public void ResetSpawnEffect( uint idx )
	{
		MobSpawnEffectPool.Reset( idx );
	}
	
	/// <summary>
	/// Scale is applied uniformly, e.g. scale 1.5 gives (1.5, 1.5, 1.5). The pooled object is
	/// returned so the caller can keep hold of the shield.
	/// </summary>
	public GameObject OnEff_SpawnShield( GameObject Entity, Transform Trans, float time, float scale, float OffsetY)
	{
		uint nIdx = MobShieldEffectPool.GetCurrentIndex();
		
		GameObject goShieldEff = MobShieldEffectPool.GetObject();
		
		goShieldEff.transform.localScale = new Vector3( scale, scale, scale);

		// Only a positive OffsetY makes the shield follow the given Trans at that height. Zero or
		// a negative value falls back to following the entity with a fixed offset of 0.6.
		if( OffsetY > 0.0f )
		{
			goShieldEff.GetComponent<ReuseObject>().SetTargetByTrans(Entity, Trans, OffsetY);
		}
		else
		{
			goShieldEff.GetComponent<ReuseObject>().SetTarget(Entity, 0.6f );
		}
		
		// Unlike the spawn and fade-off effects, the lifetime here comes from the caller rather
		// than a constant.
		goShieldEff.GetComponent<ReuseObject>().SetLifeTime(nIdx,time);
		goShieldEff.GetComponent<ReuseObject>().SetResetFunc(new ReuseObject.Callback( ResetMobShieldEffect ));
		goShieldEff.GetComponent<ParticleSystem>().Play();
		
		return goShieldEff;
	}
	
	public void ResetMobShieldEffect( uint idx )
	{
		 MobShieldEffectPool.Reset( idx );
	}
	
	public GameObject OnEff_FadeOff_Mob(Transform Trans)
	{
		// The index is captured before GetObject and passed both to SetLifeTime and, through
		// RestMobFadeOffEffect, to the pool's Reset.
		uint nIdx = MobFadeOffEffectPool.GetCurrentIndex();	// FadeOff 일때까지만 유효한 몬스터의 인덱스

		GameObject goMobFadeOffEff = MobFadeOffEffectPool.GetObject();

		goMobFadeOffEff.transform.position = Trans.position;
		goMobFadeOffEff.GetComponent<ParticleSystem>().Play();
		goMobFadeOffEff.GetComponent<ReuseObject>().SetLifeTime( nIdx, 2.0f );
		goMobFadeOffEff.GetComponent<ReuseObject>().SetResetFunc(new ReuseObject.Callback( RestMobFadeOffEffect ));

		return goMobFadeOffEff;
	}
	
	public void RestMobFadeOffEffect( uint idx )
	{
		MobFadeOffEffectPool.Reset( idx );
	}
	
	/// <summary>
	/// Boss fade-offs are not pooled, so each call makes a new instance.
	/// </summary>
	public void OnEff_FadeOff_Boss(Transform Trans)
	{
		Instantiate(Eff_FadeOff_Boss, Trans.position, Trans.rotation);
	}
	
	/// <summary>
	/// Whatever y the caller passes is replaced by 0.1, so the quake always sits just above ground
	/// level. Size sets the particle start size, and the pooled object is released after 3 seconds.
	/// </summary>
	public GameObject OnEff_EarthQuake(Vector3 pos, float size)
	{
		
		uint nIdx = EarthQuakeEffectPool.GetCurrentIndex();
		
		GameObject goEarthQuakeEff = EarthQuakeEffectPool.GetObject();
		
		pos.y = 0.1f;
		goEarthQuakeEff.transform.position = pos;
		goEarthQuakeEff.GetComponent<ParticleSystem>().startSize = size;
		goEarthQuakeEff.GetComponent<ReuseObject>().SetLifeTime( nIdx, 3.0f );
		goEarthQuakeEff.GetComponent<ReuseObject>().SetResetFunc(new ReuseObject.Callback( RestEarthQuake ));
		
		return goEarthQuakeEff;
	}
	
	public void RestEarthQuake( uint idx )
	{
		EarthQuakeEffectPool.Reset( idx );
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnDropShipLight(Transform Trans)
	{
	}
	
	public void OnMoveEffect(Vector3 vPos, Quaternion Rot)
	{
		// Raising y by 0.01 keeps the move marker just above the surface it marks.
		Vector3 v = new Vector3(vPos.x, vPos.y + 0.01f, vPos.z);
		Instantiate(Eff_Target_Move, v, Rot);
	}

	/// <summary>
	/// bLarge only matters when no marker exists yet. Once one is alive, later calls just move it
	/// to the new target at offset 0.1 and keep its original size. If the clone has been destroyed,
	/// Unity's null comparison is true and a new one is created.
	/// </summary>
	public void OnTargetAttackEffect(GameObject go , bool bLarge )
	{
		if( Eff_Target_Attack_Instance == null )
		{
			if( bLarge )
			{
				Eff_Target_Attack_Instance = Instantiate(Eff_Target_Attack_Big, go.transform.position, go.transform.rotation) as GameObject;
			}
			else
			{
				Eff_Target_Attack_Instance = Instantiate(Eff_Target_Attack, go.transform.position, go.transform.rotation) as GameObject;
			}
			Eff_Target_Attack_Instance.GetComponent<Eff_Life>().SetTarget(go, 0.1f );
		}
		else
		{
			Eff_Target_Attack_Instance.GetComponent<Eff_Life>().SetTarget(go, 0.1f );
		}
	}
	
	/// <summary>
	/// IsMob chooses the table and Index picks the prefab in it, so Index must be valid for
	/// whichever array is chosen.
	/// </summary>
	public void OnEff_Bullet_Hit( bool IsMob, Transform Trans, int Index )
	{
		if( IsMob )
		{
			Instantiate(Eff_Monster_Hit[Index], Trans.position, Trans.rotation);
		}
		else
		{
			Instantiate(Eff_Weapon_Hit[Index], Trans.position, Trans.rotation);
		}
	}
	
	public void OnEff_Bullet_MuzzleGiroroSkill(Transform Trans)
	{
		Instantiate(Eff_Wea_GiroroSkill_Muzzle, Trans.position, Trans.rotation);
	}
	
	public void OnEff_Bullet_Muzzle( int Index, Transform Trans)
	{
		Instantiate(Eff_WeaponMuzzleList[Index], Trans.position, Trans.rotation);
	}
	
	public void OnEffMobBulletMuzzle( int Index, Transform Trans)
	{
		Instantiate(Eff_MobMuzzleList[Index], Trans.position, Trans.rotation);
	}
	
	/// <summary>
	/// level counts from 1: level 1 uses element 0, level 3 uses element 2.
	/// </summary>
	public void OnEff_ElectricBullet_Muzzle(uint level, Transform Trans)
	{
		Instantiate(Eff_ElectricWeaponMuzzleList[level - 1], Trans.position, Trans.rotation);
	}
	
	/// <summary>
	/// Only the Androhusky, Cerberus and Dangler mob types have melee effects. Any other mobType
	/// value spawns nothing.
	/// </summary>
	public void OnEff_Melee_Mab(Transform Trans, int mobType)
	{
		if ((int)MOB_TYPE.MOB_ANDROHUSKY == mobType)
		{
			Instantiate(Eff_Melee_Androhusky, Trans.position, Trans.rotation);
		}
		else if ((int)MOB_TYPE.MOB_CERBERUS == mobType)
		{
			Instantiate(Eff_Melee_Kerberos, Trans.position, Trans.rotation);
		}
		else if ((int)MOB_TYPE.MOB_DANGLER == mobType)
		{
			Instantiate(Eff_Melee_Dangl, Trans.position, Trans.rotation);
		}
	}

	public void OnEff_Hit_Char(Transform Trans, int size)
	{
		// The hit effect is raised 0.5 above the transform origin. Size 0 picks the small prefab
		// and any other value picks the big one.
		Vector3 pos = new Vector3(Trans.position.x, Trans.position.y + 0.5f,Trans.position.z);

		if( size == 0 )
		{
			Instantiate(Eff_Hit_Char, pos, Trans.rotation);
		}
		else
		{
			Instantiate(Eff_Hit_Char_B, pos, Trans.rotation);
		}
	}
	
	public void OnEff_Dead_Char(Transform Trans, int charType)
	{
		// Looks up the neck bone under the given transform by its child path. If the bone is
		// missing, the effect falls back to the root position.
		Transform HeadTrans = Trans.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck");
		
		Vector3 pos = Trans.position;
		if( null != HeadTrans )
			pos = HeadTrans.position;
		
		// charType indexes Eff_Dead_CharacterArray directly, so it must be within that array's
		// range.
		Instantiate(Eff_Dead_CharacterArray[charType], pos, Trans.rotation);
	}
	
	public void OnEff_Dead_Mob(Transform Trans, int size)
	{
		// Size 0 picks the small death effect and any other value picks the large one.
		if( size == 0 )
		{
			Instantiate(Eff_Dead_Mob, Trans.position, Trans.rotation);
		}
		else
		{
			Instantiate(Eff_Dead_Mob_B, Trans.position, Trans.rotation);
		}

	}
	
	public void OnEff_Dead_Mobs(Transform Trans, int MobType)
	{
		Instantiate(Eff_Dead_Mobs[MobType], Trans.position, Trans.rotation);
	}
	
	public void OnEff_Move_Player(Transform Trans)
	{
		// Raised 0.2 above the transform so the move effect stays off the ground.
		Vector3 v = new Vector3(Trans.position.x, Trans.position.y + 0.2f, Trans.position.z);
		Instantiate(Eff_Move_Player, v, Trans.rotation);
	}
	
	public void OnPlayerBottom(Transform Trans)
	{
		Instantiate(Eff_Player_Bottom, Trans.position, Trans.rotation);
	}
	
	/// <summary>
	/// Follows go through the given Trans at a 0.01 offset, with range checking turned off.
	/// OnCloneShadow below does the same but follows go itself.
	/// </summary>
	public GameObject OnCloneShadowByTrans(GameObject go, Transform Trans, int Size)
	{
		GameObject copy = null;
		copy = Instantiate(Eff_Shadow[Size], go.transform.position, go.transform.rotation) as GameObject;
		
		if( copy )
		{
			copy.GetComponent<Eff_Life>().SetTargetByTrans(go, Trans, 0.01f );
			copy.GetComponent<Eff_Life>().IsRangeCheck = false;
		}
		return copy;
	}
	
	public GameObject OnCloneShadow(GameObject go, int Size)
	{
		GameObject copy = null;
		copy = Instantiate(Eff_Shadow[Size], go.transform.position, go.transform.rotation) as GameObject;
		
		if( copy )
		{
			copy.GetComponent<Eff_Life>().SetTarget(go, 0.01f );
			copy.GetComponent<Eff_Life>().IsRangeCheck = false;
		}
		return copy;
	}
	
	/// <summary>
	/// Money shadows differ from character shadows only in their own prefab table and in leaving
	/// range checking on.
	/// </summary>
	public GameObject OnMoneyShadow(GameObject go, int Size)
	{
		GameObject copy = null;
		copy = Instantiate(Eff_MoneyShadow[Size], go.transform.position, go.transform.rotation) as GameObject;
		
		if( copy )
		{
			copy.GetComponent<Eff_Life>().SetTarget(go, 0.01f );
			copy.GetComponent<Eff_Life>().IsRangeCheck = true;
		}
		return copy;
	}
	
	/// <summary>
	/// Long swaps in the mob-bullet shadow and ignores Size. Both branches spawn with identity
	/// rotation, follow go at offset 0.1, and set bPlan and range checking on the clone.
	/// </summary>
	public GameObject OnCloneBulletShadow(GameObject go, int Size, bool Long)
	{
		GameObject copy = null;
			
		if( Long )
		{
			copy= Instantiate(Eff_Shadow_Mob_Bullet, go.transform.position, Quaternion.identity) as GameObject;
		
			if( SceneManager.CharacterManager )
			{
				GameObject PlayerObeject = CharacterManager.Player;
				if( PlayerObeject )
				{
				}
			}
		}
		else
		{
			copy= Instantiate(Eff_Shadow[Size], go.transform.position, Quaternion.identity) as GameObject;
		}
		
		copy.GetComponent<Eff_Life>().SetTarget(go, 0.1f );
		copy.GetComponent<Eff_Life>().bPlan	= true;
		copy.GetComponent<Eff_Life>().IsRangeCheck = true;
		
		return copy;
	}
	
	/// <summary>
	/// Spawns the buff prefab chosen by BuffType at Trans and returns the clone, exactly as
	/// OnEff_PlayerBuff below does.
	/// </summary>
	public GameObject GetPlayerBuff(Transform Trans, int BuffType)
	{
		return Instantiate(Eff_Item_Buff[BuffType], Trans.position, Trans.rotation) as GameObject;
	}

	public GameObject OnEff_PlayerBuff(Transform Trans, int BuffType)
	{
		return Instantiate(Eff_Item_Buff[BuffType], Trans.position, Trans.rotation) as GameObject;		
	}
	
	public GameObject OnEntityShield(GameObject Entity, Transform Trans, float time, float scale, float OffsetY)
	{
		GameObject goShieldEff = null;
		
		// The shield uses Trans's rotation and follows the entity through Trans at OffsetY. Its
		// timeLife is the caller's time.
		goShieldEff = Instantiate(Eff_Item_KeronShield, Trans.position, Trans.rotation) as GameObject;
		goShieldEff.transform.localScale = new Vector3( scale, scale, scale);
		goShieldEff.GetComponent<Eff_Life>().SetTargetByTrans(Entity, Trans, OffsetY);
		goShieldEff.GetComponent<Eff_Life>().timeLife = time;
		
		return goShieldEff;
	}
	
	public GameObject OnEntityMercenaryShield(GameObject Entity, Transform Trans, float time, float scale, float OffsetY)
	{
		GameObject goShieldEff = null;
		
		
		// Unlike OnEntityShield, the rotation comes from the prefab itself, not from Trans.
		goShieldEff = Instantiate(Eff_MercenaryShield, Trans.position, Eff_MercenaryShield.transform.rotation) as GameObject;
		goShieldEff.transform.localScale = new Vector3( scale, scale, scale);
		goShieldEff.GetComponent<Eff_Life>().SetTargetByTrans(Entity, Trans, OffsetY);
		goShieldEff.GetComponent<Eff_Life>().timeLife = time;

		return goShieldEff;
	}
	
	public GameObject OnEntityFuryShield(GameObject Entity, Transform Trans, float time, float OffsetY)
	{
		GameObject goShieldEff = null;
		
		goShieldEff = Instantiate(Eff_Item_Fury, Trans.position, Trans.rotation) as GameObject;
		goShieldEff.GetComponent<Eff_Life>().SetTargetByTrans(Entity, Trans, OffsetY);
		goShieldEff.GetComponent<Eff_Life>().timeLife = time;
		
		return goShieldEff;
	}

	/// <summary>
	/// bFury picks the fury prefab over the shield prefab. The effect follows the entity's own
	/// transform at OffsetY, not a child transform.
	/// </summary>
	public GameObject OnItemShieldMode(GameObject Entity, float time, bool bFury, float OffsetY )
	{
		GameObject goShieldEff = null;
		GameObject goEffPrefab = null;
		
		if( bFury )
		{
			goEffPrefab = Eff_Item_Fury;
		}
		else
		{
			goEffPrefab = Eff_Item_KeronShield;
		}
		
		goShieldEff = Instantiate(goEffPrefab, Entity.transform.position, Entity.transform.rotation) as GameObject;
		goShieldEff.GetComponent<Eff_Life>().SetTarget(Entity, OffsetY);
		goShieldEff.GetComponent<Eff_Life>().timeLife = time;
		
		return goShieldEff;
	}
	
	public GameObject OnItemMagnetic( float time, GameObject Target )
	{
		GameObject Eff = null;
		
		// If Target is null nothing is spawned and the method returns null.
		if( Target )
		{
			Eff = Instantiate(Eff_Item_Magnetic, Target.transform.position, Target.transform.rotation) as GameObject;
			Eff.GetComponent<Eff_Life>().SetTarget(Target, 0.5f);
			Eff.GetComponent<Eff_Life>().timeLife = time;
		}
		
		return Eff;
	}
	
	public void OnItemRapidCool()
	{
		GameObject Eff = null;
		GameObject goPlayer = CharacterManager.Player;
		
		// The cooling effect is attached to the player with zero offset, and only when a player
		// object exists.
		if( goPlayer )
		{
			Eff = Instantiate(Eff_Item_RapidCool, goPlayer.transform.position, goPlayer.transform.rotation) as GameObject;
			Eff.GetComponent<Eff_Life>().SetTarget(goPlayer, 0);
		}
		
		// Frozen Hit
		GameObject[] GoArray = GameObject.FindGameObjectsWithTag("Mob");
		// Every object tagged "Mob" must carry a MobScript, because its transform is read through
		// that component to place one frozen-hit effect per mob.
		foreach (GameObject Obj in GoArray)
		{
			Transform Trans = Obj.GetComponent< MobScript >().transform;
			Instantiate(Eff_Item_Frozen_Hit, Trans.position, Trans.rotation);
		}
	}
		
	public void OnItemMoaArmageddon()
	{
		GameObject Eff = null;
		GameObject goPlayer = CharacterManager.Player;
		
		if( goPlayer )
		{
			// The effect is spawned on the player, then moved 3 units ahead on z and set to y 0.
			Eff = Instantiate(Eff_Item_Moa, goPlayer.transform.position, goPlayer.transform.rotation) as GameObject;
			
			//캐릭터 앞에 나오게 
			Vector3 pos = new Vector3( goPlayer.transform.position.x, 0.0f, goPlayer.transform.position.z + 3.0f );
			
			//최대 사거리 보정
			if( pos.magnitude > 9.0f )
			{
				// Positions farther than 9 from the world origin are pulled in by 30%. Player at
				// (0, y, 8) gives (0, 0, 11), magnitude 11, which becomes (0, 0, 7.7).
				pos = pos * 0.7f;
			}
			Eff.transform.position = pos;
			
			// Size index 1 selects which shadow prefab follows the Moa effect.
			OnCloneShadow( Eff, 1 );
		}
	}
	
	public void OnItemEffectMoaArmageddon(Transform Trans)
	{
		// Raised 0.1 on y so the effect sits just above the transform.
		Vector3 pos = new Vector3(Trans.position.x, Trans.position.y + 0.1f,Trans.position.z);
		Instantiate(Eff_Item_Moa_Armageddon, pos, Trans.rotation);
	}
	
	public GameObject OnSkill3Ready(int CharType, Transform Trans)
	{
		Vector3 pos = Trans.position;
		
		//로즈의 위치를 높여준다. 보기가 좋지 않아서
		if( (int)CharacterData.CHAR_TYPE.KURURU == CharType )
		{
			pos = new Vector3(Trans.position.x, Trans.position.y + 2.0f,Trans.position.z);
		}
		return Instantiate(Eff_Skill3_Ready[ CharType ], pos, Trans.rotation) as GameObject;
	}
	
	public void OnSkill3Gather(int CharType, Transform Trans)
	{
		// Giroro and Kururu have no gather effect, so the call does nothing for them.
		if( (int)CharacterData.CHAR_TYPE.GIRORO == CharType || (int)CharacterData.CHAR_TYPE.KURURU == CharType )
		{
			return;
		}
		
		Instantiate(Eff_Skill3_Gather[ CharType ], Trans.position, Trans.rotation);
	}
	
	public void OnEff_SkillBullet_Hit(CharacterData.CHAR_TYPE eType, Vector3 pos)
	{
		// Placed at pos with the prefab's own rotation for that character type.
		Instantiate( Eff_Skill3_Bullet_Hit[(int)eType], pos, Eff_Skill3_Bullet_Hit[(int)eType].transform.rotation);
	}
	
	public GameObject GetEff_TamamaSkill3Beam(Transform Trans)
	{
		// Spawned at the position and rotation stored on the prefab itself, so the Trans argument
		// does not affect placement. The Kururu beam below works the same way.
		return Instantiate(Eff_Tamama_Skill3_Beam, Eff_Tamama_Skill3_Beam.transform.position, Eff_Tamama_Skill3_Beam.transform.rotation) as GameObject;
	}
	
	public GameObject GetEff_KururuSkill3Beam(Transform Trans)
	{
		return Instantiate(Eff_Kururu_Skill3_Beam, Eff_Kururu_Skill3_Beam.transform.position, Eff_Kururu_Skill3_Beam.transform.rotation) as GameObject;
	}
	
	public void OnEff_SpawnTriggerRoller(Transform Trans)
	{
		Instantiate(Eff_Trigger_Spawn, Trans.position, Trans.rotation);
	}	
	
	public void OnEff_SpawnTriggerMeteoroid(Vector3 vPos)
	{
		Instantiate(Eff_Trigger_SpawnMeteoroid, vPos, Eff_Trigger_SpawnMeteoroid.transform.rotation);
	}
	
	public void OnEff_TriggerRollerDirect(Vector3 vDir)
	{
		// Slerp with t = 1.0 returns the second rotation, so the effect faces vDir and the
		// prefab's rotation has no effect. Its position comes from the prefab.
		Instantiate(Eff_Trigger_Direct, Eff_Trigger_Direct.transform.position, Quaternion.Slerp( Eff_Trigger_Direct.transform.rotation, Quaternion.LookRotation(vDir), 1.0f ));
	}
	
	public void OnTrapExplosion(Transform Trans)
	{
		Instantiate(Eff_TrapExplosion, Trans.position, Trans.rotation);
	}
	
	public void OnEff_Revival(Transform Trans)
	{
		Instantiate(Eff_Revival, Trans.position, Trans.rotation);
	}
	
	public void OnBombExplosion(Vector3 pos)
	{
		// Bombs reuse the trap explosion prefab, with identity rotation at a given point.
		Instantiate(Eff_TrapExplosion, pos, Quaternion.identity);
	}
	
	public void OnVehicleExplosion(Vector3 pos)
	{
		Instantiate(Eff_VehicleExplosion, pos, Quaternion.identity);
	}
	
	public GameObject OnKeroballEffect(int index, Transform Trans)
	{
		GameObject keroballEffect = Instantiate(Eff_Keroball[index],Trans.position, Quaternion.identity) as GameObject;
		// The effect follows the Trans's game object 2 units up, spawned with identity rotation.
		keroballEffect.GetComponent<Eff_Life>().SetTarget( Trans.gameObject,  2f);		
		
		return keroballEffect;
	}
	
	public void AddMobMindControlEffect( GameObject go, Transform Trans )
	{
		GameObject mindControlEffect = Instantiate(Eff_Item_MindControl_Mob, Trans.position, Trans.rotation) as GameObject;
		// The slot is written before the index advances. After slot 24 is filled, the index wraps
		// to 0 and the next effect replaces that stored reference.
		MObMindControlEffectList[ MobMindControlIndex] = mindControlEffect;
		mindControlEffect.GetComponent<Eff_Life>().SetTarget( go,  2f);
		
		MobMindControlIndex++;
		
		if( MobMindControlIndex >= 25 )
		{
			MobMindControlIndex = 0;
		}
	}
	public void OnCharmEffect(GameObject go, Transform Trans, float lifeTime)
	{
		GameObject charmObject = Instantiate(Eff_CharmMob, Trans.position, Trans.rotation) as GameObject;
			
		// Follows the charmed object at 0.1 and lasts lifeTime.
		if( charmObject )
		{
			charmObject.GetComponent< Eff_Life>().SetTarget( go, 0.1f );
			charmObject.GetComponent< Eff_Life>().timeLife = lifeTime;
		}
	}
	
	public void OnMercenaryChainEffect(GameObject go )
	{
		// Uses the prefab's rotation and follows go 1.3 units up.
		GameObject chainObject = Instantiate(Eff_Chain, go.transform.position , Eff_Chain.transform.rotation) as GameObject;
			
		if( chainObject )
		{
			chainObject.GetComponent< Eff_Life>().SetTarget( go, 1.3f );
		}
	}
	
	public void RemoveAllMindControlEffect( )
	{
		// Sets timeLife to 0 on every live effect in all 25 slots. The index goes back to 0 only
		// if at least one slot is still live.
		for( int i = 0; i < 25; i++ )
		{
			GameObject Obj = MObMindControlEffectList[i];
			
			if( Obj )
			{
				Obj.GetComponent< Eff_Life>().timeLife = 0.0f;
				MobMindControlIndex = 0;
			}
		}
	}
	
	public void OnMobMindControlEffect()
	{
		GameObject[] GoArray = GameObject.FindGameObjectsWithTag("Mob");
		foreach (GameObject Obj in GoArray)
		{
			 BossScript boss = Obj.GetComponent<BossScript  >();
				
			// Objects with a BossScript are skipped, so only ordinary mobs get the effect. Each
			// remaining object must have a MobScript.
			if( boss )
			{
				continue;
			}
			Transform Trans = Obj.GetComponent< MobScript >().transform;
			// Mind Control 이펙트 붙여주기
			AddMobMindControlEffect( Obj, Trans );
		}
	}
	
	public void OnArmorEffect(GameObject Entity, Transform Trans )
	{	
		goArmorEff = Instantiate(Eff_Item_Armor, Entity.transform.position, Entity.transform.rotation) as GameObject;
		goArmorEff.GetComponent< Eff_Life>().SetTargetByTrans(Entity, Trans, 0.5f);
		// timeLife starts at -1 here. OnEndArmorEffect later sets it to 0 through this same field.
		goArmorEff.GetComponent< Eff_Life>().timeLife = -1.0f;
	}
	
	public void OnEndArmorEffect()
	{
		if( goArmorEff )
		{
			goArmorEff.GetComponent< Eff_Life>().timeLife = 0.0f ;
		}
	}
	
	public void OnItemFullUpWeapon()
	{
		// Destroys any previous clone first, so at most one full-up effect is tracked at a time.
		if( goEff_FullupWeapon )
		{
			Destroy( goEff_FullupWeapon );
			goEff_FullupWeapon = null;
		}
		
		GameObject goPlayer = CharacterManager.Player;
		
		if( goPlayer )
		{
			goEff_FullupWeapon = Instantiate(Eff_Item_FullUpWeapon, goPlayer.transform.position, goPlayer.transform.rotation) as GameObject;
			
			float fOffset = 2.0f;
			
			// A riding player gets the effect at 2.5 instead of 2.0, which lifts it higher.
			if( goPlayer.GetComponent<GameEntity>().IsRiding )
				fOffset = 2.5f;
			
			goEff_FullupWeapon.GetComponent< Eff_Life>().SetTarget(goPlayer, fOffset);
		}
	}
	
	/// 제온의 스킬 이펙트
	public void OnEff_ZionBlackhole( float useTime )
	{
		// The skill effect starts at (1, 0, 1) and looks along (-1, 0, -1), toward the world
		// origin where the black hole is placed.
		Vector3 pos = new Vector3( 1.0f, 0.0f, 1.0f );
		Vector3 direct = new Vector3( -1.0f, 0.0f, -1.0f);
		
		Quaternion rot = Eff_SkillZion.transform.rotation;
		// SetLookRotation replaces the whole rotation and keeps only the prefab's up vector.
		rot.SetLookRotation ( direct, Eff_SkillZion.transform.up );
		
		GameObject goEffect = Instantiate( Eff_SkillZion, pos, rot) as GameObject;
		// The skill effect and the black hole both get useTime as their timeLife. The shadow clone
		// follows the skill effect.
		goEffect.GetComponent<Eff_Life>().timeLife = useTime;
		
		OnCloneShadow(goEffect, 1);
		
		Vector3 pos2 = new Vector3(0.0f,0.0f,0.0f);
		GameObject goBlackhole = Instantiate( Eff_blackhole, pos2, Eff_blackhole.transform.rotation) as GameObject;
		goBlackhole.GetComponent<Eff_Life>().timeLife = useTime;
	}
	
	public void OnMercenarySkillUse(GameObject Entity, Transform Trans, float OffsetY)
	{
		GameObject Eff = null;
		
		Eff = Instantiate(Eff_MercenarySkillStart, Trans.position, Trans.rotation) as GameObject;
		// Follows the entity through Trans at OffsetY. No timeLife is set here, so the prefab's
		// own value applies.
		Eff.GetComponent<Eff_Life>().SetTargetByTrans(Entity, Trans, OffsetY);
	}
	
	public void OnEff_Trigger_Meteroroid_Explotion(Vector3  pos)
	{
		Instantiate(Eff_Trigger_Meteroroid_Explotion, pos, Quaternion.identity);
	}
	
	public void OnEff_Trigger_Drum_Explotion(Vector3  pos)
	{
		Instantiate(Eff_Trigger_Drum_Explotion, pos, Quaternion.identity);
	}
}
