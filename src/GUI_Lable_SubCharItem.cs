/*
 * Fills a UILabel in a list row from a ranking entry or from a friend or owned-mercenary slot,
 * with ItemType choosing the column. UpdateItem is the public entry point, and bFriend switches
 * its source between GameNetwork.FriendList and the mercenary inventory in GameInven. The private
 * UpdateRankingInfo returns without changing the label when the entry is null or the user cannot
 * be found.
 */
using UnityEngine;

public class GUI_Lable_SubCharItem : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void UpdateRankingInfo(GameRanking.RankingInfo rankingInfo)
	{
		this._label = base.gameObject.GetComponent<UILabel>();
		if (this._label == null || rankingInfo == null)
		{
			return;
		}
		string text = string.Empty;
		switch (this.ItemType)
		{
		case 0:
		{
			GameUsers.GameUserInfo gameUserInfo = null;
			if (GameUsers.Instance().FindGameUserInfo(rankingInfo.UserID, ref gameUserInfo))
			{
				text = gameUserInfo.CharID.ToString();
			}
			else
			{
				return;
			}
			break;
		}
		case 1:
		{
			GameUsers.AppUserInfo appUserInfo = GameUsers.Instance().FindAppUserInfo(rankingInfo.UserID);
			if (appUserInfo != null)
			{
				text = appUserInfo.NickName;
			}
			else
			{
				return;
			}
			break;
		}
		case 2:
			// A score of 0 shows "-" instead of a rank. The player's own row is wrapped in the
			// [FFFFFF]...[-] colour markup.
			text = ((rankingInfo.Score != 0u) ? rankingInfo.Rank.ToString() : "-");
			if (rankingInfo.UserID == GameUsers.Instance().PlayerGameID)
			{
				text = string.Format("[FFFFFF]{0}[-]", text);
			}
			break;
		case 3:
			text = rankingInfo.Score.ToString();
			break;
		case 5:
			break;
		}
		this._label.text = text;
	}

	public void UpdateItem(int idx)
	{
		string text = string.Empty;
		this._label = base.gameObject.GetComponent<UILabel>();
		if (this._label == null)
		{
			return;
		}
		switch (this.ItemType)
		{
		case 0:
			if (this.bFriend)
			{
				text = GameNetwork.Instance().FriendList[idx].CharType.ToString();
			}
			else
			{
				text = CharacterData.Instance().GetCharType(SingletonCShap<GameInven>.Instance.GetItemID(ItemData.INVEN_TYPE.MERCENARY, idx)).ToString();
			}
			break;
		case 1:
			if (this.bFriend)
			{
				text = GameNetwork.Instance().FriendList[idx].Name;
			}
			else
			{
				text = SingletonCShap<GameInven>.Instance.GetItemName(ItemData.INVEN_TYPE.MERCENARY, idx);
			}
			break;
		case 2:
			// The shown position is one-based, so row index 0 shows 1. Only friend rows display
			// it.
			idx++;
			if (this.bFriend)
			{
				text = idx.ToString();
			}
			break;
		case 3:
			if (this.bFriend)
			{
				text = GameNetwork.Instance().FriendList[idx].Score.ToString();
			}
			break;
		case 4:
			if (!this.bFriend)
			{
				// This column reads GameNetwork.MercenaryList, not the GameInven inventory used by
				// the other mercenary columns.
				if (GameNetwork.Instance().MercenaryList[idx].bUse)
				{
					text = "Use";
				}
				else
				{
					text = "Have";
				}
			}
			break;
		case 5:
			if (this.bFriend)
			{
				text = "Lv." + GameNetwork.Instance().FriendList[idx].Level;
			}
			else
			{
				// The mercenary level is the larger of the stored level and the level ExpData
				// derives from its exp.
				uint itemLevel = SingletonCShap<GameInven>.Instance.GetItemLevel(ItemData.INVEN_TYPE.MERCENARY, idx);
				uint itemExp = SingletonCShap<GameInven>.Instance.GetItemExp(ItemData.INVEN_TYPE.MERCENARY, idx);
				uint level = SingletonCShap<ExpData>.Instance.GetLevel(itemExp);
				if (level > itemLevel)
				{
					itemLevel = level;
				}
				text = "Lv." + itemLevel;
			}
			break;
		}
		this._label.text = text;
	}

	public int ItemType;

	public bool bFriend;

	private UILabel _label;
}
