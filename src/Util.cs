/*
 * Static helpers for a Unity game: area attacks, hierarchy-wide renderer changes, debug rays, a
 * non-repeating random pick, show/hide helpers, component lookup and byte array comparison. The
 * attack methods find every object with a tag and skip any whose GameEntity is dying. They damage
 * hits through MobScript or Character, and WideBlowupAttack also pushes them through
 * GameEntity.OnBlowup. The recursive helpers walk a GameObject and all its descendants
 * depth-first. The only shared state is PreRnd, which links successive GetRandomNoSame calls.
 */
using UnityEngine;
using System;

public static class Util {
	/// <summary>
	/// Last value returned by GetRandomNoSame, shared by all callers; it starts at 100, so a first
	/// call over a range containing 100 cannot return 100.
	/// </summary>
	private static int PreRnd = 100;

	public static void WideBlowupAttack(Vector3 GenPos, string tag, float distance, float blowDist, int Num, float damage, bool PassProtect = false, bool force = false) {
		// Passing a null target leaves only the tag search and distance test.
		WideBlowupAttack(GenPos, tag, distance, blowDist, Num, damage, PassProtect, force, null);
	}
	public static void WideBlowupAttack(Vector3 GenPos, string tag, float distance, float blowDist, int Num, float damage, bool PassProtect, bool force, GameObject GenTaget) {
		// The given target is damaged and pushed without any distance or dying check, and without
		// the damage > 0 test that applies to the other objects.
		if (GenTaget) {
			if (tag == "Mob") {
				GenTaget.GetComponent<MobScript>().OnDamage(damage, PassProtect, false);
			} else if (tag == "Player") {
				GenTaget.GetComponent<Character>().OnDamage(damage);
			}
			//blowup
			Vector3 vBlowDir = GenTaget.transform.position - GenPos;
			// The push points from GenPos toward the target's pivot; if the two coincide,
			// Normalize yields a zero vector and the push has no direction.
			vBlowDir.Normalize();
			GenTaget.GetComponent<GameEntity>().OnBlowup(vBlowDir * blowDist, force);
		}
		GameObject[] PoolObj = GameObject.FindGameObjectsWithTag(tag);
		GameObject NearObj = null;
		//num ctrl
		int remaining = Num;
		for (int i = 0; i < PoolObj.Length; i++) {
			GameEntity ge = PoolObj[i].GetComponent<GameEntity>();
			if (ge) {
				if (ge.IsDying) {
					continue;
				}
				// The given target was already damaged and pushed above, so it is skipped here.
				if (GenTaget && PoolObj[i] == GenTaget) {
					continue;
				}
				// Range is measured to the entity's HitPos offset from its pivot, but the push
				// direction below uses the pivot itself.
				Vector3 HitPos = PoolObj[i].transform.position + ge.HitPos;
				float dist = Vector3.Distance(HitPos, GenPos);
				if (dist < distance) {
					NearObj = PoolObj[i];
					// With damage 0 or less, objects in range are neither damaged nor pushed, yet
					// they still use up the Num count.
					if (damage > 0) {
						if (tag == "Mob") {
							NearObj.GetComponent<MobScript>().OnDamage(damage, PassProtect, false);
						} else if (tag == "Player") {
							NearObj.GetComponent<Character>().OnDamage(damage);
						}
						//blowup
						Vector3 vBlowDir = NearObj.transform.position - GenPos;
						vBlowDir.Normalize();
						NearObj.GetComponent<GameEntity>().OnBlowup(vBlowDir * blowDist, force);
					}

					//near target
					if (Num != 0) {
						remaining--;
						if (remaining == 0) {
							break;
						}
					}
				}
			}
		}
	}

	public static void SplashAttack(Vector3 GenPos, string tag, float Damage, float distance, int Num) {
		SplashAttack(GenPos, tag, Damage, distance, Num, null, false);
	}

