/*
 * Shows result-screen values from GamePlay on the same GameObject's UILabel, chosen each frame by
 * LabelType. Unmatched types clear the label.
 */
using UnityEngine;

public class GUI_Label_Result : MonoBehaviour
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
			if (GamePlay.Instance().CurrentRoundCount != 0u)
			{
				// This is the absolute round number: each clear adds FinalStageCount *
				// FinalRoundCount rounds, and the map's resource id above 1001 counts whole
				// stages. With 5 stages of 10 rounds, 1 clear, resource id 1003 and round 4, the
				// result is 50 + 4 + 2 * 10 = 74.
				uint clearedRounds = GamePlay.Instance().ClearCount * (GamePlay.Instance().FinalStageCount * GamePlay.Instance().FinalRoundCount);
				uint mapStage = SingletonCShap<MapData>.Instance.GetResID(SceneManager.GetMapManagerScript().CurrentMapIndex) - 1001u;
				uint round = clearedRounds + (GamePlay.Instance().CurrentRoundCount + mapStage * GamePlay.Instance().FinalRoundCount);
				text = "Round " + round;
			}
			break;
		case 2:
			text = "Score " + GamePlay.Instance().Score;
			break;
		case 3:
{
			int gold = (int)GamePlay.Instance().Gold;
			text = "GOLD: " + gold;
			break;
		}
		case 4:
			text = GamePlay.Instance().timeScore.ToString();
			break;
		case 5:
			text = GamePlay.Instance().GetTotalScore().ToString();
			break;
		case 6:
			text = GamePlay.Instance().LevelScore.ToString();
			break;
		case 7:
			text = "LV." + GamePlay.Instance().GetPlayerLevel();
			break;
		case 8:
{
			uint rewardGold = GamePlay.Instance().RewardGold;
			text = rewardGold.ToString();
			break;
		}
		}
		this._label.text = text;
	}

	public int LabelType;

	private UILabel _label;
}
