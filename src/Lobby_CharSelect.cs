using UnityEngine;

public class Lobby_CharSelect : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
		MonoBehaviour.print("Lobby_CharSelect- Start()");
		// Makes the cursor visible on entering character selection.
		Screen.showCursor = true;
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	

}