	/// <summary>
	/// Follows the same search as WideBlowupAttack but with no push, and the Fire flag reaches only
	/// MobScript.OnDamage.
	/// </summary>
	public static void SplashAttack(Vector3 GenPos, string tag, float Damage, float distance, int Num, GameObject GenTaget, bool Fire) {
		if (GenTaget) {
			if (tag == "Mob") {
				GenTaget.GetComponent<MobScript>().OnDamage(Damage, false, Fire);
			} else if (tag == "Player") {
				GenTaget.GetComponent<Character>().OnDamage(Damage);
			}
		}
		GameObject[] PoolObj = GameObject.FindGameObjectsWithTag(tag);
		GameObject NearObj = null;

		int remaining = Num;
		for (int i = 0; i < PoolObj.Length; i++) {
			GameEntity ge = PoolObj[i].GetComponent<GameEntity>();
			if (ge) {
				if (ge.IsDying) {
					continue;
				}
				// The given target is matched through its GameEntity InstanceID rather than by
				// object reference, because it was already damaged above.
				if (GenTaget && PoolObj[i].GetComponent<GameEntity>().InstanceID == GenTaget.GetComponent<GameEntity>().InstanceID) {
					continue;
				}
				Vector3 vVec;
				Vector3 HitPos = PoolObj[i].transform.position + ge.HitPos;
				vVec = HitPos - GenPos;
				float dist = vVec.magnitude;
				if (dist < distance) {
					NearObj = PoolObj[i];
					if (tag == "Mob") {
						NearObj.GetComponent<MobScript>().OnDamage(Damage, false, Fire);
					} else if (tag == "Player") {
						NearObj.GetComponent<Character>().OnDamage(Damage);
					}

					//near target
					if (Num != 0) {
						remaining--;
						if (remaining == 0) {
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reading .material gives each renderer its own material instance, so the color change affects
	/// only this hierarchy.
	/// </summary>
	public static void RecusiveSkinnedMeshRendererColor(GameObject go, Color color) {
		SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
		if (smr) {
			smr.material.color = color;
		}
		int MeshNum = go.transform.childCount;
		for (int i = 0; i < MeshNum; i++) {
			Transform mesh = go.transform.GetChild(i);
			RecusiveSkinnedMeshRendererColor(mesh.gameObject, color);
		}
	}

	public static void RecusiveMeshRendererColor(GameObject go, Color color) {

		MeshRenderer mr = go.GetComponent<MeshRenderer>();

		if (mr) {
			mr.material.color = color;
		}
		int MeshNum = go.transform.childCount;
		for (int i = 0; i < MeshNum; i++) {
			Transform mesh = go.transform.GetChild(i);
			RecusiveMeshRendererColor(mesh.gameObject, color);
		}
	}
	public static void RecusiveSkinnedMeshRendererColorDefault(GameObject go) {
		SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
		if (smr) {
			// Resets to a fixed grey of 0.59 on each channel, whatever color the material had
			// before.
			smr.material.color = new Color(0.59f, 0.59f, 0.59f);
		}
		int MeshNum = go.transform.childCount;
		for (int i = 0; i < MeshNum; i++) {
			Transform mesh = go.transform.GetChild(i);
			RecusiveSkinnedMeshRendererColorDefault(mesh.gameObject);
		}
	}

	public static void RecusiveMeshRenderer(GameObject go, bool bShow) {
		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		if (mr) {
			mr.enabled = bShow;
		}
		int MeshNum = go.transform.childCount;
		for (int i = 0; i < MeshNum; i++) {
			Transform mesh = go.transform.GetChild(i);
			RecusiveMeshRenderer(mesh.gameObject, bShow);
		}
	}
	public static void RecusiveSkinnedMeshRenderer(GameObject go, bool bShow) {
		SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
		if (smr) {
			smr.enabled = bShow;
		}
		int MeshNum = go.transform.childCount;
		for (int i = 0; i < MeshNum; i++) {
			Transform mesh = go.transform.GetChild(i);
			RecusiveSkinnedMeshRenderer(mesh.gameObject, bShow);
		}
	}
	public static void RecusiveParticleSystem(GameObject go, bool bShow) {
		ParticleSystem ps = go.GetComponent<ParticleSystem>();
		if (ps) {
			// Only the particle renderer is toggled, which hides the particles without stopping
			// the system.
			ps.renderer.enabled = bShow;
		}
		int MeshNum = go.transform.childCount;
		for (int i = 0; i < MeshNum; i++) {
			Transform mesh = go.transform.GetChild(i);
			RecusiveParticleSystem(mesh.gameObject, bShow);
		}
	}

	public static void DrawForwardRay(Transform trans, Color color) {
		// Draws a ray 2 units long along the local forward axis, from 0.5 above the pivot.
		Vector3 forward = trans.TransformDirection(Vector3.forward) * 2;
		Vector3 vPos = new Vector3(trans.position.x, trans.position.y + 0.5f, trans.position.z); ;
		Debug.DrawRay(vPos, forward, color);
	}

	public static void DrawMoveToRay(Transform trans, Vector3 vMovePos) {
		Vector3 vPos = new Vector3(trans.position.x, trans.position.y + 0.5f, trans.position.z);
		vMovePos.y = trans.position.y + 0.5f;
		Vector3 vVec = vMovePos - vPos;
		// The vector is taken between two points raised by 0.5, so it is horizontal, but the ray
		// is drawn from the unraised pivot.
		Debug.DrawRay(trans.position, vVec, Color.magenta);
	}

	public static void DrawCollMovePosRay(Transform trans, Vector3 CollMovePos) {
		// A zero CollMovePos is taken to mean no position, so nothing is drawn.
		if (CollMovePos != Vector3.zero) {
			Vector3 vPos = new Vector3(trans.position.x, trans.position.y + 0.5f, trans.position.z);
			CollMovePos.y = trans.position.y + 0.5f;
			Vector3 vVec = CollMovePos - vPos;
			Debug.DrawRay(trans.position, vVec, Color.blue);
		}
	}


	public static int GetRandomNoSame(int min, int max) {
		// Random.Range with int bounds excludes max, so (3,4) can only give 3; that value is
		// returned directly, because the loop below could never find a different one.
		if (max == min || max == min + 1) {
			PreRnd = min;
			return PreRnd;
		}
		int Rnd;
		// Redraws until the value differs from the previous result; for (0,3) after a 1, only 0 or
		// 2 can be returned.
		while (true) {
			Rnd = UnityEngine.Random.Range(min, max);
			if (Rnd != PreRnd)
				break;
		}
		PreRnd = Rnd;
		return PreRnd;
	}

	public static void ShowGameObjectByPosition(GameObject obj, bool show, Vector3 originalPos) {
		if (show)
			obj.transform.localPosition = originalPos;
		else
			obj.transform.localPosition = new Vector3(0, 0, -100000);
	}

	public static void ShowGameObjectByScale(GameObject obj, bool show, Vector3 originalScale) {
		if (show)
			obj.transform.localScale = originalScale;
		else
			obj.transform.localScale = Vector3.zero;
	}

	public static void ShowGameObjectByActive(GameObject obj, bool active) {
		obj.SetActive(active);
	}

	/// <summary>
	/// Extension method that logs an error with obj as context when the component is missing, but
	/// still returns null.
	/// </summary>
	public static T GetSafeComponent<T>(this GameObject obj)
  where T : MonoBehaviour {
		var ret = obj.GetComponent<T>();

		if (ret == null) {
			Debug.LogError("Expected to find component of type " + typeof(T) + " but found none", obj);
		}

		return ret;
	}

	public static bool ByteArraysEqual(byte[] b1, byte[] b2) {
		// A null on either side returns false, even when both are null.
		if (b1 == null || b2 == null)
			return false;

		if (b1 == b2)
			return true;

		if (b1.Length != b2.Length)
			return false;

		for (int i = 0; i < b1.Length; ++i) {
			if (b1[i] != b2[i]) return false;
		}
		return true;
	}
}
