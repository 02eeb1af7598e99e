using UnityEngine;

/// <summary>
/// Result screen labels, rebuilt every frame.
/// </summary>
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
		string empty = string.Empty;
		switch (this.LabelType)
		{
		case 1:
			if (GamePlay.Instance().CurrentRoundCount != 0u)
			{
				// The absolute round number adds up three parts: completed clears times the stages
				// times the rounds per stage, plus the current map's offset, plus the current
				// round.
				uint num = GamePlay.Instance().ClearCount * (GamePlay.Instance().FinalStageCount * GamePlay.Instance().FinalRoundCount);
				// Map resource IDs are taken to start at 1001, so that map is stage 0.
				uint num2 = SingletonCShap<MapData>.Instance.GetResID(SceneManager.GetMapManagerScript().CurrentMapIndex) - 1001u;
				uint num3 = (uint)(num + (GamePlay.Instance().CurrentRoundCount + num2 * GamePlay.Instance().FinalRoundCount));
				empty = "Round " + num3;
			}
			break;
		case 2:
			empty = "Score " + GamePlay.Instance().Score;
			break;
		case 3:
{
			int num4 = (int)GamePlay.Instance().Gold;
			empty = "GOLD: " + num4;
			break;
		}
		case 4:
			empty = GamePlay.Instance().timeScore.ToString();
			break;
		case 5:
			empty = GamePlay.Instance().GetTotalScore().ToString();
			break;
		case 6:
			empty = GamePlay.Instance().LevelScore.ToString();
			break;
		case 7:
			empty = "LV." + GamePlay.Instance().GetPlayerLevel();
			break;
		case 8:
{
			uint rewardGold = GamePlay.Instance().RewardGold;
			empty = rewardGold.ToString();
			break;
		}
		}
		this._label.text = empty;
	}

	public int LabelType;

	private UILabel _label;
}
