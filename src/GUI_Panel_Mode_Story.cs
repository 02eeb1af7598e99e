using UnityEngine;

/// <summary>
/// The story mode popup: the map groups and their level buttons.
/// </summary>
public class GUI_Panel_Mode_Story : MonoBehaviour
{
	public MapList mapList;

	public void Initialize()
	{
		mapList.Initialize();
	}
}
