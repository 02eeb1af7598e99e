using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mission list: one row per quest of the selected tab that the view type lets through (all,
/// completed, not completed). A quest waiting for an unfinished prerequisite is not listed.
/// </summary>
public class GUI_Mission_Item_Grid : MonoBehaviour
{
	public GameObject ItemPrefab;		// row: GUI_Mission_Item and GUI_Label_Mission labels
	public int offsetY;					// gap between rows

	private List<GameObject> itemList = new List<GameObject>();

	public void ChangeTab(QuestData.QUEST_TAB tab)
	{
		GamePlay.Instance().CurrentQuestTab = tab;
		FillMissionList();
	}

	public void ChangeViewType(MissionManager.VIEW_TYPE viewType)
	{
		GamePlay.Instance().CurrentViewType = viewType;
		FillMissionList();
	}

	/// <summary>
	/// Rows are reused; each gets UpdateItem with its index into QuestData.TotalQuestList.
	/// </summary>
	public void FillMissionList()
	{
		int row = 0;
		for (int i = 0; i < SingletonCShap<QuestData>.Instance.TotalQuestListCnt; i++)
		{
			if (!IsShowQuest(i))
				continue;

			GameObject item = NGUI_Util.GetRow(itemList, gameObject, ItemPrefab, row++, offsetY);
			item.BroadcastMessage("UpdateItem", i);
		}

		for (int i = row; i < itemList.Count; i++)
		{
			itemList[i].SetActive(false);
		}
	}

	bool IsShowQuest(int idx)
	{
		QuestData questData = SingletonCShap<QuestData>.Instance;
		QuestData.sQuest quest = questData.TotalQuestList[idx];

		if (questData.GetQuestUITabIdx(quest.ID) != GamePlay.Instance().CurrentQuestTab)
			return false;

		if (!questData.CheckPreQuest(idx))
			return false;

		switch (GamePlay.Instance().CurrentViewType)
		{
		case MissionManager.VIEW_TYPE.COMPLETE:
			return quest.status == MissionManager.QUEST_STATUS.COMPLETE;
		case MissionManager.VIEW_TYPE.PROGRESS:
			return quest.status != MissionManager.QUEST_STATUS.COMPLETE;
		}
		return true;
	}
}
