/*
 * Shows this button while sub-character slot SubCharIndex is empty (CharType -1) and hides it
 * otherwise. Update rechecks this every frame. A click records SubCharIndex in GamePlay and either
 * opens the mercenary tab or, when that tab is already open, can show the mercenary popup.
 */
using UnityEngine; 

public class GUI_Btn_AddSubCharacter : MonoBehaviour
{	
	public int SubCharIndex; 
	private GameObject UIRoot2D;  

	void Start () 
	{ 		
		UIRoot2D = GameObject.Find("UI Root (2D)");
		
		if(UIRoot2D == null)
			print("ERROR - UIRoot2D not Found!!!");
		
		if(GamePlay.Instance().SubChar[SubCharIndex].CharType == -1)
			ShowButton(true);
		else
			ShowButton(true);
	}
	
	void Update ()
	{		
		if(GamePlay.Instance().SubChar[SubCharIndex].CharType == -1)
			ShowButton(true);
		else
			ShowButton(false);
	}

	void OnClick()
	{	
		if(UIRoot2D.GetComponent<Lobby_Home>().CurrentTabPanel == Lobby_Home.PANEL_TAB.MERCENARY)
		{
			// Only slot 0 is checked here, whichever slot this button stands for.
			if( GamePlay.Instance().SubChar[0].CharType == -1) { } // 서브 캐릭터 활성화x
			else
				UIRoot2D.GetComponent<Lobby_Home>().ShowPopup(Lobby_Home.POPUP.MERCENARY_DESC);
		} else {
			UIRoot2D.GetComponent<Lobby_Home>().ChangeTabPanel(Lobby_Home.PANEL_TAB.MERCENARY);
		}
		GamePlay.Instance().SubCharIndex = SubCharIndex;
	}
	
	/// <summary>
	/// Scaling to zero hides the button but keeps it active, so Update keeps running and can show
	/// it again.
	/// </summary>
	void ShowButton(bool show)
	{
		if(show)
			this.gameObject.transform.localScale = Vector3.one;
		else
			this.gameObject.transform.localScale = Vector3.zero;
	}

}
