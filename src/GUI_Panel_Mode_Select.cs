using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game mode popup. It shows the infinity mode's ranking and starts that mode.
/// </summary>
public class GUI_Panel_Mode_Select : MonoBehaviour
{
	public GameObject goRankingList;	// RankingList
	public MapID btnGameStart;			// MapID of type GameStartButton

	private List<GameRanking.RankingInfo> rankingList;

	/// <summary>
	/// A reply that came while the popup was still hidden is shown when it opens.
	/// </summary>
	void OnEnable()
	{
		if (rankingList != null)
		{
			goRankingList.SendMessage("UpdateItemList", rankingList);
		}
	}

	/// <summary>
	/// Ranking reply for the infinity map (Lobby_Home asks for it when the popup opens); the start
	/// button takes that map.
	/// </summary>
	public void UpdateList(uint mapID, List<GameRanking.RankingInfo> list)
	{
		btnGameStart.SetMapValue(mapID);

		rankingList = list;
		if (gameObject.activeInHierarchy)
		{
			goRankingList.SendMessage("UpdateItemList", rankingList);
		}
	}
}
