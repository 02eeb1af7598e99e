/*
 * Lays out ranking rows under this object when MapID forwards a list through UpdateItemList. The
 * first maxShowRanking rows show list entries or blanks, and one extra row at index maxShowRanking
 * shows the player's own entry. Rows are created on first use and reused afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingList : MonoBehaviour
{
	public enum ViewType
	{ 
		Special = 0, 
	}

	public enum MyRankViewType
	{ 
		Normal = 0, 
		Special, 
	}

	public GameObject rankObject;
	public List<GameObject> rankingList;

	public int maxShowRanking;
	public int startPosY;
	public int offsetY;
	public int specialOffsetY;

	public ViewType viewType;
	public MyRankViewType myRankView;

	public string specialColor = "[FFFFFF]{0}[-]";
	public string specialBackground = null;

	private void UpdateItemList(List<GameRanking.RankingInfo> rankList)
	{
		if(rankingList == null) {
			rankingList = new List<GameObject>();
		}

		GameRanking.RankingInfo blankRankData = new GameRanking.RankingInfo();
		GameRanking.RankingInfo rowRankData = null;

		for(int i = 0 ; i < maxShowRanking ; ++i) {
			rowRankData = i < rankList.Count ? rankList[i] : blankRankData;
			SetRankingData(i, rowRankData);
		}

		int myRankIdx = rankList.FindIndex(rankInfo => rankInfo.UserID == GameUsers.Instance().PlayerGameID);
		// FindIndex gives -1 when the player is absent, which falls back to the blank entry.
		rowRankData = myRankIdx < rankList.Count && myRankIdx >= 0 ? rankList[myRankIdx] : blankRankData;
		
		SetRankingData(maxShowRanking, rowRankData, true);
	}

	private void SetRankingData(int idx, GameRanking.RankingInfo rankData, bool isSpecial = false)
	{
		GameObject row = null;
		if(idx < rankingList.Count) {
			row = rankingList[idx];
		} else {
			row = NGUITools.AddChild(gameObject, rankObject);

			Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(row.transform);
			// The y position is startPosY - idx * (row height + offsetY), lowered by
			// specialOffsetY for the player's row; with a height of 40, offsetY 5 and startPosY 0,
			// row 2 sits at -90. Position is only set when the row is created.
			row.transform.localPosition = new Vector3(0, -idx * (bound.size.y + offsetY) - (isSpecial ? specialOffsetY : 0) + startPosY);

			rankingList.Add(row);
		}

		
		Rank rankObj = row.GetComponent<Rank>();
		if(rankObj != null) {
			rankObj.SetRankValue(rankData);
		}

		if(isSpecial && myRankView == MyRankViewType.Special) {
			rankObj.SetSpecialBackground(specialBackground);
			rankObj.SetSpecialRankColor(specialColor);
			// The player's score is stored as GamePlay's TopScore.
			GamePlay.Instance().TopScore = rankData.Score;
		}
	}
}
