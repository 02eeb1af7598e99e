/*
 * Builds a character's weapon from its data tables and fires bullets, grenades or missiles from an
 * aim transform. InitWeapon must run first: it picks the level and copies delay, damage, speed,
 * splash and bullet count from MobData or WeaponData, and it finds tAim, which every aim and
 * shooting method reads. Shooting then picks a bullet prefab for the owner type, dispatches on
 * eAttackType to a spawn method, plays muzzle effects and blocks further shots until
 * EnableShooting runs after the delay. The SetRotateAim methods turn tAim each frame, and
 * SetRotateAimByTarget also stores the target that grenades and missiles are handed.
 */
using System;
using UnityEngine;

/// <summary>
/// Attached to a weapon object; the owner type passed to InitWeapon decides which table WeaponIndex
/// indexes and which branches run in every later call.
/// </summary>
public class WeaponScript : MonoBehaviour
{
	/// <summary>
	/// Owner kinds; MOB, CHARM_MOB, BOSS and CLONE_BOSS are grouped together throughout and read
	/// MobData, while the rest read WeaponData.
	/// </summary>
	public enum WEAPON_CHAR_TYPE
	{
		PLAYER,
		FRIEND1,
		FRIEND2,
		MOB,
		BOSS,
		VEHICLE,
		CHARM_MOB,
		CLONE_BOSS
	}

	/// <summary>
	/// When set, Update spins the weapon in place, and no shooting setup is needed.
	/// </summary>
	public bool IsLobbyWeapon;

	/// <summary>
	/// Bullet prefab chosen by the latest shot; grenades and missiles instantiate it directly as a
	/// GameObject.
	/// </summary>
	private GameObject goBullet;

	/// <summary>
	/// Rigidbody of goBullet, used as the Instantiate source by the single, sniper, fire, electric
	/// and multi spawns.
	/// </summary>
	private Rigidbody rbBullet;

	/// <summary>
	/// Row into MobData.MobArray for mob-type owners and into WeaponData.Weapon for every other
	/// owner.
	/// </summary>
	private int WeaponIndex;

	/// <summary>
	/// Cleared by each shot and set back by the delayed EnableShooting call; it is the only
	/// fire-rate gate.
	/// </summary>
	public bool IsShootEnable = true;

	/// <summary>
	/// Muzzle child found by InitWeapon; its position and rotation are the spawn point and
	/// direction of every projectile.
	/// </summary>
	public Transform tAim;

	private WeaponScript.WEAPON_CHAR_TYPE eWeaponCharType;

	/// <summary>
	/// Last target passed to SetRotateAimByTarget; it is kept when a later call passes null.
	/// </summary>
	private GameObject goTarget;

	/// <summary>
	/// Starts at 1; the scaling formulas multiply by level minus one, so level 1 gives the base
	/// table values.
	/// </summary>
	private uint WeaponLevel = 1u;

	/// <summary>
	/// Set from the tables for friend and player owners; the mob branch of InitWeapon does not
	/// assign it, so mob weapons keep the serialized value.
	/// </summary>
	public float Damage;

	public WeaponData.ATTACK_TYPE eAttackType
	{
		get;
		set;
	}

	/// <summary>
	/// Number of bullets per shot; the spread methods only read values up to 5.
	/// </summary>
	public int bulletCnt = 1;

	public float ShootDelay;

	public float BulletSpeed;

	public float SplashRange;

	public float AttackPowerRate
	{
		get;
		set;
	}

	/// <summary>
	/// Sideways and upward speed range for missiles; OnGuidedMissile resets it to 2 before each
	/// launch.
	/// </summary>
	private float curve = 3f;

	private void Start()
	{
	}

