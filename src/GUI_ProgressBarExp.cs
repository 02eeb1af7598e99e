/*
 * Sets a UISlider to show progress within the current level, for either a mercenary or the player,
 * using ExpData's cumulative experience thresholds. The fraction is computed as (exp − threshold
 * of level) / (threshold of next level − threshold of level). The player version can also shrink a
 * secondary foreground bar to show the experience held before the latest gain.
 */
using UnityEngine;

public class GUI_ProgressBarExp : MonoBehaviour 
{
	public GameObject PreForeground;
	public GameObject Background;
	public GameObject Foreground;
	public GameObject PercentLabel;
	
	void	Start () 
	{
		
	}
	
	void	Update () 
	{
		
	}
	
	public void		SetMercenaryExp(uint pExp, uint pLevel)
	{
		uint curLevelExp = SingletonCShap<ExpData>.Instance.GetExp(pLevel);
		uint toLevelExp = SingletonCShap<ExpData>.Instance.GetExp(pLevel + 1);
		
		float sliderValue = 0.0f;
		if (curLevelExp + pExp > 0)
		{
			// For example, thresholds of 100 and 200 with 150 experience give (150 − 100) / (200 −
			// 100) = 0.5. When the threshold and the experience are both 0, the bar stays at 0.
			sliderValue = ( (float)pExp - (float)curLevelExp) / ( (float)toLevelExp - (float)curLevelExp);
		}
		
		this.GetComponent<UISlider>().sliderValue = sliderValue;
		
		if (PercentLabel)
		{
			uint nowPercent = (uint)(sliderValue * 100.0f);
			// A computed 100% or more is shown as 0%.
			if (nowPercent < 0 || nowPercent >= 100)
				nowPercent = 0;
			
			// The mercenary label reads MAX from level 10 up, whereas the player label reads MAX
			// from level 30.
			if (pLevel >= 10)
				PercentLabel.GetComponent<UILabel>().text = "MAX";
			else
				PercentLabel.GetComponent<UILabel>().text = nowPercent + "%";
		}
	}
	
	public void		SetPlayerExp()
	{
		uint pPlayerExp = GameUsers.Instance().PlayerGameInfo.Exp;
		// When PlayerGameInfo reports 0 experience, the value held by GameNetwork's player is used
		// instead.
		if (pPlayerExp == 0)
			pPlayerExp = GameNetwork.Instance().Player.Exp;
		
		uint pLevel = GamePlay.Instance().GetPlayerLevel();
		uint curLevelExp = SingletonCShap<ExpData>.Instance.GetExp(pLevel);
		uint toLevelExp = SingletonCShap<ExpData>.Instance.GetExp(pLevel + 1);
		
		float sliderValue = 0.0f;
		if (curLevelExp + pPlayerExp > 0)
		{
			sliderValue = ( (float)pPlayerExp - (float)curLevelExp) / ( (float)toLevelExp - (float)curLevelExp);
		}
		
		this.GetComponent<UISlider>().sliderValue = sliderValue;
		
		
		// Exp 적립 효과	
		if (PreForeground)
		{
			// The pre-gain bar uses the same formula on PreExp. For example, PreExp 150 between
			// thresholds 100 and 200 gives addValue 0.5, which halves the bar's current x scale.
			float preValue = (float)GamePlay.Instance().PreExp - curLevelExp;
			float toValue = (float)toLevelExp - curLevelExp;
			
			float addValue = 0.0f;
			if (preValue > 0)
			{
				addValue = preValue / toValue;
				if (GamePlay.Instance().PreExp <= 0)
					addValue = sliderValue;
			}
			
			// When there is no pre-gain progress (addValue ≤ 0), the bar is collapsed to a 0.01
			// scale on every axis.
			Vector3 scale = new Vector3(0.01f, 0.01f, 0.01f);
			if (addValue > 0)
			{
				scale.x = PreForeground.transform.localScale.x * addValue;
				scale.y = PreForeground.transform.localScale.y;
				scale.z = PreForeground.transform.localScale.z;
				
				PreForeground.transform.localScale = scale;
			}
			PreForeground.transform.localScale = scale;
		}
		
		if (PercentLabel)
		{
			uint nowPercent = (uint)(sliderValue * 100.0f);
			if (pLevel >= 30)
				PercentLabel.GetComponent<UILabel>().text = "MAX";
			else
				PercentLabel.GetComponent<UILabel>().text = nowPercent + "%";
		}
	}
}
