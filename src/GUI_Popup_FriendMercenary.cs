/*
 * Drives the friend-mercenary popup shown before a stage starts, and its Update polls shared game
 * state every frame instead of reacting to events. GamePlay.SubChar holds two slots: slot 0 is the
 * player's own mercenary and slot 1 the added one, and a CharType of -1 marks a slot as empty. The
 * labels, the grade sprites and the empty-slot guide are all derived from those slots, the
 * selected friend ID and the friends' assist IDs. The start button plays a finish effect before
 * the game scene loads, and closing the popup clears the friend selection.
 */
using UnityEngine;

public class GUI_Popup_FriendMercenary : GUIEntity 
{
	public GameObject btnGameStart;
	public GameObject FriendMercGrid;
	
	public GameObject[] LabelMercName;
	public GameObject[] LabelNone;
	public GameObject GradeMyMerc;
	public GameObject GradeFriendMerc;
	public GameObject EmptyGuide;
	
	private bool	NoFriendMerc = false;
	
	void	Start () 
	{
		if (FriendMercGrid)
			FriendMercGrid.SendMessage("Initialize");
	}
	
	void	Update ()
	{
		// 내 용병
		// 추가 용병
		for (int i=0; i<2; ++i)
		{
			// A slot counts as filled when its CharType is anything but -1, so each slot shows
			// either its name label or its "none" label, never both.
			if (GamePlay.Instance().SubChar[i].CharType != -1)
			{
				LabelMercName[i].SetActive(true);
				LabelNone[i].SetActive(false);
			}
			else
			{
				LabelMercName[i].SetActive(false);
				LabelNone[i].SetActive(true);
			}
		}
		if (LabelMercName[0])
		{
			UILabel label = LabelMercName[0].GetComponent<UILabel>();
			// The own mercenary's name is looked up from the item equipped at the Mercenary1
			// position; an ID of 0 leaves the label's previous text in place.
			uint itemId = SingletonCShap<GameInven>.Instance.GetEquipItemID(GameInven.EquipPosition.Mercenary1);
			if (itemId > 0)
				label.text = SingletonCShap<ItemData>.Instance.GetItemName(itemId);
		}
		if (LabelMercName[1])
		{
			UILabel label = LabelMercName[1].GetComponent<UILabel>();
			if (GamePlay.Instance().SubChar[1].CharType != -1)
			{
				label.text = GamePlay.Instance().SubChar[1].Name;
			}
		}
		// 내 용병 Grade SpriteImage
		if (GradeMyMerc)
		{
			if (GamePlay.Instance().SubChar[0].CharType != -1)
			{
				GradeMyMerc.SetActive(true);
				uint grade = GamePlay.Instance().SubChar[0].Grade;
				GradeMyMerc.GetComponent<GroupEnableImage>().SetEnableImage(grade);
			}
			else
			{
				GradeMyMerc.SetActive(false);
			}
		}
		// 추가 용병 Grade SpriteImage
		if (GradeFriendMerc)
		{
			// The friend grade is gated on a friend being selected rather than on slot 1's
			// CharType, so it can hide while the slot-1 name label still shows.
			if (GamePlay.Instance().SelectFriendMercUserID != 0)
			{
				GradeFriendMerc.SetActive(true);
				uint grade = GamePlay.Instance().SubChar[1].Grade;
				GradeFriendMerc.GetComponent<GroupEnableImage>().SetEnableImage(grade);
			}
			else
			{
				GradeFriendMerc.SetActive(false);
			}
		}
		
		// This must run before the guide check below, because it refreshes NoFriendMerc from the
		// current friend list.
		CheckFriendMercCnt();
		
		// EmptyGuide 라벨
		if (EmptyGuide)
		{
			// The guide appears only when at least one friend offers a mercenary and none is
			// selected yet; with no eligible friends there is nothing to guide toward.
			if (NoFriendMerc)
				EmptyGuide.SetActive(false);
			else if (GamePlay.Instance().SelectFriendMercUserID != 0)
				EmptyGuide.SetActive(false);
			else
				EmptyGuide.SetActive(true);
		}
	}
	
	/// <summary>
	/// Counts the friends whose assist ID is non-zero. An empty friend list gives 0, which sets
	/// NoFriendMerc to true.
	/// </summary>
	void	CheckFriendMercCnt()
	{
		uint count = 0;
		System.Collections.Generic.List<ulong> list = GameUsers.Instance().Friends;
		for (int i=0; i<list.Count; ++i)
		{
			uint assistId = GameUsers.Instance().GetAssistID(list[i]);
			if (assistId != 0)
				++count;
		}
		if (count > 0)
			NoFriendMerc = false;
		else
			NoFriendMerc = true;
	}
	
	void	OnClickGameStart()
	{
		// The scene change only starts when MapID accepts the start. Without a FinishEffectEvent
		// on this object nothing further happens, because LoadGameScene is reached only through
		// the effect's finished callback.
		if (btnGameStart.GetComponent<MapID>().OnClickGameStartFinal())
		{
			FinishEffectEvent finishEvent = GetComponent<FinishEffectEvent>();
			if (finishEvent != null)
			{
				finishEvent.callFinishedPlay += LoadGameScene;
				finishEvent.Play();
			}
		}
	}
	
	void	LoadGameScene()
	{
		// The scene type is set before the load so that the loaded scene can tell the game scene
		// is wanted.
		GamePlay.LoadSceneType = SceneManager.SCENE.GAME;
		Application.LoadLevel(GameOption.LoadSceneName);
	}
	
	public void		OnClickCloseButton()
	{
		Singleton<GUIManager>.Instance.CloseFriendMercenaryPopup();
	}
	
	public override void OnClose()
	{
		// 블링크 효과 초기화
		GamePlay.Instance().SelectFriendMercUserID = 0;
		GamePlay.Instance().UseFriendMercUserID = 0;
		
		// The character manager is told to hide and reset the mercenaries after both IDs are
		// cleared, so it no longer has a friend selected.
		SceneManager.GetCharacterManagerScript().HideFriendMercenary();
		SceneManager.GetCharacterManagerScript().ResetMercenary();
	}
}
