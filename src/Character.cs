/*
 * Builds and drives a game character on top of GameEntity, from setup through weapons, movement,
 * damage, knockback and vehicles. InitCharacter must run first: it parses the character and weapon
 * tables, registers the shared animation clips, sets level-scaled timings and then equips the
 * first weapon. Equipping always runs ReleaseEquipWeapon, then SetEquipWeapon, which loads and
 * attaches the weapon, picks the animation set for its attack type and holds off shooting for a
 * short delay. Attack, FireToTarget, Move and OnDamage read shared flags such as IsRiding,
 * IsSkilling, IsBlowup and IsDying, plus global GamePlay modes, to decide whether to act. Riding a
 * vehicle hides the hand weapon and sends attacks, sounds and speed through the vehicle instead.
 */
using UnityEngine;

public class Character : GameEntity {

	public int CharacterType { get; set; }
	/// <summary>
	/// Index into WeaponData.Weapon of the weapon in hand; it indexes the weapon tables throughout,
	/// so it must stay valid for that table.
	/// </summary>
	public int WeaponIndex = 0;
	/// <summary>
	/// Main and sub slots are copied from the network player in InitCharacter; ChangeWeapon treats
	/// -1 in either slot as "no weapon" and refuses to switch.
	/// </summary>
	public int MainWeaponIndex = 0;
	public int SubWeaponIndex = 0;

	/// <summary>
	/// Time of the last move dust effect; ShowMoveDustEffect compares Time.time against it to limit
	/// dust to one puff per fMoveDustTimeLife seconds.
	/// </summary>
	protected float timePlayer_Move = 0.0f;
	protected float fMoveDustTimeLife = 0.1f;

	/// <summary>
	/// While true, damage, piercing, weapon changes and, for the player, blowups are ignored.
	/// </summary>
	public bool IsSkilling = false;
	public bool IsEscape = false;
	protected Vector3 vRotPos = Vector3.zero;
	/// <summary>
	/// Ground point found under the next move position by GetDownPick; zero means no ground hit,
	/// and the move is then applied without a range check.
	/// </summary>
	protected Vector3 vPickDown = Vector3.zero;
	protected Vector3 vBlowupPos = Vector3.zero;
	
	protected float AttackRange = 0.0f;			// 캐릭터의 사정거리
	protected float SightRange = 0.0f;			// 캐릭터의 탐색범위
	
	/// <summary>
	/// The weapon object in hand, parented to the right-hand prop bone; vehicle weapons live on
	/// goVehicle instead.
	/// </summary>
	protected GameObject goCurrentEquipWeapon = null;
	
	/// <summary>
	/// Uniform scale applied to the character and passed to its weapon so the weapon matches the
	/// body size.
	/// </summary>
	public float SelfScale = 1.0f;
	
	protected GameObject goShadow = null;
	/// <summary>
	/// Effect object destroyed in OnDying when this character holds the SpecialMagnetic flag.
	/// </summary>
	protected GameObject goMagneticEff = null;
	
	public Transform Bip01_Pelvis;
	
	/// <summary>
	/// Vehicle instance created by OnRideVehicle and parented to the Bip01 bone; its WeaponScript
	/// is used in place of the hand weapon while riding.
	/// </summary>
	public GameObject goVehicle = null;
	protected GameObject goVehicleShadow = null;
	
	// ////////////////////////////////////
	protected int CurrentMeleeAttackIndex = 0;
	/// <summary>
	/// Attack type of the current weapon, set in SetWeaponAnimation; Attack, OnAttack and
	/// FireToTarget branch on it between melee, throw and ranged behaviour.
	/// </summary>
	protected WeaponData.ATTACK_TYPE eAttackType = WeaponData.ATTACK_TYPE.None;

	/// <summary>
	/// Separates the local player from friend characters: weapon choice, move speed bonuses, fury
	/// checks and weapon levels only apply when true.
	/// </summary>
	public bool IsPlayer;
	
	/// <summary>
	/// Root bone; vehicles are parented to it, so it must be found before OnRideVehicle runs.
	/// </summary>
	protected Transform tBip01;
	public Transform tBip01Prop1 { get; set; }
	public Transform tBip01Prop2 { get; set; }
	
	/// <summary>
	/// Base roll cooldown; InitCharacter subtracts 0.1 per player level, so level 10 gives 5 - 1 =
	/// 4 seconds.
	/// </summary>
	protected float RollDelayTime = 5.0f;
	/// <summary>
	/// Short invulnerability latch set by each accepted hit and cleared by ReleaseAntiDamage after
	/// AntiDamageTime, so overlapping hits in the same instant count once.
	/// </summary>
	private bool AntiDamage = false;
	/// <summary>
	/// Replaced in InitCharacter by 0.1 + 0.02 × level; level 10 gives 0.3 seconds of
	/// invulnerability after a hit.
	/// </summary>
	private float AntiDamageTime = 0.1f;
	
	// ////////////////////////////////////
	private enum COM_ANI
	{
		/// <summary>
		/// Indices into CharacterManager.AnimationClipList for the shared clips every character
		/// adds; InitCharacter reads entries 0 to 5 through these values.
		/// </summary>
		BLOWUP = 0,
		ESCAPE,
		PIERCING,
		RESURRECT,
		VEHICLE0,
		VEHICLE1,
	};
	
