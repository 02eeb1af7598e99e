/*
 * Each frame, decides whether the store popup's gold and cash buy buttons can be pressed for the
 * weapon or armor shop entry currently selected in GamePlay. The selected shop ID is resolved to
 * an item ID, and the inventory is checked for that item. The buttons are then toggled through
 * SetEnable and SetDisable. Each button's disable sprite is shown whenever that button is
 * disabled.
 */
using UnityEngine;

public class GUI_Panel_PopupStoreWeapon : MonoBehaviour {

	public enum STORE_TYPE { WEAPON, ARMOR };
	public STORE_TYPE StoreType;
	public GameObject BtnGoldBuy;
	public GameObject spriteGoldDisable;
	public GameObject BtnCashBuy;
	public GameObject spriteCashDisable;
	public GameObject MyLevelProgressbar; 

	// Use this for initialization
	void Start ()
	{
        if (MyLevelProgressbar)
        {
			MyLevelProgressbar.GetComponent<GUI_ProgressBarExp>().SetPlayerExp();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		uint id = 0;
		bool isExistItem = false;

		if(StoreType == STORE_TYPE.WEAPON) {
			id = ShopData.Instance.GetItemID(GamePlay.Instance().SelectWeaponShopID);
			isExistItem = GameInven.Instance.IsExistsItem (ItemData.INVEN_TYPE.WEAPON, id);
		} else if(StoreType == STORE_TYPE.ARMOR) {
			id = ShopData.Instance.GetItemID(GamePlay.Instance().SelectArmorShopID);
			isExistItem = GameInven.Instance.IsExistsItem (ItemData.INVEN_TYPE.ARMOR, id);
		}
		
		// An owned item blocks both purchase paths. Otherwise cash buying is always offered, and
		// only gold buying depends on the shop's condition check for the item ID.
		if(isExistItem) {
			SetDisable(BtnCashBuy);
			spriteCashDisable.SetActive(true);
			
			SetDisable(BtnGoldBuy);
			spriteGoldDisable.SetActive(true);
		} else {
			bool isSatisfied = ShopData.Instance.IsSatisfiedCondition(id);
			if(isSatisfied) {
				SetEnable(BtnGoldBuy);
				spriteGoldDisable.SetActive(false);
			} else {
				SetDisable(BtnGoldBuy);
				spriteGoldDisable.SetActive(true);
			}
			
			SetEnable(BtnCashBuy);
			spriteCashDisable.SetActive(false);
		}
	}

	/// <summary>
	/// Disabling turns off both the button script and its collider so it stops taking clicks, and
	/// sets the color tween target to grey; SetEnable reverses all three with white. The object
	/// must carry all three components.
	/// </summary>
	public void SetDisable(GameObject go){
		go.GetComponent<UIButton>().enabled = false;
		go.GetComponent<BoxCollider>().enabled = false;
		go.GetComponent<TweenColor>().to = Color.grey;
	}
	
	public void SetEnable(GameObject go){
		go.GetComponent<UIButton>().enabled = true;
		go.GetComponent<BoxCollider>().enabled = true;
		go.GetComponent<TweenColor>().to = Color.white;
	}
}
