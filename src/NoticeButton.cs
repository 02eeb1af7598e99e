using UnityEngine;

/// <summary>
/// Button of a NoticeManager popup: a click runs the callback NoticeManager set, then tells the popup's
/// NoticeWindow so the popup is hidden and goes back to its pool.
/// </summary>
public class NoticeButton : MonoBehaviour
{
    public delegate void Callback();

    public enum ButtonType
    {
        OK,
        Cancel,
    }

    public ButtonType buttonType;

    private Callback callback = null;

    public void SetEventClick(Callback func)
    {
        callback = func;
    }

    void OnClick()
    {
        if (callback != null)
        {
            callback();
        }

        NoticeWindow window = NGUITools.FindInParents<NoticeWindow>(gameObject);
        if (window != null)
        {
            window.SendMessage("OnClickNoticeButton");
        }
    }
}
