/*
 * Shows one notice image downloaded from a URL and remembers, on close, that the notice was seen.
 * SetNoticePopup picks the notice by index and starts the download. Closing hands control back to
 * the lobby to show the next notice.
 */
using UnityEngine;
using System.Collections;

public class GUI_Popup_Notice : GUIEntity 
{
	public int Index = 0;
	public GameObject ImageTexture;
	public GameObject CheckBox;
	
	private UITexture Picture;
	/// <summary>
	/// IsCheck starts true and OnActivate flips it, so it tracks the checkbox state from an
	/// initially checked box.
	/// </summary>
	private bool IsCheck = true;
	private string ImageURL;
	float width = 1280;
	float height = 620;
	
	void	Start () 
	{
		Picture = ImageTexture.GetComponent<UITexture>();
	}
	
	void	Update () 
	{
		
	}
	
	void	OnClickCloseBtn()
	{
		if(IsCheck)
		{
			// For Index 2, the keys written are "Notice2" and "Notice2Time", the latter holding
			// the server time as a string.
			string key = "Notice" + Index;
			PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.SetString(key + "Time", SingletonEx<NetworkManager>.Instance.ServerTime.ToString());
		}
		
		// The checkbox is unchecked before the next notice is shown.
		CheckBox.GetComponent<UICheckbox>().isChecked = false;
		lobbyHome.ShowNextNoticePopup();
	}
	
	public void	SetNoticePopup(int index)
	{
		Index = index;
		ImageURL = SingletonCShap<OptionData>.Instance.GameNoticeURL(Index);
		
		StartCoroutine(LoadImage(ImageURL));
	}
	
	IEnumerator	LoadImage(string url) 
	{
		// A null or empty URL ends the coroutine at once, leaving the picture unchanged.
		if (string.IsNullOrEmpty(url))
			yield break;
		
		WWW www = new WWW(url);
		yield return www;
				
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		if (shader != null)
		{
			Material material = new Material(shader);
			material.mainTexture = www.texture;
			Picture.material = material;
			Picture.color = Color.white;
			// After MakePixelPerfect, the scale is overwritten with a fixed 1280 × 620, so every
			// notice image displays at that size whatever its pixel dimensions.
			Picture.MakePixelPerfect();
			Picture.transform.localScale = new Vector3(width,height,1f);
		}
		// The download is disposed after its texture has been handed to the material, and also
		// when the shader is not found.
		www.Dispose();
	}
	
	void	OnActivate()
	{
		IsCheck = !IsCheck;
	}
}
