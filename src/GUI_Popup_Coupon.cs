/*
 * Collects a coupon code from a label and sends it to the server. The label is cleared on each
 * open. Codes of any length other than exactly 16 characters raise an alert and clear the input,
 * while a 16-character code is sent and the popup closes.
 */
using UnityEngine;

public class GUI_Popup_Coupon : GUIEntity
{
	public UILabel LabelInput; 
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}	
		
	void OnClickCancel()
	{
        lobbyHome.ClosePopup(Lobby_Home.POPUP.COUPON);
	}
	
    public override void OnOpen()
    {
        base.OnOpen();
        LabelInput.text = string.Empty;
    }

    void OnClickOK()
	{
        string code = LabelInput.text;

        if (code.Length < 16)
        {
            NoticeManager.Instance.ShowAlert(MessageData.Instance.GetMessage(90043), null);
            // Removing from 0 over the full length leaves the label empty, the same as on open.
            LabelInput.text = LabelInput.text.Remove(0, LabelInput.text.Length);
            return;
        }

        if (code.Length > 16)
        {
            NoticeManager.Instance.ShowAlert(MessageData.Instance.GetMessage(90043), null);
            LabelInput.text = LabelInput.text.Remove(0, LabelInput.text.Length);
            return;
        }
        
        NetworkManager.Instance.UseCoupon(SuccessSendCoupon, null, code);
        // The popup closes right after the request is issued; the success alert comes later from
        // SuccessSendCoupon.
        lobbyHome.ClosePopup(Lobby_Home.POPUP.COUPON);
	}

    public NetCallback SuccessSendCoupon(params object[] args)
    {
        NoticeManager.Instance.ShowAlert(MessageData.Instance.GetMessage(90042), null);
        return new NetCallback(SuccessSendCoupon);
    }

}
