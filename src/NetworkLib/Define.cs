using UnityEngine;
using System;
using NetworkLib;

/**
 * Delegate declarations:
 */
public delegate NetCallback NetCallback(params object[] args);


namespace NetworkLib
{
	/** \addtogroup global
	 *  \{ */
	/** \name NetworkLib global definitions
 	 * This module defines definitions for NetworkLib.
 	 */

	/** Delegate declaration  */
	public delegate void EventHandler();

	/**
	 * Command IDs.
	 */
	[FlagsAttribute]
	public enum SID : ushort
	{
		/// <summary>
		/// SID is marked [Flags], yet these values share bits, so they must be compared whole
		/// rather than tested with HasFlag or bitwise masks. GDMS_CASH (0x0210) contains the
		/// GDMS_ITEM bit 0x0200, and GDMS_RANK (0x0330) contains bits of both GDMS_IMSG (0x0300)
		/// and GDMS_USER (0x0040), minus the 0x0010 bit.
		/// </summary>
		GDMS_CONN	= 0x0100,	///< Service Id for Connection related signal.
		GDMS_USER	= 0x0040,	///< Service Id for User related signal.
		GDMS_ITEM	= 0x0200,	///< Service Id for Item related signal.
		GDMS_CASH	= 0x0210,	///< Service Id for Cash related signal.
		GDMS_PLAY	= 0x0060,	///< Service Id for Play related signal.
		GDMS_IMSG	= 0x0300,	///< Service Id for Instant-Message related signal.
		GDMS_RANK	= 0x0330,	///< Service Id for Online-Rank related signal.
		GDMS_QUES	= 0x0050,	///< Service Id for Quest related signal.
		GDMS_EVNT	= 0x0150	///< Service Id for Event related signal.
	}

	/**
	 * \page CMD_ID IDs and lengths of commands.
	 * \anchor LEN
 	 */
	public static class LEN
	{

		// Lenghth for Connection.
		public enum CONN : int
		{
			LOGIN_REQ			= 16,	///< Size of the \ref SConnLogInReq "LOGIN_REQ" command.
			LOGIN_RESP			= 32,	///< Size of the \ref SConnLogInResp "LOGIN_RESP" command.
			LOGOUT_REQ			= 8,	///< Size of the \ref SConnLogOutReq "LOGOUT_REQ" command.
			/// <summary>
			/// A size of 0 means the command carries no body beyond its header.
			/// </summary>
			LOGOUT_RESP			= 0,	///< Size of the \ref SConnLogOutResp "LOGOUT_RESP" command.
			ALIVE_REQ			= 0,	///< Size of the \ref SConnAliveReq "ALIVE_REQ" command.
			ALIVE_RESP			= 0,	///< Size of the \ref SConnAliveResp "ALIVE_RESP" command.
			
			/// <summary>
			/// DISCONNECT is 1032 bytes, made up of the 1023-byte DATA.DISCONNECT field plus 9
			/// further bytes.
			/// </summary>
			DISCONNECT			= 1032	///< Size of the \ref SConnDisconnect "DISCONNECT" command.
		};

		// Lenghth for User.
		public enum USER : ushort
		{
			USERINFO_REQ		= 8,	///< Size of the \ref SUserUserInfoReq "USERINFO_REQ" command.
			USERINFO_RESP		= 40,	///< Size of the \ref SUserUserInfoResp "USERINFO_RESP" command.
		
			CHARLIST_REQ		= 8,	///< Size of the \ref SUserCharListReq "CHARLIST_REQ" command.
			CHARLIST_RESP		= 16,	///< Size of the \ref SUserCharListResp "CHARLIST_RESP" command.
		
			CHARSELECT_REQ		= 16,	///< Size of the \ref SUserCharSelectReq "CHARSELECT_REQ" command.
			CHARSELECT_RESP		= 16,	///< Size of the \ref SUserCharSelectResp "CHARSELECT_RESP" command.
		
