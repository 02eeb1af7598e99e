/*
 * Drives the mercenary detail popup. On open it reads the selected slot from GamePlay, shows
 * use/delete or cancel buttons depending on whether that mercenary is equipped, reveals skill
 * labels by grade, and refreshes the level, experience bar and level-up controls. Choosing a
 * level-up item records its shop ID and inventory position, computes the target level, and asks
 * for confirmation. Confirming checks money and sends the request; the success callback reports
 * the change, refreshes this popup and rebuilds the lobby mercenary grid. uiLevel, uiNewLevel and
 * uiShopID carry state between these steps.
 */
using UnityEngine;

public class GUI_PopupMercenary : GUIEntity
{
    public GameObject goBtnUse;
    public GameObject goBtnDelete;
    public GameObject goBtnCancel;

    public GameObject goSkillDescNone;
    public GameObject LabelSkill1;
    public GameObject LabelSkill2;

    public GameObject LabelLevel;
    
    public GameObject BtnLevelUp;
    public GameObject PopupLevelUp;

    public GameObject DisableLevelUpButton;
    public GameObject DisableLevelUpImage;
    public GameObject LabelBtnText;

    public GameObject DisableLevelUp5;
    public GameObject DisableLevelUp9;
    public GameObject MercExpBar;

    private uint uiLevel;
    private uint uiNewLevel;
    private uint uiShopID;

    private int slotIdx;

    private ItemData.INVEN_TYPE _invenTab;
    private int _invenPos;

	// Use this for initialization
	void Start ()
	{
	}

    public override void OnOpen()
    {
        base.OnOpen();
        InitMercPopup();
    }

    public void InitMercPopup()
    {
        // The level-up sub-popup is hidden first, so the popup never reopens with it showing.
        OnCloseLevelupPopup();
        slotIdx = GamePlay.Instance().SelectMercenarySlotIndex;

        // A mercenary counts as equipped if it sits in either of the two mercenary equip
        // positions. Equipped ones offer only cancel, not use or delete.
        bool isEquip = GameInven.Instance.IsEqualsEquipItem(GameInven.EquipPosition.Mercenary1, ItemData.INVEN_TYPE.MERCENARY, slotIdx) ||
                       GameInven.Instance.IsEqualsEquipItem(GameInven.EquipPosition.Mercenary2, ItemData.INVEN_TYPE.MERCENARY, slotIdx);

        if(isEquip)
        {
            goBtnUse.SetActive(false);
            goBtnDelete.SetActive(false);
            goBtnCancel.SetActive(true);
        }
        else
        {
            goBtnUse.SetActive(true);
            goBtnDelete.SetActive(true);
            goBtnCancel.SetActive(false);
        }

        //스킬을 보여줄지 말지 결정
        int nGrade = (int)GameInven.Instance.GetItemGrade(ItemData.INVEN_TYPE.MERCENARY, slotIdx);

        // Grade 0 or 1 shows the no-skill text, grade 2 shows the first skill, and grade 3 or
        // higher shows both.
        if(nGrade >= 2)
        {
            goSkillDescNone.SetActive(false);
            LabelSkill1.SetActive(true);

            if(nGrade >= 3)
                LabelSkill2.SetActive(true);
            else
                LabelSkill2.SetActive(false);
        }
        else
        {
            goSkillDescNone.SetActive(true);
            LabelSkill1.SetActive(false);
            LabelSkill2.SetActive(false);
        }

        ShowPopupLevel();
    }

