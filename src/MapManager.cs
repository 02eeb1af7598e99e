/*
 * Loads the current map prefab, reads player and mob spawn positions from its child transforms,
 * and fires data-driven traps during story-mode game play. InitMapManager loads map data and, in a
 * story game scene, parses trigger definitions. LoadMap then sets the mode, the round range and
 * the map instance and fills the position arrays, which other code reads through the Get methods.
 * Each frame, Update scans every trigger. A trigger whose map group and round match the current
 * ones spawns its rolling object or meteoroid once, guarded by its Fire flag.
 */
using System;
using UnityEngine;

public class MapManager : Singleton<MapManager>
{
    /// <summary>
    //// 맵 오브젝트
    /// </summary>
    private GameObject CurrentMap;
    public GameObject prefInfinityMap;

    /// <summary>
    /// 현재 맵 정보
    /// </summary>
    public uint CurrentMapIndex;

    /// <summary>
    /// 플레이어 스폰 (현재 맵에서)
    /// </summary>
    private Vector3[] PlayerSpawnPosArray = new Vector3[5];	// 캐릭터가 시작할 위치	
    /// <summary>
    /// Holds the count of StartPosition children found by SetPlayerPos; it is reset to 0 at the
    /// start of that method.
    /// </summary>
    public int MobSpawnCount;

    /// <summary>
    /// 몹 스폰 (현재 맵에서)
    /// </summary>
    private Vector3[] MobSpawnPosArray = new Vector3[9];	// Max 9 적들 스폰 될 수 있는 위치 - 바닥에서 높이적용된 Pos
    /// <summary>
    /// Both mob arrays hold 9 entries, and SetMobSpawnPos indexes them by child number, so each mob
    /// spawn node may have at most 9 children.
    /// </summary>
    private Vector3[] MobSpawnPosArray2 = new Vector3[9];	// 바닥에서 높이적용안된 Pos

    public enum CONDITION
    {
        MAP_LEVEL = 0,
        MAP_INDEX = 2,
        ROUND = 1,
    }
    /// <summary>
    /// Trigger data stores its type as a number that is compared with these values, so ROLLER, DRUM
    /// and METEOROID must stay 0, 1 and 2.
    /// </summary>
    public enum TYPE
    {
        ROLLER,
        DRUM,
        METEOROID,
    }

    /// <summary>
    /// Eight fixed ground points set by SetTriggerSpawnPos; a trigger's StartIdx and FinishIdx
    /// index into this ring.
    /// </summary>
    private Vector3[] TriggerSpawnPosArray = new Vector3[8];		
    public GameObject prefRoller;
    public GameObject prefDrum;
    public GameObject prefMeteoroid;

    public struct sMovePoint
    {
        public Vector3 vPosition;
        public int[] NearPosIndex;
    }
    private sMovePoint[] MoveDummy = new sMovePoint[9];

    void Start()
    {
    
	}

