/*
 * Bridges the game and the Android host activity for in-app crystal purchases and push-token
 * registration. InitializePurchase sends the comma-joined crystal shop IDs to the activity.
 * Results come back as delimited strings through the public string methods: prices arrive in
 * itemsInfo, receipts in SendReceipt (checked through NetworkManager), and charges in
 * SucceedPurchase. ProcessingInActivePurchaseCount tracks purchases handled on the logo title
 * scene, with -1 meaning processing has not begun. A device token is held until RegisterToken
 * posts it, and a coroutine waits for the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MediatorManager : SingletonEx2<MediatorManager>
{
    /////////////////////////////////////////////////////////////////////
    // 
    // NOTE : contact native app (android)
    //
    /////////////////////////////////////////////////////////////////////

    public AndroidJavaObject activity;

    /// <summary>
    /// -1 means processing has not begun. SendReceipt counts up on the title scene, and the charge
    /// responses count down there.
    /// </summary>
    internal int ProcessingInActivePurchaseCount
    {
        get;
        set;
    }

    internal bool AllowRegisterToken
    {
        get;
        set;
    }

    /// <summary>
    /// The activity is fetched once at construction; each later call checks it for null before use.
    /// </summary>
    public MediatorManager()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        this.ProcessingInActivePurchaseCount = -1;
        this.AllowRegisterToken = false;
    }

    internal void InitPlugin()
    {
        if (activity != null)
        {
            activity.Call("InitalizePlugin");
        }
    }

    internal void InitializePurchase()
    {
        this.ProcessingInActivePurchaseCount = -1;

        string itemList = string.Empty;
        List<uint> crystalItemList = SingletonCShap<ShopData>.Instance.GetShopTypeList(ShopData.SHOPTYPE.Crystal);
        // For example, IDs 101, 102 and 103 become "101,102,103"; an empty list sends an empty
        // string.
        for (int i = 0; i < crystalItemList.Count; ++i)
        {
            if (i == 0)
            {
                itemList = string.Format("{0}", crystalItemList[i]);
            }
            else
            {
                itemList = string.Format("{0},{1}", itemList, crystalItemList[i]);
            }
        }

        if (activity != null)
        {
            activity.Call("InitializeBilling", itemList, false);
        }
    }

    public void itemsInfo(string info)
    {
        // 상품 정보 파싱
        string[] arrShopItemInfo = info.Split('|'); 
        // The input is entries joined by '|', each shaped "ShopID:price", e.g. "101:p1|102:p2"
        // sets two prices. A malformed ID makes uint.Parse throw.
        foreach( string itemInfo in arrShopItemInfo)
        {
            string[] arrTemp = itemInfo.Split(':');
            uint ShopID = uint.Parse(arrTemp[0]);

            SingletonCShap<ShopData>.Instance.SetCashPrice(ShopID, arrTemp[1]);
        }

        // After one second the counter becomes 0. If SendReceipt is called on the title scene, it
        // cancels this pending call first.
        this.Invoke("ProcessInactiveList", 1.0f);
    }

    internal void ProcessInactiveList()
    {
        this.ProcessingInActivePurchaseCount = 0;
    }

    internal void PurchaseCrystal(uint shopID, string mnvOrderID)
    {
        if (activity != null)
        {
            activity.Call("Purchase", shopID.ToString(), mnvOrderID);
        }
    }

    public void SendReceipt(string info)
    {
        if (Application.loadedLevelName == "LogoTitleScene")
        {
            this.CancelInvoke("ProcessInactiveList");

            // From -1 the first receipt sets the count to 1; otherwise it adds one, e.g. 0 → 1 →
            // 2.
            this.ProcessingInActivePurchaseCount = (this.ProcessingInActivePurchaseCount == -1) ? 1 : (this.ProcessingInActivePurchaseCount + 1);
        }

        //@note > Parsing
        string[] arrPurchaseInfo = info.Split('|');
        
        // Fields by position: 0 is the shop ID, 1 the quantity, 2 and 3 go to CheckReceipt, and 4
        // is the receipt text. Fewer than five fields makes the indexing throw.
        uint shopID = uint.Parse(arrPurchaseInfo[0]);
        ushort quantity = ushort.Parse(arrPurchaseInfo[1]);
        string receiptInfo = arrPurchaseInfo[4];
        for (int i = 5; i < arrPurchaseInfo.Length; ++i)
        {
            string plusInfo = string.Format("{0}|{1}", receiptInfo, arrPurchaseInfo[i]);
        }

        // The price is looked up locally by shop ID for the cash sale method. The reply goes to
        // ResponseSendReceipt on success or to FailedResponseSendReceipt on failure.
        SingletonEx<NetworkManager>.Instance.CheckReceipt(new NetCallback(this.ResponseSendReceipt), new NetCallback(this.FailedResponseSendReceipt), shopID, (uint)SingletonCShap<ShopData>.Instance.GetShopItemPrice(shopID, ShopData.SALEMETHOD.Cash), quantity, arrPurchaseInfo[2], receiptInfo, arrPurchaseInfo[3]);
    }

    internal NetCallback ResponseSendReceipt(params System.Object[] args)
    {
        // args[0] is taken as the order ID and handed back to the activity to finish the purchase.
        string orderID = args[0]as string;

        if (activity != null)
        {
            activity.Call("DoFinishPurchase", orderID);
        }

        return new NetCallback(this.ResponseSendReceipt);
    }

    internal NetCallback FailedResponseSendReceipt(params System.Object[] args)
    {
        NGUI_Util.EnableCollider(false);

        // Both a response packet and a receive event are required; without them nothing more
        // happens.
        if (ParamsUtil.checkParams(args, 2) && args[0] != null && args[1] != null)
        {
            NetworkLib.MakeResPkt resPacket = args[0] as NetworkLib.MakeResPkt;

            switch (resPacket.RESULT)
            {
                // 9012 : 이미 처리된 Receipt입니다.
                // 9013 : 비정상 결제 처리 요청입니다.
                case 9012:
                // For these two results, the data unpacked from the packet is passed to the
                // receive event's completion call. Any other result shows an error alert instead.
                case 9013:
                    object[] arrRemoveParam;
                    NetworkManager.RecvEvent recvEvent;
                    recvEvent = args[1] as NetworkManager.RecvEvent;
                    recvEvent.GetData(ref resPacket, out arrRemoveParam);
                    recvEvent.CallCompletedRecv(arrRemoveParam);
                    break;

                default:
                    SingletonEx<NetworkManager>.Instance.ShowAlertError(resPacket.RESULT);
                    break;
            }
        }

        return new NetCallback(this.FailedResponseSendReceipt);
    }

    public void SucceedPurchase(string info)
    {
        //@note : parsing consumed crystal
        string[] arrPuchaseInfo = info.Split(',');
        // The input is comma-separated as change type, shop ID and order ID, e.g. "1,101,X".
        ushort changeType = ushort.Parse(arrPuchaseInfo[0]);
        uint shopID = uint.Parse(arrPuchaseInfo[1]);
        string mnvOrderID = arrPuchaseInfo[2];

        SingletonEx<NetworkManager>.Instance.ChargeCash(new NetCallback(this.ResponseChargeCash), new NetCallback(this.FailedResponseChargeCash), changeType, shopID, mnvOrderID);
    }

    internal NetCallback ResponseChargeCash(params System.Object[] args)
    {
        uint shopID = ParamsUtil<uint>.GetValue(args[0]);
        uint updateCash = ParamsUtil<uint>.GetValue(args[1]);
        string mnvOrderID = args[2] as string;

        NGUI_Util.EnableCollider(false);

        // In the lobby or game scene the player sees a message naming the item. On the title scene
        // only the pending count changes.
        if (Application.loadedLevelName == "LobbyScene" || Application.loadedLevelName == "GameScene")
        {
            SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(20002), SingletonCShap<ShopData>.Instance.GetShopItemName(shopID)), new NoticeButton.Callback(this.CashBuyEvent));
        }
        else if (Application.loadedLevelName == "LogoTitleScene")
        {
            // Counts down one finished purchase; from -1 the count becomes 1.
            this.ProcessingInActivePurchaseCount = (this.ProcessingInActivePurchaseCount == -1) ? 1 : (this.ProcessingInActivePurchaseCount - 1);
        }

        return new NetCallback(this.ResponseChargeCash);
    }

    internal NetCallback FailedResponseChargeCash(params System.Object[] args)
    {
        NGUI_Util.EnableCollider(false);

        if (ParamsUtil.checkParams(args, 2))
        {
            if (args[0] != null && args[1] != null)
            {
                NetworkLib.MakeResPkt recvParams = args[0] as NetworkLib.MakeResPkt;
                SingletonEx<NetworkManager>.Instance.ShowAlertError(recvParams.RESULT);
            }
        }

        if (Application.loadedLevelName == "LogoTitleScene")
        {
            // A failed charge on the title scene also counts as finished for the pending count.
            this.ProcessingInActivePurchaseCount = (this.ProcessingInActivePurchaseCount == -1) ? 1 : (this.ProcessingInActivePurchaseCount - 1);
        }

        return new NetCallback(this.FailedResponseChargeCash);
    }

    public void FailedPurchase(string info)
    {
        NGUI_Util.EnableCollider(false);
    }

    private void CashBuyEvent()
    {
        // IsCashBuy makes this follow-up message appear once; later purchases skip it.
        if (GamePlay.Instance().IsCashBuy == false)
        {
            GamePlay.Instance().IsCashBuy = true;
            SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage(90024), null);
        }
    }

    public void RegisterDeviceToken(string deviceToken)
    {
        // The token is only stored and flagged here; RegisterToken sends it later.
        this.AllowRegisterToken = true;
        this.token = deviceToken;
    }

    private string token;
    internal void RegisterToken()
    {
		string deviceToken = string.Empty;
        deviceToken = this.token;

		WWWForm form = new WWWForm();
		form.AddField("os", "aos");
		form.AddField("idx", GameUsers.Instance().PlayerKakaoID.ToString());
		form.AddField("token", deviceToken);
		// The target URL comes from option data, and the request is awaited in a coroutine so this
		// method returns at once.
		WWW www = new WWW(SingletonCShap<OptionData>.Instance.GetValue(OptionData.OPTION.PUSH_TOKEN_URL), form);
		StartCoroutine(WaitForRequestRegister(www));
    }

    private System.Collections.IEnumerator WaitForRequestRegister(WWW www)
	{
		// When the response arrives, the request is disposed and the stored token cleared, so a
		// new RegisterDeviceToken is needed before sending again.
		yield return www;
		www.Dispose();
        this.token = null;
	}
}