    void ShowPopupLevel()
    {
        if(slotIdx != -1)
        {
            uiLevel = GameInven.Instance.GetItemLevel(ItemData.INVEN_TYPE.MERCENARY, slotIdx);
            uint exp = GameInven.Instance.GetItemExp(ItemData.INVEN_TYPE.MERCENARY, slotIdx);
            uint level = ExpData.Instance.GetLevel(exp);

            // The shown level is the larger of the stored level and the level derived from
            // experience; e.g. stored 3 with experience worth level 4 shows Lv.4.
            if(level > uiLevel)
            {
                uiLevel = level;
            }

            LabelLevel.GetComponent<UILabel>().text = "Lv." + uiLevel.ToString();

            // DisableLevelUp9 shows from level 2 and DisableLevelUp5 from level 6. Level 1 plus 9
            // and level 5 plus 5 both reach 10, and from level 10 the button reads MAX.
            if(uiLevel > 1)
                DisableLevelUp9.SetActive(true);
            else
                DisableLevelUp9.SetActive(false);

            if(uiLevel > 5)
                DisableLevelUp5.SetActive(true);
            else
                DisableLevelUp5.SetActive(false);

            if(MercExpBar)
            {
                MercExpBar.GetComponent<GUI_ProgressBarExp>().SetMercenaryExp(exp, uiLevel);
            }
        }

        if(slotIdx != -1)
        {
            // Above level 9 the button text becomes MAX and its collider is turned off, so it
            // cannot be clicked.
            if(uiLevel > 9u)
            {
                DisableLevelUpImage.SetActive(true);
                LabelBtnText.GetComponent<UILabel>().text = "MAX";
                DisableLevelUpButton.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                DisableLevelUpImage.SetActive(false);
                LabelBtnText.GetComponent<UILabel>().text = "레벨업"; 
                DisableLevelUpButton.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    public void OnClickLevelUp()
    {
        PopupLevelUp.SetActive(true);
    }

    void OnCloseLevelupPopup()
    {
        PopupLevelUp.SetActive(false);
    }

    public void OnClickBtnLevelup(ItemData.INVEN_TYPE invenTab, int invenPos, uint shopId)
    {
        uiShopID = shopId;

        _invenTab = invenTab;
        _invenPos = invenPos;

        // The three level-up shop IDs add a fixed 1, 5 or 9 levels. Any other ID leaves uiNewLevel
        // at its value from the previous call.
        switch(uiShopID)
        {
        case 60028:
            uiNewLevel = uiLevel + 1;
            break;

        case 60029:
            uiNewLevel = uiLevel + 5;
            break;

        case 60030:
            uiNewLevel = uiLevel + 9;
            break;
        }

        ShowMessageBox();
    }	


	private void ShowMessageBox()
	{
		string OldLevel = "Lv." + uiLevel;
		string NewLevel = "Lv." + uiNewLevel;

		// The message template gets the old and new level text as its two placeholders.
		string strMsg = string.Format(MessageData.Instance.GetMessage(90025), OldLevel, NewLevel);
		NoticeManager.Instance.ShowOkOrCancel(strMsg, LevelUpOK, LevelUpCancel);
	}

	void LevelUpOK()
	{
        // Nothing is sent when the money check for the stored shop ID fails.
        if (!CheckGameMoney(uiShopID))
            return;

		uint nitemid = GameInven.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, slotIdx);
		ulong item_idx = GameInven.Instance.GetItemIdx(ItemData.INVEN_TYPE.MERCENARY, nitemid);

        // The request uses the inventory tab and position captured in OnClickBtnLevelup, not
        // slotIdx.
        GameInven.Instance.LevelUpItem(SuccessMercLevelUp, null, _invenTab, _invenPos, uiShopID);
	}
	
	void LevelUpCancel()
	{
	}
	

    public NetCallback SuccessMercLevelUp(params object[] args)
	{
        string OldLevel = "Lv." + uiLevel;
        string NewLevel = "Lv." + uiNewLevel;

        string strMsg = string.Format(MessageData.Instance.GetMessage(90026), OldLevel, NewLevel);
        NoticeManager.Instance.ShowAlert(strMsg, null);

        // uiLevel is re-read from the inventory here, after the alert text above was built from
        // the earlier values.
        ShowPopupLevel();
        OnCloseLevelupPopup();
        lobbyHome.GetGrid(Lobby_Home.GRID.MERC).GetComponent<GUI_Grid_LobbyMercenary>().InitMercenaryList();

        return new NetCallback(SuccessMercLevelUp);
	}
}
