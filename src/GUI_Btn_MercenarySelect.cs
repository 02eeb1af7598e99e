/*
 * Keeps a mercenary list index from UpdateItem; offline, a click stores it as the selected slot
 * and opens the description popup.
 */
using UnityEngine;

// GUI와 오브젝트에 할당된 버튼
public class GUI_Btn_MercenarySelect : MonoBehaviour {
	
    private int MercenaryIndex;
    /// <summary>
    /// Static, so all instances share the Lobby_Home found by the latest Start that had a UIRoot
    /// parent; OnClick expects it to be set.
    /// </summary>
    private static Lobby_Home lobbyHome;


	void Start () {

        UIRoot parent = NGUITools.FindInParents<UIRoot>(this.gameObject);
        if (parent != null)
        {
            lobbyHome = parent.gameObject.GetComponent<Lobby_Home>();
        }
	}

	
	
	void Update()
	{
		
	}
	


	void OnClick()
	{
        if (SingletonEx<NetworkManager>.Instance.enabledNetwork == false)
        {
            GamePlay.Instance().SelectMercenarySlotIndex = MercenaryIndex;
            lobbyHome.ShowPopup(Lobby_Home.POPUP.MERCENARY_DESC);
        }
	}



	public void UpdateItem(int idx)
	{
        MercenaryIndex = idx;
	}
}
