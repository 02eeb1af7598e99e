/*
 * Sets a sprite to one of two names based on the last OnActive message, and reapplies that choice
 * when the component is enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Enable Image")]

public class UIEnableImage : MonoBehaviour {
	public UISprite target;
	public string	enableSprite;
	public string	disableSprite;
	
	private bool isActive = true;

	void OnEnable()
	{
		if(target != null)
		{
			target.spriteName = isActive ? enableSprite : disableSprite;
		}
	}
	void OnActive(bool isActive)
	{
		this.isActive = isActive;
		// When the component is disabled, only the flag is stored, and OnEnable applies it later.
		if(enabled && target)
		{
			target.spriteName = isActive ? enableSprite : disableSprite;
			target.MakePixelPerfect();
		}
	}

	void Start()
	{
		if(target == null)
		{
			target = GetComponentInChildren<UISprite>();
		}
	}
}
