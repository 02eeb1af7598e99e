/*
 * Loads the message table and returns a message's text by ID, with an empty string for an unknown
 * ID. Each row also carries a popup window type, a content type and a title.
 */
using System.ComponentModel;

public class MessageData : GameData<MessageData>
{
    public class Data : Record<Data>
    {
        public WndType WindowType { get; private set; }    // 보여지는 팝업 타입
        public uint ContentType { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>
    /// Numeric values match the WindowType stored in each row, and the Description attribute
    /// carries a string for each popup kind.
    /// </summary>
    public enum WndType
    {
        [Description("Panel_popup_notice_1way")]
        Alert = 1,    // 알림창
        [Description("Panel_popup_notice_2way")]
        OkOrCancel = 2,  // 선택창
    }

    public enum TYPE : uint
    {
        BUY_ITEM = 20001,
        BUY_SUCEESS = 20002,
        BUY_CANCEL = 20003,
        BUY_GOLD = 20004,
    }

    public override void Load()
    {
        Record<Data>.Load("Tables/MKRP_MsgTable");

    }

    public string GetMessage(uint msgID)
    {
        Data data = Record<Data>.GetData(msgID);

        if (data != null)
            return data.Message;

        return string.Empty;
    }
}