			OPTIONSETTING_REQ	= 16,	///< Size of the \ref SUserOptionSettingReq "OPTIONSETTING_REQ" command.
			OPTIONSETTING_RESP	= 16,	///< Size of the \ref SUserOptionSettingResp "OPTIONSETTING_RESP" command.
		
			LEAVEGAME_REQ		= 16,	///< Size of the \ref SUserLeaveGameReq "LEAVEGAME_REQ" command.
			LEAVEGAME_RESP		= 16,	///< Size of the \ref SUserLeaveGameResp "LEAVEGAME_RESP" command.
		};

		// Length for Item.
		public enum ITEM : ushort
		{
			ITEMLIST_REQ		= 8,	///< Size of the \ref SItemItemListReq "ITEMLIST_REQ" command.
			ITEMLIST_RESP		= 16,	///< Size of the \ref SItemItemListResp "ITEMLIST_RESP" command.
		
			BUYITEM_REQ			= 16,	///< Size of the \ref SItemBuyItemReq "BUYITEM_REQ" command.
			BUYITEM_RESP		= 40,	///< Size of the \ref SItemBuyItemResp "BUYITEM_RESP" command.
		
			BUYCHAR_REQ			= 16,	///< Size of the \ref SItemBuyCharReq "BUYCHAR_REQ" command.
			BUYCHAR_RESP		= 24,	///< Size of the \ref SItemBuyCharResp "BUYCHAR_RESP" command.
		
			BUYCOIN_REQ			= 16,	///< Size of the \ref SItemBuyCoinReq "BUYCOIN_REQ" command.
			BUYCOIN_RESP		= 32,	///< Size of the \ref SItemBuyCoinResp "BUYCOIN_RESP" command.
		
			BUYGAMEMONEY_REQ	= 16,	///< Size of the \ref SItemBuyGameMoneyReq "BUYGAMEMONEY_REQ" command.
			BUYGAMEMONEY_RESP	= 16,	///< Size of the \ref SItemBuyGameMoneyResp "BUYGAMEMONEY_RESP" command.
		
			UPGRADEITEM_REQ		= 24,	///< Size of the \ref SItemUpgradeItemReq "UPGRADEITEM_REQ" command.
			UPGRADEITEM_RESP	= 32,	///< Size of the \ref SItemUpgradeItemResp "UPGRADEITEM_RESP" command.
		
			SELLITEM_REQ		= 24,	///< Size of the \ref SItemSellItemReq "SELLITEM_REQ" command.
			SELLITEM_RESP		= 32,	///< Size of the \ref SItemSellItemResp "SELLITEM_RESP" command.
		
			EQUIPITEM_REQ		= 24,	///< Size of the \ref SItemEquipItemReq "EQUIPITEM_REQ" command.
			EQUIPITEM_RESP		= 24,	///< Size of the \ref SItemEquipItemResp "EQUIPITEM_RESP" command.
			
			/// <summary>
			/// The recharge and compose sizes carry no struct reference, unlike the other entries.
			/// </summary>
			RECHARGECOIN_REQ	= 8,
			RECHARGECOIN_RESP	= 16,
			
			COMPOSEITEM_REQ		= 32,
			COMPOSEITEM_RESP	= 64,

		};

		// Length for Cash.
		public enum CASH : ushort
		{
			CHECKRECEIPT_REQ	= 32,	///< Size of the \ref SCashCheckReceiptReq "CHECKRECEIPT_REQ" command.
			CHECKRECEIPT_RESP	= 40,	///< Size of the \ref SCashCheckReceiptResp "CHECKRECEIPT_RESP" command.
		
			CHARGECASH_REQ		= 24,	///< Size of the \ref SCashChargeCashReq "CHARGECASH_REQ" command.
			CHARGECASH_RESP		= 32,	///< Size of the \ref SCashChargeCashResp "CHARGECASH_RESP" command.
		
