using UnityEngine;


/// <summary>
/// Unknown is first, so it takes the value 0 and is what a default or uninitialised field of this
/// type holds.
/// </summary>
public enum KakaoMessageType{
	Unknown,
	Message,
	ImageMessage,
	GameMessage
}

/// <summary>
/// Members take implicit sequential values starting at Unknown = 0; inserting or reordering entries
/// shifts every later value, so anything that stores or exchanges these as integers must change
/// with it.
/// </summary>
public enum KakaoAction{
	Unknown,
	
	/// <summary>
	/// init(appKey) 함수에 의해서 실행되는 action이다.
	/// </summary>
	Init,
	
	/// <summary>
	/// Init에 의해서 실행되고, KInitDelegate방식을 사용하는 경우에는 Init과 별도로 동작한다.
	/// Access Token이 유저에 할당되어 있지 않으면 callback의 결과로 ERROR_NOT_AUTHORIZED 실패가 뜬다.
	/// Access Token이 유저에 할당되어 있으면 callback의 결과로 SUCCESS 가 뜨고(정상), Access Token이 만료되었으면 SUCCESS_EXPIRED_ACCESS_TOKEN(Access Token이 만료 되었습니다)성공코드가 뜬다.
	/// </summary>
	Authorized,
	
	/// <summary>
	/// WebView 이용하여 ARC AccessToken 발급받는다.
	/// </summary>
	Login,

	LoginWebview,

	/// <summary>
	/// Kakao Xtention(카카오 확장) 인증을 거친 이용자들은 Access Token을 활용해 Profile API(카카오톡 프로필 정보 조회 API)를 호출할 수 있다.
	/// </summary>
	LocalUser,

    Friends,

	/// <summary>
	/// 인증을 거쳐 매개변수로 연동가능한 상태임이 확보된 상태에서만 실행가능한 함수로써 메시지 송신에 사용된다. 메시지 송신 결과에 따라 메시지 송신 callback 함수가 실행된다.
	/// </summary>
	SendMessage,
	SendImageMessage,
	SendInviteImageMessage,

	/// <summary>
	/// 잘 이용되지 않음
	/// </summary>
	PostToKakaoStory,

	/// <summary>
	/// Log Out(로그아웃) 시 Access Token을 만료가 가능
	/// </summary>
	Logout,

	/// <summary>
	/// APP Uplink를 받고 싶지 않은 경우 정보 삭제(할당된 AccessToken 제거되는 작업) 후 handler 호출
	/// </summary>
	Unregister,
	
	Token,

	/// <summary>
	/// 예외 상황이나 Callback Function에서의 결과 메시지의 보여주는 함수
	/// </summary>
	ShowAlertMessage,

	Test,
	
	/// <summary>
	/// These game-data actions continue the same implicit numbering after Test.
	/// </summary>
	LoadGameInfo,
	LoadGameUserInfo,
	UpdateUser,
	UseHeart,
	UpdateResult,
	UpdateMultipleResults,
	LoadLeaderboard,
	BlockMessage,
	SendGameMessage,
	SendInviteGameMessage,
	LoadGameFriends,
	LoadGameMessages,
	AcceptGameMessage,
	AcceptAllGameMessages,
	DeleteUser
}
