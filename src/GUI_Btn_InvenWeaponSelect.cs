/*
 * Holds the slot index passed to UpdateItem and looks up the UI root in Start; the Update and
 * OnClick bodies are empty.
 */
using UnityEngine;
using System;

// GUI와 오브젝트에 할당된 버튼
public class GUI_Btn_InvenWeaponSelect : MonoBehaviour {
	
	int Index;
	public GameObject Label_Level;
	GameObject UIRoot2D;


	void Start () {

		UIRoot2D = GameObject.Find("UI Root (2D)");
		if (UIRoot2D == null)
		{
			print("ERROR - UIRoot2D not Found!!!");
		}
	}



	void Update()
	{
	}


	void OnClick()
	{
	}



	public void UpdateItem(int idx)
	{
		Index = idx;
	}
}