			CREATEORDERID_REQ	= 24,	///< Size of the \ref SCashCreateOrderIDReq "CREATEORDERID_REQ" command.
			CREATEORDERID_RESP	= 16,	///< Size of the \ref SCashCreateOrderIDResp "CREATEORDERID_RESP" command.
		};

		// Length for Play.
		public enum GAME : ushort
		{
			GAMESTART_REQ		= 16,	///< Size of the \ref SGameGameStartReq "GAMESTART_REQ" command.
			GAMESTART_RESP		= 24,	///< Size of the \ref SGameGameStartResp "GAMESTART_RESP" command.
		
			GAMEEND_REQ			= 40,	///< Size of the \ref SGameGameEndReq "GAMEEND_REQ" command.
			GAMEEND_RESP		= 40,	///< Size of the \ref SGameGameEndResp "GAMEEND_RESP" command.
		
			REWARD_REQ			= 16,	///< Size of the \ref SGameRewardReq "REWARD_REQ" command.
			REWARD_RESP			= 32,	///< Size of the \ref SGameRewardResp "REWARD_RESP" command.

			
		};

		// Length for Instant-Message.
		public enum IMSG : int
		{
			BUDDYLIST_REQ		= 16,	///< Size of the \ref SIMsgBuddyListReq "BUDDYLIST_REQ" command.
			BUDDYLIST_RESP		= 16,	///< Size of the \ref SIMsgBuddyListResp "BUDDYLIST_RESP" command.
		
			ADDBUDDIES_REQ		= 16,	///< Size of the \ref SIMsgAddBuddyListReq "ADDBUDDIES_REQ" command.
			ADDBUDDIES_RESP		= 16,	///< Size of the \ref SIMsgAddBuddyListResp "ADDBUDDIES_RESP" command.
		
			INVITEBUDDY_REQ		= 8,	///< Size of the \ref SIMsgInviteBuddyReq "INVITEBUDDY_REQ" command.
			INVITEBUDDY_RESP	= 40,	///< Size of the \ref SIMsgInviteBuddyResp "INVITEBUDDY_RESP" command.
		
			HELPBUDDY_REQ		= 16,	///< Size of the \ref SIMsgHelpBuddyReq "HELPBUDDY_REQ" command.
			HELPBUDDY_RESP		= 24,	///< Size of the \ref SIMsgHelpBuddyResp "HELPBUDDY_RESP" command.
		
			POSTLIST_REQ		= 16,	///< Size of the \ref SIMsgPostListReq "POSTLIST_REQ" command.
			/// <summary>
			/// At 20 bytes, POSTLIST_RESP is the only size here that is not a multiple of 8.
			/// </summary>
			POSTLIST_RESP		= 20,	///< Size of the \ref SIMsgPostListResp "POSTLIST_RESP" command.
		
			SENDKERONSTAR_REQ	= 16,	///< Size of the \ref SIMsgSendKeronStarReq "SENDKERONSTAR_REQ" command.
			SENDKERONSTAR_RESP	= 24,	///< Size of the \ref SIMsgSendKeronStarResp "SENDKERONSTAR_RESP" command.
		
			RECVPOST_REQ		= 24,	///< Size of the \ref SIMsgRecvPostReq "RECVPOST_REQ" command.
			RECVPOST_RESP		= 40,	///< Size of the \ref SIMsgRecvPostResp "RECVPOST_RESP" command.
		
			RECVPOSTALL_REQ		= 8,	///< Size of the \ref SIMsgRecvPostAllReq "RECVPOSTALL_REQ" command.
			RECVPOSTALL_RESP	= 24,	///< Size of the \ref SIMsgRecvPostAllResp "RECVPOSTALL_RESP" command.
		
			LETTERLIST_REQ		= 8,	///< Size of the \ref SIMsgLetterListReq "LETTERLIST_REQ" command.
			LETTERLIST_RESP		= 16	///< Size of the \ref SIMsgLetterListResp "LETTERLIST_RESP" command.
		};

