/*
 * Jitters the third-person camera for a set time after OnShake, adding a random offset of up to
 * 0.1 on x and y each unpaused frame.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	float timeDuration = 0.3f;

	bool bOn;
	float timeBegin;

	GameObject goCamera;
	
	// Use this for initialization
	void Start () {
		bOn = false;
		
		goCamera = GameObject.Find("TPSCamera");
	}
	
	// Update is called once per frame
	void Update () {
		if(GamePlay.Instance().bPause) return;
		
		if(goCamera==null)
			return;
			
		if(bOn) {

			float rndX = Random.Range(0.1f, -0.1f);
			float rndY = Random.Range(0.1f, -0.1f);
			float rndZ =  0;
			goCamera.transform.position += new Vector3(rndX, rndY, rndZ);

			if(Time.time-timeBegin > timeDuration) {
				bOn = false;
			}
		}
	}

	public void OnShake() {
		OnShake(0.3f);
	}

	public void OnShake(float DurationTime) {
		timeDuration = DurationTime;
		
		goCamera = SceneManager.GetCameraManagerScript().TPSCamera;

		// A running shake keeps its start time: OnShake(1) at 0.2 s into a 0.3 s shake makes it
		// run until 1 s after the first call.
		if(!bOn) {
			bOn = true;
			timeBegin = Time.time;
		}
	}
}
