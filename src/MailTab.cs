using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The post tab with three pages: mail (items to collect), letters, and friend invitations.
/// </summary>
public class MailTab : MonoBehaviour
{
	public enum MailTabType
	{
		Mail,
		Letter,
		InviteFriends,
	}

	public MailTabType selectedTab = MailTabType.Mail;

	public GameObject[] TabPanels;			// one page per MailTabType
	public GameObject MailGrid;
	public GameObject MailItemPrefab;		// row: GetItems, UIButtonMessage (target set here)
	public GameObject BtnRecvAll;
	public GameObject LetterGrid;
	public GameObject LetterItemPrefab;		// row: UILabel
	public UILabel LabelInviteCnt;
	public int offsetY;						// gap between rows

	private List<GameObject> mailItemList = new List<GameObject>();
	private List<ulong> mailIdxList = new List<ulong>();
	private List<GameObject> letterItemList = new List<GameObject>();

	/// <summary>
	/// Shows the selected page and asks GameMail for its list; the rows fill when it answers.
	/// </summary>
	public void SetMailTabType()
	{
		for (int i = 0; i < TabPanels.Length; i++)
		{
			TabPanels[i].SetActive(i == (int)selectedTab);
		}

		switch (selectedTab)
		{
		case MailTabType.Mail:
			SingletonCShap<GameMail>.Instance.GetMailList(UpdateMailList);
			break;
		case MailTabType.Letter:
			SingletonCShap<GameMail>.Instance.GetLetterList(UpdateLetterList);
			break;
		case MailTabType.InviteFriends:
			UpdateInviteCnt();
			break;
		}
	}

	public void UpdateInviteCnt()
	{
		LabelInviteCnt.text = SingletonCShap<QuestData>.Instance.GetInviteCnt() + " 명";
	}

	void OnClickTabMail()
	{
		selectedTab = MailTabType.Mail;
		SetMailTabType();
	}

	void OnClickTabLetter()
	{
		selectedTab = MailTabType.Letter;
		SetMailTabType();
	}

	void OnClickTabInvite()
	{
		selectedTab = MailTabType.InviteFriends;
		SetMailTabType();
	}

	/// <summary>
	/// A mail row was tapped: its item is collected and the list comes back without it.
	/// </summary>
	void OnClickRecvPost(GameObject row)
	{
		ulong mailIdx = mailIdxList[mailItemList.IndexOf(row)];
		SingletonCShap<GameMail>.Instance.RecvPost(mailIdx, UpdateMailList);
	}

	void OnClickRecvPostAll()
	{
		SingletonCShap<GameMail>.Instance.RecvPostAll(UpdateMailList);
	}

	void UpdateMailList(List<ulong> list)
	{
		mailIdxList = list;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject item = NGUI_Util.GetRow(mailItemList, MailGrid, MailItemPrefab, i, offsetY);
			UIButtonMessage msg = item.GetComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "OnClickRecvPost";

			GameMail.Mail mail = SingletonCShap<GameMail>.Instance.GetMail(list[i]);
			item.GetComponent<GetItems>().SetItem(mail.ItemID, mail.RemainCnt);
		}
		HideItems(mailItemList, list.Count);

		BtnRecvAll.SetActive(SingletonCShap<GameMail>.Instance.IsExistsMoneyMails());
	}

	void UpdateLetterList(List<ulong> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			GameObject item = NGUI_Util.GetRow(letterItemList, LetterGrid, LetterItemPrefab, i, offsetY);
			item.GetComponent<UILabel>().text = SingletonCShap<GameMail>.Instance.GetLetter(list[i]).Message;
		}
		HideItems(letterItemList, list.Count);
	}

	void HideItems(List<GameObject> itemList, int count)
	{
		for (int i = count; i < itemList.Count; i++)
		{
			itemList[i].SetActive(false);
		}
	}
}