	// ////////////////////////////////////
	public void InitCharacter(float Scale)
	{
		// save the scale value
		SelfScale = Scale;
		
		// 각종 캐릭터 데이터를 파싱함.
		CharacterData.Instance().ParseCharacter();
		
		// Runs after ParseCharacter because speed, attack and defense are read from the parsed
		// CharacterData row for CharacterType.
		SetMoveSpeed();
		AttackPower = CharacterData.Instance().Character[CharacterType].Attack;
		Defense = CharacterData.Instance().Character[CharacterType].Defense;

		timePlayer_Move = fMoveDustTimeLife;

		WeaponData.Instance().ParseWeapon();
		
		// With networking enabled, the equip indices on the network player are refreshed first:
		// the tutorial forces fixed indices, other scenes copy whichever main and sub weapons the
		// inventory has equipped, leaving an empty slot's value unchanged.
		if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
		{
			if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
			{
				GameNetwork.Instance().Player.EquipWeaponIndex = 0;
				GameNetwork.Instance().Player.EquipSubWeaponIndex = 2;
			}
			else
			{
				if (SingletonCShap<GameInven>.Instance.IsExistsEquipItem(GameInven.EquipPosition.MainWeapon))
				{
					GameNetwork.Instance().Player.EquipWeaponIndex = SingletonCShap<GameInven>.Instance.GetMainWeaponType();
				}
				if (SingletonCShap<GameInven>.Instance.IsExistsEquipItem(GameInven.EquipPosition.SubWeapon))
				{
					GameNetwork.Instance().Player.EquipSubWeaponIndex = SingletonCShap<GameInven>.Instance.GetSubWeaponType();
				}
			}
		}
		
		// Slots are taken from the network player whether or not networking is enabled, so offline
		// play uses whatever those fields already hold.
		MainWeaponIndex = GameNetwork.Instance().Player.EquipWeaponIndex;
		SubWeaponIndex = GameNetwork.Instance().Player.EquipSubWeaponIndex;
		
		// character bip01
		tBip01 = transform.FindChild("Bip01");
		// Missing bones only print a warning; later weapon attach and vehicle code reads these
		// transforms, so a bad rig surfaces there.
		if (tBip01 == null) print ("Bip01 is null !!!");
		
		tBip01Prop1 = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bip01 Prop1");
		if (tBip01Prop1 == null) print ("Bip01 Prop1 is null !!!");
		
		tBip01Prop2 = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Bip01 Prop2");
		if (tBip01Prop2 == null) print ("Bip01 Prop2 is null !!!");
		
		// Set Animation
		for(int i = 0 ; i < 6 ; i++)
		{
			// The first six shared clips are added under their own names so they can be played by
			// name alongside the character's own clips.
			AnimationClip Clip = SceneManager.GetCharacterManagerScript().AnimationClipList[i];
			animation.AddClip(Clip, Clip.name);
		}
		
		// Clip names are resolved after the clips are added, because SetPlayAnimation and the
		// speed changes below look clips up by these names.
		_blowupClipName = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.BLOWUP].name;
		_piercingClipName = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.PIERCING].name;
		_escapeClipName = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.ESCAPE].name;
		_revivalClipName = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.RESURRECT].name;
		
		// Three vehicle clip names are kept, but slots 1 and 2 share the VEHICLE1 clip.
		_vehicleClipName = new string[3];
		_vehicleClipName[0] = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.VEHICLE0].name;
		_vehicleClipName[1] = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.VEHICLE1].name;
		_vehicleClipName[2] = Singleton<CharacterManager>.Instance.AnimationClipList[(int)COM_ANI.VEHICLE1].name;
		
		_dropClipName = CharacterData.Instance().Character[CharacterType]._DropClipName;
		_skillClipName = CharacterData.Instance().Character[CharacterType]._SkillClipName;

		// Player level drives three timings below: piercing clip speed 1.5 + 0.05 × level,
		// invulnerability 0.1 + 0.02 × level and roll delay 5 - 0.1 × level; at level 20 these are
		// 2.5, 0.5 and 3.
		uint level = GamePlay.Instance().GetPlayerLevel();
		
		// Equipping happens only after ParseWeapon and clip setup, since SetEquipWeapon reads the
		// weapon table and SetWeaponAnimation changes layers on clips already in the Animation
		// component.
		SetMainWeapon();
		
		// Drop 에니율이 너무 빠름.
		animation[_dropClipName].speed = 0.6F;
		
		// 로케인 : 어퍼모션 빨라짐
		float newSpeed = 1.5F+(float)level*0.05F;
		animation[_piercingClipName].speed = newSpeed;

		// 피큘로스 : 죽을때 무적
		AntiDamageTime = 0.1F + (float)level*0.02F;
		
		RollDelayTime -= ((float)level*0.1F);
		
		// The hit position is the sphere collider's local center, so a SphereCollider is required
		// on this object.
		HitPos = GetComponent<SphereCollider>().center;
		
		// 챔피언 캐릭터 크기 조절
		if ( GamePlay.Instance().MainCharType == 20 )
		{
			// Overrides the scale passed in before it is applied to the transform below.
			SelfScale = 1.5f;
		}		
		
		transform.localScale = new Vector3(SelfScale,SelfScale,SelfScale);
		
		// 캐릭터 생성 후에 대기 상태로 잠시 있음..
		// 클라이언트 게임이 끊겼다 다시 들어와도 계속 포톤 서버에 붙어 있다면 GameOver() 상태로 빠질 때 계속 종료시켜줌 ㅡㅡ;;
		// 이놈덕에 도전자모드에서 다음 스테이지 넘어갈 때 계속 포톤서버 DestroyAllGameObject(); 와 ReStart() 가 계속 호출되어 그 이상 진행 안됨...
		CancelInvoke("GameOver");

	}
	
	// ////////////////////////////////////
	public virtual void SetMoveSpeed()
	{
		// Base speed from the character table; ProcessMove adds skill, armor and item bonuses on
		// top each frame.
		MoveSpeed = CharacterData.Instance().Character[CharacterType].MoveSpeed;
	}
	
	// ////////////////////////////////////
	public void SetFireMoveSpeed()
	{
		// Fury mode uses a fixed temporary speed of 5.5 regardless of the character table.
		if(GamePlay.Instance().PlayerFuryMode)
		{
			SetTempMoveSpeed(5.5f);
		}
		else
		{
			float speed = CharacterData.Instance().Character[CharacterType].MoveSpeed;			
			SetTempMoveSpeed(speed);
		}
	}
	
	// ////////////////////////////////////
	public void SetSprintMoveSpeed()
	{
		if(GamePlay.Instance().PlayerFuryMode)
		{
			SetTempMoveSpeed(5.5f);
		}
		else
		{
			// Sprint adds 1 to the table speed; a table speed of 3 gives 4.
			float speed = CharacterData.Instance().Character[CharacterType].MoveSpeed + 1.0F;
			SetTempMoveSpeed(speed);
		}
	}
	
	// ////////////////////////////////////
	public void SetShadow()
	{
		// The title scene gets no shadow.
		if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TITLE)
		{
			return;
		}
		
		if(SceneManager.EffectManager)
		{
			// Prefers a shadow that follows the pelvis bone so it tracks body motion; without that
			// bone the shadow follows the root object.
			Bip01_Pelvis = transform.FindChild("Bip01/Bip01 Pelvis");
			if(Bip01_Pelvis)
			{
				goShadow = SceneManager.GetEffectManagerScript().OnCloneShadowByTrans(gameObject, Bip01_Pelvis, (int)Shadow.TYPE.NORMAL);
			}
			else
			{
				goShadow = SceneManager.GetEffectManagerScript().OnCloneShadow(gameObject, (int)Shadow.TYPE.NORMAL);
			}
		}
	}
	
	// ////////////////////////////////////
	public virtual void SetMainWeapon()
	{
		// if have alreay equip. remove first
		ReleaseEquipWeapon();
		
		// For the player, a nonzero WeaponIndex on KeronScript overrides the slot choice; zero
		// means "use the main or sub slot picked by GamePlay.IsMainWeapon".
		if (IsPlayer)
		{
			if ( GetComponent<KeronScript>().WeaponIndex == 0 )
			{
				if ( GamePlay.Instance().IsMainWeapon )
					WeaponIndex = GameNetwork.Instance().Player.EquipWeaponIndex;
				else
					WeaponIndex = GameNetwork.Instance().Player.EquipSubWeaponIndex;
			}
			else
			{
				WeaponIndex = GetComponent<KeronScript>().WeaponIndex;
			}
		}
		else
		{
			// Non-player characters use the fixed weapon from their character row.
			WeaponIndex = CharacterData.Instance().Character[CharacterType].WeaponIndex;
		}
		
		// reset equip weapon
		SetEquipWeapon(0.5f);
	}
	
	// ////////////////////////////////////
	public bool SetWeapon(int index, float delay)
	{
		// if have alreay equip. remove first
		ReleaseEquipWeapon();
		// The index is taken as given; it must be a valid WeaponData.Weapon entry because
		// SetEquipWeapon reads that table.
		WeaponIndex = index;
	
		// reset equip weapon
		SetEquipWeapon(delay);
		return true;
	}
	
	// ////////////////////////////////////
	public bool ResetWeapon()
	{
		// While riding, only the vehicle weapon is re-initialised from the equipped vehicle's
		// weapon index at scale 1.0, and the hand weapon is left in place.
		if (IsRiding)
		{
			int iWeaponIdx = InvenItemData.Vehicle[GameNetwork.Instance().Player.EquipVehicleIndex].WeaponIdx;
			goVehicle.GetComponent<WeaponScript>().InitWeapon( iWeaponIdx, 1.0F, WeaponScript.WEAPON_CHAR_TYPE.VEHICLE );
		}
		else
		{
			// if have alreay equip. remove first
			ReleaseEquipWeapon();
			
			// Off a vehicle, the slot is chosen again from the global IsMainWeapon flag.
			if (GamePlay.Instance().IsMainWeapon)
			{
				WeaponIndex = GameNetwork.Instance().Player.EquipWeaponIndex;
			}
			else
			{
				WeaponIndex = GameNetwork.Instance().Player.EquipSubWeaponIndex;
			}
			
			// reset equip weapon
			SetEquipWeapon(0.5f);
		}
		
		return true;
	}
	
	// ////////////////////////////////////
	public void SetEquipWeapon(float delay)
	{
		// 필요에 의해 무기 로딩
		WeaponManager _weaponManager = SceneManager.GetWeaponManagerScript();
		// Weapons are loaded on demand from WeaponManager by index.
		goCurrentEquipWeapon = _weaponManager.GetWeaponObject(WeaponIndex);
		if(goCurrentEquipWeapon == null)
		{
			print("!!! Load Weapon Fail  !!!");
		}
		else
		{
			// attach to right hand
			AttachWeapon();

			// init weapon index and scale as my scale
			if (IsPlayer)
			{
				// The character type passed to InitWeapon tells the weapon whose it is: the
				// player, or friend 1 or 2 chosen by FriendScript.Index, where index 1 maps to
				// FRIEND2 and any other index to FRIEND1.
				goCurrentEquipWeapon.GetComponent<WeaponScript>().InitWeapon(WeaponIndex, SelfScale, WeaponScript.WEAPON_CHAR_TYPE.PLAYER );
			}
			else
			{
				//prayers 를 따로 위해 추가
				FriendScript friendScript = transform.gameObject.GetComponent<FriendScript>();
				if ( friendScript )
				{
					int FriendIndex = friendScript.Index;
					if ( FriendIndex == 1 )
					{
						goCurrentEquipWeapon.GetComponent<WeaponScript>().InitWeapon(WeaponIndex, SelfScale, WeaponScript.WEAPON_CHAR_TYPE.FRIEND2 );
					}
					else
					{
						goCurrentEquipWeapon.GetComponent<WeaponScript>().InitWeapon(WeaponIndex, SelfScale, WeaponScript.WEAPON_CHAR_TYPE.FRIEND1 );
					}
				}
			}
		}
		
		// set AttackRange - Scene BT_INIT_ROBOT_WEAPON에서 AttackRange 가 0 이어서 캐릭터 움직임에서 Attack() 을 처리할땐 Shooting하는게 아니라 스킬인 Throwing만 하는 이유가 됨.
		AttackRange = WeaponData.Instance().Weapon[WeaponIndex].AttackRange;
		// Sight is five times attack range; a weapon with range 4 gives a search range of 20.
		SightRange = AttackRange*5.0f;
		
		// re-set attack animation as weapon types
		if (animation.IsPlaying(_attackClipName))
		{
			animation.Stop(_attackClipName);
		}
		// The old attack clip is stopped first so the new weapon's attack clip name can take over
		// without the old one still playing.
		SetWeaponAnimation();

		// set attack power rate
		goCurrentEquipWeapon.GetComponent<WeaponScript>().AttackPowerRate	= GetComponent<KeronScript>().AttackPowerRate;
		
		// if is riding, hide weapon
		if (IsRiding)
		{
			SetWeaponShow(false);
		}

		// temporarily off weapon shot for blocking bug. after X seconds, enable shoot
		goCurrentEquipWeapon.GetComponent<WeaponScript>().IsShootEnable = false;
		// Cancelling first stops an earlier pending enable from switching shooting on before this
		// new delay has passed, for example when weapons are switched twice quickly.
		CancelInvoke("EnableWeaponShooting");
		Invoke("EnableWeaponShooting", delay);
	}
	
	// ////////////////////////////////////
	private void EnableWeaponShooting()
	{
		// Runs by Invoke from SetEquipWeapon once the equip delay has passed.
		goCurrentEquipWeapon.GetComponent<WeaponScript>().IsShootEnable = true;
	}

	// ////////////////////////////////////
	protected void ReleaseEquipWeapon()
	{
		// Destroy is deferred by Unity to the end of the frame, so the field still refers to the
		// old object until SetEquipWeapon replaces it.
		if (goCurrentEquipWeapon == null)
		{
			return;
		}
		Destroy(goCurrentEquipWeapon);
	}
	
	// ////////////////////////////////////
	void SetWeaponAnimation()
	{
		// Picks the attack, run, idle, death and roll clip names for the character from the
		// weapon's attack type; any type outside these groups keeps the previous names.
		eAttackType = WeaponData.Instance().Weapon[WeaponIndex].Type;
		
		// Rifle, shotgun, sniper and grenade share the rifle animation set.
		if (eAttackType == WeaponData.ATTACK_TYPE.RIFLE ||
		    eAttackType == WeaponData.ATTACK_TYPE.SHOTGUN ||
			eAttackType == WeaponData.ATTACK_TYPE.SNIPER ||
			eAttackType == WeaponData.ATTACK_TYPE.GRENADE)
		{
			_attackClipName	= CharacterData.Instance().Character[CharacterType]._shootRifleClipName;
			_runClipName	= CharacterData.Instance().Character[CharacterType]._runRifleClipName;
			_idleClipName	= CharacterData.Instance().Character[CharacterType]._idleRifleClipName;
			_deathClipName	= CharacterData.Instance().Character[CharacterType]._deathRifleClipName;
			_rollClipName = CharacterData.Instance().Character[CharacterType]._rollRifleClipName;			
		}
		else if (eAttackType == WeaponData.ATTACK_TYPE.MACHINGUN ||
			eAttackType == WeaponData.ATTACK_TYPE.FIREGUN ||
			eAttackType == WeaponData.ATTACK_TYPE.ELECTGUN)
		{
			_attackClipName	= CharacterData.Instance().Character[CharacterType]._shootMachinegunClipName;
			_runClipName	= CharacterData.Instance().Character[CharacterType]._runMachinegunClipName;
			_idleClipName	= CharacterData.Instance().Character[CharacterType]._idleMachinegunClipName;
			_deathClipName	= CharacterData.Instance().Character[CharacterType]._deathMachinegunClipName;
			_rollClipName = CharacterData.Instance().Character[CharacterType]._rollMachinegunClipName;
		}
		else if (eAttackType == WeaponData.ATTACK_TYPE.ROCKET ||
			eAttackType == WeaponData.ATTACK_TYPE.BAZOOKA)
		{
			_attackClipName	= CharacterData.Instance().Character[CharacterType]._shootRocketClipName;
			_runClipName	= CharacterData.Instance().Character[CharacterType]._runRocketClipName;
			_idleClipName	= CharacterData.Instance().Character[CharacterType]._idleRocketClipName;
			_deathClipName	= CharacterData.Instance().Character[CharacterType]._deathRocketClipName;
			_rollClipName = CharacterData.Instance().Character[CharacterType]._rollRocketClipName;
		}
		else if (eAttackType == WeaponData.ATTACK_TYPE.SWORD)
		{
			_attackClipName	= CharacterData.Instance().Character[CharacterType]._attackMelee_A_ClipName;

			// Sword weapons fill four combo clips that Attack and OnAttack cycle through by
			// CurrentMeleeAttackIndex.
			_attackMeleeClipName[0] = CharacterData.Instance().Character[CharacterType]._attackMelee_A_ClipName;
			_attackMeleeClipName[1] = CharacterData.Instance().Character[CharacterType]._attackMelee_B_ClipName;
			_attackMeleeClipName[2] = CharacterData.Instance().Character[CharacterType]._attackMelee_C_ClipName;
			_attackMeleeClipName[3] = CharacterData.Instance().Character[CharacterType]._attackMelee_D_ClipName;
			
			// Layer 10 puts the melee clips above lower-layer run and idle clips, so an attack
			// swing overrides them while it plays.
			animation[_attackMeleeClipName[0]].layer = 10;
			animation[_attackMeleeClipName[1]].layer = 10;
			animation[_attackMeleeClipName[2]].layer = 10;
			animation[_attackMeleeClipName[3]].layer = 10;
			
			_runClipName	= CharacterData.Instance().Character[CharacterType]._runItemClipName;
			_idleClipName	= CharacterData.Instance().Character[CharacterType]._idleItemClipName;
			_deathClipName	= CharacterData.Instance().Character[CharacterType]._deathItemClipName;
			_rollClipName = CharacterData.Instance().Character[CharacterType]._rollItemClipName;
		}
		else if (eAttackType == WeaponData.ATTACK_TYPE.ITEM)
		{
			_attackClipName	= CharacterData.Instance().Character[CharacterType]._throwItemClipName;
			_runClipName	= CharacterData.Instance().Character[CharacterType]._runItemClipName;
			_idleClipName	= CharacterData.Instance().Character[CharacterType]._idleItemClipName;
			_deathClipName	= CharacterData.Instance().Character[CharacterType]._deathItemClipName;
			_rollClipName = CharacterData.Instance().Character[CharacterType]._rollItemClipName;
		}
		
		// overwrite
		SetCurrentAnimation();
	}
	
	// ////////////////////////////////////
	public void AddAttackEvent(CharacterData.sAttackEvent attackEvent)
	{
		// Adds an event that calls OnAttack at the given time in the named clip; the clip must
		// already be in the Animation component, and each call adds another event.
		AnimationEvent anim_event = new AnimationEvent();
		anim_event.time = attackEvent.time;
		anim_event.functionName = "OnAttack";
		animation[attackEvent.aniclipName].clip.AddEvent(anim_event);
	}
	
	// ////////////////////////////////////
	public void UpdateWeapon()
	{
		// Keeps the weapon on the right-hand prop bone's world position and rotation each time it
		// is called.
		if (goCurrentEquipWeapon)
		{
			// set transform as attach point
			goCurrentEquipWeapon.transform.position = tBip01Prop1.transform.position; 
			goCurrentEquipWeapon.transform.rotation = tBip01Prop1.transform.rotation; 
		}
	}

	// ////////////////////////////////////
	protected void UpdateSound()
	{
		// Vehicle engine sound is only fed while riding; movement sets pitch 1.0, standing still
		// 0.5.
		if (IsRiding)
		{
			float pitch = 1.0F;
			if (IsMove)
			{
				pitch = 1.0F;
			}
			else
			{
				// When riding but standing still, the engine sound plays at half pitch.
				pitch = 0.5F;
			}
			SceneManager.GetSoundManagerScript().OnVehicleMoveSound(GameNetwork.Instance().Player.EquipVehicleIndex, goVehicle.transform, pitch);
		}
	}

	// ////////////////////////////////////
	private void AttachWeapon()
	{
		// init position and rotation
		if (goCurrentEquipWeapon)
		{
			// attache as children at right hand
			goCurrentEquipWeapon.transform.parent	 			= tBip01Prop1.transform;
			// Parenting to the hand bone and copying its position, rotation and local scale makes
			// the weapon follow the hand animation.
			goCurrentEquipWeapon.transform.position 			= tBip01Prop1.transform.position;
			goCurrentEquipWeapon.transform.rotation 			= tBip01Prop1.transform.rotation;
			goCurrentEquipWeapon.transform.localScale			= tBip01Prop1.transform.localScale;
		}
	}
	
	// ////////////////////////////////////
	public void ChangeWeapon()
	{
		// furyMode - no weapon change
		if ( IsPlayer && GamePlay.Instance().PlayerFuryMode )
		{
			// Switching is refused in fury mode, during blowup, skills or riding, when either slot
			// is -1, or on the result scene.
			return;
		}
		
		if (IsBlowup)
		{
			return;
		}
		if (IsSkilling)
		{
			return;
		}
		if (IsRiding)
		{
			return;
		}
		if (MainWeaponIndex == -1)
		{
			return;
		}
		if (SubWeaponIndex == -1)
		{
			return;
		}
		if (GamePlay.Instance().ResultScene)
		{
			return;
		}
		
		// The flag is global on GamePlay, so the toggle also changes which slot SetMainWeapon and
		// ResetWeapon will use later.
		GamePlay.Instance().IsMainWeapon = !GamePlay.Instance().IsMainWeapon;
		if (GamePlay.Instance().IsMainWeapon)
		{
			SetWeapon(MainWeaponIndex, 0.5f);
		}
		else
		{
			SetWeapon(SubWeaponIndex, 0.5f);
		}
		
		Singleton<SoundManager>.Instance.OnChangeWeaponSound(transform);
	}
	
	// ////////////////////////////////////
	public virtual void Update()
	{
	}

	// ////////////////////////////////////
	public virtual void Move()
	{
		// Faces the move target only when not attacking and the left mouse button is up, so aiming
		// at a target is not overridden while firing.
		if (IsAttack == false && Input.GetMouseButton(0) == false)
		{
			SetRotationByPoint(vMovePos, 1.0f);
		}

		// Movement follows the normalised direction to vMovePos, scaled by frame time and the
		// speed from ProcessMove.
		Vector3 vDirNor = vMovePos - transform.position;
		vDirNor.Normalize();
		Vector3 vec = ProcessMove(vDirNor);

		bool IsSlideMove = false;
		// GetDownPick reports whether the ground under the new position calls for sliding and
		// writes the ground point.
		IsSlideMove = GetDownPick(vec, out vPickDown);

		if (vPickDown != Vector3.zero)
		{
			if(IsSlideMove)
			{
				// Sliding replaces the step with a move along vSlide at the base MoveSpeed.
				vec = transform.position + vSlide * Time.deltaTime * MoveSpeed;
			}
			else
			{
				// Otherwise the character snaps to the ground height found under the new position.
				vec.y = vPickDown.y;
			}
			
			// A position out of the allowed range is passed to SlideMove instead of being applied.
			if (CheckMoveRange(vec))
			{
				ApplyMove(vec);
			}
			else
			{
				SlideMove(vec);
			}
		}
		else
		{
			// No ground found: the raw position is applied without range checks, sound or dust.
			transform.position = vec;
		}
	}

	// ////////////////////////////////////
	public Vector3 ProcessMove(Vector3 vDirNor)
	{
		// Returns the next position, not a speed; riding uses the vehicle row's speed, and every
		// other bonus below applies only on foot.
		float speed = 0.0F;
		if (IsRiding)
		{
			int iMyVehicleIndex = GameNetwork.Instance().Player.EquipVehicleIndex;
			speed = InvenItemData.Vehicle[iMyVehicleIndex].MoveSpeed;
		}
		else
		{
			speed = this.MoveSpeed;

			if ( IsPlayer )
			{
				int skillIndex = (int)SkillManager.SKILL.UPGRADE_PLAYER;
				// Both skill bonuses are computed from the base MoveSpeed, so when both are active
				// the second result replaces the first; with base 4 and 20 percent the speed is
				// 4.8.
				if (GamePlay.Instance().IsUseSkill(skillIndex))
				{
					float bonus = SkillData.Instance().GetPercentByIndex(skillIndex);
					speed = this.MoveSpeed + this.MoveSpeed * bonus;
				}
				
				skillIndex = (int)SkillManager.SKILL.MOVESPEED_UP;
				if (GamePlay.Instance().IsUseSkill(skillIndex))
				{
					float bonus = SkillData.Instance().GetPercentByIndex(skillIndex);
					speed = this.MoveSpeed + this.MoveSpeed * bonus;
				}

				// 방어구 착용 여부 확인해서 최종 이동속도에 반영한다.
				float finalArmorMoveSpeed = 0;
				// Armor adds its flat MoveSpeed plus UpSpeed for each level above 1; armor
				// MoveSpeed 0.5 with UpSpeed 0.2 at level 3 adds 0.5 + 0.4 = 0.9.
				float finalArmorMoveSpeed_PerLv = 0;
				int armorIdx = GameNetwork.Instance().Player.EquipArmorIndex;
				if (armorIdx != -1)
				{
					finalArmorMoveSpeed = InvenItemData.Armor[armorIdx].MoveSpeed;
					uint equipArmorLevel = GameNetwork.Instance().Player.EquipArmorLevel;
					if (equipArmorLevel > 1)
					{
						finalArmorMoveSpeed_PerLv = (float)(InvenItemData.Armor[armorIdx].UpSpeed * (equipArmorLevel-1));
					}
					speed += (finalArmorMoveSpeed + finalArmorMoveSpeed_PerLv);
				}
			}

			// With the full-speed item active, the speed becomes the item's value alone, plus 1
			// outside attack mode, discarding skill and armor bonuses.
			if (IsPlayer && GamePlay.Instance().FullSpeed)
			{
				// 아이템으로 인해 추가되는 이동거리
				float itemBonus = SceneManager.GetItemManagerScript().FullUpSpeed;

				if (!GamePlay.IsAttackMode)
				{
					itemBonus++;
				}
				
				speed = itemBonus;
			}
		}

		if (IsPlayer)
		{
			// The final speed is published for the test display.
			GameTest.FinalMoveSpeed = speed;
		}
		
		return transform.position + vDirNor * Time.deltaTime * speed;
	}
	
	// ////////////////////////////////////
	public void ApplyMove(Vector3 vec)
	{
		transform.position = vec;

		if (IsRiding)
		{
			ShowMoveDustEffect();
		}
		else
		{
			// sound
			if (SceneManager.SoundManager)
			{
				SceneManager.GetSoundManagerScript().OnCharacterMoveSound(transform);
			}
			
			// if is Player & useFullupItem, emit. dust effect
			if (IsPlayer && GamePlay.Instance().FullSpeed)
			{
				ShowMoveDustEffect();
			}
		}
		
	}
	
	// ////////////////////////////////////
	public void SlideMove(Vector3 vec)
	{
		// Shrinks the whole position vector by a frame-based factor, for example 1 - 0.02 × 0.4 =
		// 0.992 at 50 frames per second, then applies it only if that position is in range.
		float selfTime = 1.0f - Time.deltaTime*0.4f;
		vec *= selfTime;
			
		if (CheckMoveRange(vec))
		{
			ApplyMove(vec);
		}
	}
	
	// ////////////////////////////////////
	public void ShowMoveDustEffect()
	{
		// Throttles dust to one effect per fMoveDustTimeLife seconds; Idle resets the timer to
		// that value so the next moving frame can emit again.
		if (Time.time - timePlayer_Move > fMoveDustTimeLife)
		{
			SceneManager.GetEffectManagerScript().OnEff_Move_Player(transform);
			timePlayer_Move = Time.time;
		}
	}

	// ////////////////////////////////////
	public void SetRotationByLook(Vector3 vLook, float speed)
	{
		// A zero look vector is skipped because LookRotation needs a nonzero direction.
		if (vLook != Vector3.zero)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vLook), speed);
		}
	}

	// ////////////////////////////////////
	public void SetRotationByPoint(Vector3 vPoint, float speed)
	{
		Vector3 vLook = vPoint - transform.position;
		// Height is flattened so the character turns only around the vertical axis.
		vLook.y = 0.0f;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vLook), speed);
	}
	
	// ////////////////////////////////////
	public void SetRotationByTarget(float speed)
	{
		// if no target 
		if (Target)
		{
			Vector3 vDirection = Target.transform.position;
			// The target is projected to the character's height so turning never tilts the body.
			vDirection.y = transform.position.y;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vDirection-transform.position), speed);
		}
	}
	
	// ////////////////////////////////////
	public virtual void Attack(bool Moving)
	{
		// Check Target
		if (Target == null)
		{
			// With no target, attacking stops and the animation falls back to the current state.
			print("Target is null");

			IsAttack = false;
			SetCurrentAnimation();
			return;
		}

		// Rolling blocks attacks but leaves IsAttack set.
		if (IsRolling)
		{
			return;
		}
		
		WeaponScript weapon;
		// While riding, attacks use the vehicle weapon unless fury mode is on, which uses the hand
		// weapon.
		if (IsRiding)
		{
			// player and in fury mode
			if (GamePlay.Instance().PlayerFuryMode)
			{
				weapon = goCurrentEquipWeapon.GetComponent<WeaponScript>();
			}
			else // normal
			{
				weapon = goVehicle.GetComponent<WeaponScript>();
			}
		}
		else
		{
			weapon = goCurrentEquipWeapon.GetComponent<WeaponScript>();
		}

		if ( weapon == null )
		{
			return;
		}
		
		// blocking bug
		bool IsDying = Target.GetComponent<MobScript>().IsDying;
		// A dying mob is dropped as target so attacks on it stop at once.
		if (IsDying)
		{
			Target = null;
			IsAttack = false;
			SetCurrentAnimation();
			return;
		}

		// 아이템일때는 타겟을 향해 던지는게 아니라 이동 방향으로 던짐
		if(eAttackType == WeaponData.ATTACK_TYPE.ITEM)
		{
			// Items are thrown along the move direction rather than at the target; MoveSpeed as
			// the slerp factor turns fully whenever it is at least 1, since Slerp clamps it.
			SetRotationByPoint(vMovePos, MoveSpeed);
		}
		else
		{
			SetRotationByTarget(1.0f);
		}
		
		if (eAttackType == WeaponData.ATTACK_TYPE.SWORD)
		{
			// A new melee swing starts only when the previous swing clip has finished, using the
			// combo step in CurrentMeleeAttackIndex; damage is applied later by OnAttack through
			// the clip's animation event.
			if (animation.IsPlaying(_attackClipName) == false)
			{
				// 공격모션 4단의 Playing Controll
				_attackClipName = _attackMeleeClipName[CurrentMeleeAttackIndex];
				
				if (IsMove)
				{
					SetMoveAnimation(true, 0.0f);
				}
				else
				{
					SetAttackAnimation(true, 1.0f);
				}
			}
		}
		else if(eAttackType == WeaponData.ATTACK_TYPE.ITEM)
		{
			if(IsMove == false)
			{
				// Items are thrown only while standing and when the weapon is ready; otherwise the
				// idle clip plays once the throw clip has ended.
				if (weapon.IsShootEnable)
				{
					SetThrowAttackAnimation(false, 0.0f);
					weapon.Throwing();
				}
				else if (animation.IsPlaying(_attackClipName) == false)
				{
					SetIdleAnimation(true, 0.0f);
				}
			}
		}
		else
		{
			if(eAttackType == WeaponData.ATTACK_TYPE.GRENADE)
			{
				// Grenades pass false as the last aim flag, other ranged weapons pass true.
				weapon.SetRotateAimByTarget(Target, 1.0f, true, false);
			}
			else
			{
				weapon.SetRotateAimByTarget(Target, 1.0f, true, true);
			}
			
			// play animation
			if (weapon.IsShootEnable)
			{
				// A ready weapon plays the attack clip when standing and the move clip when
				// moving; an unready weapon shows idle while Shooting is still called.
				if (Moving == false)
				{
					SetAttackAnimation(false, 0.0f);
				}
				else
				{
					SetMoveAnimation(true, 0.0f);
				}
			}
			else
			{
				SetIdleAnimation(false, 1.0f);
			}

			// shooting bullet
			weapon.Shooting();
		}
			
		// Attacking while moving also applies movement in the same call.
		if (Moving == true)
		{
			Move();
		}
	}

	// ////////////////////////////////////
	public void Blowup()
	{
		// 스킬중에는 무효
		if(IsPlayer)
		{
			// During a player skill, blowup handling is skipped entirely.
			if ( IsSkilling )
			{
				return;
			}
		}
		
		// replay 블로우업 클립. 진행중에는 무시함.
		if (animation.IsPlaying(_blowupClipName))
		{
			// Called repeatedly while the blowup clip plays; it only finishes the blowup once that
			// clip has stopped.
			return;
		}

		// Ending the blowup restores the normal clip, clears IsBlowup and allows the next
		// knockback.
		BlowupEnd();
	}

	// ////////////////////////////////////
	public void BlowupEnd()
	{
		// reset current idle ani
		SetCurrentAnimation();

		// EnableBlowup is set back to true here and when leaving a wall trigger; OnBlowup ignores
		// knockback while it is false.
		IsBlowup = false;
		EnableBlowup = true;

		// 끝부분에 다른 위치에 닿아 블로우업 되면 밀려나는 현상을 막기위해 중력위치로 옮김
		GetDownPick(transform.position, out vMovePos);
	}

	// ////////////////////////////////////
	public virtual void Idle()
	{
		// Returning to idle also resets the dust timer.
		SetIdleAnimation(true, 0.0f);
		
		// reset trail time
		timePlayer_Move = fMoveDustTimeLife;
	}

	// ////////////////////////////////////
	void OnDying()
	{
		// Guards against running the death clip, sound and cleanup twice.
		if (IsDying == true)
		{
			return;
		}
		
		SetPlayAnimation(_deathClipName, false, 0.0f);
		
		// sound
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnCharacterDying(CharacterType, transform);
		}

		// Set after the clip and sound so OnDamage and blowup handlers ignore this character from
		// here on.
		IsDying = true;
		
		// A character holding the magnetic flag turns the global mode off and removes its effect
		// at once.
		if ( GetComponent<KeronScript>().SpecialMagnetic ) // 버튼 누른 마법사 ( 캐루루 ) 죽는다
		{
			GamePlay.Instance().KururuMagneticMode = false; // 이렇게 해줘야 마그네틱 다른 놈들도 켜지지 않는다
			
			if ( goMagneticEff )
			{
				goMagneticEff.GetComponent<Eff_Life>().timeLife = 0; // 이펙트 생존시간 0으로 세팅 ( 즉각 사라짐 )
				Destroy(goMagneticEff);
			}
		}
		
		// With revival count above zero, death stops at the animation and GUIManager's dead-item
		// handling is skipped.
		if ( GetComponent<KeronScript>().SpecialRevivalCnt > 0 ) // 백호 좌석 착용 유저 - 죽으면 죽는 모션만 행하고 별다른 액션이 없다.
		{	
			return;
		}
		
		// reset
		Singleton<GUIManager>.Instance.ProcessDeadItem();
	}

	// ////////////////////////////////////
	public virtual void OnDrop()
	{
		SetPlayAnimation(_dropClipName, false, 0.0f);
		IsDrop = true;

	}

	// ////////////////////////////////////
	public virtual void Escape()
	{
		// reset playing time
		SetPlayAnimation(_escapeClipName, false, 0.0f);
		IsEscape = true;
	}

	// ////////////////////////////////////
	public virtual void Dead()
	{	
		IsDead = true;
	}

	// ////////////////////////////////////
	public void IncHP(int incHP)
	{
		// Adds HP and clamps to MaxHP; with MaxHP 100, HP 90 and +30 the result is 100.
		HP += incHP;

		// 최대 체력을 넘지 않게 한다.
		if (MaxHP < HP)
		{
			HP = MaxHP;
		}
	}
	
	//------------------------------------------------------------
	public void OnDamage(float dmg)
	{
		// A hit without the trigger flag, so air attacks and rolling still block it.
		OnDamage( dmg, false );
	}

	// ////////////////////////////////////	
	public void OnDamage(float dmg, bool trigger)
	{
		// Each guard below ends the hit with no effect; their order matters because the armor
		// check consumes the armor before the later shield and protect checks are reached.
		if ( IsDying )
		{
			return;
		}
		
		if ( IsDrop )
		{
			return;
		}
		
		if ( IsSkilling )
		{
			return;
		}
		
		// 휴먼, 펑더, 오리엔 - 무적
		if ( GamePlay.Instance().PlayerFuryMode )
		{
			return;
		}
		
		// 방어구 효과시에는 공격에 대해 무시함..
		if ( GamePlay.Instance().EquipArmor )
		{
			// 방어구 사용시에는 사용시간 초기화 시킨다
			SceneManager.GetItemManagerScript().EndArmor();
			// An active armor item absorbs this hit and is ended by it.
			return;
		}
		
		// 실드는 핀치나 펑더에 대해 시간제한, 핀치는 그냥 지속 효과
		if ( GamePlay.Instance().ShieldMode )
		{
			return;
		}
		
		if ( GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.ES_SHIELD) )
		{
			return;
		}
		
		if ( GamePlay.Instance().ProtectMode ) // 예전에 사용하려고 했던거 같은 플래그
		{
			return;
		}
		
		if (IsBlowup)
		{
			return;
		}
		
		// pickingUp(에어모드)에서 충돌검색관련해서 중복실행되지 않기 위해
		if ( !trigger )
		{
			// Hits that do not come from a trigger are ignored during air attacks and rolling;
			// trigger hits skip these two checks.
			if (GamePlay.Instance().IsAirAttacking)
			{
				return;
			}
			if (IsRolling)
			{
				return;
			}
		}
		
		// A second hit inside the short invulnerability window is dropped.
		if (AntiDamage)
		{
			return;
		}

		// resultscene에서 몬스터와의 사투중에 부딪혀서 데미지를 입지 않기 위해
		if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NONE)
		{
			// No damage once a result screen outcome has been set.
			return;
		}
		
		// The latch is set only after every guard passes, so rejected hits never start the
		// invulnerability window.
		AntiDamage = true;
		Invoke("ReleaseAntiDamage", AntiDamageTime);

		// 피격 이펙트 재생
		SceneManager.GetEffectManagerScript().OnEff_Hit_Char(transform, 0);
		
		// sound
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnPlayerDamage(CharacterType, transform);
		}
		
		// While riding, a hit removes the vehicle instead of reducing HP.
		if (IsRiding)
		{
			OnReleaseVehicle();
		}
		else
		{
			// 피가 감소 한다.
			
			// 랭킹 경기를 제외하고 노다운은 양쪽다 적용.
			if ( GameOption.NoDeadMode == false && Singleton<SceneManager>.Instance.SceneType != SceneManager.SCENE.TUTORIAL )
			{
				// The absolute value means a negative damage value still lowers HP; no-dead mode
				// and the tutorial skip the loss but still play the hit reaction below.
				HP -= Mathf.Abs(dmg); // 양수로만..
			}
			
			// HP is floored at 0 before dying; for the player the pause button is also disabled.
			if (HP <= 0.0f)
			{
				HP = 0.0f;
				OnDying();
				
				//ResultFadeLoading 씬에서 이걸호출해서 GUIManager 이 있지도 않을 때 계속호출되었다.
				//Singleton<GUIManager>.Instance.SetPauseBtn가 호출되기때문
				if(IsPlayer)
				{
					Singleton<GUIManager>.Instance.SetPauseBtn(false);
				}
			}
			else
			{
				// A survivable hit plays the piercing reaction clip.
				OnPiercing();
				
			}
			
			// save current HP
			GamePlay.Instance().PlayerCurrentHp = HP;
		}
	}
	
	// ////////////////////////////////////
	void ReleaseAntiDamage()
	{
		AntiDamage = false;
	}

	// ////////////////////////////////////
	public void OnPiercing()
	{
		// Skills block the hit reaction clip.
		if ( IsSkilling )
		{
			return;
		}
		
		SetPlayAnimation(_piercingClipName, false, 0.0f);
		IsPiercing = true;
	}

	// ////////////////////////////////////
	public override void OnBlowup(Vector3 vDir, bool force)
	{
		// 죽으면 아무데도 출력되지 않는다.
		if (IsDead || IsDying)
		{
			// Dead or dying characters never get knocked back.
			return;
		}
		
		// 강제는 아니지만 폭발이 가능한 상태일 때에만 넉백이 되도록
		if (EnableBlowup==false)
		{
			// Knockback is accepted only while EnableBlowup is true, and is also blocked by
			// shield, shield skill, protect mode and rolling.
			return;
		}
		
		// 실드
		if ( GamePlay.Instance().ShieldMode )
		{
			return;
		}
		
		// 다리우스 히마 - 실드같은 것
		if ( GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.ES_SHIELD) )
		{
			return;
		}
		
		if ( GamePlay.Instance().ProtectMode ) // 예전에 보호막 무적 플레그 같은거
		{
			return;
		}
		
		// 구르기 땜에..
		if ( IsRolling )
		{
			return;
		}
		
		// Stores the push direction for the blowup movement handled elsewhere.
		IsBlowup = true;
		SetPlayAnimation(_blowupClipName, false, 0.0f);
		vBlowupDir = vDir;
	}
	
	// ////////////////////////////////////
	public void OnBlowupByTrigger()
	{
		// Trigger knockback skips the shield, protect and rolling checks of OnBlowup and carries
		// no direction.
		if (EnableBlowup == false)
		{
			return;
		}
		
		if ( IsPlayer )
		{
			if ( IsSkilling )
			{
				return;
			}
		}
		
		if (IsDying || IsDead)
		{
			return;
		}
		
		IsBlowup = true;
		SetPlayAnimation(_blowupClipName, false, 0.0f);
		// A zero direction means no push.
		vBlowupDir = Vector3.zero;
	}

	// ////////////////////////////////////
	public void OnAttack()
	{
		// sword attack
		if (eAttackType == WeaponData.ATTACK_TYPE.SWORD)
		{
			// Runs from the melee clip's animation event; it only deals damage with a sword, a
			// target and IsAttack set.
			if (Target == null)
			{
				return;
			}
			
			if (IsAttack)
			{
				MobScript mob = null;

				mob = Target.GetComponent<MobScript>();
				if (mob)
				{
					// Splash range is a float in the table but is passed as an int below, so 2.7
					// becomes 2.
					float splashRange = WeaponData.Instance().Weapon[WeaponIndex].SplashRange;
					
					int weapon_level = 1;
					// With weapon_level fixed at 1 the UpDamage term is multiplied by zero, so
					// damage equals the table Damage.
					float weapon_dmg = WeaponData.Instance().Weapon[WeaponIndex].Damage + (WeaponData.Instance().Weapon[WeaponIndex].UpDamage * (weapon_level - 1));
					mob.OnDamage(weapon_dmg, false, false);
					// The target takes direct damage, then mobs around its position take splash
					// damage.
					Util.SplashAttack(Target.transform.position, "Mob", weapon_dmg, AttackRange, (int)splashRange, Target, false);

					// The fourth swing, index 3, adds a wide blowup around the character.
					if (CurrentMeleeAttackIndex == 3)
					{
						Util.WideBlowupAttack(transform.position, "Mob", splashRange, splashRange, 0, weapon_dmg, false, false);
					}
					
					// 근접공격 모션 4연타
					CurrentMeleeAttackIndex++;
					// The combo index cycles 0, 1, 2, 3 and back to 0 after each successful hit.
					if (CurrentMeleeAttackIndex >= 4)
					{
						CurrentMeleeAttackIndex = 0;
					}
				}
			}
		}
	}
	
	// ////////////////////////////////////
	public void FireToTarget()
	{
		// Fires whichever weapon is active: the vehicle's when riding, else the hand weapon; with
		// neither present nothing happens.
		WeaponScript weapon = null;
		if (IsRiding)
		{
			if (goVehicle)
			{
				weapon = goVehicle.GetComponent<WeaponScript>();
			}
		}
		else
		{
			if ( goCurrentEquipWeapon )
			{
				weapon = goCurrentEquipWeapon.GetComponent<WeaponScript>();
			}
		}
		
		if ( weapon == null )
		{
			return;
		}
		
		if (Target)
		{
			GameObject curTarget = Target.transform.gameObject;
			// Sword and item weapons fire only when the target is within AttackRange.
			if(eAttackType == WeaponData.ATTACK_TYPE.SWORD || eAttackType == WeaponData.ATTACK_TYPE.ITEM)
			{
				if( IsNearDistFromTarget(Target.transform.position, AttackRange) )
				{
					Target = curTarget;
					weapon.Shooting();
				}
				else
				{
					Target = curTarget;
				}
			}
			else
			{
				Target = curTarget;
				
				// Ranged weapons aim at the target first, with grenades passing false as the last
				// aim flag, then fire.
				if(eAttackType == WeaponData.ATTACK_TYPE.GRENADE)
				{
					weapon.SetRotateAimByTarget(Target, 1.0f, true, false);
				}
				else
				{
					weapon.SetRotateAimByTarget(Target, 1.0f, true, true);
				}
				
				weapon.Shooting();
			}
		}
		else
		{
			// With no target, the shot goes straight ahead along the current facing.
			SetRotationByLook(transform.forward, 1.0f);
			weapon.SetRotateAimByDir(transform.forward, 1.0f);
			weapon.Shooting();
		}
	}

	// ////////////////////////////////////
	public virtual void OnSkill(bool timeCheck)
	{
	}

	// ////////////////////////////////////
	public void CheckMoveState(Vector3 MovePos)
	{
		// Collision avoidance ends once the detour point is within 0.5, the collided object is
		// gone, or it is more than four collision radii away; the state then returns to
		// MOVE_TO_PLAYER.
		if (eMoveState == MOVESTATE.COL_ENTITY)
		{
			if (!IsFarDistFromTarget(CollMovePos, 0.5f))
			{
				eMoveState = MOVESTATE.MOVE_TO_PLAYER;
				CollMovePos = Vector3.zero;
			}
			
			if (CollObj == null)
			{
				eMoveState = MOVESTATE.MOVE_TO_PLAYER;
				CollMovePos = Vector3.zero;
			}
			else
			{
				if (IsFarDistFromTarget(CollObj.transform.position, CollRadius*4))
				{
					eMoveState = MOVESTATE.MOVE_TO_PLAYER;
					CollMovePos = Vector3.zero;
				} 
			}
		}
		
		// Wall or building detours end when the horizontal distance to the detour point is at most
		// 0.1, ignoring height.
		if (eMoveState == MOVESTATE.COL_WALL || eMoveState == MOVESTATE.COL_BUILDING)
		{
			Vector3 vCurPos = new Vector3(transform.position.x, 0, transform.position.z);
			Vector3 vDestPos = new Vector3(CollMovePos.x, 0, CollMovePos.z);
			
			float distance = Vector3.Distance(vDestPos, vCurPos);
			if (distance <= 0.1f)
			{
				CollMovePos = Vector3.zero;
				eMoveState = MOVESTATE.MOVE_TO_PLAYER;
			}
		}
	}

	// ////////////////////////////////////
	void OnTriggerEnter(Collider other)
	{
		// Forward and right axes in world space classify where the other collider sits relative to
		// the character.
		Vector3 vPlayerFoward = transform.TransformDirection(Vector3.forward);
		Vector3 vPlayerRight = transform.TransformDirection(Vector3.right);
		
		// Every trigger records the collider as CollObj, whatever its tag.
		CollObj = other.gameObject;
		
		Vector3 vDest = other.gameObject.transform.position - transform.position;

		if (other.CompareTag("Bullet"))
		{
		}
		
		// Friend, Player Character Check
		if (other.CompareTag("Friend") || other.CompareTag("Player"))
		{
			// Only friends or players in front, with a positive dot product against forward, start
			// an entity detour; those behind are ignored.
			if (Vector3.Dot(vPlayerFoward, vDest) > 0)
			{
				eMoveState = MOVESTATE.COL_ENTITY;

				if (Vector3.Dot(vPlayerRight, vDest) > 0)
				{
					// An entity ahead on the right sends the character four collision radii to the
					// left, and one on the left sends it right; an entity exactly ahead leaves
					// CollMovePos unchanged.
					CollMovePos = transform.position - (vPlayerRight * (CollRadius*4));
				}
				else if (Vector3.Dot(vPlayerRight, vDest) < 0)
				{
					CollMovePos = transform.position + (vPlayerRight * (CollRadius*4));
				}
			}
			else // 충돌 무시
			{
			}
		}
	}

	// ////////////////////////////////////
	void OnTriggerExit (Collider other)
	{
		// Player Check And Bullet Check
		if (other.CompareTag("Player"))
		{
		}
		
		// Bullet Check
		if (other.CompareTag("Bullet"))
		{
		}
		
		// Wall Check
		if (other.CompareTag("Wall"))
		{
			// Leaving a wall re-enables knockback.
			EnableBlowup = true;
		}
	}

	//////////////////////////////////////
	void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "Wall")
		{
			Debug.Log("Character - OnCollision Enter - Wall");
		}
	}
	
	// ////////////////////////////////////
	public void SetPosition(Vector3 v)
	{
		transform.position = v;
	}
	
	// ////////////////////////////////////
	public void SetTargetPos(float x, float y, float z)
	{
		// Dead or dying characters ignore new move targets.
		if (IsDead || IsDying)
		{
			return;
		}

		// Setting a target also marks the character as moving.
		IsMove = true;
		vMovePos.x = x;
		vMovePos.y = y;
		vMovePos.z = z;
	}
	
	// ////////////////////////////////////
	public void SetTargetPos(Vector3 vec)
	{
		if (IsDead || IsDying)
		{
			return;
		}

		SetTargetPos(vec.x, vec.y, vec.z);
	}
	
	// ////////////////////////////////////
	public override void SetShow(bool bShow)
	{
		// While riding, the hand weapon stays hidden whatever bShow is; the shadow follows bShow.
		base.SetShow(bShow);

		// visible / invisible weapon
		if (IsRiding)
		{
			// VEHICLE 은 아이템과 상관없이 INDEX로 되어 있기 때문에 장착웹폰으로 처리하는 부부에서는 항상 invisible해야 한다.
			goCurrentEquipWeapon.GetComponent<WeaponScript>().SetShow(false);
		}
		else
		{
			goCurrentEquipWeapon.GetComponent<WeaponScript>().SetShow(bShow);
		}
		
		// visible / invisible shadow
		if (goShadow)
		{
			goShadow.GetComponent<Eff_Life>().SetShow(bShow);
		}
	}

	// ////////////////////////////////////
	public void SetWeaponShow(bool bShow)
	{
		// visible / invisible weapon
		goCurrentEquipWeapon.GetComponent<WeaponScript>().SetShow(bShow);
	}

	// ////////////////////////////////////
	public void DestroyCurrentEquipWeapon()
	{
		Destroy(goCurrentEquipWeapon);
	}

	// ////////////////////////////////////
	public GameObject GetCurrentEquipWeapon()
	{
		return goCurrentEquipWeapon;
	}
	
	// ////////////////////////////////////
	public void SetWeaponLevel(uint Level)
	{
		// Only the player's weapons take levels: the vehicle's when riding, else the hand
		// weapon's.
		if (IsPlayer)
		{
			if (IsRiding)
			{
				goVehicle.GetComponent<WeaponScript>().SetWeaponLevel(Level);
			}
			else
			{
				goCurrentEquipWeapon.GetComponent<WeaponScript>().SetWeaponLevel(Level);
			}
		}
	}
	
	// ////////////////////////////////////
	protected void OnRideVehicle()
	{

		// Lv20 9WHEEL, Lv10 R5, Lv1 CASSIE 순.. 
		if ( SingletonEx<NetworkManager>.Instance.enabledNetwork )
		{
			// With networking and at least one vehicle item, the vehicle index is picked by level
			// thresholds of 20, 10 and 1; level 0 leaves the index unchanged.
			if ( SingletonCShap<GameInven>.Instance.GetVehicleItemCount() > 0 )
			{
				uint _userLv = GamePlay.Instance().GetPlayerLevel();
				if ( _userLv >= 20 ) // 9wheel
				{
					GameNetwork.Instance().Player.EquipVehicleIndex = 2;
				}
				else if ( _userLv >= 10 ) // r5
				{
					GameNetwork.Instance().Player.EquipVehicleIndex = 1;
				}
				else if ( _userLv >= 1 ) // cassie
				{
					GameNetwork.Instance().Player.EquipVehicleIndex = 0;
				}
			}
		}
		
		
		// An index of -1 means no vehicle, and riding does not start.
		int iMyVehicleIdx = GameNetwork.Instance().Player.EquipVehicleIndex;
		
		//우선 탈것으로 타서 맵에 있는 -1 아이템 먹었을때를 위해 방어해둠.
		if ( iMyVehicleIdx == -1 ) return;
		

		if (SceneManager.ItemManager)
		{
			GameObject vehiclePrefab = SceneManager.GetItemManagerScript().VehicleList[iMyVehicleIdx];
			
			// The vehicle prefab comes from ItemManager's list by index and is spawned at the
			// character, then parented to the root bone.
			goVehicle = (GameObject)Instantiate(vehiclePrefab, transform.position, transform.rotation); 
			
			if (goVehicle)
			{
				goVehicle.transform.parent = tBip01.transform;
				goVehicle.transform.position = tBip01.transform.position;
				goVehicle.transform.rotation = tBip01.transform.rotation;
				goVehicle.transform.localScale = tBip01.transform.localScale;
				
				// set hp bar
				goVehicle.GetComponent<VehicleScript>().InitVehicle();
			}
			
			// A hover shadow is added next to the normal one and is removed in OnReleaseVehicle.
			goVehicleShadow = SceneManager.GetEffectManagerScript().OnCloneShadow(gameObject, (int)Shadow.TYPE.HOVER1);
			
			if (Singleton<MissionManager>.Instance)
			{
				Singleton<MissionManager>.Instance.IncCondValueCnt(100008, 1, true);
			}
		}
		
		// The hand weapon is hidden and IsRiding set even when ItemManager is absent and no
		// vehicle is spawned.
		SetWeaponShow(false);
		IsRiding = true;
	}
	
	// ////////////////////////////////////
	protected void OnReleaseVehicle()
	{

		// Releases the vehicle by calling VehicleScript.Destroy rather than destroying the object
		// directly.
		if (goVehicle)
		{
			goVehicle.GetComponent<VehicleScript>().Destroy();
		}
		
		SetWeaponShow(true);
		IsRiding = false;
		
		// Sets the global flag that a vehicle was lost; it is set on every release.
		GamePlay.Instance().VehicleExplosion = true;

		// 풀었다던지 펑꾸도 이팩트가 나오도록
		// 그때마다 필살기가 해제되는 것이 아닌, 필살기 생존시에만 이팩트를 보여준다.
		if (GamePlay.Instance().WeaponFullUpMode)
		{
			// With the weapon full-up mode active, the full-up effect is attached to this
			// character for 2 seconds and the weapon reset.
			GameObject eff = SceneManager.GetEffectManagerScript().goEff_FullupWeapon;
			float effSec = 2;
			eff.GetComponent<Eff_Life>().SetTarget(transform.gameObject, effSec);
			ResetWeapon();
		}

		Destroy(goVehicleShadow);
		
		// 체력 바 떼어내기
		SceneManager.GetGUIManagerScript().DestroyVehicleHPBar();
		
		// The main weapon is equipped again on every release, after any reset above.
		SetMainWeapon();
	}
}
