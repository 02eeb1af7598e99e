/*
 * Runs the dropship cut-scene camera. Dropship and EscapeDropship both flag scripting, narrow the
 * view and spawn the dropship prefab. They place this camera at the dropship's Camera01 child and
 * aim it each frame at Camera01.Target. Dropship sends the friends and the player into their drop,
 * shows them after 1.7 s, and after 5 s hands over to the gameplay camera. EscapeDropship moves
 * them to map spawn points, starts their escape and hides them after 1.7 s.
 */
using UnityEngine;

public class ScriptCamera : MonoBehaviour {

	GameObject Player;
	public GameObject DropshipPrefab;
	GameObject goDropship;

	Transform LookatTarget;

	bool bPathCamera;

	uint MapIndex;

	// Use this for initialization
	void Start () {
	}

	public void Dropship() {

		GamePlay.Instance().IsScripting = true;	

		camera.fieldOfView = 16.0f;

		SceneManager.GetCharacterManagerScript().ShowAllCharacter(false);
		
		// 맵 index 에 따른 드랍쉽 프리팹
		MapIndex = SceneManager.GetMapManagerScript().CurrentMapIndex;

		// The dropship is spawned only when MapData knows the current map index.
		if(SingletonCShap<MapData>.Instance.IsExistsMapID(MapIndex)) {
			goDropship = Instantiate(DropshipPrefab, DropshipPrefab.transform.position, DropshipPrefab.transform.rotation) as GameObject;
		}

		// The camera is placed while the dropship sits 12 forward on z, and then the dropship
		// moves back 10. A prefab at z 0 ends at z 2, with the camera fixed where Camera01 was at
		// z 12.
		Vector3 PrevPos = new Vector3(goDropship.transform.position.x, goDropship.transform.position.y, goDropship.transform.position.z+12);
		goDropship.transform.position = PrevPos;

		
		Transform Cam = goDropship.transform.FindChild("Camera01");
		transform.position = Cam.position;

		LookatTarget = goDropship.transform.FindChild("Camera01.Target");

		if(LookatTarget==null) {
			print("LookatTarget is null !!!");
		}
		
		// Plays the clip named Take 001 at 60 percent speed.
		goDropship.animation["Take 001"].speed = 0.6f;
		
		Vector3 changePos = new Vector3(goDropship.transform.position.x, goDropship.transform.position.y, goDropship.transform.position.z-10);
		goDropship.transform.position = changePos;


		GameObject FriendPlayer;
		for(int i=0; i<2; i++) {
			FriendPlayer = SceneManager.GetCharacterManagerScript().GetFriend(i);
			
			if(FriendPlayer==null) continue;
			
			FriendPlayer.GetComponent<Character>().OnDrop();
		}	
		
		// Player
		this.Player = CharacterManager.Player;
		
		if(Player==null) {
			print(" Player is null");
		}
		
		Player.GetComponent<Player>().OnDrop();

		// Invoke looks these methods up by name, so renaming ShowCharacter or InitGameCamera
		// breaks the timing.
		Invoke("ShowCharacter", 1.7f);
		Invoke("InitGameCamera", 5.0f);
	}

	public void EscapeDropship() {
		
		GamePlay.Instance().IsScripting = true;	

		camera.fieldOfView = 16.0f;
		
		goDropship = Instantiate(DropshipPrefab, DropshipPrefab.transform.position, DropshipPrefab.transform.rotation) as GameObject;

		// Dropship animation
		Vector3 PrevPos = new Vector3(goDropship.transform.position.x, goDropship.transform.position.y, goDropship.transform.position.z+12);
		goDropship.transform.position = PrevPos;

		// 카메라 방향
		Transform Cam = goDropship.transform.FindChild("Camera01");
		transform.position = Cam.position;

		LookatTarget = goDropship.transform.FindChild("Camera01.Target");

		if(LookatTarget==null) {
			print("LookatTarget is null !!!");
		}
		
		goDropship.animation["Take 001"].speed = 0.6f;
		
		Vector3 changePos = new Vector3(goDropship.transform.position.x, goDropship.transform.position.y, goDropship.transform.position.z-10);
		goDropship.transform.position = changePos;

		// Friend 
		GameObject FriendPlayer;
		for(int i=0; i<2; i++) {
			FriendPlayer = SceneManager.GetCharacterManagerScript().GetFriend(i);
			
			if(FriendPlayer==null) continue;
			
			// Friends take spawn points by their index, and the player takes point 0 as well.
			if(SceneManager.MapManager) {
				Vector3 vPos = SceneManager.GetMapManagerScript().GetPlayerPos(i);
				FriendPlayer.transform.position = vPos;
			}
				
			FriendPlayer.GetComponent<Character>().Escape();
		}	
		
		// Player
		this.Player = CharacterManager.Player;
		
		if(Player==null) {
			print(" Player is null");
		}

		if(SceneManager.MapManager) {
			Vector3 vPos = SceneManager.GetMapManagerScript().GetPlayerPos(0);
			Player.transform.position = vPos;
		}
		
		Player.GetComponent<Player>().Escape();

		Invoke("HideCharacter", 1.7f);
	}

	void ShowCharacter() {
		
		SceneManager.GetCharacterManagerScript().ShowAllCharacter(true);

		SceneManager.GetEffectManagerScript().OnDropShipLight(goDropship.transform);
	}

	void HideCharacter() {
		SceneManager.GetCharacterManagerScript().ShowAllCharacter(false);
	}

	/// <summary>
	/// Removes the dropship and this camera, then spawns the gameplay camera, which also starts the
	/// game. Only after that is the scripting flag cleared.
	/// </summary>
	void InitGameCamera() {
		Destroy(goDropship);
		Destroy(gameObject);

		if(GamePlay.Instance().DefenceMode) {
			SceneManager.GetCameraManagerScript().InitDefenceCamera();
		}else {
			SceneManager.GetCameraManagerScript().InitTPSCamera();
		}

		GamePlay.Instance().IsScripting = false;
	}

	// Update is called once per frame
	void Update () {
		// With bPathCamera set, the camera follows the player; otherwise it tracks the dropship's
		// target child.
		if(bPathCamera) {
			this.Player = CharacterManager.Player;
			
			transform.LookAt(Player.transform);
		}else {
			transform.LookAt(LookatTarget);
		}
	}
}
