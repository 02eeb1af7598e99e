using UnityEngine;

/// <summary>
/// One row of the mission list. The reward button shows while the quest waits for its reward and
/// asks the server, through the mission tab, to complete it.
/// </summary>
public class GUI_Mission_Item : MonoBehaviour
{
	public GameObject BtnReward;
	public GameObject CompleteMark;

	private int questIndex = -1;

	void UpdateItem(int idx)
	{
		questIndex = idx;

		MissionManager.QUEST_STATUS status = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status;
		if (BtnReward != null)
			BtnReward.SetActive(status == MissionManager.QUEST_STATUS.REWARD);
		if (CompleteMark != null)
			CompleteMark.SetActive(status == MissionManager.QUEST_STATUS.COMPLETE);
	}

	public void OnBtnReward()
	{
		QuestData.sQuest quest = SingletonCShap<QuestData>.Instance.TotalQuestList[questIndex];
		if (quest.status != MissionManager.QUEST_STATUS.REWARD)
			return;

		NGUITools.FindInParents<GUI_Panel_Tab_Mission>(gameObject).OnClickReawrdBtn(quest.ID);
	}
}
