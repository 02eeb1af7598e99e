/*
 * Clicking a filled sub-character slot switches to the mercenary tab. With networking enabled, it
 * also opens the mercenary description popup for the mercenary in that slot. A click on an empty
 * slot (CharType -1) does nothing.
 */
using UnityEngine; 

public class GUI_Btn_DelSubCharacter : MonoBehaviour
{	
	public int SubCharIndex;
	/// <summary>
	/// Static and shared by every instance. The last Start that finds a UIRoot sets it, and it
	/// stays null if none does.
	/// </summary>
	private static Lobby_Home lobbyHome;
	
	void Start () 
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);  
		
		if (root != null)
		{
			lobbyHome = root.gameObject.GetComponent<Lobby_Home>();
		}		
	}

	void Update ()
	{		
	}

	void OnClick()
	{	
		if(GamePlay.Instance().SubChar[SubCharIndex].CharType == -1)
		{
			return;
		}
		
		lobbyHome.ChangeTabPanel(Lobby_Home.PANEL_TAB.MERCENARY);
		
		if( SingletonEx<NetworkManager>.Instance.enabledNetwork )
		{			
			lobbyHome.ShowPopup( Lobby_Home.POPUP.MERCENARY_DESC );
			if( SingletonEx<NetworkManager>.Instance.enabledNetwork )
			{
				// Sub slot 0 shows the Mercenary1 equip position, slot 1 the Mercenary2 one.
				GameInven.EquipPosition equipPos = SubCharIndex == 0 ? GameInven.EquipPosition.Mercenary1 : GameInven.EquipPosition.Mercenary2;
				// The slot position goes into GamePlay before InitMercPopup runs, and the same
				// position is later passed to SetInvenPos.
				GamePlay.Instance().SelectMercenarySlotIndex = SingletonCShap<GameInven>.Instance.GetEquipItemPos(equipPos);
				lobbyHome.GetPopup( Lobby_Home.POPUP.MERCENARY_DESC ).GetComponent<GUI_PopupMercenary>().InitMercPopup();
				InvenItem invenItem = lobbyHome.GetPopup( Lobby_Home.POPUP.MERCENARY_DESC ).GetComponent<InvenItem>();
				// InvenItem is optional here; without it the popup is only initialised and no
				// inventory position is set.
				if( invenItem != null )
				{
					invenItem.SetInvenPos( ItemData.INVEN_TYPE.MERCENARY, SingletonCShap<GameInven>.Instance.GetEquipItemPos(equipPos) );
				}
			}
		}
	}
}
