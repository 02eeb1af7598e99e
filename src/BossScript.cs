/*
 * Drives a boss enemy on top of MobScript. InitMonster sets it up, and a spawn phase keeps the
 * boss gauge hidden until the spawn clip ends. Each frame, Update mirrors HP into GamePlay and
 * then runs exactly one branch, in this order: spawning, dying, skill, or normal animation. A
 * coroutine started by name (UseBossSkill) keeps switching IsBossSkilling on, and while it is set
 * Idle, Move and Attack do nothing so the skill clip plays undisturbed. Death happens in two
 * steps: Dying starts the death clip and the bookkeeping, then Update calls Dead once that clip
 * stops, which drops gold, notifies the spawn manager and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossScript : MobScript
{
	public override void Start()
	{
		base.Start();
		this.IsBoss = true;
	}

	public override void InitMonsterWeapon()
	{
		this.BulletManager = base.transform.FindChild("BulletManager");
		// Clone copies (IsDouble) get the CLONE_BOSS weapon type, which Bullet turns into
		// zero-damage shots.
		if (this.IsDouble)
		{
			this.BulletManager.GetComponent<WeaponScript>().InitWeapon(this.MobIndex, 1f, WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS);
		}
		else
		{
			this.BulletManager.GetComponent<WeaponScript>().InitWeapon(this.MobIndex, 1f, WeaponScript.WEAPON_CHAR_TYPE.BOSS);
		}
	}

	public override void InitMonster()
	{
		// The mob table must be parsed before base.InitMonster and the MobArray reads below use
		// it.
		if (!MobData.Instance().MonsterParseComplete)
		{
			MobData.Instance().ParseMobTable();
		}
		base.InitMonster();
		if (this.MobIndex == 29)
		{
			base.animation[this._skillClipName].speed = 2f;
		}
		if (this.MobIndex == 5)
		{
			base.animation[this._attackClipName].speed = 0.5f;
		}
		this.SkillUse = MobData.Instance().MobArray[this.MobIndex].SkillUse;
		this.SkillDelay = MobData.Instance().MobArray[this.MobIndex].SkillDelay;
		// The skill loop starts only when the table enables skills, so with SkillUse false
		// IsBossSkilling is never set by this class's loop.
		if (this.SkillUse)
		{
			base.StartCoroutine("UseBossSkill");
		}
		// Turns the boss to face the negative Z direction as it appears.
		base.SetRotationByLook(new Vector3(0f, 0f, -1f), 5f, false, true);
		this.SetShadow();
		if (this.goShadow)
		{
			this.goShadow.SetActive(true);
		}
		// Publishes this boss's NameKor field as GamePlay's current boss name.
		GamePlay.Instance().CurrentBossName = MobData.Instance().MobArray[this.MobIndex].NameKor;
		this.InitComplete = true;
	}

	public override void OnSpawn()
	{
		// The gauge stays hidden while the spawn clip plays; UpdateSpawn turns it back on through
		// EndSpawnTime once the clip stops.
		base.SetPlayAnimation(this._spawnClipName, false, 0f);
		SceneManager.GetCameraManagerScript().OnWideCamera(50f);
		SceneManager.GetSoundManagerScript().OnBossSpawnSound(this.MobIndex, base.transform);
		this.IsSpawn = true;
		GamePlay.Instance().EnableShowBossGauge = false;
	}

	private void OnSpawnEarthquake()
	{
		if (SceneManager.GUIManager)
		{
			SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(1f);
		}
	}

	private void UpdateSpawn()
	{
		// Polled from Update each frame while IsSpawn holds; no other Update branch runs during
		// that time.
		if (!base.animation.IsPlaying(this._spawnClipName))
		{
			this.EndSpawnTime();
		}
	}

	private void EndSpawnTime()
	{
		this.IsSpawn = false;
		GamePlay.Instance().EnableShowBossGauge = true;
	}

	public override void Dying()
	{
		// Makes Dying run once, since IsDying is set further down; clones return at the next check
		// without any death handling, so they never stop skills or lower the boss count.
		if (this.IsDying)
		{
			return;
		}
		if (this.IsDouble)
		{
			return;
		}
		this.SkillDelay = 0;
		// Stopping by name works because the loop was started with the string overload of
		// StartCoroutine.
		base.StopCoroutine("UseBossSkill");
		SceneManager.GetEffectManagerScript().OnEff_Dead_Mobs(base.transform, this.MobIndex);
		if (this.MobIndex == 29)
		{
			// For index 29 the death clip plays on an object fetched from the spawn manager, and
			// the boss itself is hidden only when that object exists.
			this.DanglDeath = SceneManager.GetSpawnManagerScript().GetDanglDeath(base.transform);
			if (this.DanglDeath)
			{
				this.DanglDeath.animation.CrossFade(this._deathClipName, 0.5f);
				base.SetShow(false);
			}
		}
		else
		{
			base.animation.CrossFade(this._deathClipName, 0.5f);
		}
		this.IsDying = true;
		GamePlay.Instance().DecBossCount();
		this.ProcessDead();
		if (SceneManager.SoundManager)
		{
			GameObject player = CharacterManager.Player;
			// The win voice plays only if the player is neither dead nor dying; a missing player
			// object counts as alive.
			bool playerAlive = true;
			if (player)
			{
				if (player.GetComponent<Character>().IsDead || player.GetComponent<Character>().IsDying)
				{
					playerAlive = false;
				}
			}
			if (this.Target && playerAlive)
			{
				int characterType = this.Target.GetComponent<Character>().CharacterType;
				SceneManager.GetSoundManagerScript().OnPlayerWin(characterType, this.Target.transform);
			}
		}
		if (!GamePlay.InfinityMode)
		{
			if (this.IsFinalBoss)
			{
				GamePlay.Instance().FinalBossDead = true;
			}
		}
		// Mission progress for this boss's MobID is counted only in the normal game scene outside
		// InfinityMode.
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME && !GamePlay.InfinityMode && SceneManager.MissionManager)
		{
			Singleton<MissionManager>.Instance.IncCondValueCnt(100132u, 1u, true, MobData.Instance().MobArray[this.MobIndex].MobID);
		}
	}

	public override void Dead()
	{
		GameObject player = CharacterManager.Player;
		// The camera returns to normal unless the player is in the middle of a skill.
		if (player && !player.GetComponent<Player>().IsSkilling)
		{
			SceneManager.GetCameraManagerScript().OnNormalCamera();
		}
		this.IsDead = true;
		// Gold drops in every scene except the main house and the tutorial.
		if (Singleton<SceneManager>.Instance.SceneType != SceneManager.SCENE.MAIN_HOUSE && Singleton<SceneManager>.Instance.SceneType != SceneManager.SCENE.TUTORIAL)
		{
			int gold = MobData.Instance().MobArray[this.MobIndex].Gold;
			if (SceneManager.ItemManager)
			{
				SceneManager.GetItemManagerScript().CreateBossDropMoney(gold, this.MobIndex);
			}
		}
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME || Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
		{
			SceneManager.GetSpawnManagerScript().BossDead();
		}
		if (SceneManager.EffectManager)
		{
			// The fade effect is anchored on the pelvis bone if there is one, else on the shadow
			// dummy, else on the root transform.
			Transform t;
			if (this.Bip01_Pelvis)
			{
				t = this.Bip01_Pelvis;
			}
			else if (this.trShadowDummy)
			{
				t = this.trShadowDummy;
			}
			else
			{
				t = base.transform;
			}
			SceneManager.GetEffectManagerScript().OnEff_FadeOff_Mob(t);
		}
		UnityEngine.Object.Destroy(base.transform.gameObject);
	}

	public override void Update()
	{
		this.CheckSafeMapPosition();
		// Index 17 publishes HP only from the non-clone copy. Below half HP it calls StartDividing
		// with the current HP every frame, and at or below a fifth it also calls EndDividing.
		// Example: MaxHP 1000 and HP 150 pass both checks (150 ≤ 500 and 150 ≤ 200), so both calls
		// run in the same frame.
		if (this.MobIndex == 17)
		{
			if (!base.GetComponent<MobScript>().IsDouble)
			{
				GamePlay.Instance().BossMaxHP = this.MaxHP;
				GamePlay.Instance().BossCurrentHP = this.HP;
				if (this.HP <= this.MaxHP * 0.5f)
				{
					base.GetComponent<QueenYororoScript>().StartDividing(this.HP);
					if (this.HP <= this.MaxHP * 0.2f)
					{
						base.GetComponent<QueenYororoScript>().EndDividing();
					}
				}
			}
		}
		else
		{
			GamePlay.Instance().BossMaxHP = this.MaxHP;
			GamePlay.Instance().BossCurrentHP = this.HP;
		}
		// Order matters here: spawning blocks everything, dying blocks skills and normal AI, and
		// only after that do the skill or animation updates run.
		if (this.IsSpawn)
		{
			this.UpdateSpawn();
			return;
		}
		if (this.IsDying)
		{
			// Dead is called only after the death clip stops; for index 29 that clip is on
			// DanglDeath, which is destroyed first.
			if (this.MobIndex == 29)
			{
				if (this.DanglDeath && !this.DanglDeath.animation.IsPlaying(this._deathClipName))
				{
					UnityEngine.Object.Destroy(this.DanglDeath);
					this.DanglDeath = null;
					this.Dead();
				}
			}
			else if (!base.animation.IsPlaying(this._deathClipName))
			{
				this.Dead();
			}
			return;
		}
		if (this.SkillUse && this.IsBossSkilling)
		{
			this.UpdateBossSkilling();
			return;
		}
		this.UpdateAnimation();
	}

	private void OnSkillStopMove()
	{
		// Clears the charge and the skill state together, which ends the skill even before its
		// clip finishes.
		this.IsCharge = false;
		this.IsBossSkilling = false;
	}

	public override void Idle()
	{
		if (this.IsBossSkilling)
		{
			return;
		}
		base.SetIdleAnimation(true, 0f);
	}

	public override void Move()
	{
		if (this.IsBossSkilling)
		{
			return;
		}
		base.Move();
	}

	public override void OnAttackSound()
	{
		base.OnAttackSound();
	}

	private void OnEventAttackSound()
	{
		base.OnAttackSound();
	}

	public override void OnAttack()
	{
		base.OnAttack();
	}

	public override void OnMeleeAttack()
	{
		Character character = null;
		character = this.Target.GetComponent<Character>();
		Vector3 toTarget = this.Target.transform.position - base.transform.position;
		float distance = toTarget.magnitude;
		toTarget.Normalize();
		float facing = Vector3.Dot(toTarget, base.transform.forward);
		float halfRange = this.AttackRange * 0.5f;
		// Index 11 adds a cone check. Beyond AttackRange the attack misses, and in the outer half
		// of the range the target must be nearly straight ahead (dot ≥ 0.98, about 11.5 degrees).
		// Example with AttackRange 4: at distance 3 a target 20 degrees off-axis (dot ≈ 0.94) is
		// not hit, while at distance 1.5 a target at any angle is hit.
		if (this.MobIndex == 11)
		{
			if (distance > this.AttackRange)
			{
				return;
			}
			if (distance > halfRange && facing < 0.98f)
			{
				return;
			}
		}
		if (character)
		{
			character.OnDamage(this.AttackDamage);
		}
		if (SceneManager.GUIManager)
		{
			SceneManager.GUIManager.GetComponent<CameraShake>().OnShake();
		}
		// This table flag adds an area knockback around the boss on every melee hit.
		if (MobData.Instance().MobArray[this.MobIndex].Blowup)
		{
			Util.WideBlowupAttack(base.transform.position, "Player", 10f, 0f, 3, 1f, false, false);
		}
	}

	public override void OnShooting()
	{
		WeaponScript weapon = this.BulletManager.GetComponent<WeaponScript>();
		weapon.SetRotateAimByTarget(this.Target, 1f, true, true);
		this.BulletManager.gameObject.GetComponent<WeaponScript>().Shooting();
	}

	private void OnBossAttack()
	{
		if (this.Target == null)
		{
			return;
		}
		if (this.IsDying)
		{
			return;
		}
		if (this.IsSpawn)
		{
			return;
		}
		// EnableRange is refreshed on every attack event; melee bosses whiff outside range, while
		// ranged bosses fire at any distance.
		if (base.IsNearDistFromTarget(this.Target.transform.position, this.AttackRange))
		{
			this.EnableRange = true;
		}
		else
		{
			this.EnableRange = false;
		}
		if (this.eAttackType == WeaponData.ATTACK_TYPE.MELEE)
		{
			if (!this.EnableRange)
			{
				return;
			}
			this.OnMeleeAttack();
		}
		else
		{
			this.OnShooting();
		}
	}

	public override void Attack()
	{
		if (this.IsBossSkilling)
		{
			return;
		}
		base.Attack();
	}

	private IEnumerator UseBossSkill()
	{
		// Waits SkillDelay seconds, then tries to enter the skill, and restarts itself whatever
		// the outcome. Example: SkillDelay 8 gives a skill attempt about every 8 seconds until
		// Dying stops the loop. An attempt is skipped whenever a rapid-cool flag is on or the
		// player is skilling, dying or dead.
		yield return new WaitForSeconds(this.SkillDelay);
		if (!GamePlay.Instance().KeroballRapidCool && !GamePlay.Instance().MoaRapidCool && SceneManager.CharacterManager)
		{
			GameObject goPlayer = CharacterManager.Player;
			if (goPlayer)
			{
				if (!goPlayer.GetComponent<Character>().IsSkilling)
				{
					if (!goPlayer.GetComponent<GameEntity>().IsDying)
					{
						if (!goPlayer.GetComponent<GameEntity>().IsDead)
						{
							if (!goPlayer.GetComponent<Character>().IsSkilling)
							{
								this.IsBossSkilling = true;
								this.OnSkillReady();
								// Index 4 enters the skill state without this method playing the
								// skill clip.
								if (this.MobIndex != 4)
								{
									base.SetPlayAnimation(this._skillClipName, false, 0f);
								}
							}
						}
					}
				}
			}
		}
		base.StartCoroutine("UseBossSkill");
	}

	private void UpdateBossSkilling()
	{
		if (this.IsDying)
		{
			return;
		}
		// While either rapid-cool flag is on, the boss is frozen: its animation is stopped, its
		// body is tinted blue-grey, and the method returns each frame. IsRapidCool records the
		// tint so the colour can be restored once the flags clear.
		if (GamePlay.Instance().KeroballRapidCool || GamePlay.Instance().MoaRapidCool)
		{
			base.animation.Stop();
			base.ChangeMainColor(new Color(0.3f, 0.3f, 0.6f, 1f));
			this.IsRapidCool = true;
			return;
		}
		if (this.IsRapidCool)
		{
			base.SetMainColor();
			this.IsRapidCool = false;
		}
		if (this.MobIndex == 10)
		{
			base.SetPlayAnimation(this._skillClipName, false, 0f);
		}
		// The skill lasts exactly as long as the skill clip plays; when the clip stops,
		// IsBossSkilling is cleared and Update goes back to normal animation.
		if (base.animation.IsPlaying(this._skillClipName))
		{
			this.ProcessBossSkill();
		}
		else
		{
			this.OnEndBossSkill();
		}
	}

	public void ProcessBossSkill()
	{
		GameObject player = CharacterManager.Player;
		// Index 10 charges. Once OnSkillStartMove sets IsCharge, the boss moves 10 units per
		// second along the fixed vFrontDir. While the player is within 1 unit, damage and blowup
		// are applied every frame, not just once. The charge pauses while the player is skilling.
		if (this.MobIndex == 10)
		{
			bool isSkilling = player.GetComponent<Player>().IsSkilling;
			if (isSkilling)
			{
				return;
			}
			if (this.IsCharge)
			{
				base.SetRotationByLook(this.vFrontDir, 1f, false, true);
				base.transform.position += this.vFrontDir * Time.deltaTime * 10f;
				Vector3 position = player.transform.position;
				float distance = Vector3.Distance(position, base.transform.position);
				if (distance <= 1f)
				{
					player.GetComponent<Character>().OnDamage(this.AttackDamage);
					Vector3 vDir = position - base.transform.position;
					vDir.Normalize();
					player.GetComponent<GameEntity>().OnBlowup(vDir, false);
				}
			}
		}
		else if ((this.MobIndex == 11 || this.MobIndex == 16 || this.MobIndex == 23 || this.MobIndex == 5 || this.MobIndex == 29) && this.Target != null && this.MobIndex != 29 && this.MobIndex != 28)
		{
			// The listed indices keep turning toward the target's current position while the skill
			// clip plays.
			Vector3 vLookDir = this.Target.transform.position - base.transform.position;
			base.SetRotationByLook(vLookDir, this.RotateSpeed, false, false);
		}
	}

	private void OnBossShooting()
	{
		WeaponScript weapon = this.BulletManager.GetComponent<WeaponScript>();
		// Indices 28 and 29 aim at the TargetPos saved in OnSkillReady, so a target that moves
		// after the skill began is not followed; the other indices aim at the target's current
		// position.
		if (this.MobIndex == 29 || this.MobIndex == 28)
		{
			weapon.SetRotateAimByPos(this.TargetPos, 1f);
		}
		else
		{
			weapon.SetRotateAimByTarget(this.Target, 1f, true, true);
		}
		bool shadow = true;
		// Indices 5 and 16 fire with the shadow option turned off.
		if (this.MobIndex == 5 || this.MobIndex == 16)
		{
			shadow = false;
		}
		this.BulletManager.gameObject.GetComponent<WeaponScript>().BossShooting(shadow);
	}

	private void OnEndBossSkill()
	{
		this.IsBossSkilling = false;
	}

	private void OnSkillStartMove()
	{
		GameObject player = CharacterManager.Player;
		Vector3 position = player.transform.position;
		// The direction is flattened onto the ground plane and fixed when the charge starts;
		// nothing re-aims it during the charge.
		this.vFrontDir = position - base.transform.position;
		this.vFrontDir.y = 0f;
		this.vFrontDir.Normalize();
		this.IsCharge = true;
	}

	private void OnSkillReady()
	{
		if (this.MobIndex == 10)
		{
			SceneManager.GetSoundManagerScript().OnTtopsSpecialAttackSound(base.transform);
		}
		if (this.Target)
		{
			// Adds the target's HitPos offset so the saved aim point is its hit point rather than
			// its origin.
			this.TargetPos = this.Target.transform.position + this.Target.GetComponent<GameEntity>().HitPos;
		}
	}

	private void OnSkillEarthquake()
	{
		if (SceneManager.GUIManager)
		{
			SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.2f);
		}
	}

	public override void OnBlowup(Vector3 vDir, bool force)
	{
		if (this.IsDying || this.IsDead)
		{
			return;
		}
		if (!this.EnableBlowup)
		{
			return;
		}
		if (this.IsSpawn)
		{
			return;
		}
		// An unforced blowup starts a lockout of AntiBlowupTime seconds, and further unforced
		// blowups are ignored until it ends; forced blowups skip the lockout and do not start one.
		if (!force)
		{
			if (this.AntiBlowup)
			{
				return;
			}
			this.AntiBlowup = true;
			base.Invoke("ReleaseAntiBlowup", this.AntiBlowupTime);
		}
		this.IsBlowup = true;
		base.SetPlayAnimation(this._blowupClipName, false, 0f);
		this.vBlowupDir = vDir;
	}

	private void ReleaseAntiBlowup()
	{
		this.AntiBlowup = false;
	}

	public override void FindAttackTarget()
	{
		// Under the taunt skill the boss targets the closest "Friend", in the main house the
		// closest "Player", and otherwise always the current player.
		if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.TAUNT))
		{
			this.Target = base.FindClosestObject("Friend");
		}
		else if (SceneManager.GetSceneMangerScript().SceneType == SceneManager.SCENE.MAIN_HOUSE)
		{
			this.Target = base.FindClosestObject("Player");
		}
		else
		{
			this.Target = CharacterManager.Player;
		}
	}

	/// <summary>
	/// The object that plays index 29's death clip, held until that clip ends.
	/// </summary>
	private GameObject DanglDeath;

	/// <summary>
	/// Only outside InfinityMode does this boss's death set FinalBossDead.
	/// </summary>
	public bool IsFinalBoss;

	public float DyingTime;

	private bool IsCharge;

	private bool SkillUse;

	/// <summary>
	/// Whole seconds between skill attempts, read from the mob table and passed to WaitForSeconds
	/// as a float.
	/// </summary>
	private int SkillDelay;

	/// <summary>
	/// While true, Idle, Move and Attack do nothing, and Update runs UpdateBossSkilling instead of
	/// UpdateAnimation.
	/// </summary>
	private bool IsBossSkilling;

	private bool AntiBlowup;

	/// <summary>
	/// Seconds that must pass before another unforced blowup can land.
	/// </summary>
	private float AntiBlowupTime = 10f;

	private Vector3 vFrontDir = Vector3.zero;

	private Vector3 TargetPos = Vector3.zero;
}
