/*
 * A debug scene controller. Start seeds the shared GameOption flags. InitScene turns a tagged
 * scene object into the controlled player and starts gameplay. OnGUI runs on every GUI event: it
 * looks up the player, passes scroll-wheel zoom to the TPS camera, and draws toggles that keep
 * writing their state into GameOption. It also draws buttons to reload the scene, fire a skill and
 * cycle the weapon.
 */
using UnityEngine;

public class CharacterScene : MonoBehaviour
{
	/// <summary>
	/// Reassigned by InitScene and on every OnGUI call, so it holds whatever the latest lookup
	/// found.
	/// </summary>
	GameObject Player;

	/// <summary>
	/// These back the OnGUI toggles, so their initial values are the scene's starting options.
	/// </summary>
	private bool AutoAttackCheck = true;
	private bool NoDeadMode = true;
	private bool TouchPad = true;

	// Use this for initialization
	void Start()
	{
		GameOption.AutoAttack = AutoAttackCheck;
		// VirtualPadMode starts true whatever TouchPad holds; OnGUI later aligns it with the
		// TouchPad toggle.
		GameOption.VirtualPadMode = true;
		GameOption.KeyboardMode = true;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void InitScene()
	{
		Player = GameObject.Find("Player");
		// Setup only runs when no object is named "Player"; a found object is kept as is, with no
		// component added.
		if (Player == null)
		{
			GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
			// Every tagged object gets a Player component and InitPlayer, but the field and
			// CharacterManager.Player end on the last one in the array.
			foreach (GameObject player in Players)
			{
				Player = player;
				Player.AddComponent<Player>();
				Player.GetComponent<Character>().IsPlayer = true;
				Player.GetComponent<Player>().InitPlayer(false);
				CharacterManager.Player = Player;
				GamePlay.Instance().IsGamePlaying = true;
				GameOption.VirtualPadMode = TouchPad;
			}
			if (Player == null)
			{
				Debug.Log("ERROR: Player is null !!!!!!!!");
			}
		}
	}

	void OnGUI()
	{
		// OnGUI runs once per GUI event, so this lookup repeats several times a frame; it only
		// picks the object and never initialises it.
		Player = GameObject.Find("Player");
		if (Player == null)
		{
			GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
			foreach (GameObject player in Players)
			{
				Player = player;
			}
		}

		//Zoom  
		Event eCurrent = Event.current;

		// Scroll zoom is ignored in defence mode and when the camera manager has no TPS camera.
		if (eCurrent.type == EventType.ScrollWheel && !GamePlay.Instance().DefenceMode)
		{

			GameObject CameraManager = SceneManager.CameraManager;
			GameObject camera = CameraManager.GetComponent<CameraManager>().TPSCamera;

			if (camera)
			{
				camera.GetComponent<TPSCamera>().Zoom(eCurrent.delta.y, false);
			}
		}

		// Each toggle's result is written straight back every pass, so other changes to AutoAttack
		// or NoDeadMode are overwritten while this scene draws.
		AutoAttackCheck = GUI.Toggle(new Rect(20, 20, 130, 20), AutoAttackCheck, "Auto Attack");
		GameOption.AutoAttack = AutoAttackCheck;

		NoDeadMode = GUI.Toggle(new Rect(20, 40, 130, 20), NoDeadMode, "No Dead Mode");
		GameOption.NoDeadMode = NoDeadMode;

		TouchPad = GUI.Toggle(new Rect(20, 60, 130, 20), TouchPad, "TouchPad");
		if (GameOption.VirtualPadMode != TouchPad)
		{
			GameOption.VirtualPadMode = TouchPad;
		}

		if (GUI.Button(new Rect(500, 20, 80, 40), "REPLAY"))
		{
			Application.LoadLevel("CharacterScene");
		}

		if (GUI.Button(new Rect(600, 20, 80, 40), "SKILL"))
		{
			Player.GetComponent<Player>().OnSkill(false);
		}


		if (GUI.Button(new Rect(210, 20, 100, 40), "Change Weapon"))
		{
			// Example: index 37 becomes 38 and wraps to 0. The new index goes into the main or sub
			// slot on both the network player and the Character, chosen by IsMainWeapon.
			int weaponNum = CharacterManager.Player.GetComponent<Character>().WeaponIndex;
			weaponNum += 1;

			//MAX WEAPO NUM
			if (weaponNum >= 38) weaponNum = 0;
			CharacterManager.Player.GetComponent<Character>().SetWeapon(weaponNum, 0.5f);
			if (GamePlay.Instance().IsMainWeapon)
			{
				GameNetwork.Instance().Player.EquipWeaponIndex = weaponNum;
				CharacterManager.Player.GetComponent<Character>().MainWeaponIndex = weaponNum;
			}
			else
			{
				GameNetwork.Instance().Player.EquipSubWeaponIndex = weaponNum;
				CharacterManager.Player.GetComponent<Character>().SubWeaponIndex = weaponNum;
			}
			GamePlay.Instance().IsChangingWeapon = true;
			SoundManager.Instance.OnChangeWeaponSound(null);

		}
	}	
}
