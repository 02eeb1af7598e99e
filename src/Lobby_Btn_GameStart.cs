using UnityEngine;

public class Lobby_Btn_GameStart : MonoBehaviour
{	
    
	// Use this for initialization
	void Start()
	{
    }
	
	// Update is called once per frame
	void Update()
	{
    }	
	void OnClick()
	{
        // Loads whichever scene name GameOption holds at click time.
        Application.LoadLevel(GameOption.LoadSceneName);
	}
}
