/*
 * Pools notice popups by window type. ShowAlert and ShowOkOrCancel both go through ShowNotice. It
 * reuses a hidden popup from that type's queue, or instantiates the prefab named by the type's
 * description. It then places the popup in depth by the number of open popups and wires up its
 * buttons and message. OnClickNoticeButton hides a popup, removes it from the open set and puts it
 * back in its type's queue. Queues are indexed by the enum value minus one, so a type whose value
 * is 0, or greater than the number of enum members, falls outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeManager : SingletonEx<NoticeManager>
{
    private NoticeManager()
    {
        if (noticeQueueList == null)
        {
            // The capacity is the number of WndType members, and the loop below reads Capacity
            // back, so one empty queue is added per member.
            noticeQueueList = new List<Queue<GameObject>>(System.Enum.GetValues(typeof(MessageData.WndType)).Length);
            for (int i = 0; i < noticeQueueList.Capacity; ++i)
            {
                noticeQueueList.Add(new Queue<GameObject>());
            }
        }
        if (noticeList == null)
        {
            noticeList = new HashSet<GameObject>();
        }
    }

    private List<Queue<GameObject>> noticeQueueList = null;
    private HashSet<GameObject> noticeList = null;
    /// <summary>
    /// This is the base z position for a popup; each popup that is already open pushes the next one
    /// 3 units further.
    /// </summary>
    public const int MIN_DEPTH = -610;

    /// <summary>
    /// Maps each window type to its enum description, which ShowNotice uses as the prefab name
    /// under Prefabs/PopUp/.
    /// </summary>
    static Dictionary<MessageData.WndType, string> boxTypeList = EnumUtil<MessageData.WndType>.GetDescriptions();

    public void ShowAlert(string message, NoticeButton.Callback clickConfirm)
    {
        ShowNotice(MessageData.WndType.Alert, message, clickConfirm);
    }

    public void ShowOkOrCancel(string message, NoticeButton.Callback clickYes, NoticeButton.Callback clickNo)
    {
        ShowNotice(MessageData.WndType.OkOrCancel, message, clickYes, clickNo);
    }

    private void ShowNotice(MessageData.WndType type, string message, NoticeButton.Callback func1, NoticeButton.Callback func2 = null)
    {
        GameObject popup = null;

        // For example, Alert is assumed to have value 1 and uses queue 0; when that queue is
        // empty, a new prefab is instantiated.
        if (noticeQueueList[(int)type - 1].Count == 0)
        {
            //create
            popup = NGUI_Util.AddPrefab(string.Format("Prefabs/PopUp/{0}", boxTypeList[type]));
        }
        else
        {
            //pool
            popup = noticeQueueList[(int)type - 1].Dequeue();
            // A pooled popup that Unity has already destroyed compares equal to null. In that case
            // the rest of the queue is discarded and a fresh prefab is created.
            if(popup == null)
            {
                noticeQueueList[(int)type - 1].Clear();
                popup = NGUI_Util.AddPrefab(string.Format("Prefabs/PopUp/{0}", boxTypeList[type]));
            }
        }
        
        if (popup != null)
        {
            // For example, with two popups open, the new one sits at z = -610 - 2*3 = -616.
            popup.transform.localPosition = new Vector3(0, 0, MIN_DEPTH - noticeList.Count * 3);
            popup.SetActive(true);
            // The popup's BoxCollider is resized to span the whole screen.
            BoxCollider box = popup.collider as BoxCollider;
            box.size = NGUI_Util.GetScreenSize();

            switch (type)
            {
                case MessageData.WndType.Alert:
                    NoticeButton confirmBtn = popup.GetComponentInChildren<NoticeButton>();
                    if (confirmBtn != null)
                    {
                        confirmBtn.SetEventClick(func1);
                    }

                    NoticeMessage alertMessage = popup.GetComponentInChildren<NoticeMessage>();
                    if (alertMessage != null)
                    {
                        alertMessage.SetMessage(message);
                    }

                    break;
                case MessageData.WndType.OkOrCancel:
                    // OK buttons get func1 and Cancel buttons get func2; a button of any other
                    // type keeps its previous handler.
                    NoticeButton[] buttons = popup.GetComponentsInChildren<NoticeButton>();
                    if (buttons != null)
                    {
                        foreach (var btn in buttons)
                        {
                            switch (btn.buttonType)
                            {
                                case NoticeButton.ButtonType.OK:
                                    btn.SetEventClick(func1);
                                    break;
                                case NoticeButton.ButtonType.Cancel:
                                    btn.SetEventClick(func2);
                                    break;
                            }
                        }
                    }

                    NoticeMessage noticeMessage = popup.GetComponentInChildren<NoticeMessage>();
                    if (noticeMessage != null)
                    {
                        noticeMessage.SetMessage(message);
                    }
                    
                    break;
            }

            // Tracking the open popup feeds the depth calculation for the next popup and lets
            // OnClickNoticeButton remove it later.
            noticeList.Add(popup);
        }
    }

    /// <summary>
    /// The sender's wndType selects the queue, so the closed popup is reused only for the same type
    /// of notice.
    /// </summary>
    public void OnClickNoticeButton(NoticeWindow sender)
    {
        sender.gameObject.SetActive(false);
        noticeList.Remove(sender.gameObject);
        noticeQueueList[(int)sender.wndType - 1].Enqueue(sender.gameObject);
    }
}
