/*
 * Keeps a local copy of each quest's progress, turns game events into count changes, and queues
 * those changes for the server. InitMissionManager must run after QuestData is filled. It copies
 * QuestData.TotalQuestList into ProgressQuestList and sizes ChangeQuestList to match; until then
 * both arrays are null. LoginEvent, the quest hooks, IncCondValueCnt and CheckCondValueCnt update
 * ProgressQuestList and pass entries through AddChangeQuest into ChangeQuestList, which holds one
 * entry per mission ID. SendChangeQuestList hands the pending count to NetworkManager.UpdateQuest,
 * and UpdateQuestRecv refreshes QuestData, empties the queue and raises the reward and login
 * popups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionManager : Singleton<MissionManager>
{
	// 미션 창 (2:일간 미션, 1: 주간 미션, 5:이벤트, 4: 반복미션, 0: 업적)
	
	public enum UI_TAB
	{
		TAB_EVENT,
		TAB_WEEK,
		TAB_DAY,
		TAB_REPET,
		TAB_ACHIEV
	}
	
	public enum REWARD_TYPE
	{
		POST,
		INVENTORY
	}
	
	public enum MISSION_TYPE
	{
		REPEAT = 1,
		DAY,
		WEEK,
		ACHIEV,
	}
	
	public enum MISSION_STORY_TYPE		// 반복 업적
	{
		HUNT,
		FURY,
		SKILL,
		ACTION,
		MONEY,
	}
	
	public enum MISSION_COMMUNITIY_TYPE	// 커뮤니티 업적
	{
		LOGIN,
	}

	/// <summary>
	/// START is another name for PROGRESS (both 0). The count-changing methods accept only NONE
	/// (-1) and PROGRESS, so once a quest reaches REWARD or COMPLETE, later counts are ignored.
	/// </summary>
	public enum QUEST_STATUS
	{
		NONE = -1,
		PROGRESS = 0,
		START = PROGRESS,
		REWARD = 1,
		COMPLETE = 2,
	}
	
	public enum REWARD_ID
	{
		GOLD = 0,
		CRISTAL,
		ITEM
	}

	public enum CONDITION_TYPE : uint
	{
		PLAY_USE_SKILL = 100133,
		PLAY_TRANSFOR_SKILL = 100134,
	}

	public enum VIEW_TYPE
	{
		ALL = 0,
		COMPLETE = 6,
		PROGRESS = 7,
	}

    private GameObject UIRoot2D;

    // 진행 중인 모든 퀘스트 리스트
    public QuestData.sQuest[] ProgressQuestList = null;
    /// <summary>
    /// Set from TotalQuestListCnt at init, this bounds every scan of ProgressQuestList; entries are
    /// found by ID, not by index.
    /// </summary>
    public uint ProgressQuestListCnt;

    // 변경이 생긴 퀘스트 리스트
    public QuestData.sQuest[] ChangeQuestList = null;
    /// <summary>
    /// This is both the number of pending entries in ChangeQuestList and the slot where the next
    /// new ID is written; InitChangeQuestList sets it back to zero.
    /// </summary>
    public uint ChangeQuestListIndex;

    // 로그인 이벤트 아이디

    public int[] LoginEventID;


	/// <summary>
	/// Checks every login-event quest the server reported. For each one that is not COMPLETE, it
	/// adds one to the count if at least 86400 seconds (one day) have passed since the time stamped
	/// in its CondValue.
	/// </summary>
	public void LoginEvent()
	{
        // 첫 로그인에서만 호출되어진다.
        bool bFirstLogin = true;
        bool bChange = false;
        uint MissionID = 0;

        for ( int i=0; i < SingletonCShap<QuestData>.Instance.ServerQuestListCnt; i++)
        {
            MissionID = SingletonCShap<QuestData>.Instance.ServerQuestList[i].ID;
            QuestData.COND_TYPE CondType = SingletonCShap<QuestData>.Instance.GetCondType(MissionID);

            if (CondType == QuestData.COND_TYPE.LOGIN_EVENT)
            {
                QUEST_STATUS Status = SingletonCShap<QuestData>.Instance.ServerQuestList[i].status;
                // Finding any login-event quest on the server marks this as not the first login,
                // even when that quest is already COMPLETE.
                bFirstLogin = false;

                if ( Status == QUEST_STATUS.COMPLETE )
                {
                    continue;
                }

                bool bCount = true;

                uint CondValue = SingletonCShap<QuestData>.Instance.ServerQuestList[i].CondValue;
                uint CondValueCnt = SingletonCShap<QuestData>.Instance.ServerQuestList[i].CondValueCnt;
                uint ServerTime = SingletonEx<NetworkManager>.Instance.ServerTime;
                // Example: CondValue 1000 and ServerTime 90000 give Diff 89000, so the count goes
                // from 3 to 4 and 90000 becomes the new stamp. ServerTime 50000 gives 49000, under
                // a day, so nothing is queued.
                uint Diff = ServerTime - CondValue;

                if (Diff < 86400)
                {
                    // 하루 이전이다.
                    bCount = false;
                    GamePlay.Instance().EnableShowTutorialPopup = true;
                }

                if (bCount)
                {
                    // Only the queue gets the new stamp and count; ProgressQuestList itself is not
                    // written here.
                    ChangeCond(MissionID, ServerTime, CondValueCnt + 1, false);
                    bChange = true;
                }
            }
        }

        // 처음이면 전체 처리
        if (bFirstLogin)
        {
            // With no login-event quest on the server, every login-event quest in the data table
            // is started instead.
            FirstLoginEvent();
        }

        // 변경 된 것이 있으면 변경 요청
        else if (bChange)
        {
            SendChangeQuestList();
        }
	}

    /// <summary>
    /// Starts each login-event mission in the QuestData record table with count 1, stamped at the
    /// current server time, and sends them all in one request. ChangeCond skips IDs that are not in
    /// ProgressQuestList, so InitMissionManager must have run first.
    /// </summary>
    private void FirstLoginEvent()
    {
        foreach (uint MissionID in GameData<QuestData>.Record<QuestData.Data>.Keys)
        {
            QuestData.COND_TYPE CondType = SingletonCShap<QuestData>.Instance.GetCondType(MissionID);

            if (CondType == QuestData.COND_TYPE.LOGIN_EVENT)
            {
                ChangeCond(MissionID, SingletonEx<NetworkManager>.Instance.ServerTime, 1, false);
            }
        }

        SendChangeQuestList();
    }

    //---------------------------------------------------------

    // 미션 관련 함수
    // 레벨업
    public void LevelUpQuest()
    {
        // Game-play quests of sub type 11 track the player's Exp as an absolute value:
        // CheckCondValueCnt overwrites the count rather than adding to it. So Exp 500 against a
        // target of 300 moves the quest to REWARD. The status tested here comes from
        // TotalQuestList, and CheckCondValueCnt tests ProgressQuestList's status and Active flag
        // again.
        for (int Index = 0; Index < SingletonCShap<QuestData>.Instance.TotalQuestListCnt; Index++)
        {
            uint MissionID = SingletonCShap<QuestData>.Instance.TotalQuestList[Index].ID;
            QuestData.COND_TYPE CondType = SingletonCShap<QuestData>.Instance.GetCondType(MissionID);

            if (CondType == QuestData.COND_TYPE.GAME_PLAY)
            {
                uint CondSubType = SingletonCShap<QuestData>.Instance.GetCondSubType(MissionID);

                if (CondSubType == 11)
                {
                    QUEST_STATUS Status = SingletonCShap<QuestData>.Instance.TotalQuestList[Index].status;

                    if (Status == QUEST_STATUS.NONE || Status == QUEST_STATUS.PROGRESS)
                    {
                        CheckCondValueCnt(MissionID, GameUsers.Instance().PlayerGameInfo.Exp, false);
                    }
                }
            }
        }

        // One send covers every quest changed in the loop, because each change call above passes
        // send as false.
        SendChangeQuestList();
    }

    // 게임플레이골드, 점수
    public void CombatGoldScoreQuest()
    {
        // Sub type 9 takes the combat gold and sub type 10 takes the combat score, both set as
        // absolute counts through CheckCondValueCnt.
        for (int Index = 0; Index < SingletonCShap<QuestData>.Instance.TotalQuestListCnt; Index++)
        {
            uint MissionID = SingletonCShap<QuestData>.Instance.TotalQuestList[Index].ID;
            QuestData.COND_TYPE CondType = SingletonCShap<QuestData>.Instance.GetCondType(MissionID);

            if (CondType == QuestData.COND_TYPE.GAME_PLAY)
            {
                QUEST_STATUS Status = SingletonCShap<QuestData>.Instance.TotalQuestList[Index].status;

                if (Status == QUEST_STATUS.NONE || Status == QUEST_STATUS.PROGRESS)
                {
                    uint CondSubType = SingletonCShap<QuestData>.Instance.GetCondSubType(MissionID);

                    if (CondSubType == 9)
                    {
                        CheckCondValueCnt(MissionID, GamePlay.Instance().CombatGold, false);
                    }

                    if (CondSubType == 10)
                    {
                        CheckCondValueCnt(MissionID, GamePlay.Instance().CombatScore, false);
                    }
                }
            }
        }

        SendChangeQuestList();
    }

    // 소모성 아이템 구매
    public void BuyConsumeItemQuest(uint shopID)
    {
        // Each figure item counts 3 toward the same quest as its base item. The fourth argument is
        // the CondValue filter, so only the entry whose CondValue equals the base shop ID is
        // raised; for example, 40014 adds 3 to mission 100009 where its CondValue is 40003. These
        // calls use the four-argument overload, which has no invite panel refresh. For any other
        // shopID nothing changes, and the send below does nothing unless earlier changes are
        // pending.
        switch (shopID)
        {
            case 40003: //미끼이펙트
                IncCondValueCnt(100009, 1, false, 40003);
                break;
			case 40014: //돼지 피규어 미끼 1종
			case 40017: //돼지 피규어 미끼 3종
				 IncCondValueCnt(100009, 3, false, 40003);
				break;
            case 40001: //힘도구
                IncCondValueCnt(100010, 1, false, 40001);
                break;
			case 40013: //토끼 피규어 힘 1종
			case 40016: //토끼 피규어 힘 3종
				 IncCondValueCnt(100010, 3, false, 40001);
				break;
            case 30301: //뮤턴트회복도구
                IncCondValueCnt(100011, 1, false, 30301);
                break;
			case 40015: //다람쥐 피규어 총
			case 40018: //다람쥐 피규어 총
				IncCondValueCnt(100011, 3, false, 30301);
				break;
        }

        SendChangeQuestList();
    }

	/// <summary>
	/// UIRoot2D is read later by the three-argument IncCondValueCnt to reach the mail tab for
	/// invite missions.
	/// </summary>
	void Start ()
	{
        // Local Variables Initialize for UI
        UIRoot2D = GameObject.Find("UI Root (2D)");
        if(UIRoot2D == null)
        {
            print("ERROR - UIRoot2D not Found!!!");
        }
	}

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetSceneManager() == null)
        {
            return;
        }
    }

	// QuestData 초기화 이후에
	public void InitMissionManager()
	{
        // Progress Quest List
        ProgressQuestListCnt = (uint)SingletonCShap<QuestData>.Instance.TotalQuestListCnt;
        ProgressQuestList = new QuestData.sQuest[ProgressQuestListCnt];

        // The first loop resets every entry to an empty NONE state. The second copies ID,
        // CondValue, count and status from TotalQuestList index by index, so both lists share one
        // order.
        for (int Index = 0; Index < ProgressQuestListCnt; Index++)
        {
            ProgressQuestList[Index].ID = 0;
            ProgressQuestList[Index].CondValue = 0;
            ProgressQuestList[Index].CondValueCnt = 0;
            ProgressQuestList[Index].status = QUEST_STATUS.NONE;

            ProgressQuestList[Index].Active = false;
        }

		// 설치 되면 초기화
		for (int idx = 0; idx < ProgressQuestListCnt; idx++)
		{
			ProgressQuestList[idx].ID = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].ID;
			
			ProgressQuestList[idx].CondValue = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].CondValue;
			ProgressQuestList[idx].CondValueCnt = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].CondValueCnt;
			ProgressQuestList[idx].status = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status;

			// Active comes from QuestData for the same index. IncCondValueCnt, SetCondValue and
			// CheckCondValueCnt skip inactive entries.
			ProgressQuestList[idx].Active = SingletonCShap<QuestData>.Instance.IsActiveProgressQuest(idx);
		}

		// AddChangeQuest keeps one entry per mission ID, so with distinct IDs the queue needs no
		// more slots than ProgressQuestList has.
		ChangeQuestList = new QuestData.sQuest[ProgressQuestListCnt];
		
		// This resets ChangeQuestListIndex to zero, dropping anything queued before this init.
		InitChangeQuestList();
	}

	
	/// <summary>
	/// Indexes LoginEventID directly, so idx must be inside the array assigned to that field.
	/// </summary>
	public int GetLoginEventID(int idx)
	{
		return LoginEventID[idx];
	}


	// 현재 진행 목록에서 상태 변경
	private void ChangeProgressQuestStatus(uint MissionID, QUEST_STATUS status, bool send)
	{
		// Only the first entry with this ID is changed. Setting the status also clears Active, so
		// later count calls skip this quest. A change is queued only for REWARD, and only in the
		// lobby, game or tutorial scenes; in game and tutorial the completion is also shown as an
		// in-game message. The queued entry carries the entry's CondValue and count, not the
		// status.
		for (int Index = 0; Index < ProgressQuestListCnt; Index++)
		{
			if (ProgressQuestList[Index].ID == MissionID)
			{

				ProgressQuestList[Index].status = status;
                ProgressQuestList[Index].Active = false;

                if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.LOBBY_HOME)
                {
					//로비에서의 보상 처리
                    if (status == QUEST_STATUS.REWARD)
                    {
                        AddChangeQuest(MissionID, ProgressQuestList[Index].CondValue, ProgressQuestList[Index].CondValueCnt, send);
                    }
                }

                else if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME ||
                         Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
                {
                    if (status == QUEST_STATUS.REWARD)
                    {
                        PrintRewardMission(Index);
                        AddChangeQuest(MissionID, ProgressQuestList[Index].CondValue, ProgressQuestList[Index].CondValueCnt, send);
                    }
                }

				break;
			}
		}
	}
	
	// 현재 진행 목록에서 조건 횟수 변경
	private void ChangeCondValueCnt(uint MissionID, uint CondValueCnt, bool send)
	{
		// Queues the given count together with the entry's stored CondValue. It does not write
		// ProgressQuestList, so callers update the count first.
		for (int Index = 0; Index < ProgressQuestListCnt; Index++)
		{
			if (ProgressQuestList[Index].ID == MissionID)
			{
				AddChangeQuest(MissionID, ProgressQuestList[Index].CondValue, CondValueCnt, send);

				break;
			}
		}
	}
	
	/// <summary>
	/// Queues a new CondValue with the entry's stored count; the ProgressQuestList entry is left
	/// unchanged.
	/// </summary>
	private void ChangeCondValue(uint MissionID, uint Value, bool send)
	{
		for (int Index = 0; Index < ProgressQuestListCnt; Index++)
		{
			if (ProgressQuestList[Index].ID == MissionID)
			{

				AddChangeQuest(MissionID, Value, ProgressQuestList[Index].CondValueCnt, send);

				break;
			}
		}
	}
	
	// 모든 값 변경
	private void ChangeCond(uint MissionID, uint CondValue, uint CondValueCnt, bool send)
	{
		// Here both values come from the caller; the ID check only makes sure the mission is
		// tracked before it is queued.
		for (int Index = 0; Index < ProgressQuestListCnt; Index++)
		{
			if (ProgressQuestList[Index].ID == MissionID)
			{
				AddChangeQuest(MissionID, CondValue, CondValueCnt, send);

				break;
			}
		}
	}
	
	/// <summary>
	/// Updates the pending entry for MissionID if there is one, and otherwise appends it at
	/// ChangeQuestListIndex. Example: queuing mission 7 with count 2 and then with count 3 leaves
	/// one entry with count 3. Status is never written, and entries stay until UpdateQuestRecv
	/// clears the queue.
	/// </summary>
	public void AddChangeQuest(uint MissionID, uint CondValue, uint CondValueCnt, bool send)
	{
		bool Add = true;
		
		// The loop does not break, so every pending entry with this ID is overwritten.
		for (int Index = 0; Index < ChangeQuestListIndex; Index++)
		{
			if (ChangeQuestList[Index].ID == MissionID)
			{
				Add = false;
				
				ChangeQuestList[Index].CondValue = CondValue;
				ChangeQuestList[Index].CondValueCnt = CondValueCnt;
			}
		}
		
		if (Add)
		{
			ChangeQuestList[ChangeQuestListIndex].ID = MissionID;
			
			ChangeQuestList[ChangeQuestListIndex].CondValue = CondValue;
			ChangeQuestList[ChangeQuestListIndex].CondValueCnt = CondValueCnt;
			
			ChangeQuestListIndex++;
		}
		
		if (send)
		{
			SendChangeQuestList();
		}
	}
	
	public void SendChangeQuestList()
	{
		// Nothing is sent when networking is off or the queue is empty; queued entries then wait
		// for a later send. Only the pending count goes in the args array.
		if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
		{
			if (ChangeQuestListIndex > 0)
			{
				SingletonEx<NetworkManager>.Instance.UpdateQuest(new NetCallback(UpdateQuestRecv),
				                                                null, new object[] { ChangeQuestListIndex });
			}
		}
	}
	
	/// <summary>
	/// Runs on the server's reply. QuestData is refreshed first so that the status checks below
	/// read the new values.
	/// </summary>
	public NetCallback UpdateQuestRecv(params object[] args)
	{
        // 받은 데이터로 Total 리스트 변경
        SingletonCShap<QuestData>.Instance.UpdateTotalQuestListByUpdateQuest();
		
		// Change Quest 리스트 초기화
		InitChangeQuestList();

        bool bLoginEvent = false;
        GamePlay.Instance().LoginCount = 0;

        // 보상 등 관련 처리
        int TotalQuestListCnt = SingletonCShap<QuestData>.Instance.TotalQuestListCnt;

        for (int Index = 0; Index < TotalQuestListCnt; Index++)
        {
            uint MissionID = SingletonCShap<QuestData>.Instance.TotalQuestList[Index].ID;
            QuestData.COND_TYPE CondType = SingletonCShap<QuestData>.Instance.GetCondType(MissionID);

            // 냥페 등록과 관련된 보상에 대해서 체크
            if (CondType == QuestData.COND_TYPE.POST)
            {
                uint CondSubType = SingletonCShap<QuestData>.Instance.GetCondSubType(MissionID);

                // POST quests of sub type 6 in REWARD get a reward popup in any scene, while the
                // login rewards below are shown only in the lobby.
                if (CondSubType == 6)
                {
                    if (SingletonCShap<QuestData>.Instance.TotalQuestList[Index].status == QUEST_STATUS.REWARD)
                    {
                        SceneManager.GetGUIManagerScript().ShowRewardPopup(MissionID);
                    }
                }
            }

            if (CondType == QuestData.COND_TYPE.LOGIN_EVENT)
            {
                // LoginCount is counted again on every reply: one for each login-event quest that
                // is no longer PROGRESS.
                if (SingletonCShap<QuestData>.Instance.TotalQuestList[Index].status != QUEST_STATUS.PROGRESS)
                {
                    // 로그인 횟수 증가
                    GamePlay.Instance().LoginCount++;
                }
            }
        }

        // 로비에서
        if (Singleton<SceneManager>.instance.SceneType == SceneManager.SCENE.LOBBY_HOME)
        {
            // UpdateQuestDic is read by index from 0 to Count-1 and is checked only for
            // login-event quests that reached REWARD.
            int UpdateQuestDicCnt = SingletonCShap<QuestData>.Instance.UpdateQuestDic.Count;

            for ( int Index=0; Index < UpdateQuestDicCnt; Index++)
            {
                uint MissionID = SingletonCShap<QuestData>.Instance.UpdateQuestDic[Index].ID;
                QuestData.COND_TYPE CondType = SingletonCShap<QuestData>.Instance.GetCondType(MissionID);

                if (CondType == QuestData.COND_TYPE.LOGIN_EVENT)
                {
                    if (SingletonCShap<QuestData>.Instance.UpdateQuestDic[Index].status == QUEST_STATUS.REWARD)
                    {
                        SceneManager.GetGUIManagerScript().ShowRewardPopup(MissionID);
                        bLoginEvent = true;
                    }
                }
            }

            // 보상 체크 팝업 노출 - 출석체크만 체크 한다.
            if (bLoginEvent)
            {
                // One summary popup follows, however many login rewards were shown.
                SceneManager.GetGUIManagerScript().ShowLoginEventPopup();
            }
        }

        // Update 리스트 초기화
        SingletonCShap<QuestData>.Instance.ClearUpdateQuestList();

        // Returns a new callback wrapping this same method.
        return new NetCallback(UpdateQuestRecv);
	}
	
	/// <summary>
	/// Only slots below ChangeQuestListIndex are cleared, and those are the only ones
	/// AddChangeQuest has written since the last reset.
	/// </summary>
	private void InitChangeQuestList()
	{
		for (int i = 0; i < ChangeQuestListIndex; i++)
		{
			ChangeQuestList[i].ID = 0;
			ChangeQuestList[i].CondValue = 0;
			ChangeQuestList[i].CondValueCnt = 0;
			ChangeQuestList[i].status = QUEST_STATUS.NONE;
		}
		
		ChangeQuestListIndex = 0;
	}
	
	/// <summary>
	/// Passing 0 as CondValue matches the entry whatever its stored CondValue is.
	/// </summary>
	public void IncCondValueCnt( uint MissionID, uint cnt, bool send )
	{
        // 조건 내용없이 카운트 증가

        IncCondValueCnt( MissionID, cnt, send, 0 );


        // 초대 냥페 관련 처리
        if ( MissionID == 100017 ||
             MissionID == 100018 ||
             MissionID == 100019 ||
             MissionID == 100020)
        {
            // Reaches the mail tab through the Lobby_Home component on UIRoot2D, so Start must
            // have found that root. The refresh runs for these four IDs whether or not the count
            // changed.
            GameObject TabPanel = UIRoot2D.GetComponent<Lobby_Home>().TabPanelList[(int)Lobby_Home.PANEL_TAB.POST];
            TabPanel.GetComponent<MailTab>().UpdateInviteCnt();
        }
	}

    /// <summary>
    /// Adds cnt to the first active entry with this ID that is still NONE or PROGRESS and whose
    /// CondValue matches; a filter of 0 matches any.
    /// </summary>
    public void IncCondValueCnt(uint MissionID, uint cnt, bool send, uint CondValue)
    {
        for (int Index = 0; Index < ProgressQuestListCnt; Index++)
        {
            if (ProgressQuestList[Index].Active)
            {
                if (MissionID == ProgressQuestList[Index].ID)
                {
                    if (ProgressQuestList[Index].status == QUEST_STATUS.NONE || ProgressQuestList[Index].status == QUEST_STATUS.PROGRESS)
                    {
                        if (CondValue == 0 || CondValue == ProgressQuestList[Index].CondValue)
                        {
                            // Example: count 8 plus cnt 3 gives 11. With a target of 10 from
                            // QuestData the quest goes to REWARD and 11 is queued; with a target
                            // of 12 it stays in progress and 11 is queued.
                            uint NewCondValueCnt = ProgressQuestList[Index].CondValueCnt + cnt;

                            ProgressQuestList[Index].CondValueCnt = NewCondValueCnt;

                            if (NewCondValueCnt >= SingletonCShap<QuestData>.Instance.GetCondValueCnt(MissionID))
                            {
                                ChangeProgressQuestStatus(MissionID, QUEST_STATUS.REWARD, send);
                            }
                            else
                            {
                                ChangeCondValueCnt(MissionID, NewCondValueCnt, send);
                            }

                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes every active entry with this ID, but queues and sends nothing. The new value only
    /// affects later CondValue filters and the CondValue sent with a later change.
    /// </summary>
    public void SetCondValue(uint MissionID, uint CondValue)
    {
        for (int Index = 0; Index < ProgressQuestListCnt; Index++)
        {
            if (ProgressQuestList[Index].Active )
            {
                if (MissionID == ProgressQuestList[Index].ID)
                {
                    ProgressQuestList[Index].CondValue = CondValue;
                }
            }
        }
    }

    public void CheckCondValueCnt(uint MissionID, uint cnt, bool send)
    {
        CheckCondValueCnt(MissionID, cnt, send, 0);
    }

	/// <summary>
	/// Works like IncCondValueCnt, except that cnt replaces the count instead of being added, so a
	/// value lower than before also lowers it.
	/// </summary>
	public void CheckCondValueCnt(uint MissionID, uint cnt, bool send, uint CondValue)
	{
		for (int Index = 0; Index < ProgressQuestListCnt; Index++)
		{
            if (ProgressQuestList[Index].Active)
            {
                if (MissionID == ProgressQuestList[Index].ID)
                {
                    if (ProgressQuestList[Index].status == QUEST_STATUS.NONE || ProgressQuestList[Index].status == QUEST_STATUS.PROGRESS)
                    {
                        if (CondValue == 0 || CondValue == ProgressQuestList[Index].CondValue)
                        {
                            ProgressQuestList[Index].CondValueCnt = cnt;

                            if (cnt >= SingletonCShap<QuestData>.Instance.GetCondValueCnt(MissionID))
                            {
                                ChangeProgressQuestStatus(MissionID, QUEST_STATUS.REWARD, send);
                            }
                            else
                            {
                                ChangeCondValueCnt(MissionID, cnt, send);
                            }

                            break;
                        }
                    }
                }
            }
		}
	}

	void PrintRewardMission(int MisIdx)
	{
		uint QuestID = ProgressQuestList[MisIdx].ID;
		string Title = SingletonCShap<QuestData>.Instance.GetQuestTitle(QuestID);

		string msg = "[미션] " + Title + " - 완료";
		PrintInGameMessage(msg);
	}
	
	void PrintProgressQuest(int MisIdx)
	{
		uint QuestID = ProgressQuestList[MisIdx].ID;
		uint CondValueCnt = ProgressQuestList[MisIdx].CondValueCnt;
		
		string Title = SingletonCShap<QuestData>.Instance.GetQuestTitle(QuestID);
		uint CondValue = SingletonCShap<QuestData>.Instance.GetCondValueCnt( QuestID );
		
		// Example: count 3 and target 10 show the title followed by "(3/10)".
		string msg = "[미션] " + Title +"(" + CondValueCnt + "/" + CondValue +")";
		PrintInGameMessage(msg);
	}

    void PrintInGameMessage(string str)
    {
        // Cancelling first gives each new message its full 3 seconds. Invoke finds the method by
        // its name string, so renaming InvokeClearMessage stops the message from clearing.
        CancelInvoke("InvokeClearMessage");

        GamePlay.Instance().MissionMessage = str;

        Invoke("InvokeClearMessage", 3.0f);
    }

    void InvokeClearMessage()
    {
        GamePlay.Instance().MissionMessage = string.Empty;
    }
}
