/*
 * Sizes the help screen to the screen aspect on start and shows it, pausing the GUI, unless the
 * current player already dismissed it. CloseHelp hides it, saves that choice and resumes play.
 */
using UnityEngine;

public class HelpPopup : MonoBehaviour
{
	public GameObject HelpAnchor;
    public GameObject HelpSprite;

    void Start() 
    {

        // 720 stays for any screen size not listed.
        int nManualheight = 720;
        switch (GameOption.eGlobalScreenSize)
        {
            case GameOption.SCREEN.SIZE_16_10: nManualheight = 740; break;
            case GameOption.SCREEN.SIZE_3_2: nManualheight = 840;   break;
            case GameOption.SCREEN.SIZE_4_3: nManualheight = 840;   break;
        }

        GetComponent<UIRoot>().manualHeight = nManualheight;
        HelpSprite.transform.localScale = new Vector3(HelpSprite.transform.localScale.x, nManualheight, HelpSprite.transform.localScale.z);

        // The saved flag counts only when the saved player ID matches the current one, so another
        // account on the same device sees the help again.
        string strlastID = PlayerPrefs.GetString("SaveGameID");
        string strCurrentID = GameUsers.Instance().PlayerGameID.ToString();
        int nHelpPopup = 0;
        if(strlastID.Equals(strCurrentID))
        {
            nHelpPopup = PlayerPrefs.GetInt("HelpPopup");
        }

        if ( nHelpPopup == 1)
        {
            GamePlay.HelpPopup = false;
        }

        if (GamePlay.HelpPopup) 
		{
			HelpAnchor.SetActive(true);
			Singleton<GUIManager>.Instance.Pause();
		} 
		else 
		{
			HelpAnchor.SetActive(false);
		}
	}
	
	void Update () 
	{
		
	}

	public void CloseHelp()
	{
		if(SceneManager.SoundManager)
			SceneManager.GetSoundManagerScript().OnGameStartVoice(GamePlay.Instance().MainCharType, transform);

		HelpAnchor.SetActive(false);
        // Written together with the ID that Start compares against.
        PlayerPrefs.SetInt("HelpPopup", 1);
        string strPlayerGameID = GameUsers.Instance().PlayerGameID.ToString();
        PlayerPrefs.SetString("SaveGameID", strPlayerGameID);

        Singleton<GUIManager>.Instance.Play();
		GamePlay.HelpPopup = false;
	}


}
