/*
 * Fills a UILabel for one row of the mission list when UpdateItem is called with an index into
 * QuestData.TotalQuestList. Update is empty, so the text changes only on those calls. ItemType
 * picks the quest title, the description with progress, the progress alone, or the reward text
 * built by UpdateReward.
 */
using UnityEngine;

public class GUI_Label_Mission : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void UpdateItem(int idx)
	{
		string text = string.Empty;
		this._label = base.gameObject.GetComponent<UILabel>();
		if (this._label == null)
		{
			return;
		}
		uint questID = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].ID;
		switch (this.ItemType)
		{
		case 0:
			text = SingletonCShap<QuestData>.Instance.GetQuestTitle(questID);
			break;
		case 1:
		{
			string questDesc = SingletonCShap<QuestData>.Instance.GetQuestDesc(questID);
			string progress = string.Empty;
			// Progress such as " (3/10)" is appended only when the quest's hide count is 0 and its
			// status is START or REWARD. Here 3 is the list entry's CondValueCnt and 10 the goal
			// from QuestData.
			if (SingletonCShap<QuestData>.Instance.GetCntHide(questID) == 0u && (SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.START || SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.REWARD))
			{
				uint condValueCnt = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].CondValueCnt;
				uint goalCnt = SingletonCShap<QuestData>.Instance.GetCondValueCnt(questID);
				progress = " (" + condValueCnt + "/" + goalCnt + ")";
			}
			text = questDesc + progress;
			break;
		}
		case 2:
			if (SingletonCShap<QuestData>.Instance.GetCntHide(questID) == 0u && (SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.START || SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.REWARD))
			{
				uint condValueCnt = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].CondValueCnt;
				uint goalCnt = SingletonCShap<QuestData>.Instance.GetCondValueCnt(questID);
				text = "(" + condValueCnt + "/" + goalCnt + ")";
			}
			break;
		case 3:
			text = this.UpdateReward(idx);
			break;
		}
		this._label.text = text;
	}

	/// <summary>
	/// The reward text is a prefix, " x ", and the reward amount, so a value of 500 ends in " x
	/// 500".
	/// </summary>
	private string UpdateReward(int idx)
	{
		string prefix = string.Empty;
		uint questID = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].ID;
		uint rewardItem = SingletonCShap<QuestData>.Instance.GetRewardItem(questID);
		uint rewardItemValue = SingletonCShap<QuestData>.Instance.GetRewardItemValue(questID);
		if (rewardItem == 0u)
		{
			prefix = "    ";
		}
		else if (rewardItem == 1u)
		{
			prefix = "    ";
		}
		return prefix + " x " + rewardItemValue;
	}

	/// <summary>
	/// Selects the text UpdateItem writes. Values other than 0 to 3 clear the label.
	/// </summary>
	public int ItemType;

	private UILabel _label;
}
