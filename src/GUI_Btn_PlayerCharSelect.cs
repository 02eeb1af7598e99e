/*
 * Character-tab button for one CharType. Update shows the owned or buy object every frame and
 * lights a glow for the selected type. OnClick makes an owned character the main one and always
 * marks the type as selected.
 */
using UnityEngine;

public class GUI_Btn_PlayerCharSelect : MonoBehaviour {

    public GameObject goBuy;
    public GameObject goHave;
    public GameObject SelectedGlow;

    public int CharType;

	void Start () {


    }

    void Update()
    {
        // Ownership comes from GameCharacter when the network is enabled and from
        // GamePlay.HaveCharacter otherwise, where 1 means owned; CharType must be a valid index
        // there.
        if (SingletonEx<NetworkManager>.Instance.enabledNetwork == true)
        {
            if (SingletonCShap<GameCharacter>.Instance.IsHavingChar(CharType) == true )
            {
                goBuy.SetActive(false);
                goHave.SetActive(true);
            }
            else
            {
                goBuy.SetActive(true);
                goHave.SetActive(false);
            }
        }
        else
        {
            if (GamePlay.Instance().HaveCharacter[CharType] == 1)
            {
                goBuy.SetActive(false);
                goHave.SetActive(true);
            }
            else
            {
                goBuy.SetActive(true);
                goHave.SetActive(false);
            }
        }

        if (GamePlay.Instance().SelectMainCharType == CharType)
        {
            SelectedGlow.SetActive(true);
        }
        else
        {
            SelectedGlow.SetActive(false);
        }
    }
    void OnClick()
    {
        if (SingletonEx<NetworkManager>.Instance.enabledNetwork == true)
        {
            if (SingletonCShap<GameCharacter>.Instance.IsHavingChar(CharType) == true)
            {
                GamePlay.Instance().MainCharType = CharType;
                Singleton<CharacterManager>.Instance.OnCharacterTabHaveSelect(CharType);
                Singleton<CharacterManager>.Instance.ShowLobbyMainCharacter(false);
            }
        }
        else
        {
            if (GamePlay.Instance().HaveCharacter[CharType] == 1)
            {
                GamePlay.Instance().MainCharType = CharType;
                Singleton<CharacterManager>.Instance.OnCharacterTabHaveSelect(CharType);
                Singleton<CharacterManager>.Instance.ShowLobbyMainCharacter(false);
            }
        }

        // These lines run even for unowned types, so clicking one moves the selection and glow
        // without changing MainCharType.
        GamePlay.Instance().LastSelectedCharType = CharType;

        GamePlay.Instance().SelectMainCharType = CharType;
        Singleton<CharacterManager>.Instance.OnCharacterTabSelect(CharType);
    }
}
