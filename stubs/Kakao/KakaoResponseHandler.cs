// Stand-in for the Kakao SDK's KakaoResponseHandler: the callback types of KakaoNativeExtension's calls.
// Every error callback gets the SDK's status code and a message.
public class KakaoResponseHandler
{
    public delegate void delegateInitComplete();
    public delegate void delegateTokens(string accessToken, string refreshToken);
    public delegate void delegateAuthorized(bool authorized);

    public delegate void delegateLoginComplete();
    public delegate void delegateLoginError(string status, string message);
    public delegate void delegateLocalUserComplete();
    public delegate void delegateLocalUserError(string status, string message);
    public delegate void delegateFriendsComplete();
    public delegate void delegateFriendsError(string status, string message);
    public delegate void delegateLogoutComplete();
    public delegate void delegateLogoutError(string status, string message);
    public delegate void delegateUnregisterComplete();
    public delegate void delegateUnregisterError(string status, string message);
    public delegate void delegateSendMessageComplete();
    public delegate void delegateSendMessageError(string status, string message);
    public delegate void delegatePostToKakaoStoryComplete();
    public delegate void delegatePostToKakaoStoryError(string status, string message);
}
