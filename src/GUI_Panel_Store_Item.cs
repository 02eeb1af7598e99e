/*
 * Controls a store item panel. Each frame it swaps the buy button for a full-upgrade marker when
 * the focused shop list entry has nothing left to buy. It can also show or hide a background panel
 * and move the panel back to x = 0.
 */
using UnityEngine;

public class GUI_Panel_Store_Item : MonoBehaviour
{
	public GameObject BtnBuy;
	public GameObject BtnFullUp;
	public GameObject LabelLevel;
	private GameObject UIRoot2D;
	private UILabel _label;	
	public GameObject BackgroundPanel;
	
	// Use this for initialization
	void Start ()
	{
		UIRoot2D = GameObject.Find("UI Root (2D)");
		if(UIRoot2D == null)
		{
			print ("ERROR - UIRoot2D not Found!!!");			
		}
		_label = LabelLevel.GetComponent<UILabel>();
	}
	
	public void ShowBackPanel(bool show)
	{
		if(BackgroundPanel)
		{
			if(show)
			{
				BackgroundPanel.SetActive(true);
				// The background is rescaled to the size NGUI_Util reports for the screen each
				// time it is shown.
				BackgroundPanel.transform.localScale = NGUI_Util.GetScreenSize();
		    }
		    else
			{
				BackgroundPanel.SetActive(false);
			}
		}
	}
	
	public void ClosePanel()
	{
		// Only x is reset; y and z keep their current values.
		this.transform.position = new Vector3(0, this.transform.position.y, this.transform.position.z);
		ShowBackPanel(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		bool isFull = false;
		int level = 0;
		// Focus index 1 checks the selected weapon for a next upgrade, 7 the selected armor, and 2
		// compares move speed level with its maximum. Any other index leaves isFull false, so the
		// buy button stays visible.
		if(GamePlay.Instance().ShopListFocusIndex == 1)
		{
			bool isExistsNextUpgrade = ShopData.Instance.IsExistsNextUpgradeWeapon(GamePlay.Instance().SelectInvenWeaponId);
			if(!isExistsNextUpgrade)
			{
				isFull = true;
			}
		}
		else if(GamePlay.Instance().ShopListFocusIndex == 7)
		{
			bool isExistsNextUpgrade = ShopData.Instance.IsExistsNextUpgradeArmor(GamePlay.Instance().SelectInvenArmorId);
			if(!isExistsNextUpgrade)
			{
				isFull = true;
			}
		}
		else if(GamePlay.Instance().ShopListFocusIndex == 2)
		{
			if(GameNetwork.Instance().Player.MoveSpeedLevel >= GameNetwork.MAX_MOVE_SPEED_LEVEL)
				isFull = true;
		}			
		
		if(isFull)
		{
			BtnBuy.SetActive(false);
			// BtnFullUp is optional here, while BtnBuy must be assigned.
			if(BtnFullUp) BtnFullUp.SetActive(true);
		}
		else
		{
			BtnBuy.SetActive(true);
			if(BtnFullUp) BtnFullUp.SetActive(false);			
		}
	}
}
