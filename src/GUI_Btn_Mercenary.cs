/*
 * Handles buttons on the mercenary description popup for the slot stored in
 * GamePlay.SelectMercenarySlotIndex. With the network enabled only the close codes respond;
 * offline, code 0 equips the mercenary as a lobby sub-character and code 2 releases it.
 */
using UnityEngine;

// GUI와 오브젝트에 할당된 버튼
public class GUI_Btn_Mercenary : MonoBehaviour {
	
	public int ButtonType;
	GameObject UIRoot2D;



	void Start () {

		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}

	
	
	void Update()
	{
		
	}
	


	void OnClick()
	{
		int nSlotIdx = GamePlay.Instance().SelectMercenarySlotIndex;
		
		// -1 means no slot is selected, so every button is ignored.
		if (nSlotIdx == -1)
			return;
		
		if (SingletonEx<NetworkManager>.Instance.enabledNetwork == true)
		{
			switch (ButtonType)
			{
				case 3:
					UIRoot2D.GetComponent<Lobby_Home>().ClosePopup();
					break;
					
				case 4:
					print("합성 닫기");
					UIRoot2D.GetComponent<Lobby_Home>().ClosePopup();
					break;
			}
		}
		else
		{
			switch (ButtonType)
			{
				case 0:
					OnClickUse(nSlotIdx);
					break;
					
				case 2:
					OnReleaseMercenary(nSlotIdx);
					break;
		
				case 3:
					UIRoot2D.GetComponent<Lobby_Home>().ClosePopup();
					break;
			}	
		}
	}
	
	
	
	void OnReleaseMercenary(int slotIdx)
	{
        // slotIdx must be a valid index into MercenaryList.
        int nCharType = GameNetwork.Instance().MercenaryList[slotIdx].CharType;

		// Cancels the mercenary, removes sub-character 0 from the lobby scene, and then closes the
		// popup.
		UIRoot2D.GetComponent<Lobby_Home>().CancelMercenaryByPopup(nCharType);
		
		if (SceneManager.CharacterManager)
		{
			SceneManager.GetCharacterManagerScript().DestroyLobbySubChar(0);
		}
		
		UIRoot2D.GetComponent<Lobby_Home>().ClosePopup();
	}
	

	void OnClickUse(int slotIdx)
	{
		print("OnClickUse(): " + slotIdx);
        // Release runs first, so the popup closes and the sub-character is removed before the new
        // assignment.
        OnReleaseMercenary(slotIdx);
        int subChar0Type = GamePlay.Instance().SubChar[0].CharType;
        int subChar1Type = GamePlay.Instance().SubChar[1].CharType;
        int nCharType = GameNetwork.Instance().MercenaryList[slotIdx].CharType;
        
        // 장착하려는 용병이 이미 장착중인지 체크
        bool bEquipped = false;

        // A mercenary whose type already sits in either sub-character slot is not assigned again.
        if (nCharType == subChar0Type || nCharType == subChar1Type)
            bEquipped = true;

        if (bEquipped == false)
        {
            // 비어 있는 용병칸에 장착
            int nOpen = 0;

            // nOpen is fixed at 0, so the mercenary always fills sub-character slot 0 and
            // SubCharIndex becomes 1.
            GamePlay.Instance().SubChar[nOpen].Grade = GameNetwork.Instance().MercenaryList[slotIdx].Grade;
            GamePlay.Instance().SubChar[nOpen].Name = GameNetwork.Instance().MercenaryList[slotIdx].Name;
            GamePlay.Instance().SubChar[nOpen].CharType = GameNetwork.Instance().MercenaryList[slotIdx].CharType;
            GamePlay.Instance().LastSelectedCharType = GameNetwork.Instance().MercenaryList[slotIdx].CharType;
            if (nOpen == 0)
            {
                GamePlay.Instance().SubCharIndex = 1;
            }
            else if (nOpen == 1)
            {
                GamePlay.Instance().SubCharIndex = 1;
            }
        }

		if (SceneManager.CharacterManager)
		{
			// InitLobby is called only after the GamePlay data has been changed.
			SceneManager.GetCharacterManagerScript().InitLobby();
		}

        UIRoot2D.GetComponent<Lobby_Home>().ClosePopup();
	}
}
