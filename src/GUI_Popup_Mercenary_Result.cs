/*
 * Closes the mercenary-composition result popup through the Lobby_Home found on the parent UIRoot,
 * and clears the composing flag.
 */
using UnityEngine;

public class GUI_Popup_Mercenary_Result : MonoBehaviour 
{
	public GameObject SpriteTitle;
	
	/// <summary>
	/// The field is static, so every instance shares the Lobby_Home found by whichever instance ran
	/// Start last.
	/// </summary>
	private static Lobby_Home lobbyHome = null;

	void Start () 
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		
		if (root != null)
			lobbyHome = root.gameObject.GetComponent<Lobby_Home>();
	}
	
	void Update () 
	{
		
	}
	
	void	OnClickBtnClose()
	{
		lobbyHome.ClosePopup(Lobby_Home.POPUP.MERCENARY_COMPOSE_RESULT);
		// The composing flag is cleared after the popup is closed.
		GamePlay.Instance().IsMercComposing = false;
	}
}
