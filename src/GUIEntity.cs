/*
 * Base class for lobby GUI panels. Awake caches the Lobby_Home found on the nearest parent UIRoot.
 * CheckGameMoney checks whether the player can afford a shop item. When they cannot, it shows an
 * OK/Cancel notice whose OK button calls BuyCrystal or BuyGameMoney, and those open store popups
 * through the cached Lobby_Home.
 */
using UnityEngine;

public class GUIEntity : MonoBehaviour
{
	/// <summary>
	/// Static, so every GUIEntity shares it. Each Awake that finds a UIRoot overwrites it, and it
	/// stays null if none ever does.
	/// </summary>
	protected static Lobby_Home lobbyHome;
	
	void Awake()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		
		if (root != null)
		{
			lobbyHome = root.gameObject.GetComponent<Lobby_Home>();
		}
	}

	void Start ()
	{				
	}
	
	void Update ()
	{		

	}
	
	public virtual void OnOpen()
	{		
	}
	
	public virtual void OnClose()
	{		
	}

	/// <summary>
	/// Returns true when the purchase may go ahead. Cash items pass without any check here, and an
	/// unknown sale method logs an error and returns false.
	/// </summary>
	public bool CheckGameMoney(uint uiShopID)
	{
		ShopData.SALEMETHOD sm = SingletonCShap<ShopData>.Instance.GetSaleMethod(uiShopID);
		switch(sm)
		{
		case ShopData.SALEMETHOD.Cash:
			break;
		case ShopData.SALEMETHOD.Crystal:
			int nCash = SingletonCShap<ShopData>.Instance.GetShopItemPrice(uiShopID, ShopData.SALEMETHOD.Crystal);
			if( !GameUsers.Instance().PlayerGameInfo.CanBuyWithCrystal((uint)nCash))
			{
				// BuyCrystal runs only if the player presses OK. Either way this call returns
				// false at once.
				SingletonEx<NoticeManager>.Instance.ShowOkOrCancel( SingletonCShap<MessageData>.Instance.GetMessage(20005), BuyCrystal, null );
				return false;
			}
			break;
		case ShopData.SALEMETHOD.Gold:
			int nGold = SingletonCShap<ShopData>.Instance.GetShopItemPrice(uiShopID, ShopData.SALEMETHOD.Gold);
			if( !GameUsers.Instance().PlayerGameInfo.CanBuyWithGameMoney((uint)nGold))
			{
				SingletonEx<NoticeManager>.Instance.ShowOkOrCancel( SingletonCShap<MessageData>.Instance.GetMessage(20004), BuyGameMoney, null );
				return false;
			}
			break;
		default:
			Debug.LogError("Cannot buy item (ShopID : " + uiShopID + ", SaleMethod : " + sm + ")" );
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Depends on lobbyHome having been set by some instance's Awake.
	/// </summary>
	public void BuyCrystal()
	{
		lobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_CASH);        
	} 

	public void BuyGameMoney()
	{
		lobbyHome.ShowPopup(Lobby_Home.POPUP.STORE_GOLD);
	}

}
