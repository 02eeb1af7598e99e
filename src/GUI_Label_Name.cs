/*
 * Sets the label once in Start to the player's name, fetching the UILabel component when none is
 * assigned.
 */
using UnityEngine;

public class GUI_Label_Name : MonoBehaviour
{
	private void Start()
	{
		if (this.label == null)
		{
			this.label = base.gameObject.GetComponent<UILabel>();
		}
		this.label.text = GameUsers.Instance().PlayerName;
	}

	public UILabel label;
}
