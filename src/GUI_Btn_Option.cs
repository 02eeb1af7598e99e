/*
 * Option popup button: Start sets the attached UICheckbox from GameOption, and OnClick writes the
 * choice back. Codes come in on/off pairs: 1 and 2 for effect sound, 3 and 4 for music, 5 and 6
 * for a left or right pad.
 */
using UnityEngine;

// GUI와 오브젝트에 할당된 버튼
public class GUI_Btn_Option : MonoBehaviour {
	
	public int ButtonType;
	GameObject UIRoot2D;


	void Start () {

		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}

        // Even codes show the inverse of the option, so one checkbox of each pair starts checked;
        // codes 1 to 6 need a UICheckbox on this object.
        switch (ButtonType)
        {
            case 1:
                GetComponent<UICheckbox>().isChecked = GameOption.EffectSoundPlay;
                
                break;

            case 2:
                GetComponent<UICheckbox>().isChecked = !GameOption.EffectSoundPlay;
                break;

            case 3:
                GetComponent<UICheckbox>().isChecked = GameOption.BGMPlay;
                break;

            case 4:
                GetComponent<UICheckbox>().isChecked = !GameOption.BGMPlay;
                break;

            case 5:
                GetComponent<UICheckbox>().isChecked = GameOption.LeftPad;
                break;

            case 6:
                GetComponent<UICheckbox>().isChecked = !GameOption.LeftPad;
                break;

        }
	}



	void Update()
	{
		
	}
	


	void OnClick()
	{
		switch (ButtonType)
		{
			case 0: // 닫기
				UIRoot2D.GetComponent<Lobby_Home>().ClosePopup( Lobby_Home.POPUP.OPTION );
				break;

            case 1: // 이펙트 사운드 켜기
                GameOption.EffectSoundPlay = true;
                break;

            case 2: // 이펙트 사운드 끄기
                GameOption.EffectSoundPlay = false;
                break;

            case 3://BGM Set On
                // Music goes through Lobby_Home.SetLobbyBGM rather than writing GameOption
                // directly.
                UIRoot2D.GetComponent<Lobby_Home>().SetLobbyBGM(true);
                break;

            case 4://BGM Set Off
                UIRoot2D.GetComponent<Lobby_Home>().SetLobbyBGM(false);
                break;

            case 5: // Left Set
                GameOption.LeftPad = true;
                break;

            case 6: // Rigth Set
                GameOption.LeftPad = false;
                break;
		}
	}
}
