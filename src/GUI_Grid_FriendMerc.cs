using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friend-mercenary popup's list: one row per buddy who lends a helper (a nonzero assist id).
/// Tapping a row takes that buddy's helper along as the second sub character.
/// </summary>
public class GUI_Grid_FriendMerc : MonoBehaviour
{
	public GameObject ItemPrefab;			// row: UILabel, collider, UIButtonMessage
	public int offsetY;						// gap between rows

	private Dictionary<GameObject, ulong> rows = new Dictionary<GameObject, ulong>();

	void Initialize()
	{
		foreach (GameObject row in rows.Keys)
			Destroy(row);
		rows.Clear();

		foreach (ulong userID in GameUsers.Instance().Friends)
		{
			uint assistID = GameUsers.Instance().GetAssistID(userID);
			if (assistID == 0)
				continue;

			GameObject row = NGUI_Util.AddRow(gameObject, ItemPrefab, rows.Count, offsetY);
			row.name = "Friend" + rows.Count;
			row.GetComponent<UILabel>().text = GameUsers.Instance().GetUserName(userID) + " : " + SingletonCShap<ItemData>.Instance.GetItemName(assistID);
			UIButtonMessage message = row.GetComponent<UIButtonMessage>();
			message.target = gameObject;
			message.functionName = "OnSelectFriend";
			rows.Add(row, userID);
		}
	}

	void OnSelectFriend(GameObject row)
	{
		ulong userID = rows[row];
		GameUsers.GameUserInfo helper = GameUsers.Instance().GetGameUserInfo(userID);
		GamePlay.Instance().SelectFriendMercUserID = userID;
		SceneManager.GetCharacterManagerScript().CreateFriendMerceChar(CharacterData.Instance().GetCharType(helper.AssistID),
			SingletonCShap<ItemData>.Instance.GetItemName(helper.AssistID), helper.AssistGrade, helper.AssistLevel);
	}
}