	/// <summary>
	/// Everything that fills stats must run after WeaponLevel and eAttackType are set, which is why
	/// the level is resolved before the Set calls at the end of the player branch.
	/// </summary>
	public void InitWeapon(int index, float fScale, WeaponScript.WEAPON_CHAR_TYPE eWCType)
	{
		this.WeaponIndex = index;
		this.eWeaponCharType = eWCType;
		// Mob owners: stats come from MobData and grow with GamePlay.ClearCount rather than with a
		// weapon level.
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
		{
			this.WeaponLevel = 1u;
			this.eAttackType = MobData.Instance().MobArray[this.WeaponIndex].AttackType;
			this.SetMobBulletSpeed();
			// Delay grows by 20 percent of the base per clear; AttackDelay 2 with ClearCount 3
			// adds 1.2, giving ShootDelay 3.2.
			float clearDelay = MobData.Instance().MobArray[this.WeaponIndex].AttackDelay * GamePlay.Instance().ClearCount * 0.2f;
			this.ShootDelay = MobData.Instance().MobArray[this.WeaponIndex].AttackDelay + clearDelay;
			// A charmed mob fires four times slower, so the 3.2 above becomes 12.8.
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
			{
				this.ShootDelay *= 4f;
			}
			this.bulletCnt = MobData.Instance().MobArray[this.WeaponIndex].BulletCnt;
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1 || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2)
		{
			// Friend owners copy the table row as is, with no level scaling.
			this.WeaponLevel = 1u;
			this.eAttackType = WeaponData.Instance().Weapon[this.WeaponIndex].Type;
			this.bulletCnt = WeaponData.Instance().Weapon[this.WeaponIndex].BulletNum;
			this.ShootDelay = WeaponData.Instance().Weapon[this.WeaponIndex].Delay;
			this.Damage = WeaponData.Instance().Weapon[this.WeaponIndex].Damage;
			this.BulletSpeed = WeaponData.Instance().Weapon[this.WeaponIndex].BulletSpeed;
			this.SplashRange = WeaponData.Instance().Weapon[this.WeaponIndex].SplashRange;
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.VEHICLE)
		{
			// Level priority: tutorial gives 1, full-up mode gives the item manager's level, fury
			// mode gives 1, then networked or offline rules apply.
			if (SceneManager.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
			{
				this.WeaponLevel = 1u;
			}
			else if (GamePlay.Instance().WeaponFullUpMode)
			{
				this.WeaponLevel = SceneManager.GetItemManagerScript().WeaponFullupLevel;
			}
			else if (GamePlay.Instance().PlayerFuryMode)
			{
				this.WeaponLevel = 1u;
			}
			else if (NetworkManager.Instance.enabledNetwork)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
				{
					// Networked player: level is the owned inventory level of this weapon's item,
					// and 0 (not owned) is raised to 1 so the scaling formulas start from base
					// values.
					this.WeaponLevel = GameInven.Instance.GetItemLevel(ItemData.INVEN_TYPE.WEAPON, WeaponData.Instance().Weapon[this.WeaponIndex].ItemID);
					if (this.WeaponLevel <= 0u)
					{
						this.WeaponLevel = 1u;
					}
				}
				else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.VEHICLE)
				{
					this.WeaponLevel = 1u;
				}
			}
			else
			{
				// Offline: level comes from the saved weapon data, and a cheat level above 1
				// replaces it.
				this.WeaponLevel = GameNetwork.Instance().GetWeaponLevelByIndex(this.WeaponIndex);
				if (GamePlay.Instance().CheatWeaponLevel > 1u)
				{
					this.WeaponLevel = GamePlay.Instance().CheatWeaponLevel;
				}
			}
			// Attack type and bullet count come from the table at every level; only delay, damage,
			// speed and splash scale.
			this.eAttackType = WeaponData.Instance().Weapon[this.WeaponIndex].Type;
			this.bulletCnt = WeaponData.Instance().Weapon[this.WeaponIndex].BulletNum;
			this.SetShotDelay();
			this.SetDamage();
			this.SetBulletSpeed();
			this.SetSplashRange();
			// The lobby home scene skips loading the muzzle sound.
			if (SceneManager.Instance.SceneType != SceneManager.SCENE.LOBBY_HOME)
			{
				SceneManager.GetSoundManagerScript().InitWeaponMuzzleSound(this.WeaponIndex);
			}
		}
		// The muzzle child is looked up under two spellings; if both are missing only a message is
		// printed, and any later aim or shot that reads tAim will fail.
		this.tAim = base.transform.FindChild("Item_ef");
		if (this.tAim == null)
		{
			this.tAim = base.transform.FindChild("item_ef");
			if (this.tAim == null)
			{
				MonoBehaviour.print("ERROR, tAim is null !!!!!!!!!!!!");
			}
		}
	}

	/// <summary>
	/// Player damage is base plus UpDamage per level above 1; Damage 10, UpDamage 2 at level 4
	/// gives 10 + 2 × 3 = 16. A cheat level above 1 takes the place of the weapon's own level.
	/// </summary>
	private void SetDamage()
	{
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
		{
			if (GamePlay.Instance().CheatWeaponLevel > 1u)
			{
				this.Damage = WeaponData.Instance().Weapon[this.WeaponIndex].Damage + WeaponData.Instance().Weapon[this.WeaponIndex].UpDamage * (GamePlay.Instance().CheatWeaponLevel - 1u);
			}
			else
			{
				this.Damage = WeaponData.Instance().Weapon[this.WeaponIndex].Damage + WeaponData.Instance().Weapon[this.WeaponIndex].UpDamage * (this.WeaponLevel - 1u);
			}
		}
		else
		{
			// Friends and vehicles get the base damage with no scaling.
			this.Damage = WeaponData.Instance().Weapon[this.WeaponIndex].Damage;
		}
	}

	/// <summary>
	/// Player and vehicle delays shrink by UpDelay per level above 1; delay 0.5, UpDelay 0.05 at
	/// level 3 gives 0.4.
	/// </summary>
	private void SetShotDelay()
	{
		float delay = WeaponData.Instance().Weapon[this.WeaponIndex].Delay;
		float upDelay = WeaponData.Instance().Weapon[this.WeaponIndex].UpDelay;
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
		{
			if (GamePlay.Instance().CheatWeaponLevel > 1u)
			{
				this.ShootDelay = delay - upDelay * (GamePlay.Instance().CheatWeaponLevel - 1u);
			}
			else if (this.WeaponIndex == WeaponManager.FuryModeWeaponIndex)
			{
				// The fury-mode weapon keeps its base delay when no cheat level is active.
				this.ShootDelay = delay;
			}
			else
			{
				this.ShootDelay = delay - upDelay * (this.WeaponLevel - 1u);
			}
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.VEHICLE)
		{
			this.ShootDelay = delay - upDelay * (this.WeaponLevel - 1u);
		}
		else
		{
			this.ShootDelay = delay;
		}
	}

	/// <summary>
	/// Player bullet speed grows by UpSpeed per level and is capped at 70; base 50 with UpSpeed 5
	/// at level 6 gives 75, clamped to 70.
	/// </summary>
	private void SetBulletSpeed()
	{
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
		{
			if (GamePlay.Instance().CheatWeaponLevel > 1u)
			{
				this.BulletSpeed = WeaponData.Instance().Weapon[this.WeaponIndex].BulletSpeed + WeaponData.Instance().Weapon[this.WeaponIndex].UpSpeed * (GamePlay.Instance().CheatWeaponLevel - 1u);
			}
			else
			{
				this.BulletSpeed = WeaponData.Instance().Weapon[this.WeaponIndex].BulletSpeed + WeaponData.Instance().Weapon[this.WeaponIndex].UpSpeed * (this.WeaponLevel - 1u);
			}
			if (this.BulletSpeed >= 70f)
			{
				this.BulletSpeed = 70f;
			}
		}
		else
		{
			this.BulletSpeed = WeaponData.Instance().Weapon[this.WeaponIndex].BulletSpeed;
		}
	}

	/// <summary>
	/// Mob bullet speed grows by a fifth of the base per clear, then the player's slow-down skill
	/// takes a percentage off the result.
	/// </summary>
	private void SetMobBulletSpeed()
	{
		// Base 10 with ClearCount 5 adds 10 × 5 / 5 = 10, giving 20; a skill percentage of 0.25
		// then leaves 15.
		float clearSpeed = MobData.Instance().MobArray[this.WeaponIndex].BulletSpeed * GamePlay.Instance().ClearCount / 5f;
		this.BulletSpeed = MobData.Instance().MobArray[this.WeaponIndex].BulletSpeed + clearSpeed;
		int index = (int)SkillManager.SKILL.MOB_BULLET_SPEED_DOWN;
		if (GamePlay.Instance().IsUseSkill(index))
		{
			float percentByIndex = SkillData.Instance().GetPercentByIndex(index);
			this.BulletSpeed -= this.BulletSpeed * percentByIndex;
		}
	}

	/// <summary>
	/// Player splash range grows by UpSplash per level above 1; every other owner keeps the table
	/// value.
	/// </summary>
	private void SetSplashRange()
	{
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
		{
			if (GamePlay.Instance().CheatWeaponLevel > 1u)
			{
				this.SplashRange = WeaponData.Instance().Weapon[this.WeaponIndex].SplashRange + WeaponData.Instance().Weapon[this.WeaponIndex].UpSplash * (GamePlay.Instance().CheatWeaponLevel - 1u);
			}
			else
			{
				this.SplashRange = WeaponData.Instance().Weapon[this.WeaponIndex].SplashRange + WeaponData.Instance().Weapon[this.WeaponIndex].UpSplash * (this.WeaponLevel - 1u);
			}
		}
		else
		{
			this.SplashRange = WeaponData.Instance().Weapon[this.WeaponIndex].SplashRange;
		}
	}

	/// <summary>
	/// Also writes the global cheat level, so any value above 1 then overrides the level in the Set
	/// methods of every player weapon, not only this one.
	/// </summary>
	public void SetWeaponLevel(uint Level)
	{
		this.WeaponLevel = Level;
		// Must be written before the Set calls below, since they read CheatWeaponLevel before
		// WeaponLevel.
		GamePlay.Instance().CheatWeaponLevel = Level;
		this.SetDamage();
		this.SetShotDelay();
		this.SetBulletSpeed();
		this.SetSplashRange();
	}

	public uint GetWeaponLevel()
	{
		return this.WeaponLevel;
	}

	/// <summary>
	/// Turns tAim part of the way toward vLook; speed is the Slerp fraction, where 1 snaps at once
	/// and small values ease in over several frames.
	/// </summary>
	private void SetRotateByLook(Vector3 vLook, float speed)
	{
		if (this.tAim)
		{
			this.tAim.rotation = Quaternion.Slerp(this.tAim.transform.rotation, Quaternion.LookRotation(vLook), speed);
		}
	}

	/// <summary>
	/// Clears y so the aim turns only around the vertical axis and stays level.
	/// </summary>
	public void SetRotateAimByDir(Vector3 dir, float speed)
	{
		Vector3 vLook = dir;
		vLook.y = 0f;
		this.SetRotateByLook(vLook, speed);
	}

	/// <summary>
	/// Keeps the height difference, so the aim can tilt up or down toward pos.
	/// </summary>
	public void SetRotateAimByPos(Vector3 pos, float speed)
	{
		Vector3 vLook = pos - this.tAim.transform.position;
		this.SetRotateByLook(vLook, speed);
	}

	/// <summary>
	/// HitPos aims at the target's position plus the GameEntity HitPos offset, so the target must
	/// carry a GameEntity; Roll false flattens the direction like SetRotateAimByDir.
	/// </summary>
	public void SetRotateAimByTarget(GameObject Target, float speed, bool HitPos, bool Roll)
	{
		if (Target)
		{
			// Stored for later grenade and missile launches, which pass it to the spawned
			// projectile.
			this.goTarget = Target;
			Vector3 targetPos = Vector3.zero;
			if (HitPos)
			{
				targetPos = this.goTarget.transform.position + this.goTarget.GetComponent<GameEntity>().HitPos;
			}
			else
			{
				targetPos = this.goTarget.transform.position;
			}
			Vector3 vLook = targetPos - this.tAim.transform.position;
			if (!Roll)
			{
				vLook.y = 0f;
			}
			this.SetRotateByLook(vLook, speed);
		}
	}

	private void Update()
	{
		if (this.IsLobbyWeapon)
		{
			// Spins 40 degrees per second around the world up axis.
			base.transform.Rotate(Vector3.up * Time.deltaTime * 40f);
		}
	}

	/// <summary>
	/// Only starts the cooldown; no projectile is spawned here.
	/// </summary>
	public void Throwing()
	{
		if (!this.IsShootEnable)
		{
			return;
		}
		this.IsShootEnable = false;
		// Invoke finds EnableShooting by its name string, so renaming that method stops the weapon
		// from ever firing again.
		base.Invoke("EnableShooting", this.ShootDelay);
	}

	/// <summary>
	/// Order: pick a prefab, get its Rigidbody, spawn by owner and attack type, play effects, then
	/// start the cooldown, shortened for players by skills.
	/// </summary>
	public void Shooting()
	{
		if (!this.IsShootEnable)
		{
			return;
		}
		WeaponManager weaponManagerScript = SceneManager.GetWeaponManagerScript();
		if (weaponManagerScript == null)
		{
			return;
		}
		// Mob-type owners use the mob bullet keyed by WeaponIndex, and vehicles use bullets keyed
		// by the equipped vehicle, with the fury and full-up level variants tried first.
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
		{
			this.goBullet = weaponManagerScript.GetMobWeaponBulletObject(this.WeaponIndex);
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.VEHICLE)
		{
			if (GamePlay.Instance().PlayerFuryMode)
			{
				this.goBullet = weaponManagerScript.GetFuryModeBulletObject();
			}
			else if (this.WeaponLevel == SceneManager.GetItemManagerScript().WeaponFullupLevel)
			{
				this.goBullet = weaponManagerScript.GetFullupVehicleWeaponBulletObject(GameNetwork.Instance().Player.EquipVehicleIndex);
			}
			else
			{
				this.goBullet = weaponManagerScript.GetVehicleWeaponBulletObject(GameNetwork.Instance().Player.EquipVehicleIndex);
			}
		}
		else
		{
			this.GetCharacterBulletObject();
		}
		// rbBullet is only refreshed when a prefab was found; otherwise the Rigidbody from an
		// earlier call is reused, and the shot is skipped only if none was ever found.
		if (this.goBullet)
		{
			this.rbBullet = this.goBullet.GetComponent<Rigidbody>();
		}
		if (this.rbBullet == null)
		{
			return;
		}
		// NONE, SWORD and ITEM spawn nothing and play no effect, but still reach the cooldown
		// below.
		if (this.eAttackType != WeaponData.ATTACK_TYPE.NONE && this.eAttackType != WeaponData.ATTACK_TYPE.SWORD && this.eAttackType != WeaponData.ATTACK_TYPE.ITEM)
		{
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
			{
				this.NormalShooting();
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.VEHICLE)
			{
				if (GamePlay.Instance().PlayerFuryMode)
				{
					this.FuryBulletShooting(this.BulletSpeed, this.SplashRange);
				}
				else
				{
					this.NormalShooting();
				}
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1)
			{
				// The first index of UseSkillList selects the friend slot: 0 for FRIEND1, 1 for
				// FRIEND2.
				if (GamePlay.Instance().UseSkillList[0, (int)SkillManager.SKILL.ES_FURY_TIME])
				{
					this.FuryBulletShooting(this.BulletSpeed, this.SplashRange);
				}
				else
				{
					this.NormalShooting();
				}
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2)
			{
				if (GamePlay.Instance().UseSkillList[1, (int)SkillManager.SKILL.ES_FURY_TIME])
				{
					this.FuryBulletShooting(this.BulletSpeed, this.SplashRange);
				}
				else
				{
					this.NormalShooting();
				}
			}
			// Plain MOB and CHARM_MOB owners play no muzzle effect here.
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
			{
				this.PlayerShootingEffect();
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1 || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2 || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.VEHICLE)
			{
				this.FriendShootingEffect();
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
			{
				this.BossShootingEffect();
			}
		}
		// The cooldown is worked out on a local copy so that skills never change the stored
		// ShootDelay.
		float shootDelay = this.ShootDelay;
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
		{
			// The attack speed skill wins; the upgrade skill is checked only when it is off.
			// ShootDelay 0.4 with 0.25 gives a 0.3 second cooldown.
			int index = (int)SkillManager.SKILL.ATTACK_SPEED_UP;
			if (GamePlay.Instance().IsUseSkill(index))
			{
				float percentByIndex = SkillData.Instance().GetPercentByIndex(index);
				shootDelay -= this.ShootDelay * percentByIndex;
			}
			else
			{
				index = (int)SkillManager.SKILL.UPGRADE_PLAYER;
				if (GamePlay.Instance().IsUseSkill(index))
				{
					float percentByIndex = SkillData.Instance().GetPercentByIndex(index);
					shootDelay -= this.ShootDelay * percentByIndex;
				}
			}
		}
		// In the tutorial every shot counts toward the fire step.
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
		{
			Singleton<TutorialScene>.Instance.IncRepeatValue(TutorialScene.TUTORIAL_TYPE.FIRE, 1u);
		}
		this.IsShootEnable = false;
		base.Invoke("EnableShooting", shootDelay);
	}

	/// <summary>
	/// Dispatches on attack type; all other types fire a spread when bulletCnt is 3 or more and one
	/// bullet otherwise, so a count of 2 still fires a single bullet.
	/// </summary>
	private void NormalShooting()
	{
		switch (this.eAttackType)
		{
		case WeaponData.ATTACK_TYPE.SNIPER:
			this.SniperShooting();
			break;
		case WeaponData.ATTACK_TYPE.FIREGUN:
			this.FiregunShooting();
			break;
		case WeaponData.ATTACK_TYPE.ELECTGUN:
			this.ElectShooting();
			break;
		case WeaponData.ATTACK_TYPE.GRENADE:
			this.OnGrenade();
			break;
		case WeaponData.ATTACK_TYPE.ROCKET:
			this.OnGuidedMissile();
			break;
		default:
			if (this.bulletCnt >= 3)
			{
				bool bShadow = false;
				// Only weapon index 23 turns on the shadow clones for the spread bullets.
				if (this.WeaponIndex == 23)
				{
					bShadow = true;
				}
				this.MultiShooting(this.bulletCnt, this.BulletSpeed, this.SplashRange, bShadow, 0f);
			}
			else
			{
				this.SingleShooting();
			}
			break;
		}
	}

	/// <summary>
	/// Fires a spread at once with no IsShootEnable check and no cooldown, so the caller sets the
	/// pace.
	/// </summary>
	public void BossShooting(bool shadow = false)
	{
		WeaponManager weaponManagerScript = SceneManager.GetWeaponManagerScript();
		if (weaponManagerScript == null)
		{
			return;
		}
		this.goBullet = weaponManagerScript.GetMobWeaponBulletObject(this.WeaponIndex);
		if (this.goBullet)
		{
			this.rbBullet = this.goBullet.GetComponent<Rigidbody>();
		}
		this.MultiShooting(this.bulletCnt, this.BulletSpeed, this.SplashRange, shadow, 0f);
		this.BossShootingEffect();
	}

	/// <summary>
	/// Fires five bullets at speed 30 with no splash, raising the muzzle to world height 0.5, then
	/// blocks shooting for 0.2 seconds.
	/// </summary>
	public void GiroroShooting()
	{
		if (!this.IsShootEnable)
		{
			return;
		}
		if (SceneManager.WeaponManager)
		{
			WeaponManager weaponManagerScript = SceneManager.GetWeaponManagerScript();
			if (weaponManagerScript == null)
			{
				return;
			}
			this.goBullet = weaponManagerScript.GetGiroroSkillBulletObject();
			if (this.goBullet)
			{
				this.rbBullet = this.goBullet.GetComponent<Rigidbody>();
			}
			this.MultiShooting(5, 30f, 0f, false, 0.5f);
			this.GiroroSkillShootingEffect();
		}
		// The cooldown starts even when no weapon manager exists and nothing was fired.
		this.IsShootEnable = false;
		base.Invoke("EnableShooting", 0.2f);
	}

	/// <summary>
	/// One bullet straight along the aim's forward axis at BulletSpeed.
	/// </summary>
	private void SingleShooting()
	{
		Rigidbody rigidbody = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, this.tAim.transform.position, this.tAim.transform.rotation);
		if (rigidbody)
		{
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
			{
				// Charmed mob bullets take the "Bullet" tag, the same as the tag string in each
				// other spawn method.
				rigidbody.tag = "Bullet";
			}
			rigidbody.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, this.SplashRange);
			rigidbody.velocity = this.tAim.TransformDirection(new Vector3(0f, 0f, this.BulletSpeed));
			// Mob-side bullets also get a bullet shadow effect when an effect manager exists.
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
			{
				if (SceneManager.EffectManager)
				{
					SceneManager.GetEffectManagerScript().OnCloneBulletShadow(rigidbody.gameObject, 0, false);
				}
			}
		}
	}

	/// <summary>
	/// Same as SingleShooting but with no shadow effect.
	/// </summary>
	private void SniperShooting()
	{
		Rigidbody rigidbody = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, this.tAim.transform.position, this.tAim.transform.rotation);
		if (rigidbody)
		{
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
			{
				rigidbody.tag = "Bullet";
			}
			rigidbody.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, this.SplashRange);
			rigidbody.velocity = this.tAim.TransformDirection(new Vector3(0f, 0f, this.BulletSpeed));
		}
	}

	/// <summary>
	/// Fires bulletCnt bullets, each with its own random local sideways speed, here between -0.5
	/// and 0.5.
	/// </summary>
	private void FiregunShooting()
	{
		for (int i = 0; i < this.bulletCnt; i++)
		{
			float x = UnityEngine.Random.Range(-0.5f, 0.5f);
			Rigidbody rigidbody = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, this.tAim.transform.position, this.tAim.transform.rotation);
			if (rigidbody)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
				{
					rigidbody.tag = "Bullet";
				}
				rigidbody.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, this.SplashRange);
				rigidbody.velocity = this.tAim.TransformDirection(new Vector3(x, 0f, this.BulletSpeed));
			}
		}
	}

	private void ElectShooting()
	{
		for (int i = 0; i < this.bulletCnt; i++)
		{
			// Twice the firegun spread: each bullet gets a sideways speed between -1 and 1.
			float x = UnityEngine.Random.Range(-1f, 1f);
			Rigidbody rigidbody = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, this.tAim.transform.position, this.tAim.transform.rotation);
			if (rigidbody)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
				{
					rigidbody.tag = "Bullet";
				}
				rigidbody.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, this.SplashRange);
				rigidbody.velocity = this.tAim.TransformDirection(new Vector3(x, 0f, this.BulletSpeed));
			}
		}
	}

	/// <summary>
	/// Always fires center, left and right bullets from the weapon manager's fury instances,
	/// whatever the count; 4 adds far left, 5 adds far right. It does not use goBullet or rbBullet.
	/// </summary>
	private void FuryBulletShooting(float _BulletSpeed, float _SplashRange)
	{
		// Local sideways speeds; a spread of 6 and 10 against 3 and 5 in MultiShooting makes fury
		// volleys fan wider.
		int innerSideSpeed = 6;
		int outerSideSpeed = 10;
		GameObject furyModeBulletInstance = SceneManager.GetWeaponManagerScript().GetFuryModeBulletInstance(this.tAim.transform.position, this.tAim.transform.rotation);
		Rigidbody centerBullet = furyModeBulletInstance.GetComponent<Rigidbody>();
		if (centerBullet)
		{
			centerBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
			centerBullet.velocity = this.tAim.TransformDirection(new Vector3(0f, 0f, _BulletSpeed));
		}
		// Side offsets shift world x, not the aim's local right, so the gap between bullets does
		// not turn with the aim.
		Vector3 leftPos = new Vector3(this.tAim.transform.position.x - 0.2f, this.tAim.transform.position.y, this.tAim.transform.position.z);
		furyModeBulletInstance = SceneManager.GetWeaponManagerScript().GetFuryModeBulletInstance(leftPos, this.tAim.transform.rotation);
		Rigidbody leftBullet = furyModeBulletInstance.GetComponent<Rigidbody>();
		if (leftBullet)
		{
			leftBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
			leftBullet.velocity = this.tAim.TransformDirection(new Vector3(-innerSideSpeed, 0f, _BulletSpeed));
		}
		Vector3 rightPos = new Vector3(this.tAim.transform.position.x + 0.2f, this.tAim.transform.position.y, this.tAim.transform.position.z);
		furyModeBulletInstance = SceneManager.GetWeaponManagerScript().GetFuryModeBulletInstance(rightPos, this.tAim.transform.rotation);
		Rigidbody rightBullet = furyModeBulletInstance.GetComponent<Rigidbody>();
		if (rightBullet)
		{
			rightBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
			rightBullet.velocity = this.tAim.TransformDirection(new Vector3(innerSideSpeed, 0f, _BulletSpeed));
		}
		// Count 4 gives four bullets, count 5 or more gives five; the fifth bullet needs the
		// fourth check to pass too.
		if (this.bulletCnt >= 4)
		{
			Vector3 farLeftPos = new Vector3(this.tAim.transform.position.x - 0.4f, this.tAim.transform.position.y, this.tAim.transform.position.z);
			furyModeBulletInstance = SceneManager.GetWeaponManagerScript().GetFuryModeBulletInstance(farLeftPos, this.tAim.transform.rotation);
			Rigidbody farLeftBullet = furyModeBulletInstance.GetComponent<Rigidbody>();
			if (farLeftBullet)
			{
				farLeftBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
				farLeftBullet.velocity = this.tAim.TransformDirection(new Vector3(-outerSideSpeed, 0f, _BulletSpeed));
			}
		}
		if (this.bulletCnt >= 5)
		{
			Vector3 farRightPos = new Vector3(this.tAim.transform.position.x + 0.4f, this.tAim.transform.position.y, this.tAim.transform.position.z);
			furyModeBulletInstance = SceneManager.GetWeaponManagerScript().GetFuryModeBulletInstance(farRightPos, this.tAim.transform.rotation);
			Rigidbody farRightBullet = furyModeBulletInstance.GetComponent<Rigidbody>();
			if (farRightBullet)
			{
				farRightBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
				farRightBullet.velocity = this.tAim.TransformDirection(new Vector3(outerSideSpeed, 0f, _BulletSpeed));
			}
		}
	}

	/// <summary>
	/// Spread of up to five bullets: 1 or 2 gives only the center bullet, 3 adds left and right at
	/// sideways speed 3, 4 adds far left and 5 adds far right at speed 5.
	/// </summary>
	private void MultiShooting(int count, float _BulletSpeed, float _SplashRange, bool bShadow, float offsetY = 0f)
	{
		int innerSideSpeed = 3;
		int outerSideSpeed = 5;
		// aim is the same Transform as tAim, not a copy.
		Transform aim = this.tAim;
		// Setting the height moves the muzzle itself, and it stays at offsetY for every later shot
		// from this weapon.
		if (offsetY > 0f)
		{
			aim.position = new Vector3(aim.position.x, offsetY, aim.position.z);
		}
		// All spawn positions below are read after the height change, so every bullet in the
		// volley starts at offsetY.
		Vector3 centerPos = new Vector3(aim.position.x, aim.position.y, aim.position.z);
		Rigidbody centerBullet = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, centerPos, aim.rotation);
		if (centerBullet)
		{
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
			{
				centerBullet.tag = "Bullet";
			}
			centerBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
			centerBullet.velocity = aim.TransformDirection(new Vector3(0f, 0f, _BulletSpeed));
			if (bShadow && SceneManager.EffectManager)
			{
				SceneManager.GetEffectManagerScript().OnCloneShadow(centerBullet.gameObject, 0);
			}
		}
		// Left and right sit 0.2 to each side in world x and travel 3 units per second sideways in
		// the aim's local frame.
		if (count >= 3)
		{
			Vector3 leftPos = new Vector3(aim.position.x - 0.2f, aim.position.y, aim.position.z);
			Rigidbody leftBullet = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, leftPos, aim.rotation);
			if (leftBullet)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
				{
					leftBullet.tag = "Bullet";
				}
				leftBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
				leftBullet.velocity = aim.TransformDirection(new Vector3(-innerSideSpeed, 0f, _BulletSpeed));
				if (bShadow && SceneManager.EffectManager)
				{
					SceneManager.GetEffectManagerScript().OnCloneShadow(leftBullet.gameObject, 0);
				}
			}
			Vector3 rightPos = new Vector3(aim.position.x + 0.2f, aim.position.y, aim.position.z);
			Rigidbody rightBullet = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, rightPos, aim.rotation);
			if (rightBullet)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
				{
					rightBullet.tag = "Bullet";
				}
				rightBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
				rightBullet.velocity = aim.TransformDirection(new Vector3(innerSideSpeed, 0f, _BulletSpeed));
				if (bShadow && SceneManager.EffectManager)
				{
					SceneManager.GetEffectManagerScript().OnCloneShadow(rightBullet.gameObject, 0);
				}
			}
		}
		// Far bullets sit 0.4 out and move 5 units per second sideways.
		if (count >= 4)
		{
			Vector3 farLeftPos = new Vector3(aim.position.x - 0.4f, aim.position.y, aim.position.z);
			Rigidbody farLeftBullet = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, farLeftPos, aim.rotation);
			if (farLeftBullet)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
				{
					farLeftBullet.tag = "Bullet";
				}
				farLeftBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
				farLeftBullet.velocity = aim.TransformDirection(new Vector3(-outerSideSpeed, 0f, _BulletSpeed));
				if (bShadow && SceneManager.EffectManager)
				{
					SceneManager.GetEffectManagerScript().OnCloneShadow(farLeftBullet.gameObject, 0);
				}
			}
		}
		if (count >= 5)
		{
			Vector3 farRightPos = new Vector3(aim.position.x + 0.4f, aim.position.y, aim.position.z);
			Rigidbody farRightBullet = (Rigidbody)UnityEngine.Object.Instantiate(this.rbBullet, farRightPos, aim.rotation);
			if (farRightBullet)
			{
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
				{
					farRightBullet.tag = "Bullet";
				}
				farRightBullet.gameObject.GetComponent<Bullet>().SetWeaponEntity(base.transform.gameObject, this.WeaponIndex, this.eWeaponCharType, _SplashRange);
				farRightBullet.velocity = aim.TransformDirection(new Vector3(outerSideSpeed, 0f, _BulletSpeed));
				if (bShadow && SceneManager.EffectManager)
				{
					SceneManager.GetEffectManagerScript().OnCloneShadow(farRightBullet.gameObject, 0);
				}
			}
		}
	}

	/// <summary>
	/// Sound and effect each run only when their manager exists.
	/// </summary>
	private void GiroroSkillShootingEffect()
	{
		if (SceneManager.SoundManager)
		{
			SceneManager.GetSoundManagerScript().OnWeapon_MuzzleGiroroSkill(base.transform);
		}
		if (SceneManager.EffectManager)
		{
			SceneManager.GetEffectManagerScript().OnEff_Bullet_MuzzleGiroroSkill(this.tAim.transform);
		}
	}

	/// <summary>
	/// Electric guns choose their muzzle effect by level; other types choose it by weapon index.
	/// </summary>
	private void PlayerShootingEffect()
	{
		SceneManager.GetSoundManagerScript().OnPlayerWeaponMuzzle(base.transform.position);
		if (this.eAttackType == WeaponData.ATTACK_TYPE.ELECTGUN)
		{
			SceneManager.GetEffectManagerScript().OnEff_ElectricBullet_Muzzle(this.WeaponLevel, this.tAim.transform);
		}
		else
		{
			SceneManager.GetEffectManagerScript().OnEff_Bullet_Muzzle(this.WeaponIndex, this.tAim.transform);
		}
	}

	/// <summary>
	/// Used by friends and vehicles; the sound comes from the weapon table entry rather than the
	/// player muzzle sound.
	/// </summary>
	private void FriendShootingEffect()
	{
		SceneManager.GetSoundManagerScript().OnMuzzleSoundByWeaponTable(this.WeaponIndex, base.transform);
		if (this.eAttackType == WeaponData.ATTACK_TYPE.ELECTGUN)
		{
			SceneManager.GetEffectManagerScript().OnEff_ElectricBullet_Muzzle(this.WeaponLevel, this.tAim.transform);
		}
		else
		{
			SceneManager.GetEffectManagerScript().OnEff_Bullet_Muzzle(this.WeaponIndex, this.tAim.transform);
		}
	}

	/// <summary>
	/// Mob muzzle sound and effect keyed by WeaponIndex, which for bosses indexes MobArray.
	/// </summary>
	private void BossShootingEffect()
	{
		SceneManager.GetSoundManagerScript().OnMuzzleSoundByBoss(this.WeaponIndex, base.transform);
		SceneManager.GetEffectManagerScript().OnEffMobBulletMuzzle(this.WeaponIndex, this.tAim.transform);
	}

	/// <summary>
	/// Target of the delayed Invoke calls in Throwing, Shooting and GiroroShooting.
	/// </summary>
	private void EnableShooting()
	{
		this.IsShootEnable = true;
	}

	/// <summary>
	/// Passes bShow to three Util helpers, each given this weapon's own GameObject.
	/// </summary>
	public void SetShow(bool bShow)
	{
		Util.RecusiveMeshRenderer(base.transform.gameObject, bShow);
		Util.RecusiveSkinnedMeshRenderer(base.transform.gameObject, bShow);
		Util.RecusiveParticleSystem(base.transform.gameObject, bShow);
	}

	/// <summary>
	/// Sets goBullet for PLAYER, FRIEND1 and FRIEND2 only; for any other owner it leaves goBullet
	/// unchanged. Shooting ignores the return value.
	/// </summary>
	private bool GetCharacterBulletObject()
	{
		WeaponManager weaponManagerScript = SceneManager.GetWeaponManagerScript();
		if (weaponManagerScript == null)
		{
			return false;
		}
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
		{
			if (GamePlay.Instance().PlayerFuryMode)
			{
				this.goBullet = weaponManagerScript.GetFuryModeBulletObject();
				// The fury bullet object returned by the manager gets PassProtect set before it is
				// used as the spawn source.
				this.goBullet.GetComponent<Bullet>().PassProtect = true;
			}
			else if (GamePlay.Instance().CheatWeaponLevel > 1u)
			{
				// The cheat level replaces the weapon's own level when choosing the level-specific
				// bullet.
				this.goBullet = weaponManagerScript.GetWeaponBulletObjectByLevel(this.eAttackType, this.WeaponIndex, GamePlay.Instance().CheatWeaponLevel);
			}
			else
			{
				this.goBullet = weaponManagerScript.GetWeaponBulletObjectByLevel(this.eAttackType, this.WeaponIndex, this.WeaponLevel);
			}
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1)
		{
			if (GamePlay.Instance().UseSkillList[0, (int)SkillManager.SKILL.ES_FURY_TIME])
			{
				this.goBullet = weaponManagerScript.GetFuryModeBulletObject();
			}
			else
			{
				this.goBullet = weaponManagerScript.GetBulletbyWeaponTable(this.WeaponIndex);
			}
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2)
		{
			if (GamePlay.Instance().UseSkillList[1, (int)SkillManager.SKILL.ES_FURY_TIME])
			{
				this.goBullet = weaponManagerScript.GetFuryModeBulletObject();
			}
			else
			{
				this.goBullet = weaponManagerScript.GetBulletbyWeaponTable(this.WeaponIndex);
			}
		}
		// Returns true even when no branch matched.
		return true;
	}

	/// <summary>
	/// Spawns goBullet as a lobbed bomb, with horizontal and upward speed set by the distance to
	/// the stored target.
	/// </summary>
	public void OnGrenade()
	{
		// Instantiates the GameObject prefab directly, so rbBullet is not used here.
		GameObject grenade = (GameObject)UnityEngine.Object.Instantiate(this.goBullet, this.tAim.position, this.tAim.transform.rotation);
		if (grenade)
		{
			grenade.GetComponent<BombScript>().InitBomb(this.goTarget, this.eWeaponCharType, this.WeaponIndex, this.Damage, this.SplashRange);
			Rigidbody grenadeBody = grenade.GetComponent<Rigidbody>();
			// Without a target the grenade is thrown with a fixed local speed of 3 up and 5
			// forward.
			if (this.goTarget)
			{
				float distance = Vector3.Distance(base.transform.position, this.goTarget.transform.position);
				// Distance minus one, clamped to the range 1 to 9; a target 6 units away gives 5,
				// and one 1.5 away gives 0.5, raised to 1.
				float throwPower = distance - 1f;
				if (throwPower < 1f)
				{
					throwPower = 1f;
				}
				if (throwPower > 9f)
				{
					throwPower = 9f;
				}
				// Upward speed is half the forward speed, so a power of 5 gives a velocity of (0,
				// 2.5, 5) in the aim's frame.
				grenadeBody.velocity = this.tAim.TransformDirection(new Vector3(0f, throwPower * 0.5f, throwPower));
			}
			else
			{
				grenadeBody.velocity = this.tAim.TransformDirection(new Vector3(0f, 3f, 5f));
			}
		}
		if (SceneManager.EffectManager)
		{
			// This runs even if instantiation failed, when grenade is null.
			SceneManager.GetEffectManagerScript().OnCloneShadow(grenade, 0);
		}
	}

	/// <summary>
	/// Launches goBullet as a missile that is handed the target, damage and splash range, starting
	/// with a random sideways drift and an upward push.
	/// </summary>
	public void OnGuidedMissile()
	{
		this.curve = 2f;
		// BulletSpeed is scaled down by 30 for the starting forward speed; a BulletSpeed of 60
		// gives 2.
		float forwardSpeed = this.BulletSpeed / 30f;
		GameObject missile = (GameObject)UnityEngine.Object.Instantiate(this.goBullet, this.tAim.position, this.tAim.transform.rotation);
		if (missile)
		{
			missile.GetComponent<MissileScript>().InitMissile(this.goTarget, this.eWeaponCharType, this.WeaponIndex, this.Damage, this.SplashRange);
			Rigidbody missileBody = missile.GetComponent<Rigidbody>();
			// Sideways speed is random between -2 and 2 and the upward speed is a fixed 2, both
			// from curve.
			float x = UnityEngine.Random.Range(-this.curve, this.curve);
			missileBody.velocity = this.tAim.TransformDirection(new Vector3(x, this.curve, forwardSpeed));
		}
		if (SceneManager.EffectManager)
		{
			SceneManager.GetEffectManagerScript().OnCloneShadow(missile, 0);
		}
	}
}
