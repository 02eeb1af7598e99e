using UnityEngine;

/// <summary>
/// One day of the attendance popup: the reward of that day's login quest, marked once the day has
/// been reached.
/// </summary>
public class GUI_Panel_AttendanceItem : MonoBehaviour
{
	public int Day;							// 0 = first day; index into MissionManager.LoginEventID
	public UILabel labelValue;
	public GroupEnableImage imageReward;	// ENABLE_ONE: 1 gold, 2 crystal, 3 item
	public GameObject goReceived;

	public void SetRewardItem()
	{
		uint missionID = (uint)Singleton<MissionManager>.Instance.GetLoginEventID(Day);

		if (labelValue != null)
			labelValue.text = SingletonCShap<QuestData>.Instance.GetRewardItemValue(missionID).ToString();

		if (imageReward != null)
			imageReward.SetEnableImage(SingletonCShap<QuestData>.Instance.GetRewardItem(missionID) + 1);

		if (goReceived != null)
			goReceived.SetActive(Day < GamePlay.Instance().LoginCount);
	}
}
