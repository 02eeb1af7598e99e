/*
 * Loads the map resource table and the map table, and while loading indexes map IDs by game mode
 * and, for Story maps, by group. Most getters fetch one map row and return a field, or a zero,
 * empty or sentinel default when the ID is unknown; resource getters go from a map's ResID to its
 * ResInfo row. Open-state queries combine each map's OpenType with clear state held by GamePlay,
 * and IsOpenGroup, IsFinalOpenMap and GetFinalOpenGroupID all reduce to IsOpenMap. The group index
 * is filled only by Story rows, so group members rely on the table holding at least one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

public class MapData : GameData<MapData>
{
    public class ResInfo : Record<ResInfo>
	{
        public string Name { get; private set; }
        public string NameKor { get; private set; }
        public string Path { get; private set; }
        public string Icon { get; private set; }
        public string Image { get; private set; }
    }

    public class Data : Record<Data>
    {
        public MODE Mode { get; private set; }            // 게임 모드
        public ushort GroupID { get; private set; }       // 게임모드 Story 일때, 입구가 되는 그룹 아이디
        public DIFFICULT Difficult { get; private set; }    // 게임모드 Story 일때, 1 난이도 (입구 기준) , 2 난이도 , 3 난이도
        public OPENTYPE OpenType { get; private set; }      // 맵 개방 방식
        public uint CondValue { get; private set; }         // 맵 개방 조건 값
        public uint ResID { get; private set; }             // 리소스 아이디
        public ushort PortalID { get; private set; }        // 이동 해당 관문
        public ushort SpawnCnt { get; private set; }        // 한번에 최대 스폰 수
        public float MoveRange { get; private set; }        //이동제한 범위 넓이
        public uint MaxScore { get; private set; }          // 맵 점수 맥스값
        public uint MaxMoney { get; private set; }          // 맵 머니 맥스값
        public uint MaxExp { get; private set; }            // 맵 경험치 맥스값
        public uint Score { get; private set; }             // 획득 점수
        public uint DropID { get; private set; }            // 드랍 아이템
        public float PopRate { get; private set; }          // 드랍 되는 비율
        public uint RewardGold { get; private set; }        // 클리어 점수
        public uint ShapeType { get; private set; }         // 게임 모드
        public uint StartRound { get; private set; }        // 시작 라운드
        public uint FinishRound { get; private set; }       // 목표 라운드
        public uint BaseRage { get; private set; }          // 순노 기본 분노치

    }

    public enum MODE : ushort
    {
        Story = 0,
        Infinity = 1,
        Tutorial = 2,

        Count
    }
    public enum DIFFICULT
    {
        None = 0,
        [Description("쉬움")]
        Easy = 1,
        [Description("보통")]
        Normal = 2,
        [Description("어려움")]
        Hard = 3,

        Count
    }

    public enum OPENTYPE : ushort
    {
        Close = 0,
        AlawaysOpen = 1,
        MapClear = 2
    }

    /// <summary>
    /// Map IDs per mode in table load order; InfinityMode reads the first entry of its list.
    /// </summary>
    private Dictionary<MODE, List<uint>> mModeSort;
    /// <summary>
    /// Story map IDs per GroupID in load order; left null if no Story row loads.
    /// </summary>
    private Dictionary<ushort, List<uint>> mGroupSort;

    /// <summary>
    /// Largest Story GroupID seen, which can exceed MaxGroupCount when group IDs skip numbers, e.g.
    /// groups 1, 2 and 5 give index 5 and count 3.
    /// </summary>
    public uint MaxGroupIndex{ get; private set; }
    public uint MaxGroupCount{ get{ return (uint)mGroupSort.Count; } }
    public Data InfinityMode
    {
        get
        {
            if(mModeSort.ContainsKey(MODE.Infinity) == true)
                return Record<Data>.GetData(mModeSort[MODE.Infinity][0]);
            return null;
        }
    }

	public override void Load()
	{       
        Record<ResInfo>.Load("Tables/MKRP_MapResInfo");
        Record<Data>.Load("Tables/MKRP_MapTable", ExtraFunction);
	}

    /// <summary>
    /// Called once per map row during loading. It builds both indexes lazily and raises
    /// MaxGroupIndex, so the order of rows in the table decides the order of each ID list.
    /// </summary>
    internal void ExtraFunction(ref Data data)
    {
        if (mModeSort == null)
            mModeSort = new Dictionary<MODE, List<uint>>();

        if(mModeSort.ContainsKey(data.Mode) == false)
            mModeSort.Add(data.Mode, new List<uint>());
        
        mModeSort[data.Mode].Add(data.ID);

        if(data.Mode == MODE.Story)
        {
            if (mGroupSort == null)
                mGroupSort = new Dictionary<ushort, List<uint>>();

            if (mGroupSort.ContainsKey(data.GroupID) == false)
                mGroupSort.Add(data.GroupID, new List<uint>(4));
                
            mGroupSort[data.GroupID].Add(data.ID);
            MaxGroupIndex = MaxGroupIndex > data.GroupID ? MaxGroupIndex : data.GroupID;
        }
    }

    public bool IsExistsResID(uint resID)
    {
        return Record<ResInfo>.isExists(resID);
    }

    public bool IsExistsMapID(uint mapID)
    {
        return Record<Data>.isExists(mapID);
    }

    /// <summary>
    /// A group counts as open when any of its maps is open; the MaxGroupIndex check rules out IDs
    /// above every loaded group before the dictionary is consulted.
    /// </summary>
    public bool IsOpenGroup(ushort groupID)
    {
        if(groupID <= MaxGroupIndex && mGroupSort.ContainsKey(groupID) == true)
        {
            foreach(uint mapID in mGroupSort[groupID])
            {
                if(IsOpenMap(mapID) == true)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unknown maps and OpenType values outside the three cases give false; MapClear asks GamePlay
    /// whether CondValue is cleared.
    /// </summary>
    public bool IsOpenMap(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        if(data != null)
        {
            switch(data.OpenType)
            {
                case OPENTYPE.Close:
                {
                    return false;
                }
                case OPENTYPE.AlawaysOpen:
                {
                    return true;
                }
                case OPENTYPE.MapClear:
                {
                    return GamePlay.Instance().IsClearMap(data.CondValue);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True only when mapID is the first open map met while walking its group in ReverseComparer
    /// order: the walk stops at the first open map, or at mapID itself if that comes first. If the
    /// comparer yields 103, 102, 101 and only 101 and 102 are open, 102 returns true and 101 false.
    /// The map's GroupID must be a key of mGroupSort, or the indexer throws.
    /// </summary>
    public bool IsFinalOpenMap(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);

        if(data != null)
        {
            // Sorting a copy keeps the stored group list in load order, which GetGroupMapInfo
            // hands out and the icon and image getters read at index 0.
            List<uint> mapList = new List<uint>(mGroupSort[data.GroupID]);
            mapList.Sort(new ReverseComparer<uint>());

            foreach(uint map in mapList)
            {
                if (IsOpenMap(map) == true)
                {
                    if (map == mapID)
                        return true;
                    else
                        break;
                }
                else if (map == mapID)
                    break;
            }
        }

        return false;
    }

    public ushort GetGroupID(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;

        return data.GroupID;
    }

    public uint GetResID(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;

        return data.ResID;
    }

    /// <summary>
    /// Walks group IDs in ReverseComparer order and returns the first open one, or 0 when none is
    /// open.
    /// </summary>
    public ushort GetFinalOpenGroupID()
    {
        List<ushort> groupList = new List<ushort>(mGroupSort.Keys);
        groupList.Sort(new ReverseComparer<ushort>());

        foreach(ushort groupID in groupList)
        {
            if(IsOpenGroup(groupID) == true)
                return groupID;
        }

        return 0;
    }

    /// <summary>
    /// Returns the stored list itself, so a caller that changes it changes the index.
    /// </summary>
    public List<uint> GetGroupMapInfo(ushort groupID)
    {
        if(mGroupSort.ContainsKey(groupID) == true)
            return mGroupSort[groupID];
        return null;
    }

    public DIFFICULT GetMapDifficult(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return DIFFICULT.None;
        return data.Difficult;
    }

	public MODE GetGameMode(uint mapID)
	{
		Data data = Record<Data>.GetData(mapID);
		// MODE.Count serves as the not-found value, since it names no real mode.
		if (data == null)
			return MODE.Count;

		return data.Mode;
	}

    public float GetMoveRange(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.MoveRange;
    }
    
    public uint GetMaxScore(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.MaxScore;
    }

    public uint GetMaxExp(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.MaxExp;
    }
    
    public uint GetScore(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.Score;
    }

    public float GetPopRate(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.PopRate;
    }

    public uint GetShapeType(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.ShapeType;
    }

    public uint GetStartRound(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.StartRound;
    }

    public uint GetFinishRound(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.FinishRound;
    }

    public uint GetBaseRage(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        
        if(data == null)
            return 0;
        return data.BaseRage;
    }


    public uint GetRewardGold(uint mapID)
    {
        var data = Record<Data>.GetData(mapID);
        if (data == null)
            return 0;
        return data.RewardGold;
    }

    /// <summary>
    /// Null for an unknown map; otherwise whatever the ResInfo lookup gives for the map's ResID.
    /// </summary>
    private ResInfo GetResInfo(uint mapID)
    {
        Data data = Record<Data>.GetData(mapID);

        if (data != null)
            return Record<ResInfo>.GetData(data.ResID);

        return null;
    }

    public string GetResourcePath(uint mapID)
    {
        ResInfo resInfo = GetResInfo(mapID);

        if (resInfo != null)
            return resInfo.Path;

        return string.Empty;
    }

    /// <summary>
    /// A group's icon and image come from the resource row of the first map loaded into that group.
    /// </summary>
    public string GetGroupIcon(ushort groupID)
    {
        List<uint> info = GetGroupMapInfo(groupID);

        if(info != null && info.Count > 0)
        {
            var resInfo = GetResInfo(info[0]);
            if(resInfo != null)
                return resInfo.Icon;
        }
        return string.Empty;
    }

    public string GetGroupImage(ushort groupID)
    {
        List<uint> info = GetGroupMapInfo(groupID);

        if(info != null && info.Count > 0)
        {
            var resInfo = GetResInfo(info[0]);
            if(resInfo != null)
                return resInfo.Image;
        }
        return string.Empty;
    }
}
