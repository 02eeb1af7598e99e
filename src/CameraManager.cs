/*
 * Picks and spawns the game's camera. InitCameraManager chooses the scripted dropship camera when
 * GameOption.CameraPath is set, the defence camera in defence mode, and the third-person camera
 * otherwise. Spawning either of the last two also starts the game. When its sequence ends, the
 * scripted camera calls back into InitTPSCamera or InitDefenceCamera. CameraShake reads the
 * TPSCamera field.
 */
using UnityEngine;

public class CameraManager : Singleton<CameraManager> {

	//---------------------------------------------
	public GameObject TPSCamera;
	public GameObject ScriptCamera;
	public GameObject DefenceCamera;
	
	GameObject DefenceCameraClone;

	
	// Use this for initialization
	void Start () {
	}

	public void InitCameraManager() {
		if(GameOption.CameraPath) {
			InitScriptCamera(false);
		}else {
			if(GamePlay.Instance().DefenceMode) {
				InitDefenceCamera();
			}else {			
				InitTPSCamera();
			}
		}
	}

	//---------------------------------------------
	public void InitTPSCamera() {		
		// The prefab field is overwritten with the spawned instance, so OnWideCamera and the other
		// forwarders then act on the live camera.
		TPSCamera = Instantiate(TPSCamera, transform.position, transform.rotation) as GameObject;
		TPSCamera.SetActive(true);

		if(Singleton<SceneManager>.instance.SceneType==SceneManager.SCENE.GAME) {
			Singleton<SceneManager>.instance.StartGame();
		}else if(Singleton<SceneManager>.instance.SceneType==SceneManager.SCENE.TUTORIAL) {
			Singleton<TutorialScene>.instance.InitScene();
		}
	}

	//---------------------------------------------
	public void InitDefenceCamera() {
		// Spawned at the prefab's own pose, and the clone is kept so that an escape sequence can
		// remove it.
		DefenceCameraClone = Instantiate(DefenceCamera, DefenceCamera.transform.position, DefenceCamera.transform.rotation) as GameObject;
		if(DefenceCameraClone) {
			SceneManager.GetSceneMangerScript().StartGame();
		}
	}

	//---------------------------------------------
	public void InitScriptCamera(bool bEscape) {
		// Turns off any existing third-person camera before the scripted camera is spawned.
		if(TPSCamera)
			TPSCamera.SetActive(false);
			
		GameObject goCamera = Instantiate(ScriptCamera, transform.position, transform.rotation) as GameObject;
		if(goCamera) {
			if(bEscape) {
				if(DefenceCameraClone) {
					DefenceCameraClone.SetActive(false);
					Destroy(DefenceCameraClone);
				}	
				goCamera.GetComponent<ScriptCamera>().EscapeDropship();
			}else {
				goCamera.GetComponent<ScriptCamera>().Dropship();
			}
				
		}
	}
	
	// Update is called once per frame
	void Update () {		
	}

	public void OnWideCamera(float angle) {
		TPSCamera.GetComponent<TPSCamera>().SetWideCamera(angle);
	}

	public void OnNormalCamera() {
		TPSCamera.GetComponent<TPSCamera>().SetNormalCamera();
	}

	public void OnGameEndCamera() {
		TPSCamera.GetComponent<TPSCamera>().SetGameEndCamera();
	}
}
