/*
 * Defines the request and reply structs for the network messages, grouped by message name. Every
 * request struct carries an ID field and every reply struct carries a Ret field. Some replies nest
 * the shared player or item structs. Instance() creates one NetMsg on first use and returns that
 * cached object afterwards.
 */
using UnityEngine;

public class NetMsg : MonoBehaviour {
	
	private static NetMsg instance = null;
	
	public static NetMsg Instance() {
		// Creates the object on first use only; later calls return the stored one.
		if( instance == null ) {
			instance = new NetMsg();
		}
		return instance;
	}
	
	#region Packet Define
	
		public struct sReq_
		{
			public int ID;
		};
		public struct sRpy_
		{
			public int Ret;
		};
		
		public struct sPlayer
		{
			public int	MainCharType;
			public int	DamageLevel;
			public int	MoveSpeedLevel;
			public int	ShotSpeedLevel;
			public int 	Score;
			public int	Gold;
			public int	Cash;
			public int	KernStar;
		};
		public struct sItem
		{
			public int TypeG;
			public int KeroShield;
			public int RapidCool;
			public int AngolMois;
			public int Pass10Round;
			public int ChangeChar;
		};
		
		
		/////////////////////////////////////////////
		//
		//MercenaryList
		public struct sReq_MercenaryList
		{
			public int ID;
		};
		public struct sRpy_MercenaryList
		{
			public int Ret;
			/// <summary>
			/// The mercenary list reply carries an array of entries; the constant below sets a
			/// limit of 10.
			/// </summary>
			public sMercenaryList[] MercenaryList;
		};
		
		public struct sMercenaryList
		{
			public int CharType;
			public string Name;
			public int	Level;
			public bool bUse;
		};
		
		public const int MAX_MERCENARY_LIST = 10;
	
		/////////////////////////////////////////////
		//
		//UserInfo
		public struct sReq_UserInfo
		{
			public int ID;
		};
		public struct sRpy_UserInfo
		{
			public int		Ret;
			/// <summary>
			/// Embeds the shared player struct, so the user info reply includes the level, score,
			/// gold and cash fields.
			/// </summary>
			public sPlayer	Player;
		};
		
		
		/////////////////////////////////////////////
		//
		//MyItem
		public struct sReq_MyItem
		{
			public int ID;
		};
		public struct sRpy_MyItem
		{
			public int 	Ret;
			/// <summary>
			/// Embeds the shared item struct with one int field per item kind.
			/// </summary>
			public sItem	Item;
		};
		
		
		/////////////////////////////////////////////
		//
		//CreatChar
		public struct sReq_CreatChar
		{
			/// <summary>
			/// CreatChar has only a request struct; no reply struct is defined for it.
			/// </summary>
			public int ID;
			public int MainCharType;
		};
		
		
		
		/////////////////////////////////////////////
		//
		//WeaponUpgrade
		public struct sReq_WeaponUpgrade
		{
			public int ID;
		};
		public struct sRpy_WeaponUpgrade
		{
			public int Ret;
		};
		
		
		
		/////////////////////////////////////////////
		//
		//ItemBuy
		public struct sReq_ItemBuy
		{
			public int ID;
			public int ItemType;		//0:Item, 1:RandomItem
		};
		public struct sRpy_ItemBuy
		{
			public int Ret;
		};
		
		
		/////////////////////////////////////////////
		//
		//GameResult
		public struct sReq_GameResult
		{
			public int ID;
			public int Score;
			public int Gold;
		};
		public struct sRpy_GameResult
		{
			public int Ret;
		};
		
		
		
		/////////////////////////////////////////////
		//
		//팩키지 구매
		public struct sRpy_MercenaryBuy
		{
			public int Ret;
			/// <summary>
			/// Unlike the other replies, this one carries a Type field next to Ret.
			/// </summary>
			public int Type;
		};
		
		public struct sReq_MercenaryBuy
		{
			public int ID;
		};
		#endregion

	

}
