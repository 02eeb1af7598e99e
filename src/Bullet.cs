/*
 * A projectile fired by player, friend, mob and boss weapons. SetWeaponEntity fixes its attack
 * type, damage and lifetime from the weapon or mob tables and schedules EndLife. A coroutine that
 * restarts itself every 0.1 seconds updates enemy bullets, and OnTriggerEnter sorts hits by tag
 * and sends them to ProcessMob or OnHitPlayer before DestroyBullet plays hit effects and ends the
 * bullet. With Reuse set, EndLife only resets the penetration count and rotation instead of
 * destroying the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : BulletBase
{
	public int SkillBulletIndex { get; set; }

	public float SplashRange { get; set; }

	public bool PassProtect { get; set; }

	public WeaponData.ATTACK_TYPE AttackType { get; set; }

	private void Awake()
	{
		// Started in Awake so the loop is already running before SetWeaponEntity is called.
		base.StartCoroutine("UpdateBullet");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetWeaponEntity(GameObject go, int Index, WeaponScript.WEAPON_CHAR_TYPE eWCType, float Range)
	{
		this.goWeaponEntity = go;
		this.WeaponIndex = Index;
		// Fury mode is the player's side only; mob bullets keep their weapon's attack type.
		if (GamePlay.Instance().PlayerFuryMode && eWCType != WeaponScript.WEAPON_CHAR_TYPE.MOB && eWCType != WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB && eWCType != WeaponScript.WEAPON_CHAR_TYPE.BOSS && eWCType != WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
		{
			this.AttackType = WeaponData.ATTACK_TYPE.FURYMODE;
		}
		else
		{
			this.AttackType = this.goWeaponEntity.GetComponent<WeaponScript>().eAttackType;
		}
		this.eWeaponCharType = eWCType;
		this.SplashRange = Range;
		// Enemy damage example: a table AttackDamage of 10 becomes 13 in InfinityMode, and a 0.2
		// debuff percent then gives 13 − 2.6 = 10.4; clone boss bullets end at 0 whatever the
		// table says.
		if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
		{
			base.Damage = MobData.Instance().MobArray[this.WeaponIndex].AttackDamage;
			if (GamePlay.InfinityMode)
			{
				base.Damage += base.Damage * 0.3f;
			}
			int skillIndex = (int)SkillManager.SKILL.MOB_ATTACK_DEBUFF;
			if (GamePlay.Instance().IsUseSkill(skillIndex))
			{
				float percentByIndex = SkillData.Instance().GetPercentByIndex(skillIndex);
				base.Damage -= base.Damage * percentByIndex;
			}
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
			{
				base.Damage = 0f;
			}
		}
		else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CHARM_MOB)
		{
			base.Damage = MobData.Instance().MobArray[this.WeaponIndex].AttackDamage;
			// Charmed mobs keep their mob damage, and any pending EndLife is cancelled and
			// rescheduled with MobBulletLife.
			base.CancelInvoke("EndLife");
			base.Invoke("EndLife", this.MobBulletLife);
		}
		else
		{
			this.Penetration = WeaponData.Instance().Weapon[this.WeaponIndex].Penetration;
			float attackPowerRate = this.goWeaponEntity.GetComponent<WeaponScript>().AttackPowerRate;
			base.Damage = WeaponData.Instance().Weapon[this.WeaponIndex].Damage;
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.PLAYER)
			{
				float attackPower = CharacterManager.Player.GetComponent<GameEntity>().AttackPower;
				int bulletNum = WeaponData.Instance().Weapon[this.WeaponIndex].BulletNum;
				if (CharacterManager.Player.GetComponent<Player>().IsSkilling)
				{
					base.Damage = CharacterManager.Player.GetComponent<KeronScript>().GetSkillLevelDamage();
				}
				else
				{
					// Player damage example: weapon Damage 10, AttackPowerRate 1.5, and attack
					// power 20 split over 4 bullets gives 15 + 5 = 20; during a skill, the
					// skill-level damage replaces this sum.
					base.Damage = this.goWeaponEntity.GetComponent<WeaponScript>().Damage * attackPowerRate + attackPower / (float)bulletNum;
				}
				int skillIndex = (int)SkillManager.SKILL.PLAYER_ATTACK_BUFF;
				// Each active buff adds its percent scaled by the rate, and the buffs compound: 20
				// with a 0.1 buff at rate 1.5 gains 3 to reach 23, and a second 0.1 buff then adds
				// 3.45.
				if (GamePlay.Instance().IsUseSkill(skillIndex))
				{
					float percentByIndex = SkillData.Instance().GetPercentByIndex(skillIndex);
					base.Damage += base.Damage * percentByIndex * attackPowerRate;
				}
				skillIndex = (int)SkillManager.SKILL.UPGRADE_PLAYER;
				if (GamePlay.Instance().IsUseSkill(skillIndex))
				{
					float percentByIndex = SkillData.Instance().GetPercentByIndex(skillIndex);
					base.Damage += base.Damage * percentByIndex * attackPowerRate;
				}
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND1)
			{
				base.SetFriendDamage(0);
			}
			else if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.FRIEND2)
			{
				base.SetFriendDamage(1);
			}
		}
		this.BulletLife = WeaponData.Instance().Weapon[Index].BulletTime;
		// Bullets tagged "MobBullet" use MobBulletLife instead of the weapon's BulletTime.
		if (base.transform.tag == "MobBullet")
		{
			this.BulletLife = this.MobBulletLife;
		}
		base.Invoke("EndLife", this.BulletLife);
	}

	private void EndLife()
	{
		if (this.Reuse)
		{
			this.AccumPenetration = 0;
			this.vRotationDir = Vector3.zero;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private IEnumerator UpdateBullet()
	{
		yield return new WaitForSeconds(0.1f);
		// Every 0.1 seconds an enemy bullet is stopped while eMoaState is Cool and destroyed in
		// the Destroy state or on victory. It is also turned to point away from its firing weapon
		// on the ground plane.
		if (base.transform.tag == "MobBullet")
		{
			if (SceneManager.ItemManager)
			{
				if (SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Cool)
				{
					Rigidbody rb = base.GetComponent<Rigidbody>();
					rb.velocity = Vector3.zero;
				}
				if (SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Destroy)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			if (GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.VICTORY)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
			if (this.goWeaponEntity)
			{
				this.vRotationDir = base.transform.position - this.goWeaponEntity.transform.position;
				this.vRotationDir.y = 0f;
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(this.vRotationDir), 1f);
			}
		}
		// Restarting itself keeps the check repeating for as long as the object exists.
		base.StartCoroutine("UpdateBullet");
		yield break;
	}

	private void OnBecameVisible()
	{
		// Switches the component's enabled flag on and off to follow renderer visibility.
		base.enabled = true;
	}

	private void OnBecameInvisible()
	{
		base.enabled = false;
	}

	private void OnTriggerEnter(Collider collider)
	{
		// Bullets never collide with other bullets.
		if (collider.CompareTag("Bullet"))
		{
			return;
		}
		if (collider.CompareTag("SkillBullet"))
		{
			return;
		}
		if (collider.CompareTag("MobBullet"))
		{
			return;
		}
		if (base.transform.tag == "Bullet" || base.transform.tag == "SkillBullet")
		{
			// Player-side bullets pass through allies, and a mob hit that ProcessMob rejects (a
			// dying target) leaves the bullet flying.
			if (collider.CompareTag("Player") || collider.CompareTag("Friend"))
			{
				return;
			}
			if (collider.CompareTag("Mob") && !this.ProcessMob(collider))
			{
				return;
			}
		}
		else if (base.transform.tag == "MobBullet")
		{
			// Enemy bullets pass through bosses tagged "Mob" and hit other mobs only under mind
			// control, from the skill or the item. A player or friend hit counts only if
			// OnHitPlayer accepts it, and any other collider destroys the bullet.
			BossScript boss = collider.gameObject.GetComponent<BossScript>();
			if (boss)
			{
				if (collider.CompareTag("Mob"))
				{
					return;
				}
			}
			else if (GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.MIND_CONTROL) || GamePlay.Instance().UsingMindControlItem)
			{
				if (collider.CompareTag("Mob") && !this.ProcessMob(collider))
				{
					return;
				}
			}
			else if (collider.CompareTag("Mob"))
			{
				return;
			}
			if (collider.CompareTag("Player") || collider.CompareTag("Friend"))
			{
				if (!this.OnHitPlayer(collider))
				{
					return;
				}
			}
		}
		this.DestroyBullet();
	}

	private bool ProcessMob(Collider collider)
	{
		GameObject mob = collider.transform.gameObject;
		if (mob.GetComponent<GameEntity>().IsDying)
		{
			return false;
		}
		// Bazooka and skill bullets deal area knockback damage, fire guns and bullets with a
		// splash range damage an area, and everything else hits the single mob. Sniper shots deal
		// damage while AccumPenetration ≤ Penetration, so Penetration 2 allows three hits (counts
		// 0, 1 and 2), and later mobs take nothing.
		if (this.AttackType == WeaponData.ATTACK_TYPE.BAZOOKA || base.transform.tag == "SkillBullet")
		{
			Util.WideBlowupAttack(base.transform.position, "Mob", this.SplashRange, 0f, 0, base.Damage, false, false);
		}
		else if (this.AttackType == WeaponData.ATTACK_TYPE.SNIPER)
		{
			if (this.AccumPenetration <= this.Penetration)
			{
				mob.GetComponent<MobScript>().OnDamage(base.Damage, true, false);
				this.AccumPenetration++;
			}
		}
		else if (this.AttackType == WeaponData.ATTACK_TYPE.FURYMODE)
		{
			mob.GetComponent<MobScript>().OnDamage(base.Damage, true, false);
		}
		else if (this.AttackType == WeaponData.ATTACK_TYPE.FIREGUN)
		{
			Util.SplashAttack(base.transform.position, "Mob", base.Damage, this.SplashRange, 0, mob, true);
		}
		else if (this.SplashRange > 0f)
		{
			Util.SplashAttack(base.transform.position, "Mob", base.Damage, this.SplashRange, 0, mob, false);
		}
		else
		{
			mob.GetComponent<MobScript>().OnDamage(base.Damage, this.PassProtect, false);
		}
		// Fire and electric guns play their hit effect here on each mob hit, which is why
		// DestroyBullet skips theirs.
		if (this.AttackType == WeaponData.ATTACK_TYPE.FIREGUN || this.AttackType == WeaponData.ATTACK_TYPE.ELECTGUN)
		{
			bool bmob = false;
			if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB)
			{
				bmob = true;
			}
			SceneManager.GetEffectManagerScript().OnEff_Bullet_Hit(bmob, base.transform, this.WeaponIndex);
		}
		return true;
	}

	private void DestroyBullet()
	{
		if (base.transform.tag == "SkillBullet")
		{
			SceneManager.GetEffectManagerScript().OnEff_SkillBullet_Hit((CharacterData.CHAR_TYPE)this.SkillBulletIndex, base.transform.position);
			if (SceneManager.GUIManager)
			{
				SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.5f);
			}
		}
		else
		{
			if (this.AttackType != WeaponData.ATTACK_TYPE.FIREGUN && this.AttackType != WeaponData.ATTACK_TYPE.ELECTGUN)
			{
				bool bmob = false;
				if (this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.MOB || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.BOSS || this.eWeaponCharType == WeaponScript.WEAPON_CHAR_TYPE.CLONE_BOSS)
				{
					bmob = true;
				}
				SceneManager.GetEffectManagerScript().OnEff_Bullet_Hit(bmob, base.transform, this.WeaponIndex);
			}
			SceneManager.GetSoundManagerScript().OnBullet_hit(this.AttackType, base.transform);
		}
		// Sniper and fury-mode bullets are not ended on a hit, so they keep flying until their
		// lifetime runs out; this is what lets sniper penetration reach more than one mob.
		if (this.AttackType != WeaponData.ATTACK_TYPE.SNIPER)
		{
			if (this.AttackType != WeaponData.ATTACK_TYPE.FURYMODE)
			{
				this.EndLife();
			}
		}
	}

	private bool OnHitPlayer(Collider c)
	{
		GameObject target = c.transform.gameObject;
		// The hit is rejected, leaving the bullet alive, when the target is rolling, has no Player
		// component, is skilling, or fury mode is on.
		bool isRolling = target.GetComponent<GameEntity>().IsRolling;
		if (isRolling)
		{
			return false;
		}
		Player player = target.GetComponent<Player>();
		if (player == null)
		{
			return false;
		}
		bool isSkilling = target.GetComponent<Player>().IsSkilling;
		if (isSkilling)
		{
			return false;
		}
		if (GamePlay.Instance().PlayerFuryMode)
		{
			return false;
		}
		target.GetComponent<Character>().OnDamage(base.Damage);
		return true;
	}

	/// <summary>
	/// When true, EndLife resets the bullet's state instead of destroying the object.
	/// </summary>
	public bool Reuse;

	private float BulletLife;

	/// <summary>
	/// Lifetime in seconds for enemy-tagged and charmed-mob bullets.
	/// </summary>
	public float MobBulletLife;

	private int WeaponIndex;

	private WeaponScript.WEAPON_CHAR_TYPE eWeaponCharType;

	private GameObject goWeaponEntity;

	private int Penetration;

	/// <summary>
	/// Number of mobs damaged so far by a sniper bullet, compared against Penetration.
	/// </summary>
	private int AccumPenetration;

	/// <summary>
	/// On each coroutine tick, enemy bullets set this to the flattened direction from the weapon to
	/// the bullet.
	/// </summary>
	public Vector3 vRotationDir = Vector3.zero;
}
