/*
 * Tracks quest progress by merging the quest table with server-reported quest states. Load reads
 * the table and builds TotalQuestList with one entry per row, then overlays the entries staged in
 * ServerQuestList. Later server updates are staged in UpdateQuestDic and applied with
 * UpdateTotalQuestListByUpdateQuest. Prerequisite checks combine a row's PreID with the status
 * held in TotalQuestList. Per-ID getters read table columns and fall back to zero, empty or a
 * default enum when the ID has no row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using MessagePack.Resolvers;

public class QuestData : GameData<QuestData>
{
	#region QUEST
	/// <summary>
	/// CondValueCnt holds server-reported progress, and Active marks entries that a server record
	/// has touched.
	/// </summary>
	public struct sQuest
	{
		public uint ID;
		public uint CondValue;
		public uint CondValueCnt;
		public MissionManager.QUEST_STATUS status;
		public bool Active;
	}
	private const int MAX_SERVER_QUEST = 149;

	public sQuest[] TotalQuestList;
	public int TotalQuestListCnt;

	/// <summary>
	/// AddQuestList writes at ServerQuestIndex, but the replay loop runs up to ServerQuestListCnt,
	/// which neither method sets.
	/// </summary>
	public sQuest[] ServerQuestList = new sQuest[MAX_SERVER_QUEST];
	public int ServerQuestListCnt;
	public int ServerQuestIndex;

	public Dictionary<int, sQuest> UpdateQuestDic;

	bool InitComplete = false;

	public QuestData()
	{
	}
	/// <summary>
	/// Entries reach TotalQuestList only when UpdateTotalQuestListByServerQuest runs, which
	/// InitTotalQuest does during Load.
	/// </summary>
	public void AddQuestList(uint uiQuestID, uint uiCondValue, uint uiCondValueCnt, byte ucStatusFlag)
	{
		ServerQuestList[ServerQuestIndex].ID = uiQuestID;
		ServerQuestList[ServerQuestIndex].CondValue = uiCondValue;
		ServerQuestList[ServerQuestIndex].CondValueCnt = uiCondValueCnt;
		ServerQuestList[ServerQuestIndex].status = (MissionManager.QUEST_STATUS)ucStatusFlag;

		ServerQuestIndex++;
	}

	/// <summary>
	/// UpdateQuestDic exists only after Load has run InitTotalQuest, and Dictionary.Add throws on
	/// an index already present, so ClearUpdateQuestList must run between batches that reuse
	/// indexes.
	/// </summary>
	public void AddUpdateQuestList(int index, uint uiQuestID, uint uiCondValue, uint uiCondValueCnt, byte ucStatusFlag)
	{
		sQuest quest; 
		quest.ID = uiQuestID;
		quest.CondValue = uiCondValue;
		quest.CondValueCnt = uiCondValueCnt;
		quest.status = (MissionManager.QUEST_STATUS)ucStatusFlag;
		quest.Active = true;
		UpdateQuestDic.Add(index, quest);
	}

	public void ClearUpdateQuestList()
	{
		UpdateQuestDic.Clear();
	}

	/// <summary>
	/// Every row starts as NONE and inactive, with zero progress and the table's CondValue;
	/// matching server entries then overwrite status and count.
	/// </summary>
	private void InitTotalQuest()
	{
		if(InitComplete)	return;

		// The count comes from the singleton's table while Keys come from this instance, so both
		// must hold the same loaded table for the array size to match.
		TotalQuestListCnt = SingletonCShap<QuestData>.Instance.GetCount();
		TotalQuestList = new sQuest[TotalQuestListCnt];

		uint i = 0;
		foreach (uint id in Keys)
		{
			TotalQuestList[i].ID = id;
			TotalQuestList[i].CondValue = GetCondValue(id);
			TotalQuestList[i].CondValueCnt = 0;
			TotalQuestList[i].Active = false;
			TotalQuestList[i].status = MissionManager.QUEST_STATUS.NONE;
			++i;
		}
		UpdateTotalQuestListByServerQuest();
		if(UpdateQuestDic == null)
		{
			UpdateQuestDic = new Dictionary<int, sQuest>();
		}
		InitComplete= true;
	}

	/// <summary>
	/// Only clears the guard; the lists keep their contents until the next Load rebuilds them.
	/// </summary>
	public void ClearQuest()
	{
		InitComplete = false;
	}

	public void  UpdateTotalQuestListByServerQuest()
	{
		for(int i=0; i<ServerQuestListCnt; i++)
		{
			UpdateTotalQuest(ServerQuestList[i]);
		}

	}

	//서버 응답에의해 업데이트해야 할 퀘스트 리스트에서 total 리스트로 업데이트 
	public void  UpdateTotalQuestListByUpdateQuest()
	{
		// Reads keys 0 to Count - 1, so update entries must be added with consecutive indexes
		// starting at 0.
		for(int i=0, count=UpdateQuestDic.Count; i<count; i++)
		{
			UpdateTotalQuest(UpdateQuestDic[i]);		
		}
	}

	/// <summary>
	/// Applies to every entry with the same ID, not only the first; CondValue keeps its table
	/// value.
	/// </summary>
	void UpdateTotalQuest(sQuest quest)
	{
		for(int i=0; i<TotalQuestListCnt; i++)
		{
			if(TotalQuestList[i].ID == quest.ID)
			{
				TotalQuestList[i].CondValueCnt = quest.CondValueCnt;
				TotalQuestList[i].status = quest.status;
				TotalQuestList[i].Active = true;
			}						
		}	
	}


	/// <summary>
	/// Returns NONE when the ID is not in TotalQuestList, so a prerequisite missing from the list
	/// counts as not complete.
	/// </summary>
	private MissionManager.QUEST_STATUS GetQuestStatus(uint id)
	{
		MissionManager.QUEST_STATUS status = MissionManager.QUEST_STATUS.NONE;
		for(int i=0; i<TotalQuestListCnt; i++)
		{
			if(TotalQuestList[i].ID == id)
			{
				status = TotalQuestList[i].status;
				break;
			}
		}
		return status;
	}

	public void SetTotalQuestComplete(uint MissionID)
	{
		for(int i=0; i<TotalQuestListCnt; i++)
		{
			if(TotalQuestList[i].ID == MissionID)
			{
				TotalQuestList[i].status = MissionManager.QUEST_STATUS.COMPLETE;
				break;
			}
		}		
	}

	//현재 진행중인 퀘스트 인지 판단 
	public bool IsActiveProgressQuest(int index)
	{
		// If PreID is 0, the result is true unless this quest is COMPLETE; PreID 999999 leaves
		// false; any other PreID gives true only when that quest is COMPLETE.
		bool ret = false;

		uint id = TotalQuestList[index].ID;
		uint preID = SingletonCShap<QuestData>.Instance.GetQuestPreID(id);

		//데이터 테이블상에 선행 퀘스트가 없을 경우 
		if(preID == 0)
		{
			//선해퀘스트가 완료 상태가 아니라면 time out 등에의해 insert 된 퀘스트라면 
			if(TotalQuestList[index].status != MissionManager.QUEST_STATUS.COMPLETE)
			{
				ret = true;
			}
		}
		//선행 퀘스트가 리스트상에 존재할 경우 0x13p(mission list)에 의해 받아오는 것이므로 현재 진행중인 퀘스트로 판단 
		else if(preID != 999999)//시간 퀘스트의 선행 퀘스트는 무시
		{
			MissionManager.QUEST_STATUS status = GetQuestStatus(preID);
			if(status == MissionManager.QUEST_STATUS.COMPLETE)
			{
				ret = true;
			}
		}
		
		return ret;
	}

	//DB상에 선행 정보  퀘스트의 수행 여부. 
	//서버 db에 insert 되지 안은 퀘 스트에의해 판단하지 않는다.
	public bool CheckPreQuest(int index)
	{
		// Unlike IsActiveProgressQuest, a quest with no prerequisite passes whatever its own
		// status. With PreID 5 and quest 5 at PROGRESS, the result is false.
		bool ret = false;

		uint id = SingletonCShap<QuestData>.Instance.TotalQuestList[index].ID;
		uint preID = SingletonCShap<QuestData>.Instance.GetQuestPreID(id);

		if(preID != 0)
		{
			MissionManager.QUEST_STATUS status = GetQuestStatus(preID);
			if(status == MissionManager.QUEST_STATUS.COMPLETE)
			{
				ret = true;
			}
		}
		else
		{
			ret = true;
		}
		return ret;
	}

	#endregion

	#region Load
	/// <summary>
	/// One row per quest ID; PreID 0 is treated as having no prerequisite by the checks above.
	/// </summary>
	public class Data : Record<Data>
	{
		public QUEST_TAB Tab { get; private set; }
		public QUEST_TYPE Type { get; private set; }

		public uint StartTime { get; private set; }
		public uint EndTime { get; private set; }

		public MODE_TYPE ModeType { get; private set; }
		public COND_TYPE CondType { get; private set; }

		public uint CondSubType { get; private set; }
		public uint CondValue { get; private set; }
		public uint CondSubValue { get; private set; }
		public uint CondValueCnt { get; private set; }

		public uint RewardItem { get; private set; }
		public uint ItemValue { get; private set; }

		public string Title { get; private  set; }
		public string Desc { get; private  set; }

		public uint PreID { get; private set; }
		public uint CntHide { get; private set; }
	}

	#endregion

	#region MissionTable  
	public enum QUEST_TAB
	{
		EVENT				= 1,
		WEEK   				= 2,
		DAY    				= 3,
		REPEAT				= 4,
		ACHIEV				= 5,
	}

	public enum QUEST_TYPE
	{
		INFINITY			= 0,
		DAY					= 2,
		WEEK				= 3,
		ACHIEV				= 4,
	}

	public enum MODE_TYPE
	{
		ALL					= 0,
		STORY,
		INFINITY,
	}

	public enum COND_TYPE
	{
		ALL					= 0,
		BUY_ITEM,
		USE_MONEY,
		POST,

		GAME_PLAY,
		LOGIN_EVENT
	}

	#endregion
	#region Load
	public override void Load()
	{
		Load("Tables/MKRP_QuestTable");
		InitTotalQuest();


	}
	#endregion

	#region OK
	public int GetCount()
	{
		return Record<Data>.GetCount();
	}
	public QUEST_TAB GetQuestUITabIdx(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).Tab : (QUEST_TAB)(0);
	}

	public QUEST_TYPE GetQuestType(uint MissionID)
	{
		// A missing ID gives INFINITY, the same result as a row whose Type is 0.
		return isExists(MissionID) ? GetData(MissionID).Type : QUEST_TYPE.INFINITY;
	}

	public uint GetStartTime(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).StartTime : 0;
	}

	public uint GetEndTime(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).EndTime : 0;
	}

	public MODE_TYPE GetModeType(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).ModeType : MODE_TYPE.ALL;
	}
	public COND_TYPE GetCondType(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).CondType : COND_TYPE.ALL;
	}

	public uint GetCondSubType(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).CondSubType : 0;
	}

	public uint GetCondValue(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).CondValue : 0;
	}
	public uint GetCondValueCnt(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).CondValueCnt : 0;
	}

	public uint GetRewardItem(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).RewardItem : 0;
	}
	public uint GetRewardItemValue(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).ItemValue : 0;
	}

	public string GetQuestTitle(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).Title : string.Empty;
	}

	public string GetQuestDesc(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).Desc : string.Empty;
	}

	public uint GetQuestPreID(uint MissionID)
	{
		// A missing ID returns 0, which the prerequisite checks treat as having no prerequisite.
		return isExists(MissionID) ? GetData(MissionID).PreID : 0;
	}

	public uint GetCntHide(uint MissionID)
	{
		return isExists(MissionID) ? GetData(MissionID).CntHide : 0;
	}
	#endregion

	public void List()
	{
		foreach (uint MissionID in Keys)
		{
			Data data = GetData(MissionID);
		}	
	}

	//미션 초대 클리어한 수 가져오기..
	public uint GetInviteCnt()
	{
		// Sums over four fixed quest IDs: COMPLETE or REWARD adds the table's CondValueCnt,
		// PROGRESS adds the server count, and any other status adds nothing. For example, one
		// COMPLETE with table count 3 plus one PROGRESS at 1 gives 4.
		uint cnt = 0;
		for(int i=0; i<TotalQuestListCnt; i++)
		{
			if(TotalQuestList[i].ID == 100017 || TotalQuestList[i].ID == 100018 ||
				TotalQuestList[i].ID == 100019 || TotalQuestList[i].ID == 100020)
			{
				if(TotalQuestList[i].status == MissionManager.QUEST_STATUS.COMPLETE || TotalQuestList[i].status == MissionManager.QUEST_STATUS.REWARD)
				{
					cnt += SingletonCShap<QuestData>.Instance.GetCondValueCnt(TotalQuestList[i].ID);
				}
				else if (TotalQuestList[i].status == MissionManager.QUEST_STATUS.PROGRESS)
				{
					cnt += TotalQuestList[i].CondValueCnt;
				}
			}
		}
		return cnt;
	}


}
