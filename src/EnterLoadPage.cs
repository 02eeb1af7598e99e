using UnityEngine;

/// <summary>
/// On the loading panels: starts the scene named in GameOption.
/// </summary>
public class EnterLoadPage : MonoBehaviour {

	public void StartLobbyScene()
	{
		Application.LoadLevel(GameOption.LobbySceneName);
	}

	public void StartGameScene()
	{
		Application.LoadLevel(GameOption.GameSceneName);
	}

	public void StartTutorialScene()
	{
		Application.LoadLevel(GameOption.TutorialSceneName);
	}
}
