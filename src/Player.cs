/*
 * Runs the player-controlled character. Each frame, Update checks the state flags in a fixed
 * order, and the first flag that is set handles the frame and returns. Otherwise Update advances
 * fury mode, reads mouse clicks and passes control to either virtual-pad or touch/mouse handling.
 * Most shared state (fury, protect mode, rolling cooldown, attack mode, current HP) lives on
 * GamePlay.Instance(), which this class reads and writes. A self-restarting coroutine started in
 * Awake runs about every 0.02 seconds to check map position, start fury when energy reaches 100,
 * and refresh the label and sound. InitPlayer sets up skills and HP, and OnRevival reuses it with
 * revival set to true.
 */
using UnityEngine;
using System.Collections;
using System;

public class Player : Character
{
	/////////////////////////////// player function ///////////////////////////////
	public bool IsAutoAttacking = false;
	
	private Transform myTransform;
	
	private GameObject PreTarget = null;
	/// <summary>
	/// Double-click detection: PreClickTime holds the previous press time and CurrentClickTime the
	/// latest. Example: presses at 5.00 and 5.20 with DoubleClickTime 0.3 give 0.2 &lt; 0.3, so it
	/// counts as a double click.
	/// </summary>
	private float CurrentClickTime = 0f;
	private float PreClickTime     = 0f;
	
		
	protected Vector3 vPickPos      = Vector3.zero;  //picking 位置
	protected Vector3 vPickStartPos = Vector3.zero;  //picking 시작 위치
	protected Vector3 vRollDir      = Vector3.zero;  //롤링 방향
	/// <summary>
	/// Rebuilt on every rolling frame from the keys, the pad offset or the pick positions, then
	/// normalized and scaled before it is used as the move direction.
	/// </summary>
	protected Vector3 vRollVector   = Vector3.zero;
	
	/// <summary>
	/// Filled by ProcessInput with components of 0.1 or -0.1. The x component is left/right and y
	/// is up/down; y is mapped to world z wherever it drives movement.
	/// </summary>
	protected Vector3 vKeyDir = Vector3.zero;
	
	/// <summary>
	/// Shield effect created when fury starts. EndFuryTime sets its lifetime to zero.
	/// </summary>
	private GameObject goProtectModeEff;
	
	
	// Player Init
    void Awake()
	{		
		myTransform = transform;
		
		// The coroutine is started by name, and it restarts itself by name at the end of each
		// pass, which makes it a repeating loop.
		StartCoroutine("UpdatePlayer");
    }
	
    void Start()
	{
    }

	/// <summary>
	/// Pass revival=false on first setup to apply character scale and shadow. OnRevival passes true
	/// so those steps are skipped while skills, HP, fire state and vehicle are set up again.
	/// </summary>
	public void InitPlayer(bool revival)
	{
		// 게임내에서 스페셜 버튼이 몇번 발동하는지 사용할 것
		// 부활 갱신시도 0으로 세팅할 것
		KeronScript keronScript = (KeronScript)gameObject.GetComponent("KeronScript");
		// A string lookup gives null when the component is absent, so the special reset is skipped
		// in that case.
		if (keronScript)
		{
			keronScript.InitType();
			keronScript.InitSpecial();
		}
		
		// Skill indices are copied from the character table. As the check below shows, -1 means no
		// skill.
		GamePlay.Instance().PlayerPassiveSkillIndex = CharacterData.Instance().Character[CharacterType].PassiveSkillIndex;
		GamePlay.Instance().PlayerActiveSkillIndex  = CharacterData.Instance().Character[CharacterType].ActiveSkillIndex;
		GamePlay.Instance().PlayerActiveSkillIndex2 = CharacterData.Instance().Character[CharacterType].ActiveSkillIndex2;
		
		if (GamePlay.Instance().PlayerPassiveSkillIndex != -1)
		{
			// Only the passive skill is marked here, in row 0 of UseSkillList.
			GamePlay.Instance().UseSkillList[0,GamePlay.Instance().PlayerPassiveSkillIndex] = true;
		}

		//캐릭터별 설정
		if (CharacterType == (int)CharacterData.CHAR_TYPE.TAMAMA) //용병
		{
			SceneManager.GetSkillManagerScript().OnPassive_FastFuryTime((int)SkillManager.SKILL.TAMAMA_FAST_FURYTIME);
		}
		if (CharacterType == (int)CharacterData.CHAR_TYPE.DORORO) //요정:뮐
		{
			// This value becomes the roll cooldown that OnRolling uses for Invoke and
			// AccumRollingTime.
			RollDelayTime = 3.0f;
		}

		// Armor level is set before SetMaxHP, which reads the equipped armor and its level.
		GamePlay.Instance().SetArmorLevel();
		SetMaxHP();
		
		if (!revival)
		{
			// 캐릭터 스케일을 팜에 있는 옵션 값에 맞춰준다.
			float scale = GameOption.CharacterScale;
			
			InitCharacter(scale);
			SetShadow();
		}
		// Starts outside attack mode: sprint move speed and the run clip at 1.5x.
		OnFire(false);
		
		// Vehicle riding happens only in the GAME scene and only while the vehicle has not
		// exploded.
		if ((Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME) && (GamePlay.Instance().VehicleExplosion == false))
		{
			OnRideVehicle();
		}
	}

