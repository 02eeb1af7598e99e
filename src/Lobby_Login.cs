/*
 * Runs the login sequence as a chain of callbacks, each response starting the next request. A
 * Kakao login goes through the local user and friends steps to the server login; the guest path
 * jumps straight to the server login. After the login succeeds it fetches the user info and starts
 * purchase initialization. Update then waits for the pending-purchase counter to reach zero before
 * it requests the character list. Items, buddies, buddy additions, quests and cleared maps are
 * then fetched page by page, and the last response starts loading the lobby. bRequestCharList
 * makes sure the character list is requested only once per login attempt.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lobby_Login : MonoBehaviour {	
	public UILabel		LableInfo;
	public GameObject		PanelLoading;
	public UIInput		TextBoxID;
	public UIButton		BtnLogin;
	public UIButton		btnKakaoLogin;
	public UIButton		btnGuestLogin;
	
	/// <summary>
	/// Set in Update when the character list is scheduled and cleared in OnSubmit, so each new
	/// login attempt can schedule it again.
	/// </summary>
	bool		bRequestCharList		= false;

	/// <summary>
	/// Loads the message, shop and special-user data before any alert text is looked up. It also
	/// shows only the Kakao button, hiding the ID box and login button until ResponseClearMapList
	/// shows them again.
	/// </summary>
	void Awake() {

		SingletonCShap<MessageData>.Instance.Load();
		SingletonCShap<ShopData>.Instance.Load();

		SingletonCShap<GameSpecialUsers>.Instance.Load("UserList");

		TextBoxID.gameObject.SetActive(false);
		BtnLogin.gameObject.SetActive(false);
		btnKakaoLogin.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// LogoTitleScene.Start sets this counter to -1, so the check stays false until purchase
		// processing sets it to 0. Setting it back to -1 right away makes the branch run once per
		// time it reaches 0.
		if( SingletonEx2<MediatorManager>.Instance.ProcessingInActivePurchaseCount == 0 ) {	/// 기존 결제 처리 완료.
			SingletonEx2<MediatorManager>.Instance.ProcessingInActivePurchaseCount = -1;
			if( !bRequestCharList ) {
				// The character-list request runs 0.5 seconds later instead of inside this frame.
				Invoke("RequestCharList", 0.5f);
				bRequestCharList = true;
			}
		}
	}
	
	public void OnClickButtonGuestLogin() {
		// The alert's callback is PlayGuest, so the guest path starts only through that alert.
		SingletonEx<NoticeManager>.Instance.ShowAlert( SingletonCShap<MessageData>.Instance.GetMessage(90036), new NoticeButton.Callback(PlayGuest) );
	}
	
	/// <summary>
	/// Skips the Kakao login, local user and friends steps by calling onFriendsComplete directly,
	/// which sends the server login. Both login buttons are disabled first to stop a second start.
	/// </summary>
	public void PlayGuest() {
		btnKakaoLogin.collider.enabled = false;
		btnGuestLogin.collider.enabled = false;
		GameUsers.Instance().GuestLogin = true;
		onFriendsComplete();
	}
	
	public void OnSubmit()
	{
		bRequestCharList		= false;
		
		KakaoNativeExtension.Instance.Login(new KakaoResponseHandler.delegateLoginComplete(this.onLoginComplete), new KakaoResponseHandler.delegateLoginError(this.onLoginError));
		// The button stays disabled until one of the error handlers enables it again.
		btnKakaoLogin.collider.enabled = false;
		
		LableInfo.text = "응답을 기다리는 중";
	}
	
	void onLoginComplete()
	{
	}
	
	void onToken()
	{
		btnKakaoLogin.gameObject.SetActive(false);
		btnGuestLogin.gameObject.SetActive(false);
		KakaoNativeExtension.Instance.LocalUser(new KakaoResponseHandler.delegateLocalUserComplete(this.onLocalUserComplete), new KakaoResponseHandler.delegateLocalUserError(this.onLocalUserError));
	}
	
	void onLoginError(string status, string message)
	{
		// A status of "2" shows no alert, but the button is still enabled again below.
		if (status.CompareTo("2") != 0) {
			SingletonEx<NoticeManager>.Instance.ShowAlert( string.Format( SingletonCShap<MessageData>.Instance.GetMessage(90040), status ), null );
		}

		// Enabling the button again lets the user retry after any login error; the other error
		// handlers do the same.
		btnKakaoLogin.collider.enabled = true;
	}
	
	void onLocalUserComplete()
	{
		SingletonEx2<MediatorManager>.Instance.InitPlugin();
		// The token is registered only when AllowRegisterToken is set; the friends request runs
		// either way.
		if( SingletonEx2<MediatorManager>.Instance.AllowRegisterToken ) {
			SingletonEx2<MediatorManager>.Instance.RegisterToken();
		}
		KakaoNativeExtension.Instance.Friends(new KakaoResponseHandler.delegateFriendsComplete(this.onFriendsComplete), new KakaoResponseHandler.delegateFriendsError(this.onFriendsError));
	}
	
	void onLocalUserError(string status, string message)
	{
		SingletonEx<NoticeManager>.Instance.ShowAlert( string.Format( SingletonCShap<MessageData>.Instance.GetMessage(90040), status ), null );
		btnKakaoLogin.collider.enabled = true;
	}
	
	void onFriendsComplete()
	{
		SingletonEx<NetworkManager>.Instance.LoginGDMS(ResponseLogin, ErrorLogin);
	}
	
	void onFriendsError(string status, string message)
	{
		SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(90040), status), null);
		btnKakaoLogin.collider.enabled = true;
	}
	
	public NetCallback ErrorLogin(params object[] args)
	{
		// The button is shown again as well as enabled, because onToken may have hidden it.
		btnKakaoLogin.collider.enabled = true;
		btnKakaoLogin.gameObject.SetActive(true);
		return new NetCallback(ErrorLogin);
	}
	
	public NetCallback ResponseLogin(params object[] args) {
		/*
			ResponseLogin은 로그인 성공 후 콜백호출
		*/
		SingletonEx<NetworkManager>.Instance.UserInfo(ResponseUserInfo, null, new object[] { });
		return new NetCallback(ResponseLogin);
	}
	
	public NetCallback ResponseUserInfo(params object[] args) {
		LableInfo.text = "캐릭터 정보 요청 중";
		// This is the last step before the character list. The request itself waits in Update
		// until the purchase counter reaches 0.
		SingletonEx2<MediatorManager>.Instance.InitializePurchase();
		return new NetCallback(ResponseUserInfo);
	}
	
	void RequestCharList() {
		SingletonEx<NetworkManager>.Instance.CharList(ResponseCharList, null, new object[] { });
	}
	
	public NetCallback ResponseCharList(params object[] args) {
		LableInfo.text = "아이템 정보 요청 중";
		SingletonEx<NetworkManager>.Instance.ItemList(ResponseItemList, null, new object[] { });
		
		return new NetCallback(ResponseCharList);
	}
	
	public NetCallback ResponseItemList(params object[] args) {
		// Needs at least two arguments: the current page and the total pages. When arguments are
		// missing or a page other than the last arrives, the method returns null. Only the last
		// page returns a callback, and it also starts the buddy list at page 1.
		if (ParamsUtil.checkParams(args, 2)) {
			ushort curPage = ParamsUtil<ushort>.GetValue(args[0]);
			ushort nTotalPage = ParamsUtil<ushort>.GetValue(args[1]);
			
			LableInfo.text = string.Format("아이템 정보 수신 중({0}/{1})", curPage, nTotalPage);
			
			if (curPage == nTotalPage) {
				SingletonEx<NetworkManager>.Instance.BuddyList(ResponseBuddyList, null, new object[] { (uint)(1) });
				return new NetCallback(ResponseItemList);
			}
		}
		return null;
	}
	
	public NetCallback ResponseBuddyList(params object[] args) {
		if (ParamsUtil.checkParams(args, 2)) {
			ushort curPage = ParamsUtil<ushort>.GetValue(args[0]);
			ushort nTotalPage = ParamsUtil<ushort>.GetValue(args[1]);
			
			LableInfo.text = string.Format("친구 정보 수신 중({0}/{1})", curPage, nTotalPage);
			
			if (curPage == nTotalPage) {
				// When there are no new friends, this calls ResponseAddBuddies directly with page
				// 1 of 1, so the chain still goes on to the quest list.
				if (GameUsers.Instance().NewGameFriends.Count > 0) {
					RequestAddBuddies(1);
				}
				else {
					ResponseAddBuddies(new object[] { (ushort)1, (ushort)1 });
				}
				return new NetCallback(ResponseBuddyList);
			}
			else {
				// Requests the next page; this call passes no callback of its own.
				SingletonEx<NetworkManager>.Instance.BuddyList(null, null, new object[] { (uint)(++curPage) });
			}
		}
		return null;
	}
	
	public void RequestAddBuddies(int sendPage) {
		// Splits NewGameFriends into pages of 50. For example, 120 friends give rest 20 and total
		// 3, and 100 friends give rest 0 and total 2.
		ushort rest = (ushort)(GameUsers.Instance().NewGameFriends.Count % 50);		// friend list size
		ushort total = (ushort)((GameUsers.Instance().NewGameFriends.Count / 50) + ((rest > 0) ? 1 : 0));
		
		// A page outside 1..total sends nothing. For example, with zero friends total is 0, so no
		// page is sent.
		if ((sendPage > 0) && (sendPage <= total)) {
			List<ulong> friends = GameUsers.Instance().NewGameFriends;
			// With 120 friends, page 3 starts at index 100 and takes 20 items. With 100 friends,
			// page 2 starts at 50 and takes a full 50.
			int from = (sendPage - 1) * 50;
			
			// The last page takes only the remainder, or a full 50 when the count is a multiple of 50.
			List<ulong> sendFriends = friends.GetRange(from, (sendPage == total && rest > 0) ? rest : 50);
			SingletonEx<NetworkManager>.Instance.AddBuddies(ResponseAddBuddies, null, new object[] { (ushort)sendPage, total, rest, (ushort)GameUsers.Instance().NewGameFriends.Count, sendFriends });
		}
	}

	public NetCallback ResponseAddBuddies(params object[] args) {
		if (ParamsUtil.checkParams(args, 2)) {
			ushort curPage = ParamsUtil<ushort>.GetValue(args[0]);
			ushort nTotalPage = ParamsUtil<ushort>.GetValue(args[1]);
			
			LableInfo.text = string.Format("친구 정보 업데이트 중({0}/{1})", args[0], args[1]);
			
			if (curPage == nTotalPage) {
				SingletonEx<NetworkManager>.Instance.QuestList(ResponseQuestList, null, new object[] { (uint)(1) });
				return new NetCallback(ResponseAddBuddies);
			}
			else {
				// Sends the next page of 50 friends. The chain goes on until the reply's page
				// number matches the total.
				RequestAddBuddies(++curPage);
			}
		}
		return null;
	}
	
	public NetCallback ResponseQuestList(params object[] args) {
		// Needs three arguments, because the page numbers are read from args[1] and args[2];
		// args[0] is not read here.
		if (ParamsUtil.checkParams(args, 3)) {
			ushort curPage = ParamsUtil<ushort>.GetValue(args[1]);
			ushort nTotalPage = ParamsUtil<ushort>.GetValue(args[2]);
			
			LableInfo.text = string.Format("퀘스트 정보 수신 중({0}/{1})", curPage, nTotalPage);
			
			if (curPage == nTotalPage) {
				SingletonEx<NetworkManager>.Instance.ClearMapList(ResponseClearMapList, null, new object[] { });
				return new NetCallback(ResponseQuestList);
			}
			else {
				SingletonEx<NetworkManager>.Instance.QuestList(null, null, new object[] { ++curPage });
			}
		}
		return null;
	}

	public NetCallback ResponseClearMapList(params object[] args) {
		// Hides this login object and shows the ID box and login button again, which Awake had
		// hidden. It then shows the loading panel and starts loading the lobby.
		gameObject.SetActive(false);
		TextBoxID.gameObject.SetActive(true);
		BtnLogin.gameObject.SetActive(true);
		PanelLoading.SetActive(true);

		PanelLoading.GetComponent<EnterLoadPage>().StartLobbyScene();
		
		return new NetCallback(ResponseClearMapList);
	}
}
