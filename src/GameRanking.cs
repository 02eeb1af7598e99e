using System.Collections.Generic;

/// <summary>
/// Per-map ranking of the player and the player's buddies, asked from the game server.
/// </summary>
public class GameRanking
{
	static GameRanking instance;

	public delegate void OnUpdate(uint mapID, List<RankingInfo> list);

	public class RankingInfo
	{
		public ulong UserID;
		public uint Score;
		public uint Rank;
	}

	public static GameRanking Instance()
	{
		if (instance == null)
			instance = new GameRanking();
		return instance;
	}

	/// <summary>
	/// Calls back with the map's list in rank order (a score of 0 means not ranked yet).
	/// </summary>
	public void GetRankingList(OnUpdate callback, uint mapID)
	{
		NetCallback response = null;
		response = delegate(object[] args)
		{
			callback(ParamsUtil<uint>.GetValue(args[0]), args[1] as List<RankingInfo>);
			return response;
		};
		SingletonEx<NetworkManager>.Instance.RankList(response, null, mapID);
	}
}