    /// <summary>
    /// reset map manager
    /// </summary>
    public void InitMapManager()
    {
        // Map data must be loaded before LoadMap, which reads the start and finish rounds, the
        // resource path and the move range from it.
        SingletonCShap<MapData>.Instance.Load();

        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME && !GamePlay.InfinityMode)
        {
            // Triggers are parsed only for a non-infinity game scene, the same condition Update
            // checks before scanning them.
            TriggerData.Instance().ParseTrigger();
        }
    }


    void Update()
    {
        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME && !GamePlay.InfinityMode)
        {
            for (int Idx = 0; Idx < TriggerData.Instance().Max_Trigger; ++Idx)
            {
                CheckConditionTrigger(Idx);
            }
        }
    }

    void CheckConditionTrigger(int Idx)
    {
        TriggerData.sTrigger T = TriggerData.Instance().Trigger[Idx];

        // Fire makes each trigger one-shot; the OnTrigger methods set it before spawning, so later
        // frames skip it.
        if (T.Fire)
            return;

        // Both sides are widened to long for the comparison. Example: with map group 3 and round
        // 2, only triggers with MapGroupID 3 and Round 2 fire this frame.
        if ((long)GamePlay.Instance().GetCurrentMapGroupID() == T.MapGroupID && (long)GamePlay.Instance().CurrentRoundCount == T.Round)
        {
            // ROLLER and DRUM share OnTriggerRoller, which picks the prefab from eType; any other
            // Type value matches nothing and stays unfired.
            if (T.Type == (long)MapManager.TYPE.ROLLER)
            {
                OnTriggerRoller(Idx, (int)T.Type);
            }
            else if (T.Type == (long)MapManager.TYPE.DRUM)
            {
                OnTriggerRoller(Idx, (int)T.Type);
            }
            else if (T.Type == (long)MapManager.TYPE.METEOROID)
            {
                OnTriggerMeteoroid(Idx, (int)T.Type);
            }
        }
    }
    public void OnTriggerRoller(int Idx, int eType)
    {
        // Fire is set on the stored array entry before anything spawns, so the next frame's check
        // skips this trigger.
        TriggerData.Instance().Trigger[Idx].Fire = true;

        TriggerData.sTrigger T = TriggerData.Instance().Trigger[Idx];
        int StartPosIdx     = T.StartIdx;
        int FinishPosIdx    = T.FinishIdx;

        // If eType is neither ROLLER nor DRUM, Roll stays null and the block below does nothing.
        GameObject	Roll = null;
        if ( eType == (int)TYPE.ROLLER )
        {
            Roll = (GameObject)GameObject.Instantiate(prefRoller, GetTriggerSpawnPos(StartPosIdx), prefRoller.transform.rotation);
        }
        else if ( eType == (int)TYPE.DRUM )
        {
            Roll = (GameObject)GameObject.Instantiate(prefDrum, GetTriggerSpawnPos(StartPosIdx), prefRoller.transform.rotation);
        }

        if (Roll)
        {
            // All trigger values are assigned before InitRoller is called.
            Roll.GetComponent<RollerScript>().StartTime     = T.StartTime;
            Roll.GetComponent<RollerScript>().MoveSpeed     = T.MoveSpeed;
            Roll.GetComponent<RollerScript>().SpawnTime     = T.SpawnTime;
            Roll.GetComponent<RollerScript>().Damage        = T.Damage;
            Roll.GetComponent<RollerScript>().SplashRange   = T.Splash;
            // The finish point comes from the same eight-point ring as the start. For example,
            // StartIdx 2 and FinishIdx 6 run from (8,0,0) to (-8,0,0).
            Roll.GetComponent<RollerScript>().SetFinishPos( GetTriggerSpawnPos(FinishPosIdx) );
            Roll.GetComponent<RollerScript>().InitRoller();
        }
    }

    public void OnTriggerMeteoroid(int idx, int eType)
    {
        TriggerData.Instance().Trigger[idx].Fire = true;

        TriggerData.sTrigger T = TriggerData.Instance().Trigger[idx];

        // It spawns far from the arena, and InitMeteoroid then hides it and later places it at its
        // own random start point.
        Vector3 vFarOff = new Vector3(100, 100, 100);
        GameObject meteoroid = (GameObject)GameObject.Instantiate(prefMeteoroid, vFarOff, prefRoller.transform.rotation);
        if (meteoroid)
        {
            meteoroid.GetComponent<MeteoroidScript>().StartTime = T.StartTime;
            meteoroid.GetComponent<MeteoroidScript>().MoveSpeed = T.MoveSpeed;
            meteoroid.GetComponent<MeteoroidScript>().SpawnTime = T.SpawnTime;
            meteoroid.GetComponent<MeteoroidScript>().Damage = T.Damage;
            meteoroid.GetComponent<MeteoroidScript>().SplashRange = T.Splash;
            meteoroid.GetComponent<MeteoroidScript>().InitMeteoroid();
        }
    }

    public void LoadMap()
    {
        // Any mode other than Infinity or Story leaves InfinityMode and MapLevel unchanged.
        switch (GamePlay.Instance().GetCurrentGameMode())
        {
            case MapData.MODE.Infinity:
                GamePlay.InfinityMode = true;
                break;

            case MapData.MODE.Story:
                GamePlay.InfinityMode = false;
                // MapLevel is zero-based, so difficulty 1 becomes level 0. The subtraction is on
                // uint, so difficulty 0 would wrap to uint.MaxValue.
                GamePlay.Instance().MapLevel = (uint)GamePlay.Instance().GetCurrentGameDiffcult() - 1;
                break;
        }

        GamePlay.Instance().StartRound       = SingletonCShap<MapData>.Instance.GetStartRound(GamePlay.Instance().CurrentMapIndex);
        GamePlay.Instance().FinalRoundCount  = SingletonCShap<MapData>.Instance.GetFinishRound(GamePlay.Instance().CurrentMapIndex);

        // The three position setters below read this instance's child transforms, so they must run
        // after it is created.
        CurrentMap = Instantiate(Resources.Load(SingletonCShap<MapData>.Instance.GetResourcePath(GamePlay.Instance().CurrentMapIndex))) as GameObject;

        SetPlayerPos();
        SetMobSpawnPos();
        SetTriggerSpawnPos();

        // The index is copied only here, so GetCurrentMapIndex reports the previous map until
        // LoadMap has run.
        CurrentMapIndex = GamePlay.Instance().CurrentMapIndex;

        if (GameOption.BGMPlay)
        {
            CurrentMap.GetComponent<MapScript>().PlayBGM();
        }
        else
        {
            CurrentMap.GetComponent<MapScript>().StopBGM();
        }

        // The move range is stored on the map's MapScript, and GetCurrentMapMoveRange reads it
        // back from there.
        CurrentMap.GetComponent<MapScript>().MoveRange = SingletonCShap<MapData>.Instance.GetMoveRange(GamePlay.Instance().CurrentMapIndex);
    }

    // 캐릭터 생성 Pos
    public void SetPlayerPos()
    {
        MobSpawnCount = 0;
        Transform InitialPos = CurrentMap.transform.FindChild("StartPosition");
		int i;
        // Children must be named Pos0, Pos1, … without gaps. FindChild returns null for a missing
        // name, and reading position would then throw. The array holds at most 5 entries.
        int childrenCount = InitialPos.childCount; // 캐릭터가 시작가능한 위치 갯수
        for (i = 0; i < childrenCount; i++)
        {
            // SpawnCnt is overwritten on each pass and then set to the full count after the loop.
            // With 3 children, SpawnCnt and MobSpawnCount both end at 3.
            GamePlay.Instance().SpawnCnt = i;
            string s = "Pos" + i.ToString();
            PlayerSpawnPosArray[i] = InitialPos.FindChild(s).position;
        }
        MobSpawnCount = i;

        GamePlay.Instance().SpawnCnt = i;
    }

    public Vector3 GetPlayerPos(int index)
    {
        return PlayerSpawnPosArray[index];
    }

    // 몹 생성 Pos
    public void SetMobSpawnPos()
    {
        // The same Pos0… naming applies here, and both the MobSpawnPos and MobSpawnPos2 nodes must
        // exist on the map.
        Transform InitialPos = CurrentMap.transform.FindChild("MobSpawnPos");
        int childrenCount = InitialPos.childCount;
        for (int i = 0; i < childrenCount; i++)
        {
            string s = "Pos" + i.ToString();
            MobSpawnPosArray[i] = InitialPos.FindChild(s).position;
        }

        Transform InitialPos2 = CurrentMap.transform.FindChild("MobSpawnPos2");
        int childrenCount2 = InitialPos2.childCount;
        for (int i = 0; i < childrenCount2; i++)
        {
            string s = "Pos" + i.ToString();
            MobSpawnPosArray2[i] = InitialPos2.FindChild(s).position;
        }
    }

    // 트리거 생성 Pos
    public void SetTriggerSpawnPos()
    {
        // The points lie about 8 units from the origin at y 0, one every 45 degrees; 5.7 is
        // roughly 8 × cos 45°.
        TriggerSpawnPosArray[0] = new Vector3(0.0f, 0, 8.0f);		//90도     up
        TriggerSpawnPosArray[1] = new Vector3(5.7f, 0, 5.7f);		//45도     up  right
        TriggerSpawnPosArray[2] = new Vector3(8.0f, 0, 0.0f);		//0도      middle  right
        TriggerSpawnPosArray[3] = new Vector3(5.7f, 0, -5.7f);		//315도    down  right
        TriggerSpawnPosArray[4] = new Vector3(0.0f, 0, -8.0f);		//270도    down
        TriggerSpawnPosArray[5] = new Vector3(-5.7f, 0, -5.7f);	    //225도    down  left
        TriggerSpawnPosArray[6] = new Vector3(-8.0f, 0, 0.0f);		//180도    middle  left
        TriggerSpawnPosArray[7] = new Vector3(-5.7f, 0, 5.7f);		//135도    up  left
    }

    public sMovePoint GetMoveDummy(int idx)
    {
        return MoveDummy[idx];
    }

    public Vector3 GetMobSpawnPos(int index)
    {
        return MobSpawnPosArray[index];
    }

    public Vector3 GetMobSpawnPos2(int index)
    {
        return MobSpawnPosArray2[index];
    }

    public Vector3 GetTriggerSpawnPos(int index)
    {
        return TriggerSpawnPosArray[index];
    }

    public GameObject GetCurrentMap()
    {
        return CurrentMap;
    }

    public float GetCurrentMapMoveRange()
    {
        return CurrentMap.GetComponent<MapScript>().MoveRange;
    }

    public uint GetCurrentMapIndex()
    {
        return CurrentMapIndex;
    }
}
