/*
 * Routes store-panel actions to whichever scene controller is active, and keeps the armor upgrade
 * button in step with the inventory. In the lobby scene, Update enables that button only while the
 * inventory has an armor tab. Popup show and close requests go to Lobby_Home in the lobby, or to
 * InGameUIControl in the game scene, both looked up on EventReciver. The cash, gold and star
 * popups are toggled directly as objects.
 */
using UnityEngine;

public class GUI_Panel_Store : MonoBehaviour
{
	public GameObject EventReciver;
	public GameObject PopupCash;
	public GameObject PopupGold;
	public GameObject PopupKeronStar;
	private UILabel _label;

	public GameObject ArmorUpgrade;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.LOBBY_HOME) {
			if (ArmorUpgrade)
            {
                bool isExist = GameInven.Instance.IsExistsInvenTab(ItemData.INVEN_TYPE.ARMOR);

                // UpdateColor is given the new enabled state so the button's tint follows whether
                // it can be pressed.
                if (isExist)
                {
					UIButton button = ArmorUpgrade.GetComponent<UIButton>();
					button.isEnabled = true;
					button.UpdateColor(true, true);
                }
                else
                {
					UIButton button = ArmorUpgrade.GetComponent<UIButton>();
					button.isEnabled = false;
					button.UpdateColor(false, true);
                }
            }
		}
	}
	
	public void ShowStorePanel(){
		EventReciver.GetComponent<Lobby_Home>().ChangeTabPanel(Lobby_Home.PANEL_TAB.STORE);
	}

	public void SetShowPopup(Lobby_Home.POPUP eType, bool show)
	{
		// In any scene type other than lobby or game, the request is ignored.
		if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.LOBBY_HOME)
		{
			if(show)
				EventReciver.GetComponent<Lobby_Home>().ShowPopup(eType);
			else
				EventReciver.GetComponent<Lobby_Home>().ClosePopup(eType);
		}
		else if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME)
		{
			if(show)
				EventReciver.GetComponent<InGameUIControl>().ShowPopup(eType);
			else
				EventReciver.GetComponent<InGameUIControl>().ClosePopup(eType);
		}
	}

	public bool IsShowPopup(Lobby_Home.POPUP eType)
	{
		// Outside the lobby this returns false, even if an in-game popup is open.
		if(Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.LOBBY_HOME)
			return EventReciver.GetComponent<Lobby_Home>().IsShowPopup(eType);
		return false;
	}

	public void SetShowPopupCash(bool show)
	{
		PopupCash.SetActive(show);
	}

	public void SetShowPopupGold(bool show)
	{
		PopupGold.SetActive(show);
	}

	public void SetShowPopupKeronStar(bool show)
	{
		PopupKeronStar.SetActive(show);
	}
}
