/*
 * Loads option table rows and exposes per-ID lookups that return an empty string or 0 when an ID
 * has no row. Load reads the table first, then InitOptionTable makes one pass over Keys. That pass
 * sorts enabled banner rows into a notice list and a lobby banner list, and the index-based
 * getters read those lists. TenToBinary is a separate formatting helper that shares no state with
 * the rest.
 */
using System;
using UnityEngine;
using MessagePack;
using MessagePack.Resolvers;

public class OptionData : GameData<OptionData>
{
	#region OPTION_TYPE 2개 LOBBY POPUP 배너 URL 등록, 
	public enum OPTION_TYPE
	{
		VARIABLE			= 1,
		LOBBY_BANNER_URL	= 2,//Lobby Banner
		POPUP_BANNER_URL	= 3,//Message
	}
	#endregion

	#region OPTION_PAGE Table Index
	public enum OPTION
	{
		VERSION 			= 10001,		// address IOS,Android
		BGM_VOLUME			= 10002,		//bgm 기본볼륨
		BULLET_VOLUME  		= 10003, 		//이펙트 기본볼륨

		AIR_ATTACK_DAMAGE	= 10024,		// 공중 어택 데미지
		AIR_ATTACK_RANGE  	= 10025, 		// 공중 어택 범위
		PUSH_TOKEN_URL		= 10026,		// 푸시 토큰 등록 주소
	}
	#endregion

	public const int MASK02 = 1;

	static public byte BannerUseFlag = 0x00;

	/// <summary>
	/// Guards InitOptionTable so the lists and counters are filled once per instance; nothing here
	/// resets it, so a later Load does not rebuild them.
	/// </summary>
	bool InitComplete = false;

	public string[] NoticeURLList;
	public int NoticeCnt = 0;

	/// <summary>
	/// BannerURLList and BannerIDList are parallel: slot i of each comes from the same table row,
	/// and only slots below BannerCnt are filled.
	/// </summary>
	public string[] BannerURLList;
	public uint[] BannerIDList;
	public int BannerCnt = 0;

	public OptionData()
	{
	}

	#region Load
	public class Data : Record<Data>
	{
		public uint Type { get; private  set; }
		public uint Use { get; private set; }

		public string Name { get; private  set; }
		public string Value { get; private  set; }
		public string OpenURL { get; private set; }

		public string Desc { get; private  set; }
	}

	/// <summary>
	/// The table read must come first because InitOptionTable enumerates Keys and reads each row.
	/// </summary>
	public override void Load()
	{
		#region Option Data Bin
		{
			Load("Tables/OptionTable");
		}
		#endregion
		InitOptionTable();

	}
	#endregion

	#region Get
	public string GetValue(OPTION type)
	{
		Data Opt = GetData((uint)type);

		if (Opt != null)
		{
			return Opt.Value;
		}
		return System.String.Empty;
	}

	public string GetValue(uint ID)
	{
		return isExists(ID) ? GetData(ID).Value : System.String.Empty;
	}

	public string GetOpenURL(uint ID)
	{
		return isExists(ID) ? GetData(ID).OpenURL : System.String.Empty;
	}



	public uint GetType(uint ID)
	{
		return isExists(ID) ? GetData(ID).Type : 0;
	}

	public uint GetUse(uint ID)
	{
		return isExists(ID) ? GetData(ID).Use : 0;
	}



	/// <summary>
	/// Valid indexes run from 0 to NoticeCnt - 1; slots above that up to 9 hold null.
	/// </summary>
	public string GameNoticeURL(int index)
	{
		return NoticeURLList[index];
	}

	public string GetBannerURL(int index)
	{
		return BannerURLList[index];
	}
	public uint GetBannerID(int index)
	{
		return BannerIDList[index];
	}

	#endregion

	//============================================================================
	private void InitOptionTable()
	{
		if(InitComplete)	return;

		// Each list has room for ten entries, filled in Keys enumeration order.
		NoticeURLList = new string[10];
		BannerURLList = new string[10];
		BannerIDList = new uint[10];

		foreach (uint id in Keys)
		{
			uint type = GetType( id );

			// Only rows whose Use is exactly 1 are listed; type 3 feeds the notice list, type 2
			// the lobby banner list, and other types are skipped.
			if ( type == (uint)OPTION_TYPE.POPUP_BANNER_URL && GetUse(id) == 1 )
			{
				NoticeURLList[NoticeCnt] = GetValue( id );
				++NoticeCnt;
			}

			if ( type == (uint)OPTION_TYPE.LOBBY_BANNER_URL && GetUse(id) == 1 )
			{
				BannerIDList[BannerCnt] = id;
				BannerURLList[BannerCnt] = GetValue( id );
				++BannerCnt;
			}
		}
		InitComplete = true;
	}
	//============================================================================
	public string TenToBinary (int n)
	{
		string str = string.Empty;

		for (int i = 0;i < 32;i++)
		{
			int k = n & 1;
			str = k + str;
			n >>= 1;
		}

		int first = str.IndexOf("1");
		str = first < 0 ? "0" : str.Substring(first);
		
		return str;
	}
} // public class OptionData : GameData<OptionData>
