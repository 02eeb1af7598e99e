/*
 * Shows the attendance reward popup. Each frame the label is rewritten with the login count from
 * GamePlay, and InitPopup asks every reward slot to set its item. Closing it also re-enables the
 * tutorial popup.
 */
using UnityEngine;

public class GUI_Popup_Attendance : GUIEntity
{
	public GameObject LabelText;
	public GameObject[] RewardSet;
    
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        int count = GamePlay.Instance().LoginCount;
        LabelText.GetComponent<UILabel>().text = string.Format("누적 출석 {0}일차 보상이 지급 되었습니다.", count);
	}
	
	void OnClickCloseBtn()
	{
        lobbyHome.ClosePopup(Lobby_Home.POPUP.LOGIN_EVENT);
        GamePlay.Instance().EnableShowTutorialPopup = true;
	}
	
	public void InitPopup()
	{
        foreach (GameObject item in RewardSet)
        {
            item.GetComponent<GUI_Panel_AttendanceItem>().SetRewardItem();
        }
	}
}
