using UnityEngine;
using System.Collections;

public class GUI_Banner : MonoBehaviour 
{

	public int Index;
	public GameObject Banner;
	UITexture Picture; 
	string ImageURL;
	bool   IsLoadImage;
	 
	void Start () 
	{
		Picture = Banner.GetComponent<UITexture>();
	}

	void Update () 
	{  

	}

	public void SetBannerItem(int index)
	{
		Index = index; 
		// The image loads once per banner: IsLoadImage is set when the download has arrived, so a
		// call before then starts another load. Later calls only update Index, which the click
		// handler uses.
		if( !IsLoadImage )
		{ 
			ImageURL = SingletonCShap<OptionData>.Instance.GetBannerURL(Index);

			// Appends a random value from 0 to 9 as a query string, e.g. "?t=7".
			ImageURL += "?t=" + UnityEngine.Random.Range(0,10);
			StartCoroutine(LoadImage(ImageURL));
		}
	} 
	
	 void OnClickBanner()
	{  
		GUIManager.Instance.OpenBanner(Index);
	}

	
	IEnumerator LoadImage(string url)
	{
		WWW www = new WWW(url);
        yield return www;
		IsLoadImage = true;


		Shader shader = Shader.Find("Unlit/Transparent Colored");
		if(shader != null)
		{
			 Material material = new Material(shader);
			 material.mainTexture = www.texture;
			 Picture.material = material;
			 Picture.color = Color.white;
			 Picture.MakePixelPerfect();
			 // Sets a fixed 544 by 134 scale, overriding the size MakePixelPerfect just applied.
			 Picture.transform.localScale = new Vector3(544,134,1); 
		}

	}
}
