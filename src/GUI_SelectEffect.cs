/*
 * Highlights a tutorial UI element when it is selected, either by activating a guide object or by
 * blinking a tint. The blink loop toggles every 0.5 seconds. Type chooses the target: for MOVE the
 * tint goes to the GUI_TouchPad on the same object, otherwise to BlinkObject's sprite.
 */
using UnityEngine;
using System.Collections;

public class GUI_SelectEffect : MonoBehaviour 
{
	public GameObject BlinkObject;
	public GameObject GuideObject;
	
	private Color	backupColor;
	private bool	IsSelected = false;
	
	void	Start () 
	{
		// The sprite's original colour is saved here so that OnUnSelect can restore it after
		// blinking.
		if (BlinkObject)
			backupColor = BlinkObject.GetComponent<UISlicedSprite>().color;
	}
	
	void	Update () {
	
	}
	
	private bool bShow = true;
	public void	SetSelect(bool value)
	{
		// Repeated calls with the same value are ignored, which keeps a second blink coroutine
		// from starting.
		if (IsSelected == value)
			return;
		
		IsSelected = value;
		if (IsSelected)
		{
			if (GuideObject)
			{
				GuideObject.SetActive(true);
			}
			else
			{
				// The coroutine is started by name so that StopCoroutine("UpdateItem") can stop it
				// on deselect.
				StartCoroutine("UpdateItem");
			}
		}
		else
		{
			if (GuideObject)
			{
				GuideObject.SetActive(false);
			}
			else
			{
				StopCoroutine("UpdateItem");
				// After the loop stops, the highlight is forced off so the element is not left
				// tinted mid-blink. bShow is not reset, so the next blink picks up from its last
				// phase.
				SetShow(false);
			}
		}
	}
	
	IEnumerator UpdateItem()
	{
		yield return new WaitForSeconds(0.5f);
		bShow = !bShow;
		SetShow(bShow);
		// Each pass starts a fresh copy of itself by name after toggling, which keeps the blink
		// running until StopCoroutine is called.
		StartCoroutine("UpdateItem");
	}
	
	private void SetShow(bool bShow)
	{
		if (bShow)
		{
			if(Type == TutorialScene.UITYPE.MOVE)
			{
				GetComponent<GUI_TouchPad>().OnSelected();
			}else{
				OnSelected();
			}
		}
		else
		{
			if(Type == TutorialScene.UITYPE.MOVE)
			{
				GetComponent<GUI_TouchPad>().OnUnSelect();
			}else{
				OnUnSelect();
			}
		}
	}
	
	private void OnSelected()
	{
		if (BlinkObject)
			BlinkObject.GetComponent<UISlicedSprite>().color = new Color(0.5f, 0, 0, 0.5f);
	}
	
	private void OnUnSelect()
	{
		if (BlinkObject)
			BlinkObject.GetComponent<UISlicedSprite>().color = backupColor;
	}
	
	public TutorialScene.UITYPE Type;
}
