/*
 * Keeps one button of a group in the selected state: OnClickLevel sends the clicked object to
 * every receiver, and each compares it with itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectedButton : MonoBehaviour
{
	public List<SelectedButton> receiverList;

	private bool isSelected = false;
	private string pressedSprite;

	public bool IsSelected { 
		get {
			return isSelected;
		}
	}

	void OnSelectedButton(GameObject sender)
	{
		bool currentSelectState = gameObject.Equals(sender);

		if(isSelected != currentSelectState) {
			UIImageButton btn = GetComponent<UIImageButton>();
			if(btn) {
				// Selecting saves the pressed sprite and shifts sprites so the disabled look shows
				// the hover sprite; deselecting restores them.
				if(currentSelectState) {
					pressedSprite = btn.pressedSprite;
					btn.pressedSprite = btn.disableSprite;
					btn.disableSprite = btn.hoverSprite;
				} else {
					btn.disableSprite = btn.pressedSprite;
					btn.pressedSprite = pressedSprite;
				}
				// isSelected still holds the old state, so a newly selected button gets
				// OnActive(false) and shows that disabled look.
				btn.SendMessage("OnActive", isSelected, SendMessageOptions.DontRequireReceiver);
			}
			isSelected = currentSelectState;
		}
	}

	void OnClickLevel(GameObject sender)
	{
		foreach(SelectedButton item in receiverList) {
			item.SendMessage("OnSelectedButton", sender, SendMessageOptions.DontRequireReceiver);
		}
	}
}
