/*
 * Runs a boss's split-and-merge behaviour. StartDividing spawns a copy marked IsDouble with the
 * given HP. The two then slide 2 units apart along x, one each way, through Dividing, and settle
 * in DIVISION. Once the shared boss HP falls to a fifth of its maximum, EndDividing destroys the
 * copy, or moves the original back to where the split began. Each object then ends in END.
 */
using UnityEngine;

public class QueenYororoScript : MonoBehaviour {
	Vector3 vBasePos;
	Vector3 vTargetPos;

	/// <summary>
	/// States only move forward: NORMAL, then DIVIDING, then DIVISION, then END.
	/// </summary>
	public enum STATE_TYPE {NORMAL = 0, DIVIDING = 1, DIVISION = 2, END = 3 };
	public STATE_TYPE eState;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
		if (this.eState == STATE_TYPE.DIVIDING) {
			Dividing();
		}

		// Only the copy checks this each frame. With a BossMaxHP of 1000, it merges at 200 HP or
		// below.
		if (GetComponent<MobScript>().IsDouble && GamePlay.Instance().BossCurrentHP <= (GamePlay.Instance().BossMaxHP / 5.0f)) {
			EndDividing();
		}
	}

	public void StartDividing(float hp) {
		// A copy never splits again, and the original splits only once, from NORMAL.
		if (GetComponent<MobScript>().IsDouble) {
		}else if (this.eState == STATE_TYPE.NORMAL) {
			GameObject MonsterPrefab = SceneManager.GetSpawnManagerScript().MobObjectArray[17];
			GameObject _instancedObject = (GameObject) Instantiate(MonsterPrefab, transform.position, Quaternion.identity);
			_instancedObject.GetComponent<BossScript>().MobIndex = 17;
			_instancedObject.GetComponent<BossScript>().IsDouble = true;
			_instancedObject.GetComponent<BossScript>().InitMonster();
			_instancedObject.GetComponent<BossScript>().HP = hp;
			_instancedObject.GetComponent<QueenYororoScript>().eState = STATE_TYPE.DIVIDING;
			vBasePos = transform.position;
			vTargetPos = new Vector3(transform.position.x + 2, transform.position.y, transform.position.z);
			_instancedObject.GetComponent<QueenYororoScript>().vTargetPos = new Vector3(transform.position.x - 2, transform.position.y, transform.position.z);
			eState = STATE_TYPE.DIVIDING;
		}		
	}

	public void Dividing() {
		if (this.eState == STATE_TYPE.DIVIDING) {
			Vector3 vMove = Vector3.zero;
			Vector3 vDir = Vector3.zero;
			vDir = vTargetPos - this.transform.position;
			// Beyond 1 unit the step is normalized, so the object moves at 1 unit per second.
			// Closer in, the raw vector is kept, so speed equals the remaining distance and it
			// eases in.
			if (vDir.magnitude > 1.0f) {
				vDir.Normalize();
			}
			vMove = transform.position + vDir * Time.deltaTime * 1.0f;
			transform.position = vMove;

			float dist = Vector3.Distance(transform.position, vTargetPos);
			// Without this 0.1 threshold the eased approach would take a very long time to finish.
			if (dist < 0.1f) {
				this.eState = STATE_TYPE.DIVISION;
			}
		}	
	}

	public void EndDividing() {
		// Does nothing unless the slide has finished.
		if (this.eState == STATE_TYPE.DIVISION) {
			if (GetComponent<MobScript>().IsDouble) {
				Destroy(transform.gameObject);
			}else{
				transform.position = vBasePos;
			}
			
			this.eState = STATE_TYPE.END;
		}
	}
}