	/// <summary>
	/// MaxHP is base HP plus armor HP, plus per-level armor upgrades, plus a skill bonus. Example:
	/// base 100 with a 0.1 skill percent gives 10; armor HP 20 with UpHP 5 at level 3 gives
	/// 5*(3-1)=10; MaxHP is 140.
	/// </summary>
	public void SetMaxHP()
	{
		float fArmorHp 		 = 0;
		float fArmorUpHp 	 = 0;
		float fSkillMaxHpUp  = 0;
		
		float CharHp = CharacterData.Instance().Character[CharacterType].MaxHP;
		
		//카르가르 안경 (패시브스킬 27) 
		int _skillEquipIndex = (int)SkillManager.SKILL.HP_UPGRADE;
		if (GamePlay.Instance().IsUseSkill(_skillEquipIndex) )
		{
			float uppercent = SkillData.Instance().GetPercentByIndex(_skillEquipIndex);
			// The skill bonus is a percentage of base character HP only, not of the armor HP.
			fSkillMaxHpUp = CharHp * uppercent;
		}
		
		int armorID = GameNetwork.Instance().Player.EquipArmorIndex;
		if (armorID != -1)
		{
			fArmorHp   	= InvenItemData.Armor[armorID].HP;
			uint lv	    = GameNetwork.Instance().Player.EquipArmorLevel;
			
			//방어구 기본
			if (lv > 1)
			{
				// The lv > 1 guard means level 1 adds nothing. It also keeps the uint subtraction
				// lv - 1 from wrapping when lv is 0.
				fArmorUpHp 	= InvenItemData.Armor[armorID].UpHP * (float)(lv - 1);
			}
		}

		MaxHP = CharHp + fArmorHp + fArmorUpHp + fSkillMaxHpUp;
		
		// A positive stored HP is carried over. Zero or below falls back to full MaxHP.
		if (GamePlay.Instance().PlayerCurrentHp > 0)
		{
			HP = GamePlay.Instance().PlayerCurrentHp;	// 보스 판정시 현재값 사용(자동 HP회복 되지 않도록)
		}
		else
		{
			HP = MaxHP;
		}
	}
	
	public void AddPlayerBottom()
	{
		SceneManager.GetEffectManagerScript().OnPlayerBottom(myTransform);
	}
	

