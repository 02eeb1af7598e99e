/*
 * Shows a difficulty level on an NGUI widget, either as a row of lit images or as a label with the
 * level's description text. On click it pushes its own level to linked instances and stores it in
 * GamePlay as a zero-based map level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelOfDifficulty : MonoBehaviour
{
	public enum UIType
	{
		GroupEnableImages	= 0,
		ImgButton,
		Label,
	}

	public UIType uiType;
	public MapData.DIFFICULT levelValue;

	public List<LevelOfDifficulty> receiverList;

	public string this[MapData.DIFFICULT level]
	{
		get
		{
			return levelNameList[level];
		}
	}
	private static Dictionary<MapData.DIFFICULT, string> levelNameList = EnumUtil<MapData.DIFFICULT>.GetDescriptions();

	public void SetLevelValue(MapData.DIFFICULT v)
	{
		switch(uiType) {
		case UIType.GroupEnableImages:
			UIEnableImage[] enableList = gameObject.GetComponentsInChildren<UIEnableImage>();
			// One image per level between None and Count is expected, that is, Count minus one
			// images.
			if(enableList == null || enableList.Length + 1 != (int)MapData.DIFFICULT.Count) {
				Debug.LogWarning("not enough EnableImages");
			} else {
				switch(v) {
				case MapData.DIFFICULT.Count :
					break;
				case MapData.DIFFICULT.None :
					for (int idx = 0 ; idx < enableList.Length ; ++idx) {
						enableList[idx].gameObject.SetActive(false);
					}
					break;
				default:
					for (int idx = 0 ; idx < enableList.Length ; ++idx) {
						// Image idx is lit when idx is below the level, so level 2 lights images 0
						// and 1 and leaves the rest dark.
						enableList[idx].SendMessage("OnActive", idx < (int)v, SendMessageOptions.DontRequireReceiver);
					}
					break;
				}
			}
			break;
		case UIType.Label:
			UILabel levelText = gameObject.GetComponent<UILabel>();
			if(levelText == null) {
				Debug.LogWarning("not exists UILabel");
			} else {
				levelText.text = levelNameList[v];
			}
			break;
		}
		levelValue = v;
	}

	void OnClickLevel()
	{
		if (receiverList != null) {
			foreach(LevelOfDifficulty item in receiverList) {
				item.SetLevelValue(levelValue);
			}
		}

		// One is subtracted, so level 1 is stored as map level 0.
		GamePlay.Instance().MapLevel = (uint)levelValue - 1;
	}
}
