/*
 * Shows in-game HUD values on the UILabel of the same GameObject, chosen each frame by LabelType.
 * The values cover round, score, gold, elapsed time, boss name, fury percentage, mission message,
 * reward gold, top score, an item count and a shop item's gold price. Update rebuilds the text
 * from GamePlay and other singletons every frame, so unknown types, or cases that set nothing,
 * clear the label.
 */
using UnityEngine;

public class GUI_Label_InGame : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this._label = base.gameObject.GetComponent<UILabel>();
		if (this._label == null)
		{
			return;
		}
		string text = string.Empty;
		switch (this.LabelType)
		{
		case 1:
			// Round 0 shows nothing.
			if (GamePlay.Instance().CurrentRoundCount != 0u)
			{
				if (GamePlay.InfinityMode)
				{
					text = GamePlay.Instance().CurrentRoundCount.ToString();
				}
				else
				{
					text = GamePlay.Instance().CurrentRoundCount.ToString();
				}
			}
			break;
		case 2:
			text = GamePlay.Instance().Score.ToString();
			break;
		case 3:
{
			int gold = (int)GamePlay.Instance().Gold;
			text = gold.ToString();
			break;
		}
		case 4:
			// The timer only advances and formats while there is no result yet. It also
			// writes the elapsed time back into GamePlay and stores the string as the result time.
			if (GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.NONE)
			{
				// The elapsed time is measured from GameStartTime. For example, 125.7 s gives 2
				// minutes and 5 seconds, and each part is padded to two digits, giving "time
				// 02:05".
				GamePlay.Instance().GameAccumTime = Time.time - GamePlay.Instance().GameStartTime;
				int minutes = (int)GamePlay.Instance().GameAccumTime / 60;
				string minutesText;
				if (minutes < 10)
				{
					if (minutes == 0)
					{
						minutesText = "00";
					}
					else
					{
						minutesText = "0" + minutes;
					}
				}
				else
				{
					minutesText = minutes.ToString();
				}
				int seconds = (int)GamePlay.Instance().GameAccumTime % 60;
				string secondsText;
				if (seconds < 10)
				{
					if (seconds == 0)
					{
						secondsText = "00";
					}
					else
					{
						secondsText = "0" + seconds;
					}
				}
				else
				{
					secondsText = seconds.ToString();
				}
				text = "time " + minutesText + ":" + secondsText;
				GamePlay.Instance().strResultTime = text;
			}
			break;
		case 5:
			text = GamePlay.Instance().CurrentBossName;
			break;
		case 6:
		{
			// The cast to uint drops any fraction before the percent sign is added.
			uint fury = (uint)GamePlay.Instance().FuryEnergy;
			text = fury.ToString() + "%";
			break;
		}
		case 7:
			text = GamePlay.Instance().MissionMessage;
			break;
		case 8:
			break;
		case 9:
			text = GamePlay.Instance().RewardGold.ToString();
			break;
		case 10:
			text = GamePlay.Instance().TopScore.ToString();
			break;
		case 11:
			text = SingletonCShap<GameInven>.Instance.GetChangeCharItemCount().ToString();
			break;
		case 12:
			text = SingletonCShap<ShopData>.Instance.GetStringShopItemPrice(40003u, ShopData.SALEMETHOD.Gold);
			break;
		}
		this._label.text = text;
	}

	public int LabelType;

	private UILabel _label;
}
