using UnityEngine;

/// <summary>
/// Home tab with no behaviour of its own beyond GUIEntity.
/// </summary>
public class GUI_Panel_Tab_Home : GUIEntity {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
