/*
 * Boots the game for whichever scene this object sits in. Start loads global data and instantiates
 * each manager prefab, storing the instance in a static field. It then runs the managers' init
 * methods in an order chosen by SceneType. Other code reaches the managers through those static
 * fields and the Get...Script helpers, which fetch the matching component. That code often tests a
 * field first, because not every scene type creates every manager. StartGame is called separately
 * to mark play as started.
 */
using UnityEngine;

public class SceneManager : Singleton<SceneManager>
{
    /// <summary>
    /// Values run from NONE = -1 and CHARACTER = 0 upward in order, so GAME is 2 and Town is 7.
    /// </summary>
    public enum SCENE
    {        
        NONE = -1,
        CHARACTER = 0,
        LOBBY_HOME,
        GAME,
		TUTORIAL,
		TITLE, MAIN_HOUSE, MENU, Town,
    }

    /// <summary>
    /// NONE, like TITLE, MAIN_HOUSE, MENU and Town, matches none of the scene-specific branches in
    /// Start.
    /// </summary>
    public SCENE SceneType = SCENE.NONE;

	public TextAsset csvCharacter;
	public TextAsset csvMonster;
	public TextAsset[] csvRoundStory;
	public TextAsset csvRoundInfinity;
	public TextAsset csvShop;
	public TextAsset csvTrigger;
	public TextAsset csvWeapon;
    public TextAsset csvArmor;
    public TextAsset csvJewel;
	public TextAsset csvVehicle;
    public TextAsset csvSkill;

	public GameObject PrefabCharacterManager;
	public GameObject PrefabSpawnManager;
	public GameObject PrefabMapManager;
	public GameObject PrefabEffectManager;
	public GameObject PrefabSoundManager;
	public GameObject PrefabItemManager;
	public GameObject PrefabWeaponManager;
	public GameObject PrefabGUIManager;
	public GameObject PrefabCameraManager;
	public GameObject PrefabMissionManager;
    public GameObject PrefabSkillManager;

	public GameObject PrefabCharacterScene;

	/// <summary>
	/// Being static, these references are shared by every script without needing a SceneManager
	/// instance, and they are reassigned each time a SceneManager starts.
	/// </summary>
	public static GameObject SpawnManager;
    public static GameObject MapManager;
    public static GameObject EffectManager;
    public static GameObject SoundManager;
    public static GameObject ItemManager;
    public static GameObject WeaponManager;
    public static GameObject GUIManager;
    public static GameObject CameraManager;
    public static GameObject MissionManager;
    public static GameObject SkillManager;

    public static GameObject CharacterScene;


    public static bool ThroughStore;

    public static int item_pullPower = 0;

    public static GameObject CharacterManager = null;

    /// <summary>
    /// Each getter passes the stored object to Util.GetSafeComponent to obtain its manager
    /// component.
    /// </summary>
    public static CharacterManager GetCharacterManagerScript()
    {
        CharacterManager Script = Util.GetSafeComponent<CharacterManager>(CharacterManager);
        return Script;
    }

    public static SpawnManager GetSpawnManagerScript()
    {
        SpawnManager Script = Util.GetSafeComponent<SpawnManager>(SpawnManager);
        return Script;
    }

    public static MapManager GetMapManagerScript()
    {
        MapManager Script = Util.GetSafeComponent<MapManager>(MapManager);
        return Script;
    }
    public static EffectManager GetEffectManagerScript()
    {
        EffectManager Script = Util.GetSafeComponent<EffectManager>(EffectManager);
        return Script;
    }

    public static SoundManager GetSoundManagerScript()
    {
        SoundManager Script = Util.GetSafeComponent<SoundManager>(SoundManager);
        return Script;
    }
    public static ItemManager GetItemManagerScript()
    {
        ItemManager Script = Util.GetSafeComponent<ItemManager>(ItemManager);
        return Script;
    }

    public static WeaponManager GetWeaponManagerScript()
    {
        WeaponManager Script = Util.GetSafeComponent<WeaponManager>(WeaponManager);
        return Script;
    }

