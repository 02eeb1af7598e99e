using UnityEngine;

/// <summary>
/// An on/off option shown as two checkboxes. The enable box reports changes to its receiver.
/// </summary>
public class RadioBtnOption : MonoBehaviour
{
	public delegate bool IsEnable();

	public UICheckbox enableCheckBox;
	public UICheckbox disableCheckBox;

	/// <summary>
	/// Shows the stored state. The boxes' receivers are held back meanwhile, so showing the state
	/// is not taken for a change by the player.
	/// </summary>
	public void SetRadioBtnOption(IsEnable isEnable)
	{
		bool enable = isEnable();

		GameObject enableReceiver = enableCheckBox.eventReceiver;
		GameObject disableReceiver = disableCheckBox.eventReceiver;
		enableCheckBox.eventReceiver = null;
		disableCheckBox.eventReceiver = null;

		enableCheckBox.isChecked = enable;
		disableCheckBox.isChecked = !enable;

		enableCheckBox.eventReceiver = enableReceiver;
		disableCheckBox.eventReceiver = disableReceiver;
	}
}
