/*
 * Runs the pick-a-box reward screen. ShowPanelReward spreads the given items over random boxes and
 * plays their push-in animations, and OnFinishedPushItemAnimation then enables clicking.
 * OnClickBox sends a reward request, and ResponseReward opens the chosen box and records the item
 * on the result panel. ShowButtons offers another pick or the result. CanClick allows one click
 * per round, selectedCnt counts picks against selectableCnt, and OnClickShowResult hands off to
 * the result panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Reward : MonoBehaviour {
    /// <summary>
    /// Filled from child Box components on the first ShowPanelReward and reused afterwards.
    /// </summary>
    Box[] boxList;

    int shufflecnt = 0;

    Attribute<uint> attrSelectableCnt = new Attribute<uint>("SelectableCnt", true);

#region Accessor
    uint selectableCnt
    {
        get
        {
            return this.attrSelectableCnt.CurValue;
        }
        set
        {
            this.attrSelectableCnt.SetValue(value);
        }
    }

    Box selectedBox;

    /// <summary>
    /// Static, so the pick count is shared by every Reward instance; Result.SetItem uses it as the
    /// slot index.
    /// </summary>
    static Attribute<uint> attrSelectedCnt = new Attribute<uint>("SelectedCnt", true);
    public static uint selectedCnt
    {
        get
        {
            return Reward.attrSelectedCnt.CurValue;
        }
        private set
        {
            Reward.attrSelectedCnt.SetValue(value);
        }
    }

    Attribute<bool> attrCanClick = new Attribute<bool>("CanClick", true);
    public bool CanClick
    {
        get
        {
            return this.attrCanClick.CurValue;
        }
        private set
        {
            this.attrCanClick.SetValue(value);
        }
    }
#endregion

    public UIButton buttonOneMore;
    public UIButton buttonResult;
    public GameObject darkPanel;
    public Result storyResultPanel;
    public FinishAnimationsEvent rewardTitle;

    /// <summary>
    /// One item to place in a box, as passed in ShowPanelReward's second argument.
    /// </summary>
    public class Data
    {
        public uint ItemID { get; internal set; }
        public uint ItemGrade { get; internal set; }
        public uint ItemCnt { get; internal set; }
    }

    void Start()
    {
        CanClick = false;
        // Allows two picks per screen before the one-more button is hidden.
        selectableCnt = 2;
        selectedCnt = 0;
    }

    public void ShowPanelReward(params object[] args)
    {
        selectedCnt = 0;
        shufflecnt = 0;
        if (darkPanel != null)
        {
            darkPanel.SetActive(true);
        }

        if (boxList == null)
        {
            boxList = GetComponentsInChildren<Box>();
        }

        // Expects args[0] as the item count and args[1] as a List<Data>. A missing, mismatched or
        // oversized list skips the boxes and goes straight to the result panel.
        if (boxList != null && ParamsUtil.checkParams(args, 2))
        {
            uint selectableCount = ParamsUtil<uint>.GetValue(args[0]);
            List<Data> dataList = args[1] as List<Data>;

            if (dataList != null && selectableCount == dataList.Count && selectableCount <= boxList.Length)
            {
                // Reward is hooked to the first box, and ActiveAnimation.Play on that box's own
                // animation in Box.PlayAnimations reuses this component, so the end of that clip
                // calls OnFinishedPushItemAnimation here.
                ActiveAnimation ani = boxList[0].gameObject.AddComponent<ActiveAnimation>();
                if (ani != null)
                {
                    ani.eventReceiver = gameObject;
                    ani.callWhenFinished = "OnFinishedPushItemAnimation";

                    // shuffle
                    while (shufflecnt < dataList.Count)
                    {
                        // Draws random box indexes until one without IsSet turns up; with 2 items
                        // and 3 unset boxes it stops after two hits, however many draws land on
                        // boxes already used.
                        int index = Random.Range(0, boxList.Length);
                        if (boxList[index].IsSet == false)
                        {
                            boxList[index].Initialize(dataList[shufflecnt].ItemID, dataList[shufflecnt].ItemGrade, dataList[shufflecnt].ItemCnt);
                            boxList[index].SendMessage("PlayAnimations", SendMessageOptions.DontRequireReceiver);
                            boxList[index].IsSet = true;
                            shufflecnt++;
                        }
                    }

                    return;
                }
            }
        }
        OnClickShowResult();
    }

    void OnFinishedPushItemAnimation()
    {
        rewardTitle.gameObject.SetActive(true);
        rewardTitle.PlayAnimations();
        EnableBoxClick();
    }

    void EnableBoxClick()
    {
        foreach (Box box in boxList)
        {
            // Box.EnableBoxCollider skips a box already opened, so only unopened boxes become
            // clickable.
            box.SendMessage("EnableBoxCollider", true, SendMessageOptions.DontRequireReceiver);
        }
        CanClick = true;
    }

    void OnClickBox(GameObject sender)
    {
        if (CanClick)
        {
            // Cleared at once so a second click is ignored until clicking is enabled again.
            CanClick = false;
            // Raised before the request, so the request sends 0 for the first pick and 1 for any
            // later one.
            selectedCnt++;

            if (selectedCnt == selectableCnt)
            {
                buttonOneMore.gameObject.SetActive(false);
            }

            selectedBox = sender.GetComponent<Box>();
            // The item's ActiveAnimation is reused when PlayOpenBox plays the item clip, so
            // ShowButtons runs once that clip finishes.
            ActiveAnimation ani = selectedBox.item.gameObject.GetComponent<ActiveAnimation>();
            if (ani != null)
            {
                ani.eventReceiver = gameObject;
                ani.callWhenFinished = "ShowButtons";
            }

            foreach (Box box in boxList)
            {
                box.SendMessage("OnSelectedBox", sender.Equals(box.gameObject), SendMessageOptions.DontRequireReceiver);
            }

            // 보상요청
            SingletonEx<NetworkManager>.Instance.Reward(ResponseReward, null, new object[] { (uint)(selectedCnt == 1 ? 0 : 1) });
        }
    }

    internal NetCallback ResponseReward(params object[] args)
    {
        // Expects item ID, count, info and an item list; the reward goes to the box clicked last.
        if (ParamsUtil.checkParams(args, 4))
        {
            uint itemID = ParamsUtil<uint>.GetValue(args[0]);
            uint itemCnt = ParamsUtil<uint>.GetValue(args[1]);
            uint itemInfo = ParamsUtil<uint>.GetValue(args[2]);
            List<NetworkManager.Item> list = args[3] as List<NetworkManager.Item>;
            
            selectedBox.ResponseReward(itemID, itemCnt, itemInfo, ref list);

            if (list != null && list.Count > 0)
            {
                // Only mercenaries pass a grade, taken from list[0]; otherwise Result gets its
                // default grade 0.
                if (SingletonCShap<ItemData>.Instance.GetItemType(itemID) == ItemData.ITEM_TYPE.MERCENARY)
                {
                    storyResultPanel.SetItem(selectedCnt, itemID, itemCnt, list[0].Grade);
                }
                else
                {
                    storyResultPanel.SetItem(selectedCnt, itemID, itemCnt);
                }
            }
            else
            {
                storyResultPanel.SetItem(selectedCnt, itemID, itemCnt);
            }
        }
        return ResponseReward;
    }

    void ShowButtons()
    {
        // The one-more button stays visible only while picks remain, for example after 1 of 2.
        buttonOneMore.gameObject.SetActive(selectedCnt < selectableCnt);
        buttonResult.gameObject.SetActive(true);
    }

    void OnClickOneMoreTime(GameObject sender)
    {
        int spare = SingletonCShap<ShopData>.Instance.GetShopItemPrice(60022u, ShopData.SALEMETHOD.Crystal);
        
        // If the player lacks the crystals for this shop item's price, an OK/cancel prompt offers
        // BuyCrystal. Otherwise the push-in finish path re-enables box clicks and replays the
        // title.
        if (!GameUsers.Instance().PlayerGameInfo.CanBuyWithCrystal((uint)spare))
        {
            SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage(20005), BuyCrystal, null);
        }
        else
        {
            OnFinishedPushItemAnimation();
            buttonResult.gameObject.SetActive(false);
            sender.gameObject.SetActive(false);
        }
    }

    public void BuyCrystal()
    {
        GUI_Panel_Store storePanel;

        // Opens the cash store popup through the InGameUIControl on the enclosing UIRoot.
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null)
        {
            InGameUIControl inGameUI = root.GetComponent<InGameUIControl>();
            storePanel = inGameUI.Panel_Store.GetComponent<GUI_Panel_Store>();
            if (storePanel)
            {
                storePanel.SetShowPopup(Lobby_Home.POPUP.STORE_CASH, true);
            }
        }
    }

    void OnClickShowResult()
    {
        // The panel is hidden before the root is asked to show the result, with this GameObject as
        // argument.
        gameObject.SetActive(false);
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null)
        {
            root.SendMessage("ShowPanelResult", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
