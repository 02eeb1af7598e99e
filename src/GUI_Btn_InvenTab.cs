/*
 * Highlights this inventory tab while its Index equals the game's selected tab, polled every
 * frame, and on click calls ClosePopup for the weapon and armor description popups on the UI
 * root's Lobby_Home, then the tab handler on EventReciver matching Index. Start must locate the UI
 * root first.
 */
using UnityEngine;

public class GUI_Btn_InvenTab : MonoBehaviour 
{
	//Variables
	#region Variables
	public GameObject	EventReciver;
	public GameObject	SelectedSprite;
	/// <summary>
	/// Indices 0 to 3 map to weapon, armor, jewel and vehicle; -1 matches no case, so a click only
	/// closes the popups.
	/// </summary>
	public int			Index=-1;
	//--------------------
	GameObject	UIRoot2D;
	//--------------------
	#endregion
	
	//Public Function
	#region Public Function
	#endregion
	
	
	//Private Function
	#region Private Function
	
	void	AWake()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		UIRoot2D=GameObject.Find("UI Root (2D)");
		if(UIRoot2D==null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	
	}
	
	void Update() 
	{
		// Polling every frame lets the highlight follow tab changes made anywhere.
		if(Index==(int)GamePlay.Instance().SelectInventoryTab)
		{
			SelectedSprite.SetActive(true);
		}
		else
		{
			SelectedSprite.SetActive(false);
		}
	}
	
	void OnClick()
	{
		UIRoot2D.GetComponent<Lobby_Home>().ClosePopup(Lobby_Home.POPUP.INVENTORY_WEAPON_DESC);
		UIRoot2D.GetComponent<Lobby_Home>().ClosePopup(Lobby_Home.POPUP.INVENTORY_ARMOR_DESC);
		
		switch(Index)
		{
			case 0:
				EventReciver.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Weapon();
			break;
			
			case 1:
				EventReciver.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Armor();
			break;
			
			case 2:
				EventReciver.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Jewel();
			break;
			
			case 3:
				EventReciver.GetComponent<GUI_Panel_Item_Tab>().OnClickInvenTab_Vehicle();
			break;
			
			default:
			break;
		}
	}
	#endregion
}
