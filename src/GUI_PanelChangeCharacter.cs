using UnityEngine;

/// <summary>
/// The in-stage character change panel: one button per character type. The character in play and
/// characters the player does not own cannot be picked.
/// </summary>
public class GUI_PanelChangeCharacter : MonoBehaviour
{
	public GUI_BtnChangeCharacter[] Buttons;	// index = character type

	public void InitCharacterButtons()
	{
		for (int i = 0; i < Buttons.Length; i++)
		{
			Buttons[i].index = i;
			if (i == GamePlay.Instance().MainCharType || !IsHavingChar(i))
			{
				Buttons[i].SetDisable();
			}
		}
	}

	bool IsHavingChar(int charType)
	{
		if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
			return SingletonCShap<GameCharacter>.Instance.IsHavingChar(charType);
		return GamePlay.Instance().HaveCharacter[charType] == 1;
	}
}
