/*
 * Runs once when the loading scene starts. It reads GamePlay.LoadSceneType and asks the
 * EnterLoadPage on this object to start the game, lobby or tutorial scene; any other type does
 * nothing.
 */
using UnityEngine;

public class LoadScript : MonoBehaviour {
    public GameObject[]	Stage;

	// Use this for initialization
	void Start () {
	
		if( GamePlay.LoadSceneType == SceneManager.SCENE.GAME )
		{
			this.GetComponent<EnterLoadPage>().StartGameScene();
			// Game and tutorial scenes also initialise the stage after their start is requested;
			// the lobby does not.
			GamePlay.Instance().InitStage();
		}
		else if( GamePlay.LoadSceneType == SceneManager.SCENE.LOBBY_HOME )
		{
			this.GetComponent<EnterLoadPage>().StartLobbyScene();
		}
		// Tutorial
		else if( GamePlay.LoadSceneType == SceneManager.SCENE.TUTORIAL )
		{
            this.GetComponent<EnterLoadPage>().StartTutorialScene();
			GamePlay.Instance().InitStage();
		}
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
