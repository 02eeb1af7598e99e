/*
 * Scales its background to the screen size at start, and passes notice-button clicks with itself
 * to the singleton NoticeManager.
 */
using UnityEngine;

public class NoticeWindow : MonoBehaviour {
	public MessageData.WndType wndType;
	public UIFilledSprite background;

	// Use this for initialization
	void Start () {
		background.transform.localScale = NGUI_Util.GetScreenSize ();
	}

	void OnClickNoticeButton()
	{
		SingletonEx<NoticeManager>.Instance.OnClickNoticeButton (this);
	}
}
