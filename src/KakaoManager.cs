/*
 * Runs a login flow through a native extension. Initialize starts the extension; once it is ready,
 * onInitComplete asks whether the user is authorized, while onTokens stores incoming tokens. If
 * authorization or a valid token cache succeeds, the agree panel is hidden, the login panel is
 * shown and an "onToken" message goes to its Lobby_Login child. Otherwise the agree panel appears
 * after two seconds, or the title scene is reloaded. SetUI must assign both panels before these
 * callbacks arrive.
 */
using UnityEngine;

public class KakaoManager : SingletonEx2<KakaoManager>
{
	public GameObject Agree;
	public GameObject Login;
	/// <summary>
	/// With both inputs null an empty alert is shown; with only a message, the text starts with a
	/// line break.
	/// </summary>
	internal void showAlertErrorMessage(string code, string message)
	{
		string msg = string.Empty;
		if (code != null) {
			msg += "Error Code : " + code;
		}
		
		if (message != null) {
			msg += "\n";
			msg += "Error Message : " + message;
		}
		
		KakaoNativeExtension.Instance.ShowAlertMessage(msg);
	}
	
	internal void SetUI(GameObject goLogin, GameObject goAgree)
	{
		Login = goLogin;
		Agree = goAgree;
	}
	
	internal void Initialize()
	{
		KakaoNativeExtension.Instance.Init(new KakaoResponseHandler.delegateInitComplete(this.onInitComplete), 
			new KakaoResponseHandler.delegateTokens(this.onTokens));
	}
	
	internal void Logout()
	{
		KakaoNativeExtension.Instance.Logout(new KakaoResponseHandler.delegateLogoutComplete(this.onLogoutComplete),
			new KakaoResponseHandler.delegateLogoutError(this.onLogoutError));
	}
	
	internal void Unregister()
	{
		KakaoNativeExtension.Instance.Unregister(new KakaoResponseHandler.delegateUnregisterComplete(this.onUnregisterComplete), 
			new KakaoResponseHandler.delegateUnregisterError(this.onUnregisterError));
	}
	
	private void onAuthorized(bool _authorized)
	{
		if (_authorized) {
			Debug.Log ("onAuthorized");
			Agree.SetActive (false);
			Login.SetActive (true);
			Login.GetComponentInChildren<Lobby_Login> ().gameObject.SendMessage ("onToken", SendMessageOptions.DontRequireReceiver);
		} else {
			// Delayed so that a valid token reaching onTokens within two seconds can cancel it.
			Invoke ("ShowAgree", 2.0f);
		}
	}
	void ShowAgree()
	{
		Agree.SetActive (true);
	}
	
	private void onInitComplete()
	{
		KakaoNativeExtension.Instance.Authorized(new KakaoResponseHandler.delegateAuthorized(this.onAuthorized));
	}
	
	private void onTokens(string accessToken, string refreshToken)
	{
		KakaoNativeExtension.Instance.updateTokenCache(accessToken, refreshToken);
		// Without a valid cache, the title scene loads after two seconds unless it is already the
		// loaded scene.
		if(KakaoNativeExtension.Instance.hasValidTokenCache()) {
			Debug.Log ("onTokens");
			// Stops a pending ShowAgree from onAuthorized, so the agree panel does not reappear
			// over the login panel.
			CancelInvoke("ShowAgree");
			Agree.SetActive (false);
			Login.SetActive (true);
			Login.GetComponentInChildren<Lobby_Login> ().gameObject.SendMessage ("onToken", SendMessageOptions.DontRequireReceiver);
		}
		else if(Application.loadedLevelName != "LogoTitleScene")
			Invoke ("LoadTitleScene", 2.0f);
		
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it silently breaks the delayed load.
	/// </summary>
	void LoadTitleScene()
	{
		Application.LoadLevel ("LogoTitleScene");
	}
	private void onLogoutComplete()
	{

	}
	
	private void onLogoutError(string status, string message)
	{
		
	}
	
	private void onUnregisterComplete()
	{
		Application.Quit ();
	}
	
	private void onUnregisterError(string status, string message)
	{
		
	}
	
}
