/*
 * Fills the parts of one map-group cell from MapData by group id, with uiType choosing what each
 * part does: icon sprites, map picture, stage-name sprites, difficulty images or the map ids of
 * the level buttons. A MapUnit cell forwards SetGroupValue and OnGroupActive to its receivers.
 * OnSelected, sent by MapList, shows the selection sprite and fills the picture and level buttons
 * only for the selected cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapGroupID : MonoBehaviour
{
	public enum UIType
	{
		GroupEnableImages	= 0,
		EnableImage,
		ImgButton,
		SelectedSprite,
		MapUnit,
		MapSprite,
		LevelButtons,
		ImageStageName,
	}

	public UIType uiType;
	public List<MapGroupID> receiverList;

	public int idx;
	private UInt16 groupID;

	public void SetGroupValue(UInt16 gID)
	{
		switch(uiType) {
		case UIType.GroupEnableImages:
			LevelOfDifficulty levelInfo = GetComponent<LevelOfDifficulty>();
			if(levelInfo != null) {
				levelInfo.SetLevelValue(GamePlay.Instance().GetFinalGroupClearMap(gID));
			}
			break;
		case UIType.ImgButton:
			UIImageButton imgBtn = GetComponent<UIImageButton>();
			if(imgBtn != null) {
				string imgName = SingletonCShap<MapData>.Instance.GetGroupIcon(gID);
				imgBtn.normalSprite = imgName;
				imgBtn.hoverSprite = imgName;
				imgBtn.pressedSprite = imgName;
				imgBtn.UnuseDisableSprite = true;
			}
			break;
		case UIType.SelectedSprite:
			gameObject.SetActive(false);
			break;
		case UIType.MapSprite:
			UISprite mapSprite = GetComponentInChildren<UISprite>();
			if(mapSprite != null) {
				mapSprite.spriteName = SingletonCShap<MapData>.Instance.GetGroupImage(gID);
				mapSprite.MakePixelPerfect();
			}
			break;
		case UIType.MapUnit:
			if (receiverList != null) {
				foreach(MapGroupID item in receiverList) {
					switch(item.uiType) {
					// Level buttons are left alone here; OnSelected fills them when this cell is
					// selected.
					case UIType.LevelButtons :
						break;
					case UIType.EnableImage :
						if(item.active)
							item.SetGroupValue(gID);
						break;
					default :
						// Other parts are switched on before being filled, while EnableImage parts
						// that are off stay off.
						if(!item.active)
							item.active = true;
						item.SetGroupValue(gID);
						break;
					}
				}
			}
			break;
		case UIType.LevelButtons:
			LevelOfDifficulty[] levelBtns = GetComponentsInChildren<LevelOfDifficulty>();
			if(levelBtns != null && levelBtns.Length + 1 == (int)MapData.DIFFICULT.Count) {
				List<UInt32> mapIDs = SingletonCShap<MapData>.Instance.GetGroupMapInfo(gID);
				if(mapIDs != null) {
					foreach(LevelOfDifficulty item in levelBtns) {
						MapID info = item.GetComponent<MapID>();
						
						if(info != null) {
							// Button levels count from 1, so level 1 takes mapIDs[0].
							info.SetMapValue(mapIDs[(int)item.levelValue - 1]);
						}
					}
				}
			}
			break;
		case UIType.ImageStageName:
		{
			UIEnableImage imgName = GetComponent<UIEnableImage>();
			if (imgName != null) {
				// Worked example: gID 5 gives xPos 2, yPos 2, xIdx 2 and sprite mapid_2_2; gID 6
				// gives xPos 0, yPos 3, xIdx 2 and sprite mapid_2_3.
				uint xPos = gID % 3u; // 1, 2, 0
				uint yPos = xPos == 0?3:xPos; // 1, 2, 3
				uint xIdx = (uint)(gID/3 + (xPos == 0 ? 0 : 1)); // 1, 1, 1, 2, 2, 2, 3, ...
				imgName.enableSprite = string.Format("mapid_{0}_{1}", xIdx, yPos);
				imgName.disableSprite = string.Format("mapid_w_{0}_{1}", xIdx, yPos);
			}
			break;
		}
		}

		// groupID is kept for OnSelected, which refills the picture and level buttons from it.
		this.groupID = gID;
		idx = gID;
	}

	internal void OnGroupActive(bool isActive)
	{
		switch(uiType) {
		case UIType.EnableImage:
		case UIType.ImageStageName:
			UIEnableImage enableImage = GetComponent<UIEnableImage>();
			if(enableImage != null)
				enableImage.SendMessage("OnActive", isActive, SendMessageOptions.DontRequireReceiver);
			break;
		case UIType.ImgButton:
			UIImageButton imgButton = GetComponent<UIImageButton>();
			if(imgButton != null)
				imgButton.SendMessage("OnActive", isActive, SendMessageOptions.DontRequireReceiver);
			break;
		case UIType.MapUnit:
			if (receiverList != null) {
				foreach(MapGroupID item in receiverList) {
					// The selection sprite is driven only by OnSelected, and parts that are
					// switched off are skipped.
					if(item.uiType != UIType.SelectedSprite && item.active)
						item.OnGroupActive(isActive);
				}
			}
			break;
		}
	}

	private void OnSelected(bool isSelected)
	{
		if (receiverList != null) {
			foreach(MapGroupID item in receiverList) {
				switch(item.uiType) {
				case UIType.MapSprite:
				case UIType.LevelButtons:
					if(isSelected) {
						item.SetGroupValue(groupID);
					}
					break;
				case UIType.SelectedSprite:
					item.gameObject.SetActive(isSelected);
					break;
				}
			}
		}
	}
}
