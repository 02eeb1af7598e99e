/*
 * With networking disabled, a BtnType 0 click tries a character purchase and, if it succeeds,
 * makes the selected character the main one.
 */
using UnityEngine;

public class GUI_Btn_Character : MonoBehaviour
{
	public int BtnType = -1;
	
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	void OnClick()
	{		
		if (!SingletonEx<NetworkManager>.Instance.enabledNetwork) {
			switch(BtnType)
			{
			case 0:
				if( GameNetwork.Instance().OnCharacterBuyBtn() == true )
				{
					GamePlay.Instance().MainCharType = GamePlay.Instance().SelectMainCharType;
				}
					
				break;
			} 
		}
	}
}
