/*
 * Fills one ranking row: rank and score labels, the UserID component on the same object, and
 * optionally a highlight colour and background sprite.
 */
using UnityEngine;
using System;

public class Rank : MonoBehaviour
{
	public UILabel	rank;
	public UILabel	score;
	public UISprite background;

	internal void SetRankValue(GameRanking.RankingInfo rankData)
	{
		string rankValue = "-";
		string scoreValue = "-";
		UInt64 userId = 0;

		if(rankData != null) {
			// A null entry or a score of zero shows dashes; the user id is still passed on, and is
			// 0 for null.
			if(rankData.Score > 0) {
				rankValue = string.Format("{0,2:G} 위", rankData.Rank);
				scoreValue = rankData.Score.ToString();
			}

			userId = rankData.UserID;
		}
		
		if (rank != null) {
			rank.text = rankValue;
		}

		if (score != null) {
			score.text = scoreValue;
		}

		UserID uid = GetComponent<UserID>();
		if(uid != null) {
			uid.SetUserID(userId);
		}
	}

	internal void SetSpecialRankColor(string color)
	{
		if(background != null && color != null) {
			// The colour string is a format with {0}, such as "[FFFFFF]{0}[-]"; old colour tags
			// are stripped first so they do not stack.
			string rankStr = NGUITools.StripSymbols(rank.text);

			rank.text = string.Format(color, rankStr);
		}
	}

	internal void SetSpecialBackground(string spriteName)
	{
		if(background != null && spriteName != null) {
			background.spriteName = spriteName;
			background.MakePixelPerfect();
		}
	}
}
