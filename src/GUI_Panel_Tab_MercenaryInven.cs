/*
 * At start, finds the Lobby_Home on the enclosing UI root and hides the compose popup. The close
 * and reset buttons are forwarded to the lobby and to the compose popup's RestPopup.
 */
using UnityEngine;

public class GUI_Panel_Tab_MercenaryInven : MonoBehaviour
{
    public GameObject Popup_Compose;

    /// <summary>
    /// Static, so it is shared by every instance and overwritten by whichever one last starts under
    /// a UI root.
    /// </summary>
    private static Lobby_Home lobbyHome;
    
	// Use this for initialization
	void Start ()
	{
		UIRoot Root = NGUITools.FindInParents<UIRoot>(this.gameObject);
		if(Root != null)
		{
			lobbyHome = Root.gameObject.GetComponent<Lobby_Home>();
		}

        Popup_Compose.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnBtnClosePopupCompose()
    {
        lobbyHome.ClosePopup(Lobby_Home.POPUP.MERCENARY_COMPOSE);
    }

    void OnBtnResetCompose()
    {
        if(Popup_Compose)
        {
            Popup_Compose.GetComponent<GUI_Popup_Compose>().RestPopup();
        }
    }
}
