/*
 * Carries a map id through the map-selection UI and starts a game on it. SetMapValue fans the id
 * out from a start button to its receivers, asks GameRanking for a ranking list, or sets a level
 * button's state. OnClickGameStart checks guest login and KeronStar, disables input, records the
 * map in GamePlay and sends the start request. The network reply leads to LoadGameScene, which
 * re-enables the colliders and loads the game scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapID : MonoBehaviour
{
	public enum UIType
	{
		LevelButton	= 0,
		GameStartButton,
		RankingList,
	}

	public	UIType		uiType;

	private UInt32		mapID;
	public int			map;

	public GUI_Panel_Store panelStore;

	public List<MapID> receiverList = new List<MapID>();

	public void SetMapValue(uint mID)
	{
		mapID = mID;
		map = (int)mapID;

		switch (uiType) {
		case UIType.LevelButton:
			UIImageButton imgBtn = GetComponent<UIImageButton>();

			if(imgBtn != null) {
				bool isClearBeforeMap = SingletonCShap<MapData>.Instance.IsFinalOpenMap(mID);
				
				// The final open map selects itself: OnClickLevel goes to every component on this
				// object, including this one, which forwards the id to its receivers.
				if(isClearBeforeMap) {
					gameObject.SendMessage("OnClickLevel", gameObject, SendMessageOptions.DontRequireReceiver);
				} else {
					imgBtn.SendMessage("OnActive", SingletonCShap<MapData>.Instance.IsOpenMap(mID), SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		case UIType.RankingList:
			GameRanking.Instance().GetRankingList(UpdateList, mapID);
			break;
		case UIType.GameStartButton:
			if(receiverList != null) {
				foreach(MapID item in receiverList) {
					item.SetMapValue(mapID);
				}
			}
			break;
		}
	}

	void OnClickLevel()
	{
		if(receiverList != null) {
			foreach(MapID item in receiverList) {
				item.SetMapValue(mapID);
			}
		}
	}

	public void UpdateList(uint mID, List<GameRanking.RankingInfo> rankingList)
	{
		// Replies for a map id other than the current one are dropped, so a reply that arrives
		// after the selection changed does not overwrite the list.
		if(mapID == mID) {
			gameObject.SendMessage("UpdateItemList", rankingList, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClickGameStart()
	{
		if(GameUsers.Instance().GuestLogin)
		{
			OnClickGameStartFinal();
			return;
		}
		Singleton<GUIManager>.Instance.ShowFriendMercenaryPopup(gameObject);
	}

	public bool OnClickGameStartFinal()
	{
		if(GameUsers.Instance().PlayerGameInfo.KeronStar == 0)
		{
			SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(SingletonCShap<MessageData>.Instance.GetMessage(20006u), BuyKeronStar, null);
			return false;
		}

		// Both collider changes are undone in LoadGameScene.
		gameObject.collider.enabled = false; 
		NGUI_Util.EnableCollider(true);

		GamePlay.Instance().CurrentMapIndex = mapID;

		SingletonEx<NetworkManager>.Instance.GameStart(ResponsenGameStart);

		return true;
	}

	public void BuyKeronStar()
	{
		GameObject lobby = Singleton<GUIManager>.Instance.UIRoot2D;
		if(lobby && lobby.GetComponent<Lobby_Home>().IsShowPopup(Lobby_Home.POPUP.FRIEND_MERCENARY)) // 파견가능한 용병 팝업
			lobby.GetComponent<Lobby_Home>().ClosePopup(Lobby_Home.POPUP.FRIEND_MERCENARY);

		if(panelStore != null) {
			panelStore.SetShowPopup(Lobby_Home.POPUP.STORE_KERONSTAR, true);
		}
	}

	NetCallback ResponsenGameStart(params object[] args)
	{
		if (ParamsUtil.checkParams (args, 1)) {
			if(ParamsUtil <bool>.GetValue(args[0]) == true) {
				if(GameUsers.Instance().GuestLogin) {
					FinishEffectEvent effect = GetComponent<FinishEffectEvent>();
					if(effect != null) {
						effect.callFinishedPlay += LoadGameScene;
						effect.Play();
					}
				}
			} else {
				// A false reply loads the scene after half a second; a true reply loads it only
				// for a guest, once the finish effect has played.
				Invoke("LoadGameScene", 0.5f);
			}


		}

		return ResponsenGameStart;
	}

	void LoadGameScene()
	{
		NGUI_Util.EnableCollider(false);
		gameObject.collider.enabled = true;

		GamePlay.LoadSceneType = SceneManager.SCENE.GAME;

		Application.LoadLevel(GameOption.LoadSceneName);
	}
}
