using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The signed-in player (game and Kakao IDs, wallet) and the other users the game knows: buddies with
/// their game info by game ID, and their Kakao profiles.
/// </summary>
public class GameUsers
{
	static GameUsers instance;

	public class GameInfo
	{
		public uint Crystal { get; set; }
		public uint GameMoney { get; set; }
		public uint Exp { get; set; }
		public uint KeronStar { get; set; }

		public bool CanBuyWithCrystal(uint price)
		{
			return Crystal >= price;
		}

		public bool CanBuyWithGameMoney(uint price)
		{
			return GameMoney >= price;
		}
	}

	public class GameUserInfo
	{
		public ulong KakaoID;
		public uint CharID;
		/// <summary>Server time from which the player may send this user a KeronStar again.</summary>
		public uint KeronStarRegenTime;
		/// <summary>Item ID of the helper this user lends in a stage, 0 for none.</summary>
		public uint AssistID;
		public uint AssistGrade;
		public uint AssistLevel;
		public bool BlockedKeronStar;
		public bool BlockedMessage;

		public bool isBlockedKeronStar()
		{
			return BlockedKeronStar;
		}

		public bool isBlockedKakaoMessage()
		{
			return BlockedMessage;
		}
	}

	public class AppUserInfo
	{
		public string NickName;
		public string ImageUrl;
		public bool MessageBlocked;
	}

	public string PlayerName = string.Empty;
	public ulong PlayerGameID;
	/// <summary>The Kakao ID of the signed-in user once the SDK has answered LocalUser; 0 for a guest.</summary>
	public ulong PlayerKakaoID
	{
		get
		{
			KakaoNativeExtension.KakaoUser user = KakaoNativeExtension.Instance.LocalUserInfo;
			return (GuestLogin || user == null) ? 0 : (ulong)user.userId;
		}
	}
	public bool GuestLogin;
	public AppUserInfo KakaoUserInfo = new AppUserInfo();
	public GameInfo PlayerGameInfo = new GameInfo();

	/// <summary>Game IDs of the buddies.</summary>
	public List<ulong> Friends = new List<ulong>();
	/// <summary>Kakao IDs of app friends that are not buddies yet.</summary>
	public List<ulong> NewGameFriends = new List<ulong>();

	/// <summary>Kakao app friends by Kakao ID, as the SDK gave them at login.</summary>
	internal Dictionary<ulong, AppUserInfo> KakaoFriends = new Dictionary<ulong, AppUserInfo>();

	Dictionary<ulong, GameUserInfo> gameUsers = new Dictionary<ulong, GameUserInfo>();
	Dictionary<ulong, AppUserInfo> appUsers = new Dictionary<ulong, AppUserInfo>();

	public static GameUsers Instance()
	{
		if (instance == null)
			instance = new GameUsers();
		return instance;
	}

	/// <summary>
	/// Takes the local user and the app friends from the Kakao SDK after its LocalUser and Friends calls.
	/// A guest has neither: Kakao ID 0 stands for the guest account.
	/// </summary>
	internal void LoadKakaoUsers()
	{
		KakaoFriends.Clear();
		if (GuestLogin)
		{
			PlayerName = "게스트";
			KakaoUserInfo = new AppUserInfo { NickName = PlayerName, ImageUrl = string.Empty };
			return;
		}
		KakaoNativeExtension.KakaoUser user = KakaoNativeExtension.Instance.LocalUserInfo;
		PlayerName = user.nickName;
		KakaoUserInfo = new AppUserInfo { NickName = user.nickName, ImageUrl = user.profileImageUrl, MessageBlocked = user.messageBlocked };

		foreach (KakaoNativeExtension.KakaoUser friend in KakaoNativeExtension.Instance.FriendsInfo)
			KakaoFriends[(ulong)friend.userId] = new AppUserInfo { NickName = friend.nickName, ImageUrl = friend.profileImageUrl, MessageBlocked = friend.messageBlocked };
	}

