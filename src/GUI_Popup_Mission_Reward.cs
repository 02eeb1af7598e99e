using UnityEngine;

public class GUI_Popup_Mission_Reward : GUIEntity {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Refresh()
	{
		// Every child receives UpdateItem for the current mission item; the mission grid is
		// rebuilt only while the lobby shows the mission tab.
		gameObject.BroadcastMessage("UpdateItem", GamePlay.Instance().MissionTabItemIndex);
		if (GamePlay.Instance().LobbyPanelTabIdx == Lobby_Home.PANEL_TAB.MISSION)
		{
			lobbyHome.GetGrid(Lobby_Home.GRID.MISSION).GetComponent<GUI_Mission_Item_Grid>().FillMissionList();
		}
	}
}