	/// <summary>
	/// Skipped while rolling, so the roll direction Rolling derives from vPickStartPos to vPickPos
	/// stays fixed during the roll. A raycast miss leaves both positions unchanged.
	/// </summary>
	void SetPickPos()
	{		
		if(IsRolling)
			return;
			
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			vPickPos = hit.point;
			vPickStartPos = myTransform.position;
		}
	}
	
	
	/// <summary>
	/// During the result screen, a living player is forced to idle every frame and nothing else
	/// runs.
	/// </summary>
	public override void Update()
    {
        if (GamePlay.Instance().ResultScene)
        {
            if (!IsDying && !IsDead)
            {
                IsAttack = false;
                IsMove = false;
                Idle();
            }
            return;
        }

        // The skill cooldown keeps counting down even when the checks below return early. It can
        // go slightly below zero; the readers only test for > 0.
        if (Singleton<SkillManager>.Instance.SkillAccumTime > 0)
            Singleton<SkillManager>.Instance.SkillAccumTime -= Time.deltaTime;

        // Set by OnRolling to RollDelayTime + 1 and counted down here every frame, including while
        // dead.
        if (GamePlay.Instance().AccumRollingTime > 0)
            GamePlay.Instance().AccumRollingTime -= Time.deltaTime;

        if (IsDead)  return;
		
		// Only the first set flag, in this order, is handled: revival, drop, escape, dying,
		// skilling, blowup, rolling, piercing. Fury time and input below are paused while any of
		// these is set.
		if(IsRevival)
		{
			UpdateRevival();
			return;	
		}
        if (IsDrop)
        {
            Drop();
            return;
        }
        if (IsEscape)
        {
            return;
        }
		if(IsDying)
		{
			Dying();
			return;	
		}
		if(IsSkilling)
		{
			Skill();
			return;	
		}
		if(IsBlowup)
		{
			Blowup();
			return;	
		}
		if(IsRolling)
		{
			Rolling();
			return;	
		}
		if(IsPiercing)
		{
			Piercing();
			return;	
		}
		
		//////////////////////////////////////
		if (GamePlay.Instance().PlayerFuryMode)
		{
			GamePlay.Instance().FuryModeAccumTime += Time.deltaTime;
			// Energy drains from 100 at 10 per second. Example: after 2.5 seconds of fury, energy
			// is 75, and at 10 seconds fury ends with energy at 0.
			GamePlay.Instance().FuryEnergy = (int)(100.0f - (GamePlay.Instance().FuryModeAccumTime * 10.0f));
			
			if (GamePlay.Instance().FuryModeAccumTime >= 10.0f)
			{
				EndFuryTime();
			}
		}
		
		// Holding the button keeps updating the pick target every frame. The press frame also runs
		// the double-click check below.
		if(Input.GetMouseButton(0))
		{
			SetPickPos();
		}
		if(Input.GetMouseButtonDown(0))
		{
			SetPickPos();
			PreClickTime = CurrentClickTime;
			CurrentClickTime = Time.time;
			
			if(CurrentClickTime - PreClickTime < GameOption.DoubleClickTime )
			{
				// Both times are reset so a third quick press starts a new pair instead of
				// counting as another double click.
				CurrentClickTime = 0;
				PreClickTime = 0;
				
				// A double click triggers a roll only in virtual-pad mode. In touch mode it has no
				// extra effect.
				if(GameOption.VirtualPadMode == true)
					OnRolling(false);
			}	
		}

		if (GameOption.VirtualPadMode)
		{
			ProcessVirtualPad();
		}
		else
		{
			ProcessTouchMode();
		}
	}

	public void StartFuryTime()
	{
		// Because UpdatePlayer keeps calling this while energy stays at 100, fury starts on the
		// first tick after the skill ends.
		if (IsSkilling) return;			//스킬사용시는 판단하지 않음

		// This guard stops re-entry. PlayerFuryMode is only set at the end, after setup succeeds.
		if (GamePlay.Instance().PlayerFuryMode) return;
		if (GamePlay.Instance().FinalBossDead) return;

		// Full-up weapon mode is ended first so the fury weapon replaces it. A riding player also
		// gets the vehicle weapon set up again.
		if (GamePlay.Instance().WeaponFullUpMode)
		{
			if (SceneManager.ItemManager)
			{
				SceneManager.GetItemManagerScript().ImmEndFullupWeapon();
			}
			
			if (IsRiding)
			{
				int vWeaponIdx = InvenItemData.Vehicle[GameNetwork.Instance().Player.EquipVehicleIndex].WeaponIdx;
				goVehicle.GetComponent<WeaponScript>().InitWeapon(vWeaponIdx, 1.0f, WeaponScript.WEAPON_CHAR_TYPE.VEHICLE);
			}
		}
			
		if(SceneManager.WeaponManager)
		{
			SetWeapon(WeaponManager.FuryModeWeaponIndex, 0.0f);
		}
		
		if (SceneManager.EffectManager)
		{
			GamePlay.Instance().ProtectMode  = true;
			// The 10-second shield matches the 10 seconds after which Update calls EndFuryTime.
			goProtectModeEff = SceneManager.GetEffectManagerScript().OnEntityFuryShield(myTransform.gameObject, Bip01_Pelvis, 10.0f, 0.0f);
		}
		
		// Temporary speed; EndFuryTime restores it through SetNormalSpeed.
		SetTempMoveSpeed(5.5f);
		
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnFuryTimeStart();
			SceneManager.GetSoundManagerScript().OnFuryTimeVoice(GamePlay.Instance().MainCharType, myTransform);
		}
		
		GamePlay.Instance().PlayerFuryMode = true;
	}
	
	/// <summary>
	/// Reverses StartFuryTime: restores the main weapon, sets speed for the current attack mode,
	/// clears protection and removes the shield effect.
	/// </summary>
	private void EndFuryTime()
	{
		GamePlay.Instance().PlayerFuryMode   = false;
		
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnFuryTimeEnd();
		}
		
		GamePlay.Instance().FuryModeAccumTime = 0.0f;
		SetMainWeapon();
		SetNormalSpeed();
		
		GamePlay.Instance().ProtectMode  = false;
		
		if (goProtectModeEff)		// 분노 모드 만료되기전 보호막 코드 변경으로 포탈 진입이나, 스테이지 클리어시에 보호막이 한동안 남아있는 찌꺼기 현상 제거
		{
			goProtectModeEff.GetComponent<Eff_Life>().timeLife = 0;
		}
	}
	
	/// <summary>
	/// Waits for the revival clip to finish, then clears the flag so Update resumes and grants 3
	/// seconds of protection.
	/// </summary>
	void UpdateRevival()
	{
		if(animation.IsPlaying(_revivalClipName) == true)
			return;
		
		IsRevival = false;
		
		StartProtectMode(3.0f);
	}

	// Mouse Input Process
	Vector3 ProcessInput()
	{
		// AutoFire forces fire on. Otherwise firing lasts only while LeftShift is held.
		if (GameOption.AutoFire)
		{
           OnFire(true);
		}
		else
		{
			if (Input.GetKey(KeyCode.LeftShift))
			{
	            OnFire(true);
	        }
	        else
			{
	            OnFire(false);
	        }
		}
        vKeyDir = Vector3.zero;
        // The else-if chains give Up priority over Down and Left priority over Right when both are
        // held.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            vKeyDir.y = 0.1f;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            vKeyDir.y = -0.1f;
        }
       
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            vKeyDir.x = -0.1f;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            vKeyDir.x = 0.1f;
        }
		// Callers read the vKeyDir field directly; the returned copy is the same value.
		return vKeyDir;
    }
	
	void ProcessVirtualPad()
	{
		if(IsSkilling)
			return;
			
		// Keyboard mode takes arrow keys; otherwise the touch pad's direction is used, and
		// AutoFire can only switch firing on here.
		Vector3 vPad = Vector3.zero;
		
		if(GameOption.KeyboardMode)
		{
			ProcessInput();
			vPad = vKeyDir;
		}
		else
		{
			if(GameOption.AutoFire)
			{
				OnFire(true);
			}
			vPad = Singleton<GUI_TouchPad>.Instance.vMoveDirect;
		}	

		// Get Attack Target
		if (GamePlay.IsAttackMode || GamePlay.Instance().PlayerFuryMode)
		{
			
			// A target is searched only in attack mode or fury, and it is always the closest
			// object tagged Mob.
			Target = FindClosestObject("Mob");	
			
			if(GameOption.AutoAttack)
				AutoAttack();
		}
		else
		{
			IsAutoAttacking = false;
		}
			
		Vector3 vDir = Vector3.zero;
		
		vDir.x =  vPad.x;
		vDir.y = 0;
		vDir.z =  vPad.y;
		
		// Only direction is kept. Example: up plus right keys give (0.1, 0.1), which becomes
		// (0.707, 0, 0.707), so pad magnitude never changes speed.
		vDir.Normalize();
		
		if(IsAutoAttacking)
		{
			if(Target)
				SetRotationByTarget(1.0f);
		}
		else
		{
			if (vDir != Vector3.zero )
				SetRotationByLook(vDir, 0.5f);
		}
		
		if(vPad != Vector3.zero)
		{
			// ProcessMove proposes the next position. If CheckMoveRange rejects it, SlideMove
			// handles the blocked case instead.
			Vector3 vMovePos = ProcessMove(vDir);		
			if(CheckMoveRange(vMovePos))
				ApplyMove(vMovePos);
			else
				SlideMove(vMovePos);
				
			IsMove = true;
		}
		else
		{
			IsMove = false;
		}	
		
		WeaponScript _weapon = goCurrentEquipWeapon.GetComponent<WeaponScript>();
		// Without a WeaponScript the method returns here, so the animation choice and the key
		// shortcuts below are skipped too.
		if (_weapon == null) return;	
		
		// Follow Mob		
		if ( (IsAutoAttacking) && (Target) )
		{
			if(!IsRolling) 
			{
				if (IsNearDistFromTarget (Target.transform.position, AttackRange) || GamePlay.IsAttackMode || GamePlay.Instance().PlayerFuryMode)
				{
					if (vPad == Vector3.zero)
					{
						if (_weapon.IsShootEnable == true)
						{
							if (GamePlay.IsAttackMode || GamePlay.Instance().PlayerFuryMode)
							{
								SetAttackAnimation(false, 0.0f);
							}
							
							FireToTarget();
	
						}
						else
						{
							if (!animation.IsPlaying(_attackClipName) == true)
							{
								SetIdleAnimation(true, 0.0f);
							}
						}
					}
					else
					{
						SetMoveAnimation(true, 0.5f);
						if (_weapon.IsShootEnable == true)
						{
							FireToTarget();
						}
					}
				}
				else
				{
					if (vPad == Vector3.zero)
					{
						SetIdleAnimation(true, 0.0f);
					}
					else
					{
						SetMoveAnimation(true, 0.5f);
					}
				}
			}
		}
		// Free Attack
		else
		{
			if(!IsRolling)
			{
				// Free attack fires every frame in attack mode whether or not there is a target.
				// The animation depends only on whether the pad is moved.
				if(GamePlay.IsAttackMode)
				{
					FireToTarget();
					
					if (vPad == Vector3.zero)
					{
						SetAttackAnimation(false, 0.0f);
					}
					else
					{
						SetMoveAnimation(true, 0.5f);
					}
				}
				else
				{
					if (vPad == Vector3.zero)
					{
						SetIdleAnimation(true, 0.0f);
					}
					else
					{
						SetMoveAnimation(true, 0.5f);
					}
				}
			}
		}
		
		// Specials
		if(Input.GetKeyUp(KeyCode.X))
		{
			OnSkill(true);
		}
		
		if(Input.GetKeyUp(KeyCode.Z))
		{
			SceneManager.GetItemManagerScript().MoaArmageddon();
		}
		
		if(Input.GetKeyUp(KeyCode.C))
		{
			OnRolling(false);
		}
		
		if(Input.GetKeyUp(KeyCode.W))
		{
			ChangeWeapon();
		}
		if(Input.GetKeyUp(KeyCode.E))
		{
			SceneManager.GetItemManagerScript().OnHPDrink();
		}
	}
	
	/// <summary>
	/// Picking sets Target, IsAttack and IsMove from mouse clicks. Attacking while moving uses fire
	/// speed with the run clip at 1.0, and plain movement uses sprint speed at 1.5, the same pairs
	/// OnFire applies.
	/// </summary>
	void ProcessTouchMode()
	{
		Picking();
		
		if(GameOption.AutoAttack)
				AutoAttack();
		
		// attack
		if(IsAttack)
		{
			if(IsMove)
			{
				SetFireMoveSpeed();
				animation[_runClipName].speed = 1.0f;
				Attack(true);
			}
			else
			{
				Attack(false);
			}
		}
		// move
		else if(IsMove)
		{
			SetSprintMoveSpeed();
			animation[_runClipName].speed = 1.5f;
			Move();
		}
		else
		{
	      Idle();
		}
	}
	
	/// <summary>
	/// Only sets the flags when a mob exists; it never clears them.
	/// </summary>
	void AutoAttack()
	{
		Target = FindClosestObject("Mob");	
		if(Target)
		{
			IsAutoAttacking = true;
			IsAttack = true;
		}
	}
	
	/// <summary>
	/// Each pass waits 0.02 seconds, does its checks, then starts a fresh copy of itself.
	/// </summary>
	IEnumerator UpdatePlayer()
	{
		yield return new WaitForSeconds(0.02f);
		CheckSafeMapPosition();
		
		if (GamePlay.Instance().FuryEnergy >= 100)
		{
			StartFuryTime();
			
			if (SceneManager.GUIManager)
			{
				SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.FURY_TIME);
			}
		}
		
		UpdateLabel(GameOption.PlayerName);
		UpdateSound();
		
		StartCoroutine("UpdatePlayer");
	}
	
	/// <summary>
	/// Waits one second and restarts itself. Once OnSkill starts it, it keeps looping.
	/// </summary>
	IEnumerator UpdatePlayerSkill()
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine("UpdatePlayerSkill");
	}
	
	/// <summary>
	/// Waits for the drop clip, then blends to idle and clears IsDrop so Update returns to normal
	/// handling.
	/// </summary>
	void Drop()
	{
		if(animation.IsPlaying(_dropClipName) == true)
			return;
		
		SetIdleAnimation(true, 0.5f);
		IsDrop = false;
	}
	
	/// <summary>
	/// Waits for the piercing clip, restores the current animation and clears the flag.
	/// </summary>
	void Piercing()
	{
		if(animation.IsPlaying(_piercingClipName) == true)
			return;	
		
		SetCurrentAnimation();
		IsPiercing = false;	
	}

	public void OnRolling(bool IsIcon)
	{
		if (GamePlay.Instance().EnableRolling == false)
			return;		
		if(IsDead == true || IsDying == true)
			return;
		if(IsSkilling == true)
			return;	
		if(IsRolling == true)
			return;	
		if(IsRiding == true)
			return;	
		if(IsBlowup == true)
			return;
			
		if(Camera.main == null)
		{
			return;
		}
		
		if (GamePlay.Instance().ResultScene == true)
		{
			return;
		}
		
		// Roll direction is the touch position minus the pad centre. Inside this branch actRolling
		// ends up true unless keyboard mode is on or the roll came from the icon.
		if(GameOption.VirtualPadMode)
		{
			Vector3 CenterPos = Singleton<GUI_TouchPad>.Instance.vCenterPos;
			Vector3 MousePos = Singleton<GUI_TouchPad>.Instance.vMousePos;
			vRollDir = MousePos - CenterPos;
		
			bool actRolling = false;
			
			if(GameOption.Mobile)
				actRolling = true;
			
			if(!GameOption.Mobile && GameOption.VirtualPadMode)
				actRolling = true;
				
			if(GameOption.KeyboardMode)
				actRolling = false;
			
			if(IsIcon)
				actRolling = false;
			
			if(actRolling)
			{
				// Example: an offset of (0.25, 0.1) has x >= 0.2, so no roll happens, while (-0.5,
				// -0.5) rolls if the pad is being touched.
				if(vRollDir.x >= 0.2f || vRollDir.y >= 0.3f)
				{
					return;
				}
				if(!Singleton<GUI_TouchPad>.Instance.IsPadTouching())
				{
					return;	
				}
			}
		}
		
		SetPlayAnimation(_rollClipName, false, 0);
		SceneManager.GetSoundManagerScript().OnCharacterRolling(CharacterType, myTransform ); 
		
		// From the next frame, Update sends control to Rolling until the roll clip ends.
		IsRolling = true;

        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL )
        {
            Singleton<TutorialScene>.Instance.IncRepeatValue(TutorialScene.TUTORIAL_TYPE.ROLL, 1);
        }
		
		// Rolling is disabled until Invoke calls EnableRolling after RollDelayTime. Example: 3.0
		// seconds for the type set in InitPlayer, with AccumRollingTime set to 4.0.
		GamePlay.Instance().EnableRolling = false;
        GamePlay.Instance().AccumRollingTime = RollDelayTime + 1.0f;
		Invoke ("EnableRolling", RollDelayTime);
	}
	
	void EnableRolling()
	{
		GamePlay.Instance().EnableRolling = true;
	}
	
	/// <summary>
	/// When the clip ends, the pick and move targets are set to the current position so Move does
	/// not head for an old click afterwards.
	/// </summary>
	void Rolling()
	{
		if(animation.IsPlaying(_rollClipName) == false)
		{
			IsRolling = false;
			
			vPickPos = myTransform.position;
			vMovePos = vPickPos;
		}
		else
		{
			Vector3 vMovePos = Vector3.zero;
			
			if(GameOption.VirtualPadMode)
			{
				if(GameOption.KeyboardMode)
				{
					vRollVector.x = vKeyDir.x;
					vRollVector.y = 0;
					vRollVector.z = vKeyDir.y;
				}
				else
				{
					vRollVector.x = vRollDir.x;
					vRollVector.y = 0;
					vRollVector.z = vRollDir.y;
				}
			}
			else
			{
				vRollVector = vPickPos - vPickStartPos;
				vRollVector.y = 0;
			}
			
			vRollVector.Normalize();
			// Example: at deltaTime 0.02 the scale is 1 + 0.01/0.02 = 1.5, and at 0.01 it is 2.0.
			vRollVector *= 1.0f + (0.01f / Time.deltaTime);
			
			// Turn rate 5.0 is ten times the 0.5 used for normal pad movement.
			SetRotationByLook(vRollVector, 5.0f);
			
			vMovePos = ProcessMove(vRollVector);		
			if(CheckMoveRange(vMovePos))
				ApplyMove(vMovePos);
			else
				SlideMove(vMovePos);
		}
	}
	
	
	// Mouse Picking
	void Picking()
	{
		// Picking stops during scripted sequences. A hit on the player's own collider changes
		// nothing.
		if(GamePlay.Instance().IsScripting)
		{
			return;
		}
		
		if(Camera.main == null)
		{
			Debug.Log("main camera is null !!");
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit))
		{
			if (hit.transform.gameObject.tag == "Player")
			{
				return;
			}
			// The look point follows every hit, even without a click.
			vRotPos	= hit.point;
			if(Input.GetMouseButtonDown(0)) 
			{
				// Clicks over the NGUI interface do not pick anything in the world.
				if(UICamera.IsMouseOver == true)
					return;
				
				if(hit.transform.gameObject.tag == "Mob")
				{
					GameObject t = hit.transform.gameObject;
					
					GameEntity MobComponent = (GameEntity)t.GetComponent("GameEntity");
					bool isDying = MobComponent.IsDying;
					
					if (isDying)
					{
						return;
					}
					// Sword and item weapons attack a clicked mob only when it is within
					// AttackRange; otherwise they just record it as Target. Other weapon types
					// attack at once.
					if (eAttackType == WeaponData.ATTACK_TYPE.SWORD || eAttackType == WeaponData.ATTACK_TYPE.ITEM)
					{
						if(IsNearDistFromTarget(hit.transform.position, AttackRange))
						{
							Target	= t;
							IsAttack = true;
						}
						else
						{
							Target	= t;
						}
					}
					else
					{
						Target = t;
						IsAttack = true;
					}
				}
				else if(hit.transform.gameObject.tag == "HeightMap")
				{
					// Move
					if(IsSkilling == false)
					{		
						// Holding LeftControl while clicking the ground keeps the previous move
						// target.
						if (Input.GetKey (KeyCode.LeftControl))
						{
							return;
						}

						vPickPos	= hit.point;
						vMovePos 	= vPickPos;
						IsMove 		= true;
						
						if (IsRolling == false)
							SetMoveAnimation(true, 0.5f);
					}
				}
				else
				{
					IsMove		= false;
					SetIdleAnimation(myTransform, 0.5f);
				}
			}
		}
	}
	
	// Sticking By Mob
	public void Sticking()
	{
		GetDownPick(Target.transform.position, out vPickPos);
		
		vMovePos = vPickPos;
		IsMove = true;
	}
	
	public override void Move()
	{
		if(IsSkilling || IsBlowup)
			return;
		
		// Outside defence mode, CheckMoveState picks the destination: the clicked point for
		// MOVE_TO_PLAYER, otherwise CollMovePos.
		if (GamePlay.Instance().DefenceMode == false)
		{
			CheckMoveState(vMovePos);
			if (eMoveState == MOVESTATE.MOVE_TO_PLAYER)
			{
				vMovePos = vPickPos;
			}
			else
			{
				vMovePos = CollMovePos;
			}
		}
		
		float dis = Vector3.Distance(vMovePos, myTransform.position);
		
		// Within 0.1 units of the destination the move ends, and the player idles only if not
		// attacking.
		if(dis > 0.1f)
		{
			base.Move();
			
			if(!IsRolling)
			{
				if(IsAttack)
				{
					if(eAttackType == WeaponData.ATTACK_TYPE.ITEM)
					{
						SetMoveAnimation(true, 0.5f);	// 폭탄 투척스킬시, 루프타임 이력배치 오류 수정
					}
					else
					{
						// A zero blend while attacking switches to the run clip at once. The item
						// weapon uses 0.5 instead.
						SetMoveAnimation(true, 0.0f);
					}
				}
				else
				{
					SetMoveAnimation(true, 0.5f);
				}
			}
		}
		else
		{
			IsMove = false;
			
			if(!IsAttack)
				Idle();
		}
	}
	
	public override void Attack(bool Moving)
	{
		if(IsRolling || IsBlowup || IsSkilling)
			return;
		
		if( IsDying == true || IsDead == true )
			return;
		
		if (Target)
		{
		}
		else
		{
			// With no target, IsAttack is cleared so touch mode falls back to moving or idling on
			// the next frame.
			IsAttack = false;
			return;
		}
	
		base.Attack(Moving);
	}
	
	public override void Idle()
	{
		// Sword and item weapon types, and any attacking state, skip idling entirely and leave
		// IsMove unchanged.
		if(eAttackType != WeaponData.ATTACK_TYPE.SWORD && eAttackType != WeaponData.ATTACK_TYPE.ITEM && IsAttack == false)
		{
			IsMove = false;
			base.Idle();
		}
	}
	
	
	public void Reset()
	{
		myTransform.position = new Vector3(0, 0.7f, 0);
	}

	public void ClearTargetMob()
	{
		Target = null;
	}
	
	// Player Dying : 죽는 중
	void Dying()
	{
		if(animation.IsPlaying(_deathClipName) == true)
			return;	//	아직 모션중
			
		KeronScript _RevivalSpecial = (KeronScript)gameObject.GetComponent("KeronScript");
		
		if(_RevivalSpecial.SpecialRevivalCnt > 0)
		{
			//	반복 특수능력
			
			OnRevival();	//	부활 함수 호출
			
			_RevivalSpecial.SpecialRevivalCnt -= 1;
			
			if(_RevivalSpecial.SpecialRevivalCnt < 0)
				_RevivalSpecial.SpecialRevivalCnt = 0;
		}	
		else
		{
			//	완전사망
			Dead();
		}
	}
	
	public override void Dead()	//	Player Dead : 완전사망
	{
		// From now on Update returns right after the cooldown timers.
		IsDead = true;
				
		if (SceneManager.EffectManager)
		{
			SceneManager.GetEffectManagerScript().OnEff_Dead_Char(myTransform, CharacterType);		//캐릭터별 사망 이펙트
		}
	}
	
	// Player Skill
	void Skill()
	{
		if(animation.IsPlaying(_skillClipName) == false)
		{
			// 스킬 끝났을때
			SetCurrentAnimation();
			IsSkilling = false;
			EnableBlowup = true;
			
			SetWeaponShow(true);
			
			//KeronScripts 에서 스킬 생성후 일정시간 후 지우도록 체크
			KeronScript keronScript = (KeronScript)gameObject.GetComponent("KeronScript");
			if (keronScript)
			{
				keronScript.DestroySkill3();
			}

			
			//스킬 사용이후 3초 무적
			StartProtectMode(3.0f);
			
		}
		else
		{
			//보스 우선 타겟팅
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				// A click on a mob that is not dying overrides the current skill target.
				if(Input.GetMouseButtonDown(0)) 
				{
					if(hit.transform.gameObject.tag == "Mob")
					{
						GameObject t = hit.transform.gameObject;
						
						GameEntity MobComponent = (GameEntity)t.GetComponent("GameEntity");
						bool isDying = MobComponent.IsDying;
						
						if (!isDying)
						{
							Target = t;
						}
					}
				}
			}
			
			
			// 타겟 없을때
			bool noTarget = false;
			
			if(Target == null)
			{
				noTarget = true;
			}
			else
			{
				bool isDying = Target.GetComponent<GameEntity>().IsDying;
				if (isDying == true)
				{
					noTarget = true;
				}
			}
			
			//타겟이 없으면 다시
			if(noTarget)
			{
				// A missing or dying target is replaced with the nearest mob, which may also be
				// none.
				Target = FindClosestObject("Mob");
				
				if(Target)
				{
					noTarget = false;
				}
			}
			
			KeronScript keronScript = (KeronScript)gameObject.GetComponent("KeronScript");
			if (keronScript)
			{				
				keronScript.UpdateSkill(Target);
				
				if (Target)
				{
					// Faces the target. With no target, SetRotationByPoint is called with
					// Vector3.zero.
					SetRotationByTarget(0.1f);	
				}
				else
				{
					SetRotationByPoint(Vector3.zero, 0.1f);
				}
			}
		}	
	}

	/// <summary>
	/// Returns early on any blocking state or condition, so the skill starts only when none of them
	/// apply.
	/// </summary>
	public override void OnSkill(bool timeCheck)
	{
		if (IsDying == true)
		{
			return;	
		}
		if (IsBlowup == true)
		{
			return;
		}
		if (IsDrop == true)
		{
			return;
		}		
		if (IsSkilling == true)
		{
			return;
		}
		if (IsRiding == true)
		{
			return;
		}
		if (Camera.main == null)
		{
			return;
		}
		
		//각 캐릭터별로 사용하는 스페셜 는력이 틀리다
		if (CharacterType >= 5)
			return;
		
		// Keyboard X passes true, which respects the cooldown. Callers passing false bypass it.
		if (timeCheck == true)
		{
			if (Singleton<SkillManager>.Instance.SkillAccumTime > 0)
			{
				return;
			}
		}
		
		if (GamePlay.Instance().ResultScene == true)
		{
			return;
		}
		
		if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NONE)
		{
			return;
		}
		
		if (GamePlay.Instance().PlayerFuryMode == true)
		{
			return;
		}
		
		// In the tutorial the skill works only during the USE_SKILL step, and that step records
		// that it was used.
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
		{
			uint type = Singleton<TutorialScene>.Instance.GetCurrentType();
			if (type != (uint)TutorialScene.TUTORIAL_TYPE.USE_SKILL)
				return;
			
			Singleton<TutorialScene>.Instance.SetUseSkill(true);
		}
		
		if (GamePlay.Instance().WeaponFullUpMode)
		{
			if (SceneManager.ItemManager)
			{
				SceneManager.GetItemManagerScript().ImmEndFullupWeapon();
			}
		}
		
		// 스킬 시작	
		IsMove = false;
		IsAttack = false;
		IsSkilling = true;
		// EnableBlowup stays off for the whole skill; Skill turns it back on when the clip ends.
		EnableBlowup = false;
		
		// Starts the cooldown that Update counts down and the timeCheck test reads.
		Singleton<SkillManager>.Instance.SkillAccumTime = Singleton<SkillManager>.Instance.SkillTime;
		
		SetWeaponShow(false);
		
		///////////////////
		StartCoroutine("UpdatePlayerSkill");
		SetPlayAnimation(_skillClipName, false, 0.0f);
		
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnSkillVoice(CharacterType, myTransform);
			SceneManager.GetSoundManagerScript().OnSkillReady(CharacterType, myTransform);
		}
		
		//KeronScripts 에서 스킬 생성
		KeronScript keronScript = (KeronScript)gameObject.GetComponent("KeronScript");
		if (keronScript)
		{
			keronScript.InitSkill3(WeaponIndex);
		}
		 
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME)
		{
			if (Singleton<MissionManager>.Instance)
			{
				Singleton<MissionManager>.Instance.IncCondValueCnt((uint)MissionManager.CONDITION_TYPE.PLAY_USE_SKILL, 1, true);
			}
		}
	}
	
	/// <summary>
	/// Clears the death flags. OnRevival calls it before InitPlayer.
	/// </summary>
	public void Continue()
	{
		IsDead 	= false;
		IsDying = false;
	}
	
	public void OnRevival()
	{
		Continue();
		InitPlayer(true);
		
		// Update now sends control to UpdateRevival, which grants protection after the revival
		// clip.
		IsRevival = true;
		
		SetPlayAnimation(_revivalClipName, false, 1.0f);
		
		SceneManager.GetEffectManagerScript().OnEff_Revival(myTransform);
		
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnRevivalDororo();
		}
	}
	
	public void OnChangePlayer()
	{
		// Cycles through types 0 to 4. Example: type 2 becomes 3, and type 4 wraps to 0.
		int NewCharacterType = CharacterType + 1;
		if (NewCharacterType >= 5)
		{
			NewCharacterType = 0;
		}
		
		OnChangePlayer(NewCharacterType);
	}
	
	public void OnChangePlayer(int CharIdx)
	{
		IsDead 	= false;
		IsDying = false;
		
		if (SceneManager.CharacterManager)
		{
			SceneManager.GetCharacterManagerScript().CreateChangePlayer(myTransform, CharIdx);
		}
		
		/////////////////////////////// GameEntity ///////////////////////////////////
		Destroy(gameObject);
		DestroyCurrentEquipWeapon();
		
		GamePlay.Instance().EnableChangePlayer = false;
		// Records one use of the character change and blocks further changes.
		GamePlay.Instance().UsedChangePlayerCnt = 1;
		
		if (Singleton<MissionManager>.Instance)
		{
			Singleton<MissionManager>.Instance.IncCondValueCnt((uint)MissionManager.CONDITION_TYPE.PLAY_TRANSFOR_SKILL, 1, true);
		}
	}
	
	public void OnRentalPlayer()
	{
		IsDead 	= false;
		IsDying = false;
		
		// Random.Range with integer bounds excludes the upper bound, so the type is 1 to 4 and
		// never 0.
		int type = UnityEngine.Random.Range(1, 5);
		
		Singleton<CharacterManager>.Instance.CreateChangePlayer(myTransform, type);
		
		/////////////////////////////// GameEntity ///////////////////////////////////
		Destroy(gameObject);
		DestroyCurrentEquipWeapon();
	}
	
	public void SetStop()
	{
		IsMove = false;
		// Setting the pick target to the current position keeps later movement from resuming
		// toward an old click.
		vPickPos = myTransform.position;
	}
		
	public void OnFire(bool fire)
	{
		// During the tutorial's move-while-fire step calls are ignored, so attack mode keeps its
		// current value.
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
		{
			uint type = Singleton<TutorialScene>.Instance.GetCurrentType();
			if (type == (uint)TutorialScene.TUTORIAL_TYPE.USE_MOVE_WHILE_FIRE)
				return;
		}
		
		if (fire)
		{
			GamePlay.IsAttackMode = true;
			SetFireMoveSpeed();
			animation[_runClipName].speed = 1.0f;
		}
		else
		{
			GamePlay.IsAttackMode = false;
			SetSprintMoveSpeed();
			animation[_runClipName].speed = 1.5f;
		}
	}
	
	/// <summary>
	/// Restores the speed that matches the current attack mode. EndFuryTime uses it after fury's
	/// temporary speed.
	/// </summary>
	public void SetNormalSpeed()
	{
		if (GamePlay.IsAttackMode)
		{
			SetFireMoveSpeed();
		}
		else
		{
			SetSprintMoveSpeed();
		}
	}
		
	public void StartProtectMode(float time)
	{
		GamePlay.Instance().ProtectMode  = true;
		// Cancelling first keeps only the newest timer, so an earlier call cannot clear the
		// protection that a later one started.
		CancelInvoke("EndProtectMode");
		Invoke("EndProtectMode", time);
		
		// With a pelvis bone, a shield is attached there with a 0.4-second delay. Otherwise an
		// item-style shield is used on the whole object.
		if(Bip01_Pelvis)
		{	
			float delyTime = 0.4f;
			SceneManager.GetEffectManagerScript().OnEntityShield(myTransform.gameObject, Bip01_Pelvis, time, 1.0f, delyTime);
		}
		else
		{	
			SceneManager.GetEffectManagerScript().OnItemShieldMode(myTransform.gameObject, time, false, 0.5f);
		}
	}
	
	/// <summary>
	/// Called only through Invoke from StartProtectMode.
	/// </summary>
	void EndProtectMode()
	{
		GamePlay.Instance().ProtectMode  = false;
	}
}