	/// <summary>
	/// Stores what the server said about a user: the player or a buddy, whose Kakao profile is
	/// looked up by Kakao ID.
	/// </summary>
	internal void SetGameUser(ulong gameID, GameUserInfo info)
	{
		gameUsers[gameID] = info;
		if (IsPlayer(gameID))
		{
			appUsers[gameID] = KakaoUserInfo;
			return;
		}

		if (!Friends.Contains(gameID))
			Friends.Add(gameID);
		AppUserInfo app;
		if (KakaoFriends.TryGetValue(info.KakaoID, out app))
			appUsers[gameID] = app;
	}

	/// <summary>
	/// App friends whose Kakao ID belongs to no buddy yet.
	/// </summary>
	internal void FindNewGameFriends()
	{
		NewGameFriends.Clear();
		foreach (ulong kakaoID in KakaoFriends.Keys)
		{
			bool isBuddy = false;
			foreach (ulong gameID in Friends)
				isBuddy |= gameUsers[gameID].KakaoID == kakaoID;
			if (!isBuddy)
				NewGameFriends.Add(kakaoID);
		}
	}

	public bool IsPlayer(ulong userID)
	{
		return userID == PlayerGameID;
	}

	public GameUserInfo GetGameUserInfo(ulong userID)
	{
		GameUserInfo info;
		return gameUsers.TryGetValue(userID, out info) ? info : null;
	}

	public bool FindGameUserInfo(ulong userID, ref GameUserInfo info)
	{
		info = GetGameUserInfo(userID);
		return info != null;
	}

	public AppUserInfo FindAppUserInfo(ulong userID)
	{
		AppUserInfo info;
		return appUsers.TryGetValue(userID, out info) ? info : null;
	}

	public uint GetCharacterID(ulong userID)
	{
		if (IsPlayer(userID))
			return SingletonCShap<GameCharacter>.Instance.CurrentCharID;
		GameUserInfo info = GetGameUserInfo(userID);
		return (info != null) ? info.CharID : 0;
	}

	public uint GetAssistID(ulong userID)
	{
		GameUserInfo info = GetGameUserInfo(userID);
		return (info != null) ? info.AssistID : 0;
	}

	public string GetUserName(ulong userID)
	{
		AppUserInfo info = FindAppUserInfo(userID);
		return (info != null) ? info.NickName : string.Empty;
	}

	public ulong FindKakaoIDFromGameID(ulong userID)
	{
		GameUserInfo info = GetGameUserInfo(userID);
		return (info != null) ? info.KakaoID : 0;
	}

	public bool IsBlockedKeronStar(ulong userID)
	{
		GameUserInfo info = GetGameUserInfo(userID);
		return info != null && info.isBlockedKeronStar();
	}

	/// <summary>
	/// True when the user's Kakao account refuses messages or the user turned game messages off.
	/// </summary>
	public bool IsBlockedMessage(ulong userID)
	{
		AppUserInfo app = FindAppUserInfo(userID);
		GameUserInfo info = GetGameUserInfo(userID);
		return (app != null && app.MessageBlocked) || (info != null && info.isBlockedKakaoMessage());
	}

	/// <summary>
	/// Turns the player's game-message option over and stores it on the server.
	/// </summary>
	public void SetOptionKakaoMessage(NetCallback callback, NetCallback error)
	{
		GameUserInfo info = GetGameUserInfo(PlayerGameID);
		bool blocked = info != null && info.isBlockedKakaoMessage();
		SingletonEx<NetworkManager>.Instance.OptionSetting(callback, error, !blocked);
	}

	/// <summary>
	/// Leaves the game: the server drops the account, then the Kakao app link is removed (which quits).
	/// </summary>
	public void Leave()
	{
		SingletonEx<NetworkManager>.Instance.LeaveGame(ResponseLeave, null);
	}

	NetCallback ResponseLeave(params object[] args)
	{
		SingletonEx2<KakaoManager>.Instance.Unregister();
		return ResponseLeave;
	}

	/// <summary>
	/// Signs out of Kakao, forgets the player's cached data and goes back to the title.
	/// </summary>
	public void Logout()
	{
		SingletonEx2<KakaoManager>.Instance.Logout();
		SingletonCShap<GameInven>.Instance.Clear();
		SingletonCShap<GameMail>.Instance.Clear();
		SingletonCShap<GameCharacter>.Instance.Clear();
		instance = new GameUsers();
		Application.LoadLevel("LogoTitleScene");
	}
}
