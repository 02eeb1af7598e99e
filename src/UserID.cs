/*
 * Shows a user's nickname, profile picture, character sprite and KeronStar send button for a user
 * id. SetUserID fills what it can at once, shows the placeholder picture and asks PictureManager
 * to load the image; SetTexture applies it later.
 */
using UnityEngine;

public class UserID : cUIScrollListBase 
{
	public UILabel		NickName;
	public UITexture	Picture;
	public UISprite		nonePicture;
	public UISprite 	CharPicture;
	public BtnSendKeronStar	KeronStar;

	public ulong userID{ get; private set; }

	public void SetUserID(ulong userID)
	{
		this.userID = userID;

		string nickName = "-";

		// With no matching user the nickname stays "-" and no picture is loaded.
		GameUsers.AppUserInfo appUserInfo = GameUsers.Instance().FindAppUserInfo(userID);
		if(appUserInfo != null)
		{
			nickName = appUserInfo.NickName;
		}

		if (NickName != null) {
			NickName.text = nickName;
		}

		if(Picture != null && nonePicture != null)
		{
			nonePicture.gameObject.SetActive(true);
			Picture.gameObject.SetActive(false);

			if(appUserInfo != null && !string.IsNullOrEmpty(appUserInfo.ImageUrl))
			{
				SingletonEx2<PictureManager>.Instance.LoadImage(userID.ToString(), appUserInfo.ImageUrl, SetTexture);
			}
		}

		if(CharPicture != null)
		{
			string characterImageName = SingletonCShap<ItemData>.Instance.GetItemSpriteName(ItemData.IMAGE_TYPE.DEFAULT, GameUsers.Instance().GetCharacterID(userID));
			if(!string.IsNullOrEmpty(characterImageName))
			{
				CharPicture.spriteName = characterImageName;
				CharPicture.MakePixelPerfect();
			}
		}

		if(this.KeronStar != null)
			KeronStar.SetBtnSendKeronStar(userID);
	}

	private void SetTexture(string pid, Texture2D tex)
	{
		// The request is keyed by the id string, so a picture that arrives after the row was given
		// another user is ignored.
		if(pid.Equals(userID.ToString()))
		{
			if(tex != null)
			{
				Picture.gameObject.SetActive(true);
				// A material is created on first use with the Unlit/Transparent Colored shader.
				if(Picture.material == null)
				{
					Shader shader = Shader.Find("Unlit/Transparent Colored");
					Picture.material = new Material(shader);
				}

				Picture.material.mainTexture = tex;
				Picture.color = Color.white;
				Picture.MakePixelPerfect();
				// The picture takes the placeholder's scale so both fill the same space.
				Picture.transform.localScale = nonePicture.transform.localScale;

				nonePicture.gameObject.SetActive(false);
			}
		}
	}

}
