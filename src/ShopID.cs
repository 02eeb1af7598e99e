/*
 * Binds one shop entry to its UI. SetShopID fills in the name, price, condition and lock widgets
 * from ShopData, ExpData and GameInven, and passes the ID on to every ShopID in receiverList.
 * Update refreshes the status, lock and selection glow every frame. A purchase click checks
 * inventory room and balance, then asks for confirmation through NoticeManager. On OK, BuyItem
 * sends the network request that matches the item's shop type, and the Success callbacks report
 * the outcome. The store panel is looked up once and kept in a static field shared by all
 * instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopID : MonoBehaviour 
{
    /// <summary>
    /// OnEnable applies this ID when it is greater than 0. SetShopID also writes here, so
    /// re-enabling the object reloads the last ID it was given.
    /// </summary>
    public int fixedShopID = -1;
    private uint shopID;
    public ShopData.SALEMETHOD priceType;
    /// <summary>
    /// Records that priceType was filled in from shop data, so the next SetShopID reloads it
    /// instead of treating it as set in the inspector.
    /// </summary>
    private bool priceTypeFromData = false;
    public UILabel shopItemName;
    public UILabel price;
    public UILabel status;
    public UILabel condDesc;
    public UILabel condLevel;
    public UISprite condLevelImage;
    
    public ItemID itemScript;
    public GetItems resultScript;
    public UISprite itemLock;
    public UISprite itemUnLock;

    public GameObject selectGlow;

    public GameObject LabelBuyGold1;
    public GameObject LabelBuyGold5;
    public GameObject LabelBuyGold10;

    /// <summary>
    /// Shared by every ShopID; once one Start finds the panel, later instances skip the lookup.
    /// </summary>
    static GUI_Panel_Store panelStore;

    public List<ShopID> receiverList;

	// Use this for initialization
	void Start () 
    {
        // The panel is found only in the lobby and game scenes. In any other scene it stays null,
        // and BuyCrystal and BuyGameMoney do nothing.
        if(panelStore == null)
        {
            if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.LOBBY_HOME)
            {
                UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);
                if(root != null)
                {
                    Lobby_Home lobby = root.GetComponent<Lobby_Home>();
                    // In the lobby, the store is the tab at index PANEL_TAB.STORE of Lobby_Home's
                    // TabPanelList.
                    panelStore = lobby.TabPanelList[(int)Lobby_Home.PANEL_TAB.STORE].GetComponent<GUI_Panel_Store>();
                }
            }
            else if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME)
            {
                UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);
                if(root != null)
                {
                    InGameUIControl inGameUI = root.GetComponent<InGameUIControl>();
                    panelStore = inGameUI.Panel_Store.GetComponent<GUI_Panel_Store>();
                }
            }
        }
	}

    void OnEnable()
    {
        if (enabled)
        {
            // The default of -1, and 0, leave the ID unset.
            if (fixedShopID > 0)
            {
                SetShopID((uint)fixedShopID);
            }
        }
    }

    void Update()
    {
        if(status != null)
        {
            status.text = SingletonCShap<ShopData>.Instance.GetItemStatus(shopID);
        }

        if(itemLock != null && itemUnLock != null)
        {
            uint itemID = SingletonCShap<ShopData>.Instance.GetItemID(shopID);
            bool isBought = SingletonCShap<GameInven>.Instance.IsExistsItem(SingletonCShap<ItemData>.Instance.GetInvenType(itemID), itemID);

            // An item that is already owned hides both icons; otherwise exactly one of lock or
            // unlock shows, depending on whether the purchase condition is met.
            if (isBought)
            {
                itemLock.gameObject.SetActive(false);
                itemUnLock.gameObject.SetActive(false);
            }
            else
            {
                bool condition = SingletonCShap<ShopData>.Instance.IsSatisfiedCondition(shopID);
                itemLock.gameObject.SetActive(!condition);
                itemUnLock.gameObject.SetActive(condition);
            }
        }

        if (selectGlow != null)
        {
            uint itemShopID = 0;

            // Only weapons and armor have a selection. For any other type itemShopID stays 0, so
            // the glow shows only when shopID is also 0.
            if (SingletonCShap<ItemData>.Instance.GetInvenType(SingletonCShap<ShopData>.Instance.GetItemID(shopID)) == ItemData.INVEN_TYPE.WEAPON)
            {
                itemShopID = GamePlay.Instance().SelectWeaponShopID;
            }
            else if (SingletonCShap<ItemData>.Instance.GetInvenType(SingletonCShap<ShopData>.Instance.GetItemID(shopID)) == ItemData.INVEN_TYPE.ARMOR)
            {
                itemShopID = GamePlay.Instance().SelectArmorShopID;
            }

            // For example, if the player picked weapon entry 12 through OnClickShowDetail, only
            // the ShopID holding 12 lights its glow.
            if (shopID == itemShopID)
            {
                selectGlow.SetActive(true);
            }
            else
            {
                selectGlow.SetActive(false);
            }
        }
    }

    public void SetShopID(uint id)
    {
        this.shopID = id;
        // Stored so that OnEnable reapplies this ID later.
        fixedShopID = (int)shopID;

        if(shopItemName != null)
        {
            shopItemName.text = SingletonCShap<ShopData>.Instance.GetShopItemName(shopID);
        }

        // A priceType set in the inspector wins; only NONE is filled in from the shop data, again
        // for each ID.
        if(priceType == ShopData.SALEMETHOD.NONE || priceTypeFromData)
        {
            priceType = SingletonCShap<ShopData>.Instance.GetSaleMethod(shopID);
            priceTypeFromData = true;
        }

        if (price != null)
        {
            // Cash prices use their own string form; every other sale method is formatted together
            // with priceType.
            if (priceType == ShopData.SALEMETHOD.Cash)
            {
                price.text = SingletonCShap<ShopData>.Instance.GetSpecialStringShopItemPrice(shopID);
            }
            else
            {
                price.text = SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(shopID, priceType);
            }

            UIButton button = this.GetComponent<UIButton>();
            if (button != null)
            {
                // The click is disabled for the two price texts that mark an item as not
                // purchasable, and only when this object has a UIButton.
                if (price.text.CompareTo("비매품") == 0 || price.text.CompareTo("?") == 0)
                {
                    this.collider.enabled = false;
                }
                else
                {
                    this.collider.enabled = true;
                }
            }
        }

        if (condDesc != null)
        {
            condDesc.text = SingletonCShap<ShopData>.Instance.GetLimitString(shopID);
        }

        if(condLevel != null)
        {
            // The level label and sprite are both derived from the same condition value through
            // ExpData.
            condLevel.text = string.Format("Lv.{0}", SingletonCShap<ExpData>.Instance.GetLevel(SingletonCShap<ShopData>.Instance.GetConditionValue(shopID)));
        }

        if (condLevelImage != null)
        {
            condLevelImage.spriteName = SingletonCShap<ExpData>.Instance.GetSpriteName(SingletonCShap<ShopData>.Instance.GetConditionValue(shopID));
            // Resizing to pixel-perfect is skipped when no sprite name came back.
            if (!string.IsNullOrEmpty(condLevelImage.spriteName))
            {
                condLevelImage.MakePixelPerfect();
            }
        }
        
        if(itemScript != null)
        {
            itemScript.SetItemID(SingletonCShap<ShopData>.Instance.GetItemID(shopID));
        }

        if (itemLock != null && itemUnLock != null)
        {
            uint itemID = SingletonCShap<ShopData>.Instance.GetItemID(shopID);
            bool isBought = SingletonCShap<GameInven>.Instance.IsExistsItem(SingletonCShap<ItemData>.Instance.GetInvenType(itemID), itemID);

            if (isBought)
            {
                itemLock.gameObject.SetActive(false);
                itemUnLock.gameObject.SetActive(false);
            }
            else
            {
                bool condition = SingletonCShap<ShopData>.Instance.IsSatisfiedCondition(shopID);
                itemLock.gameObject.SetActive(!condition);
                itemUnLock.gameObject.SetActive(condition);
            }
        }

        // Receivers get the ID passed in here, before the blocks below may replace shopID.
        if (receiverList != null)
        {
            foreach (ShopID receiver in receiverList)
            {
                receiver.SetShopID(this.shopID);
            }
        }

        // Each label present here replaces shopID with an entry of the focused item. With all
        // three labels present, shopID ends as shopID10, and Update and later purchases use that
        // value.
        if(LabelBuyGold1)
        {
            shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID;
            LabelBuyGold1.GetComponent<UILabel>().text = SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(shopID, priceType);
        }
        
        if(LabelBuyGold5)
        {
            shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID5;
            LabelBuyGold5.GetComponent<UILabel>().text = SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(shopID, priceType);
        }
        
        if(LabelBuyGold10)
        {
            shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID10;
            LabelBuyGold10.GetComponent<UILabel>().text = SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(shopID, priceType);
        }
    }

    public void CancleToBuyItem()
    {
        // Shows message 20003 as a plain alert with no follow-up action.
        SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage(20003), null);
    }

    public void BuyCrystal()
    {
        if (panelStore)
        {
            // Opens the cash store popup, if a store panel was found in Start.
            panelStore.SetShowPopup(Lobby_Home.POPUP.STORE_CASH, true);
        }
    }

    public void BuyGameMoney()
    {
        if (panelStore)
        {
            panelStore.SetShowPopup(Lobby_Home.POPUP.STORE_GOLD, true);
        }
    }

    public void OnClickShowDetail()
    {
        // Recording the selection lets every ShopID's Update move the glow to this entry.
        if (SingletonCShap<ItemData>.Instance.GetInvenType(SingletonCShap<ShopData>.Instance.GetItemID(shopID)) == ItemData.INVEN_TYPE.WEAPON)
        {
            GamePlay.Instance().SelectWeaponShopID = shopID;
        }
        else if (SingletonCShap<ItemData>.Instance.GetInvenType(SingletonCShap<ShopData>.Instance.GetItemID(shopID)) == ItemData.INVEN_TYPE.ARMOR)
        {
            GamePlay.Instance().SelectArmorShopID = shopID;
        }

        if (receiverList != null)
        {
            foreach (ShopID receiver in receiverList)
            {
                receiver.SetShopID(this.shopID);
            }
        }
    }

    /// <summary>
    /// Each quantity handler first points shopID at the matching entry (1, 5 or 10) of the focused
    /// shop item, then runs the common purchase flow.
    /// </summary>
    private void OnClickBuyItem1()
    {
        shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID;
        OnClickBuyItem();
    }
    
    private void OnClickBuyItem5()
    {
        shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID5;
        OnClickBuyItem();
    }
    
    private void OnClickBuyItem10()
    {
        shopID = SingletonCShap<ShopData>.Instance.Item[GamePlay.Instance().ShopListFocusIndex].shopID10;
        OnClickBuyItem();
    }
    
    private void OnClickBuyItem()
    {
        // Purchases stop once the inventory holds 200 or more items.
        uint count = SingletonCShap<GameInven>.Instance.GetItemListCount();
        if (count >= 200)
        {
            SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage(8021), null);
            return;
        }

        // Cash has no balance check here. Crystal and Gold compare the price with the player's
        // balance, and any other sale method logs an error and aborts.
        switch (priceType)
        {
            case ShopData.SALEMETHOD.Cash: break;
            case ShopData.SALEMETHOD.Crystal:
                {
                    int price = SingletonCShap<ShopData>.Instance.GetShopItemPrice(shopID, priceType);
                    if (!GameUsers.Instance().PlayerGameInfo.CanBuyWithCrystal((uint)price))
                    {
                        // When crystals are short, OK opens the crystal store and Cancel does
                        // nothing.
                        SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage(20005), BuyCrystal, null);
                        return;
                    }
                }
                break;
            case ShopData.SALEMETHOD.Gold:
                {
                    int price = SingletonCShap<ShopData>.Instance.GetShopItemPrice(shopID, priceType);
                    if (!GameUsers.Instance().PlayerGameInfo.CanBuyWithGameMoney((uint)price))
                    {
                        SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage(20004), BuyGameMoney, null);
                        return;
                    }
                }
                break;
            default:
                Debug.LogError("Cannot buy item (ShopID : " + shopID + ", SaleMethod : " + priceType + ")");
                return;
        }
        string message = string.Empty;
        // Upgrades build message 20007 from the old name, new name and price, then return early.
        // Every other type formats its message with the item name below.
        ShopData.SHOPTYPE shopType = SingletonCShap<ShopData>.Instance.GetShopType(shopID);
        if (shopType == ShopData.SHOPTYPE.UpgradeWeapon)
        {
            message = string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20007), SingletonCShap<ShopData>.Instance.GetShopItemName(GamePlay.Instance().SelectInvenWeaponId), SingletonCShap<ShopData>.Instance.GetShopItemName(shopID), SingletonCShap<ShopData>.Instance.GetShopItemPrice(shopID, priceType));
            
            SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(message, BuyItem, CancleToBuyItem);
            return;
        }
        else if (shopType == ShopData.SHOPTYPE.UpgradeArmor)
        {
            string preName = SingletonCShap<ShopData>.Instance.GetShopItemName(GamePlay.Instance().SelectInvenArmorId);
            string afterName = SingletonCShap<ShopData>.Instance.GetShopItemName(shopID);

            message = string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20007), preName, afterName, SingletonCShap<ShopData>.Instance.GetShopItemPrice(shopID, priceType));
            SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(message, BuyItem, CancleToBuyItem);
            return;
        }
        else if (shopType == ShopData.SHOPTYPE.Mercenary)
        {
            message = SingletonCShap<MessageData>.Instance.GetMessage(20014);
        }
        else if (shopType == ShopData.SHOPTYPE.LuckyBox)
        {
            message = SingletonCShap<MessageData>.Instance.GetMessage(20010);
        }
        else
        {
            message = SingletonCShap<MessageData>.Instance.GetMessage(20001);
            // For general items in the lobby, the description popup is closed before the
            // confirmation is shown.
            if (panelStore && Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.LOBBY_HOME)
            {
                if (panelStore.IsShowPopup(Lobby_Home.POPUP.STORE_DESC))
                {
                    panelStore.SetShowPopup(Lobby_Home.POPUP.STORE_DESC, false);
                }
            }
        }

        // The {0} slot in the chosen message receives the item name; OK calls BuyItem.
        SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(string.Format(message, SingletonCShap<ShopData>.Instance.GetShopItemName(shopID)), BuyItem, CancleToBuyItem);
    }

    /// <summary>
    /// Sends the request that matches the shop type of the current shopID. Shop types not listed
    /// here send nothing.
    /// </summary>
    public void BuyItem()
    {
        ShopData.SHOPTYPE shopType = SingletonCShap<ShopData>.Instance.GetShopType(shopID);
        switch(shopType)
        {
            case ShopData.SHOPTYPE.Crystal:
                // Crystal purchases first ask the server for an order ID; ResponseCreateOrderID
                // then continues the purchase.
                SingletonEx<NetworkManager>.Instance.CreateOrderID(ResponseCreateOrderID, null, shopID, (uint)0);
                break;
            case ShopData.SHOPTYPE.Gold:
                SingletonEx<NetworkManager>.Instance.BuyGameMoney(SuccessToBuyKeronStarOrGameMoney, null, shopID);
                break;
            case ShopData.SHOPTYPE.KeronStar:
                // The final argument is 0 when paying with Gold and 1 for any other sale method.
                SingletonEx<NetworkManager>.Instance.BuyCoin(SuccessToBuyKeronStarOrGameMoney, null, shopID, (uint)(priceType == ShopData.SALEMETHOD.Gold ? 0 : 1));
                break;
            case ShopData.SHOPTYPE.Mercenary:
                SingletonEx<NetworkManager>.Instance.BuyItem(SuccessToBuyMercenary, null, shopID, (uint)(priceType == ShopData.SALEMETHOD.Gold ? 0 : 1));
                break;
            case ShopData.SHOPTYPE.EtcStoreItem:
            case ShopData.SHOPTYPE.Weapon:
            case ShopData.SHOPTYPE.Jewelry:
            case ShopData.SHOPTYPE.Costume:
            case ShopData.SHOPTYPE.Vehicle:
                SingletonEx<NetworkManager>.Instance.BuyItem(SuccessToBuyItem, null, shopID, (uint)(priceType == ShopData.SALEMETHOD.Gold ? 0 : 1));
                break;
            case ShopData.SHOPTYPE.UpgradeWeapon:
                // Upgrades send the selected inventory item together with the upgrade entry.
                SingletonEx<NetworkManager>.Instance.UpgradeItem(SuccessToUpgradeItem, null, shopID, GamePlay.Instance().SelectInvenWeaponId, (int)0);
                break;
            case ShopData.SHOPTYPE.UpgradeArmor:
                SingletonEx<NetworkManager>.Instance.UpgradeItem(SuccessToUpgradeItem, null, shopID, GamePlay.Instance().SelectInvenArmorId, (int)0);
                break;
            case ShopData.SHOPTYPE.Character:
                SingletonEx<NetworkManager>.Instance.BuyCharactor(SuccessToBuyCharacter, null, shopID, (uint)(priceType == ShopData.SALEMETHOD.Gold ? 0 : 1));
                break;
            case ShopData.SHOPTYPE.LuckyBox:
                SingletonEx<NetworkManager>.Instance.BuyItem(SuccessToBuyLuckyBox, null, shopID, (uint)(priceType == ShopData.SALEMETHOD.Gold ? 0 : 1));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Passes the returned order ID and the current shopID on to MediatorManager to complete the
    /// crystal purchase.
    /// </summary>
    internal NetCallback ResponseCreateOrderID(params object[] args) 
    {
        string strOrderID = args[0] as string;
        SingletonEx2<MediatorManager>.Instance.PurchaseCrystal(shopID, strOrderID);
        // Like every callback in this class, it returns a new delegate to itself.
        return new NetCallback(ResponseCreateOrderID);
    }
	
    public NetCallback SuccessToBuyCharacter(params object[] args)
    {
        if (ParamsUtil.checkParams(args, 1))
        {
            // The single argument is an ID that is then looked up by name for message 20002.
            uint invenItemID = ParamsUtil<uint>.GetValue(args[0]);
            SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20002), SingletonCShap<ShopData>.Instance.GetShopItemName(invenItemID)), null);
        }
        return new NetCallback(SuccessToBuyCharacter);
    }

    public NetCallback SuccessToBuyMercenary(params object[] args)
    {
        if (ParamsUtil.checkParams(args, 4))
        {
            // The four arguments are group ID, cool time, count and the updated item list, and
            // they are handed to resultScript.
            uint groupID = ParamsUtil<uint>.GetValue(args[0]);
            uint coolTime = ParamsUtil<uint>.GetValue(args[1]);
            uint count = ParamsUtil<uint>.GetValue(args[2]);
            List<NetworkManager.Item> updateList = args[3] as List<NetworkManager.Item>;

            if(resultScript != null)
            {
                resultScript.SetItems(groupID, coolTime, count, ref updateList);
                // The result popup is opened only when resultScript is assigned.
                panelStore.SetShowPopup(Lobby_Home.POPUP.STORE_MERCENARY_RESULT, true);
            }

            if (SceneManager.GUIManager)
            {
                // Marks the mercenary tab as new, but only when a GUI manager exists.
                SceneManager.GetGUIManagerScript().SetNewFlag(Lobby_Home.NEW_TAG.MERCENARY, true);
            }
        }

        return new NetCallback(SuccessToBuyMercenary);
    }

    public NetCallback SuccessToBuyLuckyBox(params object[] args)
    {
        if (ParamsUtil.checkParams(args, 4))
        {
            uint groupID = ParamsUtil<uint>.GetValue(args[0]);
            uint coolTime = ParamsUtil<uint>.GetValue(args[1]);
            uint count = ParamsUtil<uint>.GetValue(args[2]);
            List<NetworkManager.Item> updateList = args[3] as List<NetworkManager.Item>;

            if (resultScript != null)
            {
                resultScript.SetItems(groupID, coolTime, count, ref updateList);
                // Lucky box results open the random box popup instead of the mercenary result
                // popup.
                panelStore.SetShowPopup(Lobby_Home.POPUP.RANDOMBOX, true);
            }
        }

        return new NetCallback(SuccessToBuyLuckyBox);
    }

    public NetCallback SuccessToBuyItem(params object[] args)
    {
        if (ParamsUtil.checkParams(args, 4))
        {
            uint groupID = ParamsUtil<uint>.GetValue(args[0]);
            uint coolTime = ParamsUtil<uint>.GetValue(args[1]);
            uint count = ParamsUtil<uint>.GetValue(args[2]);
            List<NetworkManager.Item> updateList = args[3] as List<NetworkManager.Item>;
            // The arguments are checked and read, but the alert uses only the item name of the
            // current shopID.
            SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20002), SingletonCShap<ShopData>.Instance.GetShopItemName(shopID)), null);

            if (Singleton<MissionManager>.Instance) 
            {
                // Reports the purchase to MissionManager when one exists.
                Singleton<MissionManager>.Instance.BuyConsumeItemQuest( shopID );
            }
        }
        
        return new NetCallback(SuccessToBuyItem);
    }

    public NetCallback SuccessToBuyKeronStarOrGameMoney(params object[] args)
    {
        // Reads no arguments; it only reports success with message 20002 and the item name.
        SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20002), SingletonCShap<ShopData>.Instance.GetShopItemName(shopID)), null);
        return new NetCallback(SuccessToBuyKeronStarOrGameMoney);
    }

    public NetCallback SuccessToUpgradeItem(params object[] args)
    {
        // Upgrades report with message 20018 and the name of the upgrade entry.
        SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20018), SingletonCShap<ShopData>.Instance.GetShopItemName(shopID)), null);
        return new NetCallback(SuccessToUpgradeItem);
    }
}
