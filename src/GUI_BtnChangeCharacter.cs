/*
 * Button in the in-game character-change panel. Clicking it makes the current player switch to the
 * character at index, then closes the panel through InGameUIControl on the "UI Root (2D)" object
 * found in Start.
 */
using UnityEngine; 

public class GUI_BtnChangeCharacter : MonoBehaviour
{	
	public int index;
	private GameObject Player;
	private GameObject UIRoot2D;  

	void Start () 
	{ 		
		UIRoot2D = GameObject.Find("UI Root (2D)");
		
		if(UIRoot2D==null)
			print("ERROR - UIRoot2D not Found!!!");
	}

	void Update () 
	{		
	}

	/// <summary>
	/// Turning off the button and its collider blocks clicks. Giving both tween ends the same gray
	/// keeps the color gray.
	/// </summary>
	public void SetDisable()
	{
		float grayValue = 0.23f; 
		this.GetComponent<UIButton>().enabled = false;
		this.GetComponent<BoxCollider>().enabled = false; 
		this.GetComponent<TweenColor>().from = new Color(grayValue,grayValue,grayValue); 
		this.GetComponent<TweenColor>().to = new Color(grayValue,grayValue,grayValue); 
	}

	void OnClick()
	{
		Player = CharacterManager.Player;
		if(Player==null)
			return;
 		
		Player.GetComponent<Player> ().OnChangePlayer (index);
		
		UIRoot2D.GetComponent<InGameUIControl> ().ClosePanelCharacterChange ();
	}
}
