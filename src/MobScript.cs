/*
 * Drives one enemy mob through its whole life: stats scaled from the mob table, spawning, finding
 * a target, moving, attacking, taking hits and dying. InitMonster reads the MobData row picked by
 * MobIndex, adjusts it for map level, Infinity mode and active skills, then starts the
 * UpdateMonster coroutine, which picks a target every UpdateTime seconds. Each frame Update calls
 * UpdateAnimation, which decides between moving and attacking and invokes Move or Attack 0.2
 * seconds later. Damage goes through OnDamage, which can trigger a knockback or Dying; Dying
 * scores the kill, and Update calls Dead once the death clip has finished. Charm, mind control,
 * blackhole pull and blowup override the normal chase through flags checked along this path.
 */
using UnityEngine;
using System;
using System.Collections;

public class MobScript : GameEntity
{
    /// <summary>
    /// Row index into MobData.Instance().MobArray; every stat, clip name, score and gold value is
    /// read from that row.
    /// </summary>
    public int MobIndex;
    public bool IsScripting;
    public float ShieldOffsetY;
	/// <summary>
	/// Ground point filled in by GetDownPick during Move and CharmMove; its y becomes the mob's
	/// height when the step is allowed.
	/// </summary>
	protected Vector3 vPickDown;
	
	protected float AttackDamage;
	protected float AttackRange;
	protected float AttackDelay;
	
	protected Transform BulletManager;
	protected bool EnableRange;
	protected Transform Bip01_Pelvis = null;
    /// <summary>
    /// Decides the attack path: MELEE damages the target directly in OnMeleeAttack, any other type
    /// fires through the BulletManager weapon.
    /// </summary>
    protected WeaponData.ATTACK_TYPE eAttackType = WeaponData.ATTACK_TYPE.MELEE;

	public Transform trShadowDummy;
    protected float RotateSpeed { get; set; }
    protected bool InitComplete = false;
    /// <summary>
    /// Set while a rapid-cool effect freezes the mob, so the normal colour is restored only once,
    /// when the effect ends.
    /// </summary>
    protected bool IsRapidCool = false;
    /// <summary>
    /// When set, FindAttackTarget aims at SkillManager's charmed mob, as long as one still exists.
    /// </summary>
    protected bool IsTargetCharm = false;
    private Transform Eff_Targeting;
    /// <summary>
    /// While true, OnDamage ignores hits unless the caller passes PassProtect; lasts
    /// ProtectModeTime seconds after the mob appears.
    /// </summary>
    private bool ProtectMode = false;
    const float ProtectModeTime = 1.0f;
    public bool IsBoss = false;
    /// <summary>
    /// Set once the blackhole has pulled the mob within 2 units; if the blackhole then ends, the
    /// mob dies instead of walking away shrunk.
    /// </summary>
    private bool IsPullBlackhole = false;
    public bool IsRandomMob { get; set; }
    public bool IsCharm { get; set; }

    public bool IsDouble = false;

    protected GameObject goShadow;
    private Transform myTransform;
    public UILabel damageText;
    /// <summary>
    /// Remembered from the last OnDamage call so ProcessDead can tint a mob killed by fire.
    /// </summary>
    private bool IsDeadByFire;
    public float FuryEnergy = 1f;
    /// <summary>
    /// Gates same-type mob avoidance in OnTriggerEnter.
    /// </summary>
    private bool EnableCollMob = true;
    /// <summary>
    /// False while a melee swing's AttackDelay is running; EnableDelay turns it back on, and Attack
    /// idles instead of swinging until then.
    /// </summary>
    private bool IsEnableDelay = true;
    /// <summary>
    /// Cleared during a melee swing so an out-of-range target does not clear IsAttack mid-swing in
    /// UpdateAnimation.
    /// </summary>
    public bool EnableMove = true;
    /// <summary>
    /// Pull speed of the Zion blackhole; it is carried across frames and only grows, so the pull
    /// speeds up the longer it lasts.
    /// </summary>
    private float Speed = 0.0001f;
    /// <summary>
    /// Interval in seconds between UpdateMonster passes.
    /// </summary>
    public float UpdateTime = 0.2f;

	void Awake()
	{
		// Caches the transform so the per-frame code does not look it up each time.
		myTransform = transform;
	}

	public virtual void Start()
	{
		// InitMonster sets InitComplete at its end, so a mob already set up by another caller is
		// not set up twice.
		if(InitComplete != true)
		{
			InitMonster();
		}

	}

    public void SetPosition(Vector3 vec)
    {
        this.transform.position = vec;
    }

	public virtual void InitMonsterWeapon()
	{
		// Only ranged mobs have a BulletManager child; melee mobs keep BulletManager null, which
		// Attack checks.
		if (eAttackType != WeaponData.ATTACK_TYPE.MELEE)
		{
            BulletManager = myTransform.FindChild("BulletManager");
            BulletManager.GetComponent<WeaponScript>().InitWeapon(MobIndex, 1.0f, WeaponScript.WEAPON_CHAR_TYPE.MOB);
		}
	}