    public static GUIManager GetGUIManagerScript()
    {
        GUIManager Script = Util.GetSafeComponent<GUIManager>(GUIManager);
        return Script;
    }

    public static CameraManager GetCameraManagerScript()
    {
        CameraManager Script = Util.GetSafeComponent<CameraManager>(CameraManager);
        return Script;
    }

    public static MissionManager GetMissionManagerScript()
    {
        MissionManager Script = Util.GetSafeComponent<MissionManager>(MissionManager);
        return Script;
    }

    public static SkillManager GetSkillManagerScript()
    {
        SkillManager Script = Util.GetSafeComponent<SkillManager>(SkillManager);
        return Script;
    }

    public static GameObject GetSceneManager()
    {
        // Looks the object up by the name SceneManager, not by type; when it is missing, only a
        // warning is logged and null is returned.
        GameObject GO = GameObject.Find("SceneManager");
        if (GO == null)
            Debug.LogWarning("SceneManager is null!!");

        return GO;
    }

    public static SceneManager GetSceneMangerScript()
    {
        // The found object is used directly, so this relies on GetSceneManager having found one.
        SceneManager Script = GetSceneManager().GetComponent<SceneManager>();
        if (Script == null)
            Debug.LogWarning("SceneManager Script is null!!");

        return Script;
    }
 
    GameObject LoadResources(string Path)
    {
        // The as cast yields null when the loaded asset does not instantiate to a GameObject; that
        // case is logged and null is returned.
        GameObject go = Instantiate(Resources.Load(Path)) as GameObject;
        if (go == null)
        {
            Debug.Log("ERROR: " + Path + " is null !!!!!!!!");
        }

        return go;
    }

