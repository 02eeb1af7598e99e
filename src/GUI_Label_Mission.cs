using UnityEngine;

/// <summary>
/// Mission list labels. They are filled only when UpdateItem is called with a row index into
/// TotalQuestList, not every frame.
/// </summary>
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
		string empty = string.Empty;
		this._label = base.gameObject.GetComponent<UILabel>();
		if (this._label == null)
		{
			return;
		}
		uint iD = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].ID;
		switch (this.ItemType)
		{
		case 0:
			empty = SingletonCShap<QuestData>.Instance.GetQuestTitle(iD);
			break;
		case 1:
		{
			string questDesc = SingletonCShap<QuestData>.Instance.GetQuestDesc(iD);
			string text = string.Empty;
			// The (current/target) progress is appended only when the count is not hidden and the
			// quest is started or awaiting reward. Otherwise only the description is shown.
			if (SingletonCShap<QuestData>.Instance.GetCntHide(iD) == 0u && (SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.START || SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.REWARD))
			{
				uint condValueCnt = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].CondValueCnt;
				uint condValueCnt2 = SingletonCShap<QuestData>.Instance.GetCondValueCnt(iD);
				text = string.Concat(new object[]
				{
					" (",
					condValueCnt,
					"/",
					condValueCnt2,
					")"
				});
			}
			empty = questDesc + text;
			break;
		}
		case 2:
			if (SingletonCShap<QuestData>.Instance.GetCntHide(iD) == 0u && (SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.START || SingletonCShap<QuestData>.Instance.TotalQuestList[idx].status == MissionManager.QUEST_STATUS.REWARD))
			{
				uint condValueCnt3 = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].CondValueCnt;
				uint condValueCnt4 = SingletonCShap<QuestData>.Instance.GetCondValueCnt(iD);
				empty = string.Concat(new object[]
				{
					"(",
					condValueCnt3,
					"/",
					condValueCnt4,
					")"
				});
			}
			break;
		case 3:
			empty = this.UpdateReward(idx);
			break;
		}
		this._label.text = empty;
	}

	/// <summary>
	/// Builds the reward text as a padded prefix, " x ", then the amount. For example, an amount of
	/// 50 gives "     x 50". The reward item type only chooses the prefix.
	/// </summary>
	private string UpdateReward(int idx)
	{
		string empty = string.Empty;
		uint iD = SingletonCShap<QuestData>.Instance.TotalQuestList[idx].ID;
		uint rewardItem = SingletonCShap<QuestData>.Instance.GetRewardItem(iD);
		uint rewardItemValue = SingletonCShap<QuestData>.Instance.GetRewardItemValue(iD);
		if (rewardItem == 0u)
		{
			empty = "    ";
		}
		else if (rewardItem == 1u)
		{
			empty = "    ";
		}
		string value = empty + " x ";
		value = value + rewardItemValue;
		return value;
	}

	public int ItemType;

	private UILabel _label;
}