	public virtual void InitMonster()
	{
		// Parses the mob table on first use so the MobArray lookups below have data.
		if (MobData.Instance().MonsterParseComplete != true)
		{
			MobData.Instance().ParseMobTable();
		}

		IsDying	= false;
		IsDead = false;

        // Level used for stat scaling: clear count in Infinity mode, map level otherwise.
        uint mapLv = 0;

        if (GamePlay.InfinityMode)
        {
            mapLv = GamePlay.Instance().ClearCount;
        }
        else
        {
            mapLv = GamePlay.Instance().MapLevel;
        }	

		// Each level adds 20% of the base HP. Example: base 100 at level 5 gives 100*5*0.2 = 100
		// extra, so MaxHP 200; Infinity mode then adds 30% for 260.
		float	fMaxHp		= MobData.Instance().MobArray[MobIndex].MaxHP * mapLv * 0.2f;
		MaxHP						= MobData.Instance().MobArray[MobIndex].MaxHP + fMaxHp;
		
		if (GamePlay.InfinityMode)
		{
            float fHpRate = MaxHP * 30f / 100f;
            MaxHP += fHpRate;
		}

        int skillIndex = (int)SkillManager.SKILL.MOB_HP_DEBUFF;

        // The skill percent is used as a fraction of MaxHP: a percent of 0.1 would take 260 down
        // to 234.
        if (GamePlay.Instance().IsUseSkill(skillIndex))
        {
            float fDecRate = SkillData.Instance().GetPercentByIndex(skillIndex);
            float fDamageRate = MaxHP * fDecRate;

            MaxHP = MaxHP - fDamageRate;
        }

		// HP starts full only after all modifiers, so the debuff lowers both current and maximum
		// HP.
		HP							= MaxHP;
		
		// Move speed grows by 20% of base per level, like HP, and Infinity mode then adds another
		// 20% of the result.
		float fMoveSpeed 		= MobData.Instance().MobArray[MobIndex].MoveSpeed * mapLv * 0.2f;
		MoveSpeed 				= MobData.Instance().MobArray[MobIndex].MoveSpeed + fMoveSpeed;
		
		if (GamePlay.InfinityMode)
		{
            float fMvRate = MoveSpeed * 0.2f;
			MoveSpeed += fMvRate;
		}
		
		// Attack damage is not scaled by level; only Infinity mode raises it, by 30%.
		AttackDamage			= MobData.Instance().MobArray[MobIndex].AttackDamage;
		
		if (GamePlay.InfinityMode)
		{
            float fDmgRate = AttackDamage * 30f / 100f;
            AttackDamage += fDmgRate;
		}
		
		AttackRange				= MobData.Instance().MobArray[MobIndex].AttackRange;

        skillIndex = (int)SkillManager.SKILL.MOB_RANGE_DOWN;

        // The range debuff shortens reach by the skill percent of AttackRange, so the mob must
        // come closer before switching to attack.
        if (GamePlay.Instance().IsUseSkill(skillIndex))
        {
            float fDecRate = SkillData.Instance().GetPercentByIndex(skillIndex);
            float fDamageRate = AttackRange * fDecRate;

            AttackRange = AttackRange - fDamageRate;
        }
		
		// Attack delay grows with level, so higher-level mobs wait longer between melee swings.
		float fAttackDelay 		= MobData.Instance().MobArray[MobIndex].AttackDelay * mapLv * 0.2f;
		AttackDelay				= MobData.Instance().MobArray[MobIndex].AttackDelay + fAttackDelay;
		
		Defense					= MobData.Instance().MobArray[MobIndex].Defense;

        eAttackType = MobData.Instance().MobArray[MobIndex].AttackType;

        _runClipName     = MobData.Instance().MobArray[MobIndex]._runClipName;
        _idleClipName    = MobData.Instance().MobArray[MobIndex]._idleClipName;
        _deathClipName   = MobData.Instance().MobArray[MobIndex]._deathClipName;
        _attackClipName  = MobData.Instance().MobArray[MobIndex]._attackClipName;
        _skillClipName   = MobData.Instance().MobArray[MobIndex]._specialAttackClipName;
        _blowupClipName  = MobData.Instance().MobArray[MobIndex]._blowupClipName;
        _spawnClipName = MobData.Instance().MobArray[MobIndex]._spawnClipName;

        // Clip names must be set before this call and before InitMonsterWeapon so the first
        // animation and weapon use this mob's data.
        SetCurrentAnimation();
		
		InitMonsterWeapon();
        CreateLabel(MobData.Instance().MobArray[MobIndex].NameKor);
        ShowLabel(true);
		
		// setting value
		CollRadius	= this.GetComponent<SphereCollider>().radius * myTransform.localScale.x;
		HitPos		= this.GetComponent<SphereCollider>().center;

        // On the title scene the mob is marked not spawning and gets no shadow; elsewhere the
        // shadow is created hidden until ShowMonster.
        if (SceneManager.GetSceneManager())
        {
            if (SceneManager.GetSceneMangerScript().SceneType == SceneManager.SCENE.TITLE)
            {
                IsSpawn = false;
            }
            else
            {
                SetShadow();
            }
        }
        
        // With mind control active every non-boss mob gets the control effect, matching
        // FindAttackTarget's switch to attacking other mobs.
        if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.MIND_CONTROL) || GamePlay.Instance().UsingMindControlItem)
        {
            if (!IsBoss)
            {
                SceneManager.GetEffectManagerScript().AddMobMindControlEffect(gameObject, myTransform);
            }
        }

        ResetMoveState();
        // Started by name so UpdateMonster can restart itself the same way after each wait.
        StartCoroutine("UpdateMonster");

		InitComplete = true;
	}
	
	public virtual void Update()
	{
        // While paused or still spawning the mob does nothing; the final boss's death kills every
        // mob that reaches this point.
        if (GamePlay.Instance().bPause) return;

		if (IsSpawn) return;
        if (GamePlay.Instance().FinalBossDead) Dying();
		
		if (IsDying)
		{
			// Dead runs only after the death clip stops, so the death animation plays out before
			// the object is removed or deactivated.
			if ( animation.IsPlaying(_deathClipName) == false)
			{
				Dead();
			}
		}
		else
		{
            // Destroying the Moa ends the spawn shield early.
            if (SceneManager.ItemManager && SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Destroy)
            {
                EndMobProtectMode();
            }

            ProcessZionBlackhole();
            UpdateAnimation();
		}
	}

    void ProcessZionBlackhole()
    {
        // Pulls mobs within 7 units of the world origin toward it. Inside 2 units the mob shrinks
        // to half the distance (1.5 units away gives scale 0.75), and at 0.2 units it dies.
        if (GamePlay.Instance().IsZionBlackhole)
        {
            Vector3 targetPos = new Vector3(0, 0, 0);
            float dist = Vector3.Distance(myTransform.position, targetPos);
            
            if (dist <= 7.0f)
            {
                Vector3 pullDir = targetPos - myTransform.position;
				pullDir.Normalize();

                Speed += Time.deltaTime * 0.2f;
                transform.position += Speed * pullDir;

                dist = Vector3.Distance(myTransform.position, targetPos);
                if (dist <= 2f)
                {
                    IsPullBlackhole = true;
                    transform.localScale = new Vector3(dist * 0.5f, dist * 0.5f, dist * 0.5f);
                }

                dist = Vector3.Distance(myTransform.position, targetPos);
                if (dist <= 0.2f)
                {
                    Dying();                    
                }
            }
        }
        else
        {
            if (IsPullBlackhole)
            {
                Dying();
            }
        }
    }

    /// <summary>
    /// Per-frame decision between blowup, knockback, chase, attack and idle. A rapid-cool effect
    /// freezes and tints non-charmed mobs and skips everything else, including blowup.
    /// </summary>
    public void UpdateAnimation()
    {
        if (!IsCharm)
        {
            if (GamePlay.Instance().KeroballRapidCool || GamePlay.Instance().MoaRapidCool)
            {
                animation.Stop();
                ChangeMainColor(new Color(0.3f, 0.3f, 0.6f, 1.0f));
                IsRapidCool = true;
                return;
            }
            else
            {
                if (IsRapidCool)
                {
                    SetMainColor();
                    IsRapidCool = false;
                }
            }
        }

        if (IsBlowup)
        {
            Blowup();
            return;
        }
        if (IsPiercing)
        {
            Piercing();
            return;
        }
		
		if (Target)
		{
			bool isDying = Target.GetComponent<GameEntity>().IsDying;
			bool isDead = Target.GetComponent<GameEntity>().IsDead;
			bool isDrop = Target.GetComponent<GameEntity>().IsDrop;
            bool isRevival = Target.GetComponent<GameEntity>().IsRevival;
			
            // A target that is dying, dead, dropped or reviving is not chased; the mob idles until
            // UpdateMonster picks a target again.
            if (isDying || isDead || isDrop || isRevival)
			{
                IsMove = false;
                IsAttack = false;
				Idle();
			}
			else
			{
                DisplayDebugInfo();

                // Range is rechecked only between attack clips, so a swing already started is not
                // cut short by the target stepping away.
                if (animation.IsPlaying(_attackClipName) == false)
                {
                    float dist = Vector3.Distance(Target.transform.position, myTransform.position);

                    IsMove = true;
					
					// Out of range the mob chases; IsAttack is cleared only when EnableMove allows
					// it, so a melee swing in progress keeps its attack state.
					if (dist > AttackRange)
					{
						if (EnableMove)
						{
							IsAttack = false;
						}
					}
					else
					{
						IsAttack = true;
						IsMove = false;
					}
                }
			}
		}
        else
        {
            // A charmed mob with no target heads for the first friend.
            if (IsCharm)
            {
                CharmMove();
            }
            else
            {
                Idle();
            }
        }

		// Move and Attack run through Invoke with a 0.2 second delay, so they act on state set a
		// short time earlier, and a call is scheduled every frame this branch is taken.
		if (IsMove)
		{
			Invoke("Move", 0.2f);
		}
		else if (IsAttack)
		{
			Invoke("Attack", 0.2f);
		}
        else
        {
            Idle();
        }
    }

    private void DisplayDebugInfo()
    {
    }
	
	/// <summary>
	/// Turns the mob toward vLook on the horizontal plane. smooth scales speed by smoothDeltaTime,
	/// inst uses speed directly as the Slerp fraction (1 turns fully at once), and otherwise speed
	/// is scaled by deltaTime.
	/// </summary>
	public void SetRotationByLook(Vector3 vLook, float speed, bool smooth, bool inst)
	{
        Vector3 v = Vector3.zero;
        v.x = vLook.x;
        v.y = 0;
        v.z = vLook.z;

        if (v != Vector3.zero)
        {
            if (smooth)
            {
                transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(v), (speed) * Time.smoothDeltaTime);
            }
            else if (inst)
            {

                transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(v), (speed));
            }
            else
            {
                transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(v), (speed) * Time.deltaTime);
            }
        }
	}

    public virtual void OnSpawn()
    {
        // Hidden for one second while IsSpawn makes Update and OnDamage ignore the mob;
        // ShowMonster then reveals it facing the origin.
        SetShow(false);
        Invoke("ShowMonster", 1.0f);
        IsSpawn = true;
        transform.LookAt(Vector3.zero);
    }

    void ShowMonster()
    {
        SetShow(true);
        IsSpawn = false;

        if (goShadow)
        {
            goShadow.SetActive(true);
        }

        // The REMOVE_SHIELD skill makes new mobs appear without their protective shield.
        if (!GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.REMOVE_SHIELD))
        {
            StartProtectMode();
        }
    }

    private void StartProtectMode()
    {
        // The shield follows the pelvis bone if SetShadow found one, else the shadow dummy, else
        // the mob root, the same order the shadow and fade effects use.
        Transform shieldTarget;
        if (Bip01_Pelvis)
        {
            shieldTarget = Bip01_Pelvis;
        }
        else if (trShadowDummy)
        {
            shieldTarget = trShadowDummy;
        }
        else
        {
            shieldTarget = myTransform;
        }

        if (SceneManager.EffectManager)
        {
            // Shield diameter is twice CollRadius so it covers the collider.
            SceneManager.GetEffectManagerScript().OnEff_SpawnShield(gameObject, shieldTarget, 1f, CollRadius * 2f, ShieldOffsetY);
        }

        ProtectMode = true;
        // Protect mode ends after ProtectModeTime (1 second), or earlier through Dying, OnBlowup
        // or the Moa being destroyed.
        Invoke("EndMobProtectMode", ProtectModeTime);
    }

    private void EndMobProtectMode()
    {
        ProtectMode = false;
    }

    public void SetShadow()
    {
        // Shadow size by collider radius: above 1.0 gives 2, above 0.5 gives 1, else 0. A radius
        // of 0.7 gets size 1.
        int shadowSize = 0;
        if (CollRadius > 1.0f)
        {
            shadowSize = 2;
        }
        else if (CollRadius > 0.5f)
        {
            shadowSize = 1;
        }

        if (SceneManager.EffectManager)
        {
            Bip01_Pelvis = myTransform.FindChild("Bip01/Bip01 Pelvis");

            if (Bip01_Pelvis)
            {
                goShadow = SceneManager.GetEffectManagerScript().OnCloneShadowByTrans(this.gameObject, Bip01_Pelvis, shadowSize);
            }
			else if (trShadowDummy)
			{
                goShadow = SceneManager.GetEffectManagerScript().OnCloneShadowByTrans(this.gameObject, trShadowDummy, shadowSize);
			}
            else
            {
				goShadow = SceneManager.GetEffectManagerScript().OnCloneShadow(this.gameObject, shadowSize);
            }
        }

        // Kept hidden until ShowMonster so the shadow does not appear before the mob.
        if (goShadow)
        {
            goShadow.SetActive(false);
        }
    }

    private IEnumerator UpdateMonster()
    {
        yield return new WaitForSeconds(UpdateTime);

        if (IsBlowup == false || IsDying == false || IsSpawn == false)
        {
            // Without a scene manager this pass only waits and reschedules itself.
            if (!SceneManager.GetSceneManager())
            {
                StartCoroutine("UpdateMonster");
                yield break;
            }

            CheckSafeMapPosition();
            // Pins the mob to height 0.01 on each pass, overriding any height picked up while
            // moving.
            transform.position = new Vector3(myTransform.position.x, 0.01f, myTransform.position.z);
            FindAttackTarget();
        }

        StartCoroutine("UpdateMonster");
    }
	
	/// <summary>
	/// Target priority: another mob under mind control or charm, a friend under taunt, the charmed
	/// mob after being hit by it, the closest player on the title scene, otherwise the main player.
	/// </summary>
	public virtual void FindAttackTarget()
	{
        if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.MIND_CONTROL) || GamePlay.Instance().UsingMindControlItem || IsCharm)
        {
            Target = FindClosestObject("Mob");
        }
        else if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.TAUNT))
		{
			Target = FindClosestObject("Friend");
		}
        else if (IsTargetCharm)
        {
            if (Singleton<SkillManager>.Instance.goCharmMob)
            {
                Target = Singleton<SkillManager>.Instance.goCharmMob;
            }
        }
        else if (SceneManager.GetSceneMangerScript().SceneType == SceneManager.SCENE.TITLE)
		{
			Target = FindClosestObject("Player");
		}
		else
		{
            Target = CharacterManager.Player;
		}
	}

    public virtual void Idle()
    {
        SetIdleAnimation(true, 0.5f);
    }

	/// <summary>
	/// Casts forward from one unit above the mob and returns a horizontal direction along the hit
	/// surface, perpendicular to its normal, flipped so it points away from the side the normal
	/// faces; zero if nothing is hit.
	/// </summary>
	Vector3 GetMobCollisionSlideVecter()
	{
		Vector3 SlideVec = Vector3.zero;
		Vector3 NormalVec = Vector3.zero;

        Vector3 myUp = myTransform.TransformDirection(Vector3.up);
        Vector3 myForward = myTransform.TransformDirection(Vector3.forward);
		
		Ray SlidingPick;
		SlidingPick = new Ray();
		
		Vector3 offSet = new Vector3(myTransform.position.x, myTransform.position.y + 1.0f, myTransform.position.z);

		SlidingPick.origin = offSet;
        SlidingPick.direction = myForward;
		

        Vector3 SlideDir = Vector3.Cross(myUp, SlidingPick.direction);
		
		RaycastHit SlidingHit;
		
		if(Physics.Raycast(SlidingPick, out SlidingHit))
		{		
			NormalVec = SlidingHit.normal;		
			SlideVec = Vector3.Cross(myUp, NormalVec);
	        float rightCheck = Vector3.Dot(SlideDir, NormalVec);
			if (rightCheck > 0)
			{
				SlideVec *= -1;
			}
		}
	
		return SlideVec;
	}

	public virtual void Move()
	{
		if (IsBlowup || IsDying)
		{
			return;
		}
		if(Target == null)
		{
			return;
		}

        Vector3 TargetPos = Target.transform.position;

		// May end an expired detour before the target position is chosen.
		CheckMobMoveState();

		// During a collision detour the mob steers toward CollMovePos instead of the target.
		if (eMoveState == MOVESTATE.COL_ENTITY || eMoveState == MOVESTATE.COL_BUILDING || eMoveState == MOVESTATE.COL_WALL)
		{
            TargetPos = CollMovePos;
		}
		
		// set rotation
        TargetPos.y = myTransform.position.y;
        Vector3 vLook = TargetPos - myTransform.position;

        if (vLook != Vector3.zero)
        {
            //clamp 
            vLook.y = 0;
            transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(vLook), RotateSpeed * Time.deltaTime);
        }

		// Stationary mobs only turn to face the target.
		if (MobData.Instance().MobArray[MobIndex].NoMove)
		{
			return	;
		}
		
		SetMoveAnimation(true, 0.1f);
        Vector3 NextPos = Vector3.zero;
        Vector3 TargetMoveVec = TargetPos - myTransform.position;
        // Normalized only beyond one unit, so close in the step shrinks: 0.5 units away moves at
        // half speed.
        if (TargetMoveVec.magnitude > 1f)
        {
            TargetMoveVec.Normalize();
        }

        NextPos = myTransform.position + (TargetMoveVec * Time.deltaTime * MoveSpeed); 
		
		bool PickDown = false;
		PickDown = GetDownPick(NextPos, out vPickDown);
		// A true result from GetDownPick blocks the step; the mob switches to a building detour
		// and, if it has touched something, picks a sidestep at its current ground height.
		if (PickDown == true)
		{
			eMoveState = MOVESTATE.COL_BUILDING;
			if (CollObj)
			{
				GetMobCollMovePos();
                GetDownPick(myTransform.position, out vPickDown);
                CollMovePos.y = vPickDown.y;
			}
		}
		else
		{
            NextPos.y = vPickDown.y;			
            // check move range
            if (CheckMoveRange(NextPos) && !GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.CHAIN))
            {
                transform.position = NextPos;
            }
		}

        // Only while chasing normally does reaching AttackRange switch to attack; detours finish
        // first.
        if (eMoveState == MOVESTATE.MOVE_TO_PLAYER)
        {
            // 목표대상과의 거리를 재서 범위 안에 들었으면 Move에서 Attack으로 바꾼다		
            float TargetDist = Vector3.Distance(TargetPos, myTransform.position);
            if (TargetDist < AttackRange)
            {
                IsMove = false;
                IsAttack = true;
            }
        }	
	}	

	/// <summary>
	/// Charmed movement: follows the first friend with the same detour and ground handling as Move,
	/// stopping within 1 unit, and is not held by the CHAIN skill.
	/// </summary>
	void CharmMove()
	{
		if (IsBlowup || IsDying)
		{
			return;
		}

        IsMove = true;

        Vector3 TargetPos = CharacterManager.Friend[0].transform.position;

        CheckMobMoveState();
        
        SetMoveAnimation(true, 0.1f);
        if (eMoveState == MOVESTATE.COL_ENTITY || eMoveState == MOVESTATE.COL_BUILDING || eMoveState == MOVESTATE.COL_WALL)
        {
            TargetPos = CollMovePos;
        }

        // set rotation
        TargetPos.y = transform.position.y;
        Vector3 vLook = TargetPos - transform.position;
        if (vLook != Vector3.zero)
        {
            //clamp 
            vLook.y = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vLook), RotateSpeed * Time.deltaTime);
        }

        Vector3 NextPos = Vector3.zero;
        Vector3 TargetMoveVec = TargetPos - myTransform.position;
        if (TargetMoveVec.magnitude > 1f)
        {
            TargetMoveVec.Normalize();
        }

        NextPos = myTransform.position + (TargetMoveVec * Time.deltaTime * MoveSpeed); 

        float TargetDist = Vector3.Distance(TargetPos, myTransform.position);
        if (TargetDist < 1.0f)
        {
            IsMove = false;
        }
		else
		{
        bool PickDown = false;
            PickDown = GetDownPick(NextPos, out vPickDown);
			if (PickDown == true)
			{
				eMoveState = MOVESTATE.COL_BUILDING;
				if (CollObj)
				{
					GetMobCollMovePos();
					GetDownPick(myTransform.position, out vPickDown);
					CollMovePos.y = vPickDown.y;
				}
			}
			else
			{
                NextPos.y = vPickDown.y;			
                // check move range
                if (CheckMoveRange(NextPos))
                {
                    transform.position = NextPos;
                }
			}
        }
    }
	
	public virtual void Attack()
	{
		if (IsBlowup || IsDying)
		{
			return;
		}
		
		if(Target == null)
		{
			return;
		}
		
		if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.CHAIN))
		{
			return;
		}
		
		// Ranged mobs play the attack clip only when their weapon is ready to fire, and idle
		// otherwise.
		if (BulletManager != null && eAttackType != WeaponData.ATTACK_TYPE.MELEE)
		{
			if (BulletManager.GetComponent<WeaponScript>().IsShootEnable == true)
			{
				SetMonsterAttackAnimation(true, 0.0f);
			}
			else
			{
				SetIdleAnimation(true, 0.0f);
			}
		}
		else
		{
			// While the melee clip plays, the next swing is blocked for AttackDelay (half under
			// mind control) and movement is locked. After the clip, the mob swings again if the
			// delay has passed, otherwise it idles and drops back to the chase decision.
			if (animation.IsPlaying(_attackClipName))
			{
				IsEnableDelay = false;
				
				if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.MIND_CONTROL) || GamePlay.Instance().UsingMindControlItem)
				{
					Invoke("EnableDelay", AttackDelay * 0.5f);
				}
				else
				{
					Invoke("EnableDelay", AttackDelay);
				}
				EnableMove = false;
			}
			else
			{
				if (IsEnableDelay)
				{
					SetMonsterAttackAnimation(false, 0.0f);
				}
				else
				{
					SetIdleAnimation(false, 0.0f);
					IsMove = false;
					IsAttack = false;
					EnableMove = true;
				}
			}
		}
        Vector3 LookVec = Target.transform.position - myTransform.position;

        // Turns at half speed while attacking so the swing does not snap toward a moving target.
        if (IsAttack)
        {
            SetRotationByLook(LookVec, RotateSpeed * 0.5f, false, false);
        }
        else
        {
            SetRotationByLook(LookVec, RotateSpeed, false, false);
        }
	}

    public virtual void OnAttackSound()
    {
        SceneManager.GetSoundManagerScript().OnMonsterMelee(MobIndex, myTransform);
    }

	void EnableDelay()
	{
		IsEnableDelay = true;
	}

	/// <summary>
	/// Applies the hit itself; range is checked again here, so a melee swing misses a target that
	/// moved out of AttackRange, while a ranged shot fires regardless.
	/// </summary>
	public virtual void OnAttack()
	{
        if (Target == null)
        {
            return;
        }

        if (IsDying)
        {
            return;
        }

        if (IsSpawn)
        {
            return;
        }

		EnableMove = true;
			
		if (IsNearDistFromTarget(Target.transform.position, AttackRange))
		{
			EnableRange = true;
		}
		else
		{	
			EnableRange = false;
		}

		if (eAttackType == WeaponData.ATTACK_TYPE.MELEE)
		{
			if (EnableRange == false)
			{
				return;
			}
            OnMeleeAttack();
		}
		else
		{
			OnShooting();
		}
	}
	public virtual void OnMeleeAttack()
	{
        // Under mind control or charm the hit goes to another mob, through its shield, and that
        // mob then targets the charmed mob if one exists.
        if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.MIND_CONTROL) || GamePlay.Instance().UsingMindControlItem || IsCharm)
        {
            MobScript mob = null;
            mob = Target.GetComponent<MobScript>();

            if (mob)
            {
                mob.OnDamage(AttackDamage, false, false);

                mob.SetTargetCharmMob();
            }
        }
        else
        {
            Character ch = null;
            ch = Target.GetComponent<Character>();

            if (ch)
            {
				int skillIndex = (int)SkillManager.SKILL.MOB_ATTACK_DEBUFF;
				
				// The attack debuff recomputes AttackDamage from the table value, replacing any
				// earlier Infinity or charm bonus. Example: table damage 10 with percent 0.2 gives
				// 8.
				if (GamePlay.Instance().IsUseSkill(skillIndex))
				{
					float fDecRate = SkillData.Instance().GetPercentByIndex(skillIndex);
					float fDamageRate = MobData.Instance().MobArray[MobIndex].AttackDamage * fDecRate;
					
					AttackDamage = MobData.Instance().MobArray[MobIndex].AttackDamage - fDamageRate;
				}
				
                ch.OnDamage(AttackDamage);
			}
		}
	}

	public virtual void OnShooting()
	{
		// Aims the weapon at the target before firing.
		WeaponScript ws = BulletManager.GetComponent<WeaponScript>();
		
		ws.SetRotateAimByTarget(Target, 1.0f, true, false);
		
		BulletManager.gameObject.GetComponent<WeaponScript>().Shooting();
	}

    void OnMove()
    {
        SceneManager.GetSoundManagerScript().OnMonsterRun(MobIndex, myTransform);
    }

	void OnCollisionEnter (Collision collision) 
	{		
		if (collision.transform.tag == "Wall")
		{
			Debug.Log("Mob Coll Wall!!");
		}
	}	
	
	void EnableCollisionMob()
	{
		if (myTransform.gameObject)
		{
			EnableCollMob = true;
		}
	}
	
	/// <summary>
	/// Sidesteps to the side away from CollObj. The offset is CollRadius * CollRadius * 4, so
	/// radius 0.5 gives 1.0 unit and radius 1 gives 4 units.
	/// </summary>
	void GetMobCollMovePos()
	{
		Vector3 myRightVector = myTransform.TransformDirection(Vector3.right);
		Vector3 TargetVec = CollObj.transform.position - myTransform.position;		
		
		float DotVec = Vector3.Dot(myRightVector, TargetVec);
		
		if (DotVec > 0)
		{
			CollMovePos = myTransform.position - (myRightVector * CollRadius * (CollRadius * 4));
		}
		else
		{
			CollMovePos = myTransform.position + (myRightVector * CollRadius * (CollRadius * 4));
		}
	}
	

	
	void OnTriggerEnter(Collider other)
	{
		Vector3 myForwardVector = myTransform.TransformDirection(Vector3.forward);
		Vector3 myRightVector = myTransform.TransformDirection(Vector3.right);
		
		
		// CollObj is stored before the checks below, so GetMobCollMovePos later sidesteps whatever
		// was touched last, even while a building detour is running.
		CollObj					= other.gameObject;
		Vector3 TargetVec		= CollObj.transform.position - myTransform.position;

		if (eMoveState == MOVESTATE.COL_BUILDING)
		{
			return;
		}
		
		if (other.CompareTag("Wall"))
		{	
			if (IsBlowup)
			{
				BlowupEnd();	
			}
			else
			{
  				eMoveState = MOVESTATE.COL_WALL;
  				// Wall detour target is 90% of the current position, a point one tenth of the way
  				// toward the world origin.
  				CollMovePos = myTransform.position * 0.9f; 			
			}
		}		
		
		if (other.CompareTag("Mob"))
		{
			if (EnableCollMob == false)
			{
				return;
			}
			
			MobScript mob = other.gameObject.GetComponent<MobScript>();
			
			// Avoidance applies only between mobs of the same type that are not dying.
			if (MobIndex != mob.MobIndex)
			{
				return;
			}
			
			if (mob.IsDying)
			{
				return;
			}
			
			float DotVec = Vector3.Dot(myForwardVector, TargetVec);
			
			// Only a mob ahead of this one causes a detour: a sidestep of 4 CollRadius away from
			// it, with faster turning, cleared after 2 seconds. A mob exactly in line leaves
			// CollMovePos unchanged.
			if (DotVec > 0)
			{
				eMoveState = MOVESTATE.COL_ENTITY;
				RotateSpeed = 20f;
				Invoke("ResetMoveState", 2f);
				
				float Dir = Vector3.Dot(myRightVector, TargetVec);
				if (Dir > 0)
				{
					CollMovePos = myTransform.position - (myRightVector * (CollRadius * 4));
				}
				else if (Dir < 0)
				{
					CollMovePos = myTransform.position + (myRightVector * (CollRadius * 4));
				}
			}
		}
	}
	
	/// <summary>
	/// Ends a detour once its goal is reached. A mob detour also ends when the collider is gone or
	/// is farther than 4 CollRadius away. Wall and building detours end within 0.1 units of
	/// CollMovePos, measured on the horizontal plane only.
	/// </summary>
	void CheckMobMoveState()
	{
		if (eMoveState == MOVESTATE.COL_ENTITY)
		{
			if (!IsFarDistFromTarget(CollMovePos, 0.1f))
			{
				ResetMoveState();

				return ;
			}
			else
			{
				if (CollObj == null)
				{
					ResetMoveState();
					return ;
				}
				
				if (IsFarDistFromTarget(CollObj.transform.position, CollRadius * 4))
				{
					ResetMoveState();
					
					return ;
				}
			}
		}
		
		if (eMoveState == MOVESTATE.COL_WALL || eMoveState == MOVESTATE.COL_BUILDING)
		{			
			Vector3 myPos = new Vector3(myTransform.position.x, 0, myTransform.position.z);
			Vector3 colMovePos = new Vector3(CollMovePos.x, 0, CollMovePos.z);
			float Dist = Vector3.Distance(colMovePos, myPos);
			
			if ( Dist <= 0.1f)
			{								
				ResetMoveState();
				return;
			}
		}	
	}
	
	void ResetMoveState()
	{
		eMoveState = MOVESTATE.MOVE_TO_PLAYER;
		
		CollMovePos	= Vector3.zero;
		// Default turn rate for chasing; OnTriggerEnter raises it to 20 during mob avoidance.
		RotateSpeed = 10f;
	}
    private Vector3 vPiercingPos = Vector3.zero;

    /// <summary>
    /// Fraction of the remaining knockback distance covered each frame in Piercing.
    /// </summary>
    const float fPiecingSpeed = 0.2f;
	public void OnDamage(float Damage, bool PassProtect, bool Fire)
	{
        // Spawning mobs take no damage; protected mobs take damage only when PassProtect is set.
        if (IsSpawn)
        {
            return;
        }

        if (!PassProtect && ProtectMode)
        {
            return;
        }
        float calDamage = Damage - Defense;
        // Defense takes the hit down to 0 at most; it never heals.
        if (calDamage < 0)
        {
            calDamage = 0;
        }
        HP -= calDamage;

        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME)
        {
            GameObject damageTarget = base.gameObject;
            int damage = (int)calDamage;

            // Range(-1, 2) on ints returns -1, 0 or 1, so the shown number varies by one either
            // way while HP loses the exact amount.
            damage += UnityEngine.Random.Range(-1, 2);
            if (damage < 0)
            {
                damage = 0;
            }

            Singleton<DamageManager>.Instance.GetComponent<DamageManager>().DamageEvent(damageTarget, (ulong)damage, IsBoss);
        }

        IsDeadByFire = Fire;

        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnMobDamage(myTransform.position);
        }
        
		// Knockback depends on the raw Damage before Defense. Non-boss mobs are pushed 0.3 units
		// backward over at most 0.3 seconds.
		if (Damage >= 20)
		{
            BossScript boss = GetComponent<BossScript>();
            if (boss == null)
            {
                // 밀리는 실제 위치 세팅
                vPiercingPos = myTransform.position - (myTransform.forward * (fPiecingSpeed + 0.1f));
			IsPiercing = true;
			Invoke("EndPiercing", 0.3f);
        }
        }

        // HP is clamped at 0 before Dying, which ignores repeat calls.
        if (HP <= 0)
        {
            HP = 0;
            Dying();
        }
	}

	void EndPiercing()
	{
		IsPiercing = false;
	}

    

    /// <summary>
    /// Moves 20% of the remaining gap each frame: a 0.3 gap becomes 0.24, then 0.192, and drops
    /// under 0.1 on the fifth frame, ending the knockback before the timer.
    /// </summary>
    void Piercing()
    {
        // 밀림
        transform.position += fPiecingSpeed * (vPiercingPos - myTransform.position);

        // 밀림 종료 체크
        float fDist = Vector3.Distance(myTransform.position, vPiercingPos);
        if (fDist <= 0.1f)
        {
            IsPiercing = false;
            this.CancelInvoke("EndPiercing");
        }
    }

	public virtual void Dying()
	{
        // Guard against a second kill, so score, mob count and mission progress are counted once
        // per mob.
        if (IsDying == true)
        {
            return;
        }

        EndMobProtectMode();

        SceneManager.GetEffectManagerScript().OnEff_Dead_Mobs(myTransform, MobIndex);
		SetPlayAnimation(_deathClipName, false, 0.0f);
		IsDying = true;
		
		// Charmed mobs are not counted in the remaining mob count, since they no longer fight for
		// the enemy side.
		if (!IsCharm) GamePlay.Instance().DecMobCount();
        ProcessDead();

        // Kill missions count only in the normal game scene, not in Infinity mode.
        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME && !GamePlay.InfinityMode)
            if(SceneManager.MissionManager) Singleton<MissionManager>.Instance.IncCondValueCnt(100131, 1, true, MobData.Instance().MobArray[MobIndex].MobID);
	}

    public void ProcessDead()
    {
		int score = MobData.Instance().MobArray[MobIndex].Score;
        GamePlay.Instance().IncSocre((uint)score);
		GamePlay.Instance().IncCombatScore((uint)score);
        

        // Each kill adds RageInc to fury energy, capped at 100, except while fury mode is active.
        if (!GamePlay.Instance().PlayerFuryMode)
        {
            GamePlay.Instance().FuryEnergy += GamePlay.Instance().RageInc;

            if (GamePlay.Instance().FuryEnergy > 100.0f)
            {
                GamePlay.Instance().FuryEnergy = 100.0f;

            }
        }

        SceneManager.GetSoundManagerScript().OnMonsterDead(MobIndex, myTransform, false);       
        DestroyLabel();
        

        if (IsDeadByFire)
		{	
			ChangeMainColor(new Color(0.1f, 0.1f, 0.1f, 1.0f));
		}
    }

	public virtual void Dead()
	{
		IsDead = true;
		
        int gold = MobData.Instance().MobArray[MobIndex].Gold;
		// Gold drops only in the game scenes outside Infinity mode, and only when an item manager
		// exists.
		if (gold > 0 && Singleton<SceneManager>.Instance.SceneType != SceneManager.SCENE.TITLE && !GamePlay.InfinityMode && SceneManager.ItemManager)
        { 
			SceneManager.GetItemManagerScript().CreateDropMoney(myTransform, gold);
        }
		
        // Random mobs are moved out of view and deactivated instead of destroyed; all others are
        // destroyed.
        if (IsRandomMob)
        {
            transform.position = new Vector3(100f, 100f, 100f);

            transform.gameObject.SetActive(false);
        }
        else
        {
            GameObject.Destroy(transform.gameObject);
        }
		
		
		if (SceneManager.EffectManager)
		{
			if (Bip01_Pelvis)
			{
	
				SceneManager.GetEffectManagerScript().OnEff_FadeOff_Mob(Bip01_Pelvis);
				
			}
			else if (trShadowDummy)
			{
				SceneManager.GetEffectManagerScript().OnEff_FadeOff_Mob(trShadowDummy);
			}
			else
			{
				SceneManager.GetEffectManagerScript().OnEff_FadeOff_Mob(myTransform);
			}
		}
	}
	
	/// <summary>
	/// Triggered blowup sets a zero direction, so the mob plays the blowup clip in place.
	/// </summary>
	public void OnBlowupByTrigger()
	{
        if (EnableBlowup == false)
        {
            return;
        }

        if (IsDying || IsDead)
        {
            return;
        }

        IsBlowup = true;
        SetPlayAnimation(_blowupClipName, false, 0.0f);
        vBlowupDir = Vector3.zero;
	}

	/// <summary>
	/// Stores the push direction for Blowup and ends protect mode; unlike the trigger version it
	/// does not check IsDead.
	/// </summary>
	public override void OnBlowup(Vector3 vDir, bool force)
	{
        if (IsDying)
        {
            return;
        }
        
        if (EnableBlowup == false)
		{
			return;
		}

		IsBlowup		= true;
		IsAttack		= false;
        EndMobProtectMode();

		SetPlayAnimation(_blowupClipName, false, 0.0f);
		_preClipName	= _blowupClipName;
        vBlowupDir      = vDir;
    }

    /// <summary>
    /// Moves along vBlowupDir at MoveSpeed while the blowup clip plays and ends when the clip stops
    /// or the ground pick reports the next position blocked.
    /// </summary>
    public void Blowup()
    {
        if (animation.IsPlaying(_blowupClipName))
        {
            Vector3 BlowupPos = Vector3.zero;

            BlowupPos = myTransform.position + vBlowupDir * Time.deltaTime * MoveSpeed;

            Vector3 vPickDown;
            bool PickDown = false;
            PickDown = GetDownPick(BlowupPos, out vPickDown);

            if (PickDown == true)
            {
                BlowupEnd();
            }
            else
            {
                transform.position = new Vector3(BlowupPos.x, vPickDown.y, BlowupPos.z);
            }
        }
        else
        {
            BlowupEnd();
        }		
    }
	
	void OnBlowupEnd()
	{
        vBlowupDir = Vector3.zero;
    }
	
	void BlowupEnd()
	{
		SetCurrentAnimation();
		IsBlowup = false;
		EnableMove = true;
	}
	

    /// <summary>
    /// Turns the mob into an ally: the Friend tag lets taunted mobs target it, and it moves twice
    /// as fast, attacks four times as often with four times the damage. It dies after 30 seconds
    /// whatever useTime is; useTime only sets the effect's length.
    /// </summary>
    public void SetCharm(float useTime)
    {
        if (IsDying || IsDead)
        {
            return;
        }

        tag = "Friend";
        IsCharm = true;

        MoveSpeed *= 2;

        AttackDelay *= 0.25f;
        AttackDamage *= 4;

        if (eAttackType != WeaponData.ATTACK_TYPE.MELEE)
        {
            BulletManager.GetComponent<WeaponScript>().InitWeapon(MobIndex, 1.0f, WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB);
        }

        SceneManager.GetEffectManagerScript().OnCharmEffect(transform.gameObject, myTransform, useTime);
        Invoke("InvokeEndCharm", 30.0f);
    }

    void InvokeEndCharm()
    {
        // Clears SkillManager's charmed mob so other mobs stop targeting it through IsTargetCharm.
        Dying();

        Singleton<SkillManager>.Instance.goCharmMob = null;
    }

    /// <summary>
    /// Called on a mob struck by a charmed or controlled mob, so it fights back only while a
    /// charmed mob exists.
    /// </summary>
    public void SetTargetCharmMob()
    {
        if (Singleton<SkillManager>.Instance.goCharmMob)
        {
            IsTargetCharm = true;
        }
        else
        {
            IsTargetCharm = false;
        }
    }
}
