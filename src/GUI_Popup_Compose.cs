/*
 * Runs the mercenary compose popup, where two mercenaries picked into GamePlay.ComposeMerc are
 * combined for a gold price. Opening resets the picks, marks GamePlay as composing, and tries to
 * add the currently selected mercenary. Clicks on other mercenaries go through CheckComposeMerc,
 * which either adds the pick or explains why not. Update shows each pick or its placeholder,
 * enables confirm only when both are filled, and prices by the first pick's grade. Confirming
 * checks money and sends both item indices; on success the result popup opens and both source
 * mercenaries leave the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Popup_Compose : GUIEntity
{
    public GameObject BtnComposeOk;
    public GameObject BtnDisableComposeOk;
    public GameObject Label_Price;
    public GameObject[] Label_Info;
    public GameObject[] Grid_Merc;
    public GameObject[] SpriteGrade;
    public GameObject[] UILabelLevel;
    public GameObject[] UILabelName;

    private uint uiShopID;
    
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
        bool enableOk = true;
        // Exactly two slots are checked. A SlotIdx of -1 marks an empty slot, and any empty slot
        // keeps the confirm button disabled.
        for(int i=0; i<2; i++)
        {
            if (GamePlay.Instance().ComposeMerc[i].SlotIdx == -1)
            {
                Label_Info[i].SetActive(true);
                Grid_Merc[i].SetActive(false);
                enableOk = false;
            }
            else
            {
                Label_Info[i].SetActive(false);
                Grid_Merc[i].SetActive(true);
            }
        }

        if (enableOk)
        {
            BtnComposeOk.SetActive(true);
            BtnDisableComposeOk.SetActive(false);

            // Only the first mercenary's grade sets the price, with grades 1 to 5 each mapped to
            // one shop ID; e.g. grade 3 selects 60025. A grade outside 1 to 5 keeps the previous
            // uiShopID.
            uint grade = GamePlay.Instance().ComposeMerc[0].Grade;
            switch(grade)
            {
                case 1:
                    uiShopID = 60023u;
                    break;

                case 2:
                    uiShopID = 60024u;
                    break;

                case 3:
                    uiShopID = 60025u;
                    break;

                case 4:
                    uiShopID = 60026u;
                    break;

                case 5:
                    uiShopID = 60027u;
                    break;
            }

            // The gold price is re-read and written to the label every frame while both slots are
            // filled.
            int price = ShopData.Instance.GetShopItemPrice(uiShopID, ShopData.SALEMETHOD.Gold);
            Label_Price.GetComponent<UILabel>().text = price.ToString();
        }
        else
        {
            BtnComposeOk.SetActive(false);
            BtnDisableComposeOk.SetActive(true);
        }
	}

    void OnOpenPopup()
    {
        RestPopup();
        // The composing flag is set after the reset and stays set until OnClosePopup clears it.
        GamePlay.Instance().IsMercComposing = true;
        // The mercenary selected before opening is added only when the check returns ENABLE. Any
        // other result leaves the slots empty, with no message.
        GamePlay.COMPOSE_CHECK result = GamePlay.Instance().CheckComposeMerc(GamePlay.Instance().SelectMercenarySlotIndex);
        switch (result)
        {
            case GamePlay.COMPOSE_CHECK.ENABLE:
                OnSelectComposeMerc();
                break;
        }
    }

    void OnClosePopup()
    {
        RestPopup();
        GamePlay.Instance().IsMercComposing = false;
    }

    public void RestPopup()
    {
        // The selection held in GamePlay is reset, the slot labels and grade sprites are hidden,
        // and the price label shows the price for shop ID 60023.
        GamePlay.Instance().InitComposeMerc();

        for (int i = 0; i < 2; ++i)
        {
            SpriteGrade[i].SetActive(false);
            UILabelLevel[i].SetActive(false);
            UILabelName[i].SetActive(false);
        }

        int price = ShopData.Instance.GetShopItemPrice(60023u, ShopData.SALEMETHOD.Gold);
        Label_Price.GetComponent<UILabel>().text = price.ToString();
    }

    /// <summary>
    /// Refreshes both slot displays from GamePlay.ComposeMerc. Filled slots get their grid, level,
    /// name and grade image, and empty slots are hidden.
    /// </summary>
    void OnSelectComposeMerc()
    {
        for (int i = 0; i < 2; ++i)
        {
            if (GamePlay.Instance().ComposeMerc[i].SlotIdx != -1)
            {
                Grid_Merc[i].GetComponent<GUI_Grid_ComposeMerc>().SetGrid();
                UILabelLevel[i].SetActive(true);
                UILabelLevel[i].GetComponent<UILabel>().text = "Lv." + GamePlay.Instance().ComposeMerc[i].Level;
                UILabelName[i].SetActive(true);
                UILabelName[i].GetComponent<UILabel>().text = GamePlay.Instance().ComposeMerc[i].Name;
                SpriteGrade[i].SetActive(true);
                uint grade = GamePlay.Instance().ComposeMerc[i].Grade;
                SpriteGrade[i].GetComponent<GroupEnableImage>().SetEnableImage(grade);
            }
            else
            {
                UILabelLevel[i].SetActive(false);
                UILabelName[i].SetActive(false);
                SpriteGrade[i].SetActive(false);
            }
        }
    }

    public void OnClickBtnComposeOk()
    {
        ShowMessageBox();
    }	

	private void ShowMessageBox()
	{
		string strMsg = string.Format(MessageData.Instance.GetMessage(90027));
		NoticeManager.Instance.ShowOkOrCancel(strMsg, ComposeOK, ComposeCancel);
	}

	void ComposeOK()
	{
        // Nothing is sent when the money check for the current shop ID fails.
        if (!CheckGameMoney(uiShopID))
            return;

        uint nitemid1 = GameInven.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[0].SlotIdx);
        ulong item_idx1 = GameInven.Instance.GetItemIdx(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[0].SlotIdx);

        uint nitemid2 = GameInven.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[1].SlotIdx);
        ulong item_idx2 = GameInven.Instance.GetItemIdx(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[1].SlotIdx);

        // Only the inventory indices of the two picks are sent, together with the shop ID.
        NetworkManager.Instance.ComposeItem(SuccessMercCompose, null, uiShopID, item_idx1, item_idx2);
	}
	
	void ComposeCancel()
	{
		print ("ComposeCancel()");
	}	
	
	public NetCallback SuccessMercCompose(params object[] args)
	{
		// args[0] is the resulting item ID, and args[1] is the item list passed on to the result
		// popup.
		uint nItemId = ParamsUtil<uint>.GetValue(args[0]);
        List<NetworkManager.Item> Items = args[1] as List<NetworkManager.Item>;

		lobbyHome.GetPopup(Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT).GetComponent<GetItems>().SetItems(nItemId, 1u, 0u, ref Items);
        lobbyHome.ShowPopup(Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT);

        // The source indices are read from ComposeMerc again here, so the picks must stay
        // unchanged between sending the request and this callback.
        uint nitemid1 = GameInven.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[0].SlotIdx);
        ulong item_idx1 = GameInven.Instance.GetItemIdx(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[0].SlotIdx);

        uint nitemid2 = GameInven.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[1].SlotIdx);
        ulong item_idx2 = GameInven.Instance.GetItemIdx(ItemData.INVEN_TYPE.MERCENARY, GamePlay.Instance().ComposeMerc[1].SlotIdx);


        // Both consumed mercenaries are removed from the local inventory after the result popup
        // has been shown.
        GameInven.Instance.RemoveItem(item_idx1, nitemid1, 0);
        GameInven.Instance.RemoveItem(item_idx2, nitemid2, 0);
        
		return new NetCallback(SuccessMercCompose);
	}

    public void OnClickMercItem(int slotIdx)
    {
        // Each refusal shows its own message. LEVEL_LOW instead offers to jump to the level-up
        // screen through OnClickYes.
        GamePlay.COMPOSE_CHECK check = GamePlay.Instance().CheckComposeMerc(slotIdx);

        switch(check)
        {
            case GamePlay.COMPOSE_CHECK.LEVEL_LOW:
                string strMsg = MessageData.Instance.GetMessage(90031);
                NoticeManager.Instance.ShowOkOrCancel(strMsg, OnClickYes, null);
                break;

            case GamePlay.COMPOSE_CHECK.EQUPED:
                strMsg = MessageData.Instance.GetMessage(90034);
                NoticeManager.Instance.ShowAlert(strMsg, null);
                break;

            case GamePlay.COMPOSE_CHECK.MAX_GRADE:
                NoticeManager.Instance.ShowAlert("더 이상 합성할 수 없는 용병입니다.", null);
                break;

            case GamePlay.COMPOSE_CHECK.SELECTED:
                strMsg = MessageData.Instance.GetMessage(90032);
                NoticeManager.Instance.ShowAlert(strMsg, null);
                break;

            case GamePlay.COMPOSE_CHECK.DIFFERENT_GRADE:
                strMsg = MessageData.Instance.GetMessage(90033);
                NoticeManager.Instance.ShowAlert(strMsg, null);
                break;

            case GamePlay.COMPOSE_CHECK.ENABLE:
                OnSelectComposeMerc();
                break;
        }
    }

    /// <summary>
    /// Leaving compose resets the picks and the composing flag, then swaps the compose popup for
    /// the mercenary detail popup and opens its level-up sub-popup.
    /// </summary>
    void OnClickYes()
    {
        OnClosePopup();
        lobbyHome.ClosePopup(Lobby_Home.POPUP.MERCENARY_COMPOSE);
        lobbyHome.ShowPopup(Lobby_Home.POPUP.MERCENARY_DESC);
        lobbyHome.GetPopup(Lobby_Home.POPUP.MERCENARY_DESC).GetComponent<GUI_PopupMercenary>().OnClickLevelUp();
    }

}
