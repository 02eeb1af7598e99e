/*
 * Handles the options popup. It shows the member number and app version, syncs the message-receive
 * radio option each time the popup is enabled, and handles the help, coupon, leave and logout
 * buttons. Leave and logout are routed through an OK/Cancel dialog whose OK callback performs the
 * action.
 */
using UnityEngine;

public class GUI_Popup_Option : MonoBehaviour
{
	public RadioBtnOption	kakaoMessage			 = null;
	public UILabel			KakaoNumber				 = null;
	public GameObject		coupon					 = null;
	public UILabel			version					 = null;

	GameObject				UIRoot2D;
	static RadioBtnOption.IsEnable bi;
		
	static RadioBtnOption.IsEnable bj;
	
	// Use this for initialization
	void Start ()
	{
		// The 2D UI root is found by name; OnClickCoupon relies on it to reach Lobby_Home.
		UIRoot2D = GameObject.Find("UI Root (2D)");
		if(UIRoot2D == null) print("ERROR - UIRoot2D not Found!!!");
		
		if(KakaoNumber != null)
		{
			KakaoNumber.text = string.Format("카카오 회원번호 : {0}", GameUsers.Instance().PlayerKakaoID);
		}
		if(version) version.text = "앱 버전: " + GameOption.GameVersion;
	}

	void OnEnable()
	{
		if(kakaoMessage != null)
		{
			// OnEnable runs every time the popup is shown. Guest logins get both checkboxes
			// hidden; other users get the radio option driven by a lambda that is true when the
			// player's messages are not blocked.
			if(GameUsers.Instance().GuestLogin)
			{
				kakaoMessage.enableCheckBox.gameObject.SetActive(false);
				kakaoMessage.disableCheckBox.gameObject.SetActive(false);
			}
			else
			{
				kakaoMessage.SetRadioBtnOption(() => {
					return !GameUsers.Instance().IsBlockedMessage(GameUsers.Instance().PlayerGameID);	
				});
			}
		}
	}
	
	void OnActivate(bool Active)
	{
	}
	
	void	SetOptionBlockedKakaoMessage()
	{
		// When the Kakao account reports messages blocked but the user chose enable, the radio
		// option is re-synced to the stored state and message 90015 is shown. Every other case
		// goes to SetOptionKakaoMessage.
		if(GameUsers.Instance().KakaoUserInfo.MessageBlocked && kakaoMessage.enableCheckBox.isChecked)
		{
			kakaoMessage.SetRadioBtnOption(() => {
				return !GameUsers.Instance().IsBlockedMessage(GameUsers.Instance().PlayerGameID);	
			});
			SingletonEx<NoticeManager>.Instance.ShowAlert( SingletonCShap<MessageData>.Instance.GetMessage(90015), null);
		}
		else
		{
			GameUsers.Instance().SetOptionKakaoMessage(null, null);
		}
	}
	
	void	OnClickHelp()
	{
		string webStr = SingletonCShap<MessageData>.Instance.GetMessage(90006);
		string subjectStr = WWW.EscapeURL("[케로로 슈팅 헌터]").Replace("+", "%20");
		string bodyStr = WWW.EscapeURL((GameUsers.Instance().GuestLogin ? "게스트 로그인 회원 번호 : " : "카카오 회원번호 : ") + GameUsers.Instance().PlayerKakaoID  + "\r\n" + "문의내용" + "\r\n").Replace("+", "%20");
			
		// Message 90006 is used as a format string whose {0} receives the subject and {1} the
		// body.
		webStr = string.Format(webStr, subjectStr, bodyStr);
		Application.OpenURL(webStr);
	}
	
	void	OnClickCoupon()
	{
		UIRoot2D.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.COUPON);
	}
	
	void	OnClickLeave()	// 앱 탈퇴 하기 메시지창
	{
		SingletonEx<NoticeManager>.Instance.ShowOkOrCancel( 
			SingletonCShap<MessageData>.Instance.GetMessage(90005), GameUsers.Instance().Leave, null );
	}
	
	void	OnClickLogout()	// 로그 아웃 하기
	{
		SingletonEx<NoticeManager>.Instance.ShowOkOrCancel( 
			SingletonCShap<MessageData>.Instance.GetMessage(90004), GameUsers.Instance().Logout, null );
	}
}
