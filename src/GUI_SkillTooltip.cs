/*
 * Shows the tooltip for one skill while GamePlay.ClickSkillIndex equals this component's SkillIdx.
 * Because all instances share that single index, at most one distinct skill's tooltip is open at a
 * time.
 */
using UnityEngine;

public class GUI_SkillTooltip : MonoBehaviour 
{
	public int SkillIdx = 0;
	public GameObject	Tooltip;
	public GameObject 	TooltipText;
	
	private bool IsShow = false;

	void Start ()
	{
		Tooltip.SetActive(false);
	}
	
	void Update () 
	{
		if (GamePlay.Instance().ClickSkillIndex == SkillIdx)
		{
			ShowTooltip();
		}
		else
		{
			HideTooltip();
		}
	}
	
	void ShowTooltip()
	{
		Tooltip.SetActive(true);
		// While the tooltip is shown, its text is rewritten from SkillData every frame.
		TooltipText.GetComponent<UILabel>().text = SkillData.Instance().Skill[SkillIdx].Desc;
	}
	
	void HideTooltip()
	{
		Tooltip.SetActive(false);
	}
	
	void	OnClick()
	{
		// Clicking the open skill closes it by setting the index to -1; clicking any other skill
		// switches the shared index to it.
		if (GamePlay.Instance().ClickSkillIndex == SkillIdx)
			GamePlay.Instance().ClickSkillIndex = -1;
		else
			GamePlay.Instance().ClickSkillIndex = SkillIdx;
	}
}