		// Length for Online-Rank.
		public enum RANK : int
		{
			RANKLIST_REQ		= 24,	///< Size of the \ref SRankRankListReq "RANKLIST_REQ" command.
			RANKLIST_RESP		= 16,	///< Size of the \ref SRankRankListResp "RANKLIST_RESP" command.
		
			UPDATERANKLIST_REQ	= 24,	///< Size of the \ref SRankUpdateRankListReq "UPDATERANKLIST_REQ" command.
			UPDATERANKLIST_RESP	= 24,	///< Size of the \ref SRankUpdateRankListResp "UPDATERANKLIST_RESP" command.
		
			PREVRANKLIST_REQ	= 16,	///< Size of the \ref SRankPrevRankListReq "PREVRANKLIST_REQ" command.
			PREVRANKLIST_RESP	= 16,	///< Size of the \ref SRankPrevRankListResp "PREVRANKLIST_RESP" command.
		
			CLEARMAPLIST_REQ	= 8,	///< Size of the \ref SRankClearMapListReq "CLEARMAPLIST_REQ" command.
			CLEARMAPLIST_RESP	= 16	///< Size of the \ref SRankClearMapListResp "CLEARMAPLIST_RESP" command.
		};

		// Length for Quest.
		public enum QUEST : int
		{
			QUESTLIST_REQ		= 16,	///< Size of the \ref SQuesQuestListReq "QUESTLIST_REQ" command.
			QUESTLIST_RESP		= 16,	///< Size of the \ref SQuesQuestListResp "QUESTLIST_RESP" command.
		
			UPDATEQUEST_REQ		= 24,	///< Size of the \ref SQuesUpdateQuestReq "UPDATEQUEST_REQ" command.
			UPDATEQUEST_RESP	= 24,	///< Size of the \ref SQuesUpdateQuestResp "UPDATEQUEST_RESP" command.
		
			COMPLETEQUEST_REQ	= 16,	///< Size of the \ref SQuesCompleteQuestReq "COMPLETEQUEST_REQ" command.
			COMPLETEQUEST_RESP	= 40	///< Size of the \ref SQuesCompleteQuestResp "COMPLETEQUEST_RESP" command.
		};

		// Length for Event.
		public enum EVENT : int
		{
			USECOUPON_REQ		= 32,	///< Size of the \ref SEvntUseCouponReq "USECOUPON_REQ" command.
			USECOUPON_RESP		= 16,	///< Size of the \ref SEvntUseCouponResp "USECOUPON_RESP" command.
		};

		/** Length for Reserved. */
		public static class RESERVED
		{
			/// <summary>
			/// RESERVED holds the widths of padding or spare fields inside a command; for example,
			/// LOGIN_RESP has 2 reserved bytes.
			/// </summary>
			public const ushort LOGIN_RESP = 2;
		};

		/** Length for Data. */
		public static class DATA
		{
			/// <summary>
			/// GAMEEND_REQ gives 16 of its 40 bytes to this field.
			/// </summary>
			public const ushort GAMEEND_REQ		= 16;
			/// <summary>
			/// 1023 is the width of the payload field inside the 1032-byte DISCONNECT command.
			/// </summary>
			public const ushort DISCONNECT		= 1023;
			
			public const ushort ADDBUDDIES_REQ	= 16;
			
			public const ushort ITEMLIST_REQ	= 24;
			
			public const ushort USED_ITEM_REQ	= 16;
			
			public const ushort QUEST_REQ		= 16;
			
			public const ushort QUEST_ITEM_REQ	= 32;
			
			/// <summary>
			/// LETTERLIST_RESP is 64 bytes here, while the LETTERLIST_RESP command in IMSG is 16,
			/// so this is the width of one field or one record rather than the whole response.
			/// </summary>
			public const ushort LETTERLIST_RESP	= 64;
		};
	}

/** \} */
/** \} */
}
