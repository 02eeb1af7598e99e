/*
 * Gates a confirm button on two checkboxes. The button is clickable and fully opaque only while
 * both boxes are checked; otherwise its collider is off and it is greyed at half alpha. Confirming
 * hides this panel and shows the login panel.
 */
using UnityEngine;

public class Agree : MonoBehaviour {

	public GameObject panelLogin;
	public UICheckbox personalInfo;
	public UICheckbox gameService;
	public UIImageButton btnOk;

	// Use this for initialization
	void Start () {
		// OnClickAgree runs the same check, so the button already matches the boxes' initial state
		// when the panel starts.
		if(btnOk != null)
        {
			if (personalInfo.isChecked && gameService.isChecked)
			{
				btnOk.collider.enabled = true;
				btnOk.target.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				btnOk.collider.enabled = false;
				btnOk.target.color = new Color(0.75f, 0.75f, 0.75f, 0.5f);
			}
        }
	}
	
	void OnClickAgree()
    {
		if (btnOk != null)
		{
			if (personalInfo.isChecked && gameService.isChecked)
			{
				btnOk.collider.enabled = true;
				btnOk.target.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				btnOk.collider.enabled = false;
				btnOk.target.color = new Color(0.75f, 0.75f, 0.75f, 0.5f);
			}
		}
	}
	void OnClickButtonOK()
	{
		this.gameObject.SetActive(false);
		panelLogin.SetActive(true);
	}
}
