/*
 * Mission-panel button whose Index selects a view filter, a quest tab or a reward action, and
 * forwards it to a component on goEventReceiver. Update shows the Pressed object instead of Normal
 * when this button matches the current tab or view in GamePlay.
 */
using UnityEngine;
using System;

public class GUI_Btn_Mission : MonoBehaviour {

	public int			Index;
	public GameObject	goEventReceiver;
	GameObject			UIRoot2D;

    public GameObject Normal;
    public GameObject Pressed;
	

	void Start () {

		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}
	
	
	
	void Update()
	{
        if (Normal && Pressed)
        {
            // Indices 1 to 5 are quest tabs compared with CurrentQuestTab, and 0, 6 and 7 are view
            // types compared with CurrentViewType. For example, Index 6 shows Pressed only when
            // CurrentViewType casts to 6. Indices 8 to 10 never change their sprites here.
            if (Index > 0 && Index < 6)
            {
                if (Index == (int)GamePlay.Instance().CurrentQuestTab)
                {
                    Normal.SetActive(false);
                    Pressed.SetActive(true);
                }
                else
                {
                    Normal.SetActive(true);
                    Pressed.SetActive(false);
                }
            }

            if (Index == 0 || Index == 6 || Index == 7)
            {
                if (Index == (int)GamePlay.Instance().CurrentViewType)
                {
                    Normal.SetActive(false);
                    Pressed.SetActive(true);
                }
                else
                {
                    Normal.SetActive(true);
                    Pressed.SetActive(false);
                }
            }
        }
	}
	


	void OnClick()
	{
		// Each case needs goEventReceiver to carry the matching component: GUI_Mission_Item_Grid
		// for 0 to 7, GUI_Panel_Tab_Mission for 8 and 9, and GUI_Mission_Item for 10. A null
		// receiver makes the click do nothing.
		switch(Index) 
		{
		case 0:
			if (goEventReceiver)
				goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeViewType(MissionManager.VIEW_TYPE.ALL);
			break;
		case 1:
			if (goEventReceiver)
				goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeTab(QuestData.QUEST_TAB.EVENT);
			break;
		case 2:
			if (goEventReceiver)
				goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeTab(QuestData.QUEST_TAB.WEEK);
			break;
		case 3:
            if (goEventReceiver)
				goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeTab(QuestData.QUEST_TAB.DAY);
			break;
		case 4:
            if (goEventReceiver)
				goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeTab(QuestData.QUEST_TAB.REPEAT);
			break;
		case 5:
            if (goEventReceiver)
				goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeTab(QuestData.QUEST_TAB.ACHIEV);
			break;
        case 6:
            if (goEventReceiver)
                goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeViewType(MissionManager.VIEW_TYPE.COMPLETE);
            break;
        case 7:
            if (goEventReceiver)
                goEventReceiver.GetComponent<GUI_Mission_Item_Grid>().ChangeViewType(MissionManager.VIEW_TYPE.PROGRESS);
            break;
        case 8:
            if (goEventReceiver)
                goEventReceiver.GetComponent<GUI_Panel_Tab_Mission>().ShowReciveAllReward();
			break;
		case 9:
            if (goEventReceiver)
                goEventReceiver.GetComponent<GUI_Panel_Tab_Mission>().CloseReciveReward();
			break;
		case 10:
            if (goEventReceiver)
                goEventReceiver.GetComponent<GUI_Mission_Item>().OnBtnReward();
			break;
		}
	}
}
