using UnityEngine;

public class GUI_Panel_Tab_Mission: MonoBehaviour
{
	public GameObject Panel_Reward;  //미션 보상 주는 패널
	public GameObject Panel_Reward_All; //전체 미션 보상 주는 패널
	public GameObject Panel_Grid;  //그리드 담는 패널	
	private GameObject UIRoot2D;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
		
	}
	
	// 메인 탭 입장시 보상 받을 것이 있으면 보상받기 팝업을 띄워준다.
	public void ShowReciveAllReward()
	{
		// True if at least one quest is waiting for its reward, not only when all of them are.
		bool isAnyRewardReady = false;
		int listCount = QuestData.Instance.TotalQuestListCnt;
		for(int i = 0; i < listCount; i++)
		{
			if(QuestData.Instance.TotalQuestList[i].status == MissionManager.QUEST_STATUS.REWARD)
			{
				isAnyRewardReady = true;
				break;	
			}
		}
		if(isAnyRewardReady)
		{
			Panel_Reward_All.SetActive(true);	
		}
	}
	
	/// <summary>
	/// Needs UIRoot2D, which is assigned only in CompleteQuestRecv. Resetting the index to -1
	/// clears the reward selection.
	/// </summary>
	public void CloseReciveReward()
	{
		GamePlay.Instance ().MissionTabItemIndex = -1;
		UIRoot2D.GetComponent<Lobby_Home> ().ClosePopup (Lobby_Home.POPUP.MISSION_REWARD);
	}
	
	public void OnClickReawrdBtn(uint MissionID)
	{
		NetworkManager.Instance.CompleteQuest(CompleteQuestRecv, null, MissionID);
	}		
	
	/// <summary>
	/// args[0] is the completed mission id. Its list position is stored so the reward popup can
	/// show that quest.
	/// </summary>
	public NetCallback CompleteQuestRecv(params object[] args)
	{
		uint resultMissionId = ParamsUtil<uint>.GetValue(args[0]);
		
		QuestData.Instance.SetTotalQuestComplete(resultMissionId);
		int listCount = QuestData.Instance.TotalQuestListCnt;
		for(int i = 0; i < listCount; i++)
		{
			if(QuestData.Instance.TotalQuestList[i].ID == resultMissionId)
			{
				GamePlay.Instance().MissionTabItemIndex = i;
				
				// The root is looked up here rather than in Start, and CloseReciveReward reuses
				// it.
				UIRoot2D = GameObject.Find("UI Root (2D)");
				UIRoot2D.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.MISSION_REWARD);
				break;
			}
		}
		
		return new NetCallback(CompleteQuestRecv);
	}
		
}
