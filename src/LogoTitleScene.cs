/*
 * Shows the startup logos and title screen, and sets the UI height from the screen aspect ratio.
 * Start loads the options and version, then either goes straight to the title or shows two logos
 * one second apart through Invoke. ShowTitle turns on input and sets up the Kakao login UI. When
 * networking is disabled, it loads the lobby instead. EnableTouch, set in ShowTitle, gates OnGUI
 * and LoadLobbyScene.
 */
using UnityEngine;
using System.Diagnostics;

public class LogoTitleScene : MonoBehaviour
{
	private const int AGREE = 1;

	public GameObject	TestOption;
	
	public GameObject	goLogoCompany = null;
	public GameObject	goLogo2Company = null;
	public GameObject	goTitle = null;
	public GameObject	goLoginUI = null;
	
	public GameObject	LabelLoading = null;
	public GameObject	LabelVersion = null;
	public GameObject	Panel_Loading;
	public GameObject	Agree;
	
	bool	EnableTouch		= false;
	bool	EnabledNetwork 	= false;
	
	public bool DevUI = false;

	void Start()
	{
		SingletonEx<NetworkManager>.Instance.enabledNetwork = true;
		
		// Keeps Lobby_Login.Update from requesting the character list until purchase processing
		// sets this counter to 0.
		SingletonEx2<MediatorManager>.Instance.ProcessingInActivePurchaseCount = -1;
		
		GameOption.SetScreenAspectRatio();
		
		GameOption.DevUI = DevUI;
		if( TestOption ) {
			TestOption.GetComponent<TestOption>().Applay();
		}
		
		SingletonCShap<OptionData>.Instance.Load();
		
		string version = SingletonCShap<OptionData>.Instance.GetValue(OptionData.OPTION.VERSION);
		GameOption.GameVersion = version;
		LabelVersion.GetComponent<UILabel>().text = "v."+GameOption.GameVersion;
		
		// Any aspect ratio not listed keeps 720. For example, 4:3 gives 940. The same height
		// becomes the Y scale of the logo and title objects.
		int height = 720;
		switch( GameOption.eGlobalScreenSize )
		{
		case GameOption.SCREEN.SIZE_16_10 :	height = 770;	break;
		case GameOption.SCREEN.SIZE_3_2 :	height = 840;	break;
		case GameOption.SCREEN.SIZE_4_3 :	height = 940;	break;
		}
		gameObject.GetComponent<UIRoot>().manualHeight = height;
		
		goLogoCompany.transform.localScale = new Vector3(goLogoCompany.transform.localScale.x, height, goLogoCompany.transform.localScale.z);
		goLogo2Company.transform.localScale = new Vector3(goLogo2Company.transform.localScale.x, height, goLogo2Company.transform.localScale.z);
		goTitle.transform.localScale = new Vector3(goTitle.transform.localScale.x, height, goTitle.transform.localScale.z);
		
		goTitle.SetActive(false);
		goLoginUI.SetActive(false);
		LabelLoading.SetActive(false);
		LabelVersion.SetActive(false);
		
		// When the Kakao SDK was already initialized on an earlier run, both logos are skipped.
		if(GameOption.IsKakaoInit)
		{
			ShowTitle();	//재로그인시, 카카오SDK 초기화 하지 않고 로고 패스
		}
		else
		{
			goLogoCompany.SetActive(true);
			Invoke("ShowLogo2", 1.0f);
		}
	}
	
	void ShowLogo2()
	{
		goLogoCompany.SetActive(false);
		goLogo2Company.SetActive(true);
		Invoke("ShowTitle", 1.0f);
	}
	
	void ShowTitle()
	{
		goLogo2Company.SetActive(false);
		goTitle.SetActive(true);
		LabelVersion.SetActive(true);
		
		EnableTouch = true;
		
		// Marking Kakao as initialized here means the next Start goes straight to the title.
		if( SingletonEx<NetworkManager>.Instance.enabledNetwork )
		{
			SingletonEx2<KakaoManager>.Instance.SetUI(goLoginUI, Agree);
			SingletonEx2<KakaoManager>.Instance.Initialize();
		    GameOption.IsKakaoInit = true;
		}else
		{
			Panel_Loading.SetActive(true);
			Panel_Loading.GetComponent<EnterLoadPage>().StartLobbyScene();
		}
	}
	
	void LoadLobbyScene()
	{
		// Does nothing until ShowTitle has enabled touch.
		if (EnableTouch)
		{
			LabelLoading.SetActive(true);
			
			Application.LoadLevel(GameOption.LobbySceneName);
		}
	}
	
	void Update()
	{
	}
	
	void OnGUI()
	{
		if(!EnableTouch) return;
		
		// Escape disposes the process's thread objects and then ends the process.
		if( Input.GetKeyUp(KeyCode.Escape) ) {
			foreach( ProcessThread pt in Process.GetCurrentProcess().Threads ) {
				pt.Dispose();
			}
			Process.GetCurrentProcess().Kill(); 
		}
		
		if(!SingletonEx<NetworkManager>.Instance.enabledNetwork)
		{
			// With networking off, two touches or a right click open DevScene.
			if( Input.touchCount == 2 || Input.GetMouseButtonDown(1) ) {
				Application.LoadLevel("DevScene");
			}
		}
	}
}
