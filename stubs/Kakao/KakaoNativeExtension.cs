// Stand-in for the Kakao SDK's KakaoNativeExtension: a sign-in service with its own small user directory (the local
// user and a few friends). The session lives in memory, so every start begins signed out. Login answers on the next
// frame, as the native SDK does; every other call answers at once. LocalUserInfo and FriendsInfo hold what LocalUser
// and Friends fetched.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Login never calls its error callback in this stub, so a cancelled or failed sign-in cannot be
/// exercised here.
/// </summary>
public class KakaoNativeExtension : MonoBehaviour
{
    public class KakaoUser
    {
        public long userId;
        public string nickName;
        public string profileImageUrl;
        public bool messageBlocked;

        public KakaoUser(long userId, string nickName, string profileImageUrl, bool messageBlocked)
        {
            this.userId = userId;
            this.nickName = nickName;
            this.profileImageUrl = profileImageUrl;
            this.messageBlocked = messageBlocked;
        }
    }

    // The directory: the account that signs in, then its friends (all of them have the game), with their
    // profile pictures (served from the Web folder beside the game's resources).
    private static readonly KakaoUser localUser = new KakaoUser(88000001, "민준", "file:Web/profile_88000001.png", false);
    private static readonly KakaoUser[] friends =
    {
        new KakaoUser(88000002, "서연", "file:Web/profile_88000002.png", false),
        new KakaoUser(88000003, "지호", "file:Web/profile_88000003.png", false),
        new KakaoUser(88000004, "하은", "file:Web/profile_88000004.png", true),
    };

    private const string NOT_SIGNED_IN = "-500";

    private static KakaoNativeExtension instance;

    public static KakaoNativeExtension Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("KakaoNativeExtension");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<KakaoNativeExtension>();
            }
            return instance;
        }
    }

    public KakaoUser LocalUserInfo { get; private set; }
    public List<KakaoUser> FriendsInfo { get; private set; } = new List<KakaoUser>();

    private KakaoResponseHandler.delegateTokens onTokens;
    private bool signedIn;
    private int sessionCount;
    private string accessToken;
    private string refreshToken;
    private List<System.Action> nextFrame = new List<System.Action>();

    void Update()
    {
        List<System.Action> answers = new List<System.Action>(nextFrame);
        nextFrame.Clear();
        foreach (System.Action answer in answers)
        {
            answer();
        }
    }

    // tokens is called whenever a login issues new tokens.
    public void Init(KakaoResponseHandler.delegateInitComplete initComplete, KakaoResponseHandler.delegateTokens tokens)
    {
        onTokens = tokens;
        initComplete();
    }

    public void Authorized(KakaoResponseHandler.delegateAuthorized authorized)
    {
        authorized(signedIn);
    }

    public void Login(KakaoResponseHandler.delegateLoginComplete complete, KakaoResponseHandler.delegateLoginError error)
    {
        nextFrame.Add(delegate
        {
            signedIn = true;
            ++sessionCount;
            accessToken = string.Format("access-{0}-{1}", localUser.userId, sessionCount);
            refreshToken = string.Format("refresh-{0}-{1}", localUser.userId, sessionCount);
            complete();
            if (onTokens != null)
            {
                onTokens(accessToken, refreshToken);
            }
        });
    }

    public void updateTokenCache(string accessToken, string refreshToken)
    {
        this.accessToken = accessToken;
        this.refreshToken = refreshToken;
    }

    public bool hasValidTokenCache()
    {
        return signedIn && !string.IsNullOrEmpty(accessToken);
    }

    public void LocalUser(KakaoResponseHandler.delegateLocalUserComplete complete, KakaoResponseHandler.delegateLocalUserError error)
    {
        if (!signedIn)
        {
            error(NOT_SIGNED_IN, "not signed in");
            return;
        }
        LocalUserInfo = localUser;
        complete();
    }

    public void Friends(KakaoResponseHandler.delegateFriendsComplete complete, KakaoResponseHandler.delegateFriendsError error)
    {
        if (!signedIn)
        {
            error(NOT_SIGNED_IN, "not signed in");
            return;
        }
        FriendsInfo = new List<KakaoUser>(friends);
        complete();
    }

    public void Logout(KakaoResponseHandler.delegateLogoutComplete complete, KakaoResponseHandler.delegateLogoutError error)
    {
        if (!signedIn)
        {
            error(NOT_SIGNED_IN, "not signed in");
            return;
        }
        SignOut();
        complete();
    }

    // Unlinks the account from the app; here the same as a logout.
    public void Unregister(KakaoResponseHandler.delegateUnregisterComplete complete, KakaoResponseHandler.delegateUnregisterError error)
    {
        if (!signedIn)
        {
            error(NOT_SIGNED_IN, "not signed in");
            return;
        }
        SignOut();
        complete();
    }

    // Sends a message to a friend; friends who block messages cannot get one.
    public void SendMessage(string message, string receiverId, string executeUrl,
        KakaoResponseHandler.delegateSendMessageComplete complete, KakaoResponseHandler.delegateSendMessageError error)
    {
        if (!signedIn)
        {
            error(NOT_SIGNED_IN, "not signed in");
            return;
        }
        KakaoUser receiver = null;
        foreach (KakaoUser friend in friends)
        {
            if (friend.userId.ToString() == receiverId)
            {
                receiver = friend;
            }
        }
        if (receiver == null)
        {
            error("-400", "unknown receiver " + receiverId);
        }
        else if (receiver.messageBlocked)
        {
            error("-402", "receiver blocks messages");
        }
        else
        {
            Debug.Log(string.Format("[Kakao] message to {0} ({1}): {2}", receiver.nickName, receiverId, message));
            complete();
        }
    }

    public void PostToKakaoStory(string message, string imagePath, string executeUrl,
        KakaoResponseHandler.delegatePostToKakaoStoryComplete complete, KakaoResponseHandler.delegatePostToKakaoStoryError error)
    {
        if (!signedIn)
        {
            error(NOT_SIGNED_IN, "not signed in");
            return;
        }
        Debug.Log(string.Format("[Kakao] story post: {0} {1}", imagePath, message));
        complete();
    }

    public void ShowAlertMessage(string message)
    {
        Debug.Log("[Kakao] alert: " + message);
    }

    private void SignOut()
    {
        signedIn = false;
        accessToken = null;
        refreshToken = null;
        LocalUserInfo = null;
        FriendsInfo = new List<KakaoUser>();
    }
}