    void Start()
    {
        // Global option, network and saved-data setup run before any manager exists.
        GameOption.StartApplication();
        GameNetwork.Instance().InitNetwork();
        ExpData.Instance.Load();
        QuestData.Instance.Load();
        OptionData.Instance.Load();

        // Effect, weapon, sound, item, skill and character managers are created for every scene
        // type. Weapon, item, skill and character are initialised right away, while sound and
        // effect wait for the scene-specific branches below.
        EffectManager = (GameObject)Instantiate(PrefabEffectManager, Vector3.zero, Quaternion.identity);
        WeaponManager = (GameObject)Instantiate(PrefabWeaponManager, Vector3.zero, Quaternion.identity);
        WeaponManager.GetComponent<WeaponManager>().InitWeaponManager();
        SoundManager = (GameObject)Instantiate(PrefabSoundManager, Vector3.zero, Quaternion.identity);
        ItemManager = (GameObject)Instantiate(PrefabItemManager, Vector3.zero, Quaternion.identity);
        ItemManager.GetComponent<ItemManager>().InitItemManager();
        SkillManager = (GameObject)Instantiate(PrefabSkillManager, Vector3.zero, Quaternion.identity);
        SkillManager.GetComponent<SkillManager>().InitSkillManager();
        CharacterManager = (GameObject)Instantiate(PrefabCharacterManager, Vector3.zero, Quaternion.identity);
        CharacterManager.GetComponent<CharacterManager>().InitCharacterManager();


        // The character-select scene creates no mission or GUI manager here.
        if (SceneType != SCENE.CHARACTER)
        {
            MissionManager = (GameObject)Instantiate(PrefabMissionManager, Vector3.zero, Quaternion.identity);
            MissionManager.GetComponent<MissionManager>().InitMissionManager();
            GUIManager = (GameObject)Instantiate(PrefabGUIManager, Vector3.zero, Quaternion.identity);
            GUIManager.GetComponent<GUIManager>().InitGUIManager();
        }

        // The map manager is built and initialised for every scene type, but only GAME and
        // TUTORIAL load a map.
        MapManager = (GameObject)Instantiate(PrefabMapManager, Vector3.zero, Quaternion.identity);
        MapManager.GetComponent<MapManager>().InitMapManager();

        // A game scene loads the map first, then initialises sound, effects, bullets, characters
        // and the field, store and air-attack items. Only after that does it create the spawn and
        // camera managers.
        if (SceneType == SCENE.GAME)
        {
            MapManager.GetComponent<MapManager>().LoadMap();
            SoundManager.GetComponent<SoundManager>().InitSoundManager();
            EffectManager.GetComponent<EffectManager>().InitEffectManager();
            WeaponManager.GetComponent<WeaponManager>().InitBullet();
            CharacterManager.GetComponent<CharacterManager>().InitGameCharacter();
            ItemManager.GetComponent<ItemManager>().InitFieldItem();
            ItemManager.GetComponent<ItemManager>().InitStoreItem();
            ItemManager.GetComponent<ItemManager>().InitAirAttack();

            SpawnManager = (GameObject)Instantiate(PrefabSpawnManager, Vector3.zero, Quaternion.identity);
            SpawnManager.GetComponent<SpawnManager>().InitSpawnManager();

            CameraManager = (GameObject)Instantiate(PrefabCameraManager, Vector3.zero, Quaternion.identity);
            CameraManager.GetComponent<CameraManager>().InitCameraManager();
        }

		// This if starts a chain separate from the GAME check above. The tutorial sets a fixed map
		// index before LoadMap and initialises characters through InitTutorialCharacter. It skips
		// the item setup that GAME performs.
		if(SceneType == SCENE.TUTORIAL)
		{
            GamePlay.Instance().CurrentMapIndex = 90610016;
			MapManager.GetComponent<MapManager>().LoadMap();
			SoundManager.GetComponent<SoundManager>().InitSoundManager();
			EffectManager.GetComponent<EffectManager>().InitEffectManager();
			WeaponManager.GetComponent<WeaponManager>().InitBullet();
	        CharacterManager.GetComponent<CharacterManager>().InitTutorialCharacter();

            SpawnManager = (GameObject)Instantiate(PrefabSpawnManager, Vector3.zero, Quaternion.identity);
            SpawnManager.GetComponent<SpawnManager>().InitSpawnManager();

            CameraManager = (GameObject)Instantiate(PrefabCameraManager, Vector3.zero, Quaternion.identity);
            CameraManager.GetComponent<CameraManager>().InitCameraManager();
		}	
        else if (SceneType == SCENE.LOBBY_HOME)
        {
            // The lobby only initialises its characters; its sound and effect managers exist, but
            // their init methods are not called here.
            CharacterManager.GetComponent<CharacterManager>().InitLobby();
        }
        else if (SceneType == SCENE.CHARACTER)
        {
            // The character scene builds its own scene object plus sound, effects and a camera,
            // with no map load.
            CharacterScene = (GameObject)Instantiate(PrefabCharacterScene, Vector3.zero, Quaternion.identity);
            CharacterScene.GetComponent<CharacterScene>().InitScene();
            SoundManager.GetComponent<SoundManager>().InitSoundManager();
            EffectManager.GetComponent<EffectManager>().InitEffectManager();

            CameraManager = (GameObject)Instantiate(PrefabCameraManager, Vector3.zero, Quaternion.identity);
            CameraManager.GetComponent<CameraManager>().InitCameraManager();
        }

    }


    /// <summary>
    /// Marks the game as playing and records Time.time as its start. The vehicle sprite is shown
    /// only when EquipVehicleIndex holds a value other than -1.
    /// </summary>
    public void StartGame()
    {
        GamePlay.Instance().IsGamePlaying = true;
        GamePlay.Instance().GameStartTime = Time.time;
        if (GameNetwork.Instance().Player.EquipVehicleIndex != -1)
        {
            GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.VEHICLE);
        }

        // The start voice is skipped while the help popup flag is set or when no sound manager
        // exists.
        if ((!GamePlay.HelpPopup) && (SoundManager))
        {
            GetSoundManagerScript().OnGameStartVoice(GamePlay.Instance().MainCharType, transform);
        }
    }


    void Update()
    {

    }

}
