/*
 * Drives Tamama's third skill, a beam. InitSkill3 shows the ready effect and OnSkill3Gather plays
 * the gather effect, sound and wide camera. OnSkill3Shooting turns the beam on, and Update then
 * aims it each frame at the target given by UpdateSkill, raycasts along it and deals splash
 * damage. OnSkill3Finish turns the beam off and restores the camera if no bosses remain.
 */
using UnityEngine;

public class Tamama : KeronScript {
	public float SkillDamage = 75;
	public float SkillSplashRange = 4.0f;
	Transform TAMAMA_EF;
	GameObject Target;
	GameObject Eff_TamamaBeam;
	/// <summary>
	/// Set only between OnSkill3Shooting and OnSkill3Finish; Update does nothing while it is false.
	/// </summary>
	bool EnableShot;

	Vector3 HitObjectPos;
	Vector3 vTargetDir;
	Vector3 HitEffectPosition;

	/// <summary>
	/// Cooldown flags cleared in Update and set again by Invoke: hits every 0.1 s, shot sound every
	/// 2 s.
	/// </summary>
	bool EnableBeamHit = true;
	bool EnalbeShotSound = true;

	void Start() {

	}

	public override void InitType() {
		Character ch = GetComponent<Character>();
		if (ch) {
			ch.CharacterType = (int) CharacterData.CHAR_TYPE.TAMAMA;
		}

		this.TAMAMA_EF = this.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/TAMAMA_EF");
		if (this.TAMAMA_EF == null) {
			print("TAMAMA_EF is null !!!");
		}
		HitObjectPos = TAMAMA_EF.position;
		// Damage grows by a thirtieth of the base per player level, so level 10 gives 75 + 2.5 ×
		// 10 = 100.
		this.LevelDamage = SkillDamage + (SkillDamage / 30) * GamePlay.Instance().GetPlayerLevel();
	}

	public override void InitSpecial() {
	}

	void Update() {
		if (EnableShot && TAMAMA_EF && Eff_TamamaBeam) {
			SetRotateTarget();
			Eff_TamamaBeam.transform.position = TAMAMA_EF.position;
			Eff_TamamaBeam.transform.rotation = TAMAMA_EF.rotation;

			if (EnableBeamHit) {
				// Every collider within 100 units along the beam is returned, so each Mob hit on
				// the line takes splash damage.
				RaycastHit[] Hits = Physics.RaycastAll(TAMAMA_EF.position, vTargetDir, 100.0f);
				foreach (var hit in Hits) {
					if (hit.collider.tag == "Mob") {
						Util.SplashAttack(hit.transform.gameObject.transform.position, "Mob", LevelDamage, SkillSplashRange, 0, Target, false);
						// Later hits in the array overwrite earlier ones. If nothing is hit, the
						// effect plays at the previous position.
						HitEffectPosition = hit.point;
					} else if (hit.collider.tag == "HeigtMap") {
						HitEffectPosition = hit.point;
					}
				}

				EnableBeamHit = false;
				SceneManager.GetEffectManagerScript().OnEff_SkillBullet_Hit(CharacterData.CHAR_TYPE.TAMAMA, HitEffectPosition);
				Invoke("EnableBeamHitEffect", 0.1f);
			}

			if (EnalbeShotSound) {
				SceneManager.GetSoundManagerScript().OnSkillShot((int) CharacterData.CHAR_TYPE.TAMAMA, transform);
				EnalbeShotSound = false;
				Invoke("EnableShotSound", 2.0f);
			}
		}
	}

	void EnableBeamHitEffect() {
		this.EnableBeamHit = true;
	}

	void EnableShotSound() {
		this.EnalbeShotSound = true;
	}

	public override void UpdateSkill(GameObject go) {
		Target = go;
	}

	public override void InitSkill3(int WeaponIndex) {
		SceneManager.GetEffectManagerScript().OnSkill3Ready((int) CharacterData.CHAR_TYPE.TAMAMA, transform);
	}

	void OnSkill3Gather() {
		SceneManager.GetEffectManagerScript().OnSkill3Gather((int) CharacterData.CHAR_TYPE.TAMAMA, TAMAMA_EF);
		SceneManager.GetSoundManagerScript().OnSkillGather((int) CharacterData.CHAR_TYPE.TAMAMA, transform);
		if (SceneManager.CameraManager) {
			SceneManager.GetCameraManagerScript().OnWideCamera(50);
		}
	}

	void OnSkill3Shooting() {
		EnableShot = true;

		Eff_TamamaBeam = SceneManager.GetEffectManagerScript().GetEff_TamamaSkill3Beam(TAMAMA_EF);
	}

	void OnSkill3Finish() {
		EnableShot = false;
		if (GamePlay.Instance().BossCount <= 0 && SceneManager.CameraManager) {
			SceneManager.GetCameraManagerScript().OnNormalCamera();
		}
		SceneManager.GetSoundManagerScript().OnSkillFinish((int) CharacterData.CHAR_TYPE.TAMAMA, transform);
	}

	public void SetRotateTarget() {
		Vector3 vTarget = Vector3.zero;

		if (Target) {
			// The entity's HitPos offset is added to the target's position. The result is cached,
			// so the beam keeps its last aim point after the target is gone.
			vTarget = Target.transform.position + Target.GetComponent<GameEntity>().HitPos;
			HitObjectPos = vTarget;
		} else {
			vTarget = HitObjectPos;	
		}
		vTargetDir = vTarget - TAMAMA_EF.position;

		// Slerp clamps t to 1, so the emitter turns fully to face the target at once.
		Quaternion qBasicBack = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vTargetDir), 5);
		TAMAMA_EF.rotation = qBasicBack;
	}
}
