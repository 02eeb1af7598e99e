using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game's link to its server. Every request is X(ok, fail, args): the reply first updates the
/// client caches (wallet, GameUsers, GameCharacter, GameInven, GameMail, QuestData), then calls ok
/// with the fields its handler reads, or on failure fail(MakeResPkt, RecvEvent), or without a fail
/// handler an alert for the result. A handler returns null while more pages of its command are due;
/// a request with a null callback goes to the handler already waiting for that command. The server
/// answers at once, also while enabledNetwork is off.
/// </summary>
public class NetworkManager : SingletonEx<NetworkManager>
{
	public class Item
	{
		public ulong ItemIdx;
		public uint ItemID;
		public ItemData.INVEN_TYPE InvenType;
		public ItemData.ITEM_TYPE Type;
		public uint SubType;
		public ItemData.STACKABLE Stack;
		public GameInven.EquipPosition EquipPos;
		public uint Grade;
		public uint ItemLevel;
		public uint Exp;
		public uint RemainCnt;

		// Each update also takes the item ID, which an upgrade may change.
		public void SetItemCount(uint itemID, uint count)
		{
			ItemID = itemID;
			RemainCnt = count;
		}

		public void SetEquipPos(uint itemID, GameInven.EquipPosition equipPos)
		{
			ItemID = itemID;
			EquipPos = equipPos;
		}

		public void UpgradeItem(uint itemID, uint level)
		{
			ItemID = itemID;
			ItemLevel = level;
		}

		public void UpdateItemExp(uint itemID, uint exp)
		{
			ItemID = itemID;
			Exp = exp;
		}
	}

	/// <summary>
	/// The handlers waiting for one command's reply, and how to read that reply into their arguments.
	/// </summary>
	public class RecvEvent
	{
		internal string command;
		internal NetCallback ok;
		internal NetCallback fail;
		internal Func<object[], object[]> decode;

		public void GetData(ref NetworkLib.MakeResPkt packet, out object[] args)
		{
			args = decode(packet.Body);
		}

		public void CallCompletedRecv(object[] args)
		{
			if (ok == null || ok(args) != null)
				SingletonEx<NetworkManager>.Instance.Drop(this);
		}
	}

	static readonly object[] None = new object[0];

	Server.GameServer server = Server.GameServer.Instance;
	Dictionary<string, RecvEvent> pending = new Dictionary<string, RecvEvent>();
	uint serverTimeBase;
	float serverTimeSync;

	public bool enabledNetwork { get; set; }

	/// <summary>
	/// Server clock in seconds: the time given at login plus the time run since.
	/// </summary>
	public uint ServerTime
	{
		get { return serverTimeBase + (uint)(Time.realtimeSinceStartup - serverTimeSync); }
	}

	ulong Me
	{
		get { return GameUsers.Instance().PlayerGameID; }
	}

	public void ShowAlertError(int result)
	{
		string message = SingletonCShap<MessageData>.Instance.GetMessage((uint)result);
		if (string.IsNullOrEmpty(message))
			message = string.Format("서버 오류 ({0})", result);
		SingletonEx<NoticeManager>.Instance.ShowAlert(message, null);
	}

	void Drop(RecvEvent recv)
	{
		RecvEvent current;
		if (pending.TryGetValue(recv.command, out current) && current == recv)
			pending.Remove(recv.command);
	}

	void Send(string command, NetCallback ok, NetCallback fail, Server.Reply reply, Func<object[], object[]> decode)
	{
		RecvEvent recv;
		if (ok != null || !pending.TryGetValue(command, out recv))
		{
			recv = new RecvEvent { command = command, ok = ok, fail = fail };
			pending[command] = recv;
		}
		recv.decode = decode;

		GameUsers.GameInfo wallet = GameUsers.Instance().PlayerGameInfo;
		wallet.GameMoney = reply.Gold;
		wallet.Crystal = reply.Crystal;
		wallet.KeronStar = reply.KeronStar;
		wallet.Exp = reply.Exp;
		GameNetwork.Instance().Player.PlayerLevel = GamePlay.Instance().GetPlayerLevel();

		NetworkLib.MakeResPkt packet = new NetworkLib.MakeResPkt { CMD = command, RESULT = reply.Result, Body = reply.Body };
		if (packet.RESULT == 0)
		{
			object[] args;
			recv.GetData(ref packet, out args);
			recv.CallCompletedRecv(args);
		}
		else
		{
			Drop(recv);
			if (recv.fail != null)
				recv.fail(packet, recv);
			else
				ShowAlertError(packet.RESULT);
		}
	}

	static T Arg<T>(object[] args, int index)
	{
		return ParamsUtil.checkParams(args, index + 1) ? ParamsUtil<T>.GetValue(args[index]) : default(T);
	}

	static Item ToItem(Server.Account.Item stored)
	{
		ItemData table = SingletonCShap<ItemData>.Instance;
		table.Load();
		ItemData.Data data = ItemData.Record<ItemData.Data>.GetData(stored.ItemID);
		return new Item
		{
			ItemIdx = stored.Idx, ItemID = stored.ItemID, InvenType = table.GetInvenType(stored.ItemID), Type = table.GetItemType(stored.ItemID),
			SubType = table.GetSubType(stored.ItemID), Stack = (data != null) ? data.Stack : ItemData.STACKABLE.NONE,
			EquipPos = (GameInven.EquipPosition)stored.EquipPos, Grade = stored.Grade, ItemLevel = stored.Level, Exp = stored.Exp, RemainCnt = stored.Count,
		};
	}

	/// <summary>
	/// Puts the server's inventory entries into GameInven (new ones added, known ones updated) and
	/// returns them as client items.
	/// </summary>
	static List<Item> StoreItems(object stored)
	{
		GameInven inven = SingletonCShap<GameInven>.Instance;
		List<Item> items = new List<Item>();
		foreach (Server.Account.Item entry in (List<Server.Account.Item>)stored)
		{
			Item item = ToItem(entry);
			if (inven.IsExistsItem(entry.Idx))
			{
				inven.UpgradeItem(entry.Idx, entry.ItemID, entry.Level);
				inven.UpdateItemExp(entry.Idx, entry.ItemID, entry.Exp);
				inven.UpdateItemCnt(entry.Idx, entry.ItemID, entry.Count);
			}
			else
				inven.AddItem(ref item);
			items.Add(item);
		}
		return items;
	}

	static void StoreBuddies(object buddies)
	{
		foreach (Server.GameServer.Buddy buddy in (List<Server.GameServer.Buddy>)buddies)
			StoreBuddy(buddy);
	}

	static void StoreBuddy(Server.GameServer.Buddy buddy)
	{
		GameUsers.Instance().SetGameUser(buddy.GameID, new GameUsers.GameUserInfo
		{
			KakaoID = buddy.KakaoID, CharID = buddy.CharID, KeronStarRegenTime = buddy.KeronStarRegenTime, AssistID = buddy.AssistID,
			AssistGrade = buddy.AssistGrade, AssistLevel = buddy.AssistLevel,
			BlockedKeronStar = buddy.BlockedKeronStar, BlockedMessage = buddy.BlockedMessage,
		});
	}

	#region Login
	/// <summary>
	/// Signs the Kakao user (taken from the SDK with the app friends) in to the game server.
	/// </summary>
	public void LoginGDMS(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		GameUsers users = GameUsers.Instance();
		users.LoadKakaoUsers();
		Send("LoginGDMS", ok, fail, server.Login(users.PlayerKakaoID), body =>
		{
			users.PlayerGameID = (ulong)body[0];
			serverTimeBase = (uint)body[1];
			serverTimeSync = Time.realtimeSinceStartup;
			return None;
		});
	}

	public void UserInfo(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("UserInfo", ok, fail, server.UserInfo(Me), body =>
		{
			GameUsers users = GameUsers.Instance();
			SingletonCShap<GameCharacter>.Instance.CurrentCharID = (uint)body[0];
			users.SetGameUser(users.PlayerGameID, new GameUsers.GameUserInfo { KakaoID = users.PlayerKakaoID, CharID = (uint)body[0], BlockedMessage = (bool)body[1] });
			return None;
		});
	}

	public void CharList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("CharList", ok, fail, server.CharList(Me), body =>
		{
			foreach (uint charID in (List<uint>)body[0])
				SingletonCShap<GameCharacter>.Instance.AddChar(charID);
			return None;
		});
	}

	/// <summary>
	/// Asked once; every page reaches the handler: [curPage, totalPage].
	/// </summary>
	public void ItemList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		for (ushort page = 1, total = 1; page <= total; page++)
		{
			Server.Reply reply = server.ItemList(Me, page);
			Send("ItemList", (page == 1) ? ok : null, fail, reply, body =>
			{
				StoreItems(body[2]);
				return new object[] { body[0], body[1] };
			});
			total = (reply.Result == 0) ? (ushort)reply.Body[1] : (ushort)0;
		}
	}

	/// <summary>
	/// [curPage, totalPage]; after the last page NewGameFriends holds the app friends that are no buddies.
	/// </summary>
	public void BuddyList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("BuddyList", ok, fail, server.BuddyList(Me, Arg<ushort>(args, 0)), body =>
		{
			StoreBuddies(body[2]);
			if ((ushort)body[0] >= (ushort)body[1])
				GameUsers.Instance().FindNewGameFriends();
			return new object[] { body[0], body[1] };
		});
	}

	/// <summary>
	/// args: page, total pages, rest, friend count, Kakao IDs of this page. Answers [page, total].
	/// </summary>
	public void AddBuddies(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("AddBuddies", ok, fail, server.AddBuddies(Me, Arg<ushort>(args, 0), Arg<ushort>(args, 1), Arg<List<ulong>>(args, 4)), body =>
		{
			StoreBuddies(body[2]);
			return new object[] { body[0], body[1] };
		});
	}

	/// <summary>
	/// [quest count, curPage, totalPage]; fills QuestData's server quest list.
	/// </summary>
	public void QuestList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		ushort page = Arg<ushort>(args, 0);
		Send("QuestList", ok, fail, server.QuestList(Me, page), body =>
		{
			QuestData quests = SingletonCShap<QuestData>.Instance;
			if (page == 1)
			{
				quests.ServerQuestIndex = 0;
				quests.ClearQuest();
			}
			foreach (Server.Account.Quest quest in (List<Server.Account.Quest>)body[3])
				quests.AddQuestList(quest.ID, quest.CondValue, quest.CondValueCnt, quest.Status);
			quests.ServerQuestListCnt = quests.ServerQuestIndex;
			return new object[] { body[0], body[1], body[2] };
		});
	}

	public void ClearMapList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("ClearMapList", ok, fail, server.ClearMapList(Me), body =>
		{
			foreach (uint mapID in (List<uint>)body[0])
				GamePlay.Instance().AddClearMap(mapID);
			return None;
		});
	}

	public void CharSelect(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("CharSelect", ok, fail, server.CharSelect(Me, Arg<uint>(args, 0)), body =>
		{
			SingletonCShap<GameCharacter>.Instance.CurrentCharID = (uint)body[0];
			return None;
		});
	}

	/// <summary>
	/// args: true to refuse game messages through Kakao.
	/// </summary>
	public void OptionSetting(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("OptionSetting", ok, fail, server.OptionSetting(Me, Arg<bool>(args, 0)), body =>
		{
			GameUsers users = GameUsers.Instance();
			GameUsers.GameUserInfo info = users.GetGameUserInfo(users.PlayerGameID) ?? new GameUsers.GameUserInfo { KakaoID = users.PlayerKakaoID };
			info.BlockedMessage = (bool)body[0];
			users.SetGameUser(users.PlayerGameID, info);
			return None;
		});
	}

	public void LeaveGame(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("LeaveGame", ok, fail, server.LeaveGame(Me), body => None);
	}
	#endregion

	#region Stage
	/// <summary>
	/// Starts GamePlay.CurrentMapIndex for one KeronStar: [true].
	/// </summary>
	public void GameStart(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("GameStart", ok, fail, server.GameStart(Me, GamePlay.Instance().CurrentMapIndex), body => body);
	}

	/// <summary>
	/// args: 1 for a win. Books GamePlay's map, score and gold; answers [box count, List of Reward.Data].
	/// </summary>
	public void GameEnd(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		GamePlay play = GamePlay.Instance();
		uint mapID = play.CurrentMapIndex;
		bool win = Arg<byte>(args, 0) != 0;
		Send("GameEnd", ok, fail, server.GameEnd(Me, mapID, win, play.GetTotalScore(), play.Gold), body =>
		{
			if (win)
			{
				play.AddClearMap(mapID);
				play.RewardGold = SingletonCShap<MapData>.Instance.GetRewardGold(mapID);
			}
			List<Reward.Data> boxes = new List<Reward.Data>();
			foreach (Server.Account.Item box in (List<Server.Account.Item>)body[1])
				boxes.Add(new Reward.Data { ItemID = box.ItemID, ItemGrade = box.Grade, ItemCnt = box.Count });
			return new object[] { body[0], boxes };
		});
	}

	/// <summary>
	/// args: 0 for the free pick, 1 for a pick paid in crystals. Answers [itemID, count, grade, List of Item].
	/// </summary>
	public void Reward(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("Reward", ok, fail, server.Reward(Me, Arg<uint>(args, 0) != 0), body => new object[] { body[0], body[1], body[2], StoreItems(body[3]) });
	}

	/// <summary>
	/// args: the buddy's game ID. Answers [buddy game ID, help time].
	/// </summary>
	public void HelpBuddy(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("HelpBuddy", ok, fail, server.HelpBuddy(Me, Arg<ulong>(args, 0)), body => body);
	}

	/// <summary>
	/// args: map ID. Answers [map ID, List of GameRanking.RankingInfo in rank order].
	/// </summary>
	public void RankList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("RankList", ok, fail, server.RankList(Me, Arg<uint>(args, 0)), body =>
		{
			List<GameRanking.RankingInfo> list = new List<GameRanking.RankingInfo>();
			foreach (Server.GameServer.RankRow row in (List<Server.GameServer.RankRow>)body[1])
				list.Add(new GameRanking.RankingInfo { UserID = row.UserID, Score = row.Score, Rank = row.Rank });
			return new object[] { body[0], list };
		});
	}
	#endregion

	#region Quests
	/// <summary>
	/// args: how many entries of MissionManager.ChangeQuestList to send. The answer goes into
	/// QuestData's update list.
	/// </summary>
	public void UpdateQuest(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		QuestData.sQuest[] changeList = Singleton<MissionManager>.Instance.ChangeQuestList;
		uint count = Arg<uint>(args, 0);
		List<Server.Account.Quest> changes = new List<Server.Account.Quest>();
		for (uint i = 0; i < count; i++)
			changes.Add(new Server.Account.Quest { ID = changeList[i].ID, CondValue = changeList[i].CondValue, CondValueCnt = changeList[i].CondValueCnt });

		Send("UpdateQuest", ok, fail, server.UpdateQuest(Me, changes), body =>
		{
			List<Server.Account.Quest> updated = (List<Server.Account.Quest>)body[0];
			for (int i = 0; i < updated.Count; i++)
				SingletonCShap<QuestData>.Instance.AddUpdateQuestList(i, updated[i].ID, updated[i].CondValue, updated[i].CondValueCnt, updated[i].Status);
			return None;
		});
	}

	/// <summary>
	/// args: quest ID. Pays the reward; answers [quest ID].
	/// </summary>
	public void CompleteQuest(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("CompleteQuest", ok, fail, server.CompleteQuest(Me, Arg<uint>(args, 0)), body =>
		{
			StoreItems(body[1]);
			return new object[] { body[0] };
		});
	}

	public void UseCoupon(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("UseCoupon", ok, fail, server.UseCoupon(Me, Arg<string>(args, 0)), body =>
		{
			StoreItems(body[0]);
			return None;
		});
	}
	#endregion

	#region Buddies and mail
	/// <summary>
	/// args: the buddy's game ID. Updates when the next star may go and the buddy's block flags.
	/// </summary>
	public void SendKeronStar(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("SendKeronStar", ok, fail, server.SendKeronStar(Me, Arg<ulong>(args, 0)), body =>
		{
			StoreBuddy((Server.GameServer.Buddy)body[0]);
			return None;
		});
	}

	/// <summary>
	/// args: page, last update time. Answers [curPage, maxPage].
	/// </summary>
	public void PostList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("PostList", ok, fail, server.PostList(Me, Arg<ushort>(args, 0)), body =>
		{
			foreach (Server.Account.Mail mail in (List<Server.Account.Mail>)body[2])
				SingletonCShap<GameMail>.Instance.AddMail(mail.Idx, mail.Type, mail.ExpireTime, mail.SenderID, mail.ItemID, mail.Count);
			return new object[] { body[0], body[1] };
		});
	}

	public void LetterList(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("LetterList", ok, fail, server.LetterList(Me), body =>
		{
			foreach (Server.Account.Letter letter in (List<Server.Account.Letter>)body[0])
				SingletonCShap<GameMail>.Instance.AddLetter(letter.Idx, letter.Type, letter.ExpireTime, letter.Message);
			return None;
		});
	}

	/// <summary>
	/// args: mail index, item ID. Answers [mail index, item ID, count, mails left, List of Item].
	/// </summary>
	public void RecvPost(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("RecvPost", ok, fail, server.RecvPost(Me, Arg<ulong>(args, 0)), body => new object[] { body[0], body[1], body[2], body[3], StoreItems(body[4]) });
	}

	public void RecvPostAll(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("RecvPostAll", ok, fail, server.RecvPostAll(Me), body => None);
	}
	#endregion

	#region Shop
	/// <summary>
	/// args: shop ID, 0 to pay gold or 1 for crystals. Answers [item ID, count, grade, List of Item].
	/// </summary>
	public void BuyItem(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("BuyItem", ok, fail, server.BuyItem(Me, Arg<uint>(args, 0), Arg<uint>(args, 1)), body => new object[] { body[0], body[1], body[2], StoreItems(body[3]) });
	}

	/// <summary>
	/// args: shop ID, 0 to pay gold or 1 for crystals. Answers [character item ID].
	/// </summary>
	public void BuyCharactor(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("BuyCharactor", ok, fail, server.BuyCharactor(Me, Arg<uint>(args, 0), Arg<uint>(args, 1)), body =>
		{
			SingletonCShap<GameCharacter>.Instance.AddChar((uint)body[0]);
			return body;
		});
	}

	/// <summary>
	/// KeronStar package. args: shop ID, 0 to pay gold or 1 for crystals.
	/// </summary>
	public void BuyCoin(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("BuyCoin", ok, fail, server.BuyMoney(Me, Arg<uint>(args, 0), Arg<uint>(args, 1)), body => None);
	}

	/// <summary>
	/// Gold package for crystals. args: shop ID.
	/// </summary>
	public void BuyGameMoney(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("BuyGameMoney", ok, fail, server.BuyMoney(Me, Arg<uint>(args, 0), 1), body => None);
	}

	/// <summary>
	/// args: shop ID, then the item ID (weapon or costume upgrade) or the mercenary's item ID, then
	/// the item index (0 for upgrades).
	/// </summary>
	public void UpgradeItem(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("UpgradeItem", ok, fail, server.UpgradeItem(Me, Arg<uint>(args, 0), Arg<uint>(args, 1), Arg<ulong>(args, 2)), body =>
		{
			StoreItems(body[0]);
			return None;
		});
	}

	/// <summary>
	/// args: shop ID, the two mercenaries' item indexes. Answers [new item ID, List of Item]; the
	/// caller takes the two out of GameInven.
	/// </summary>
	public void ComposeItem(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("ComposeItem", ok, fail, server.ComposeItem(Me, Arg<uint>(args, 0), Arg<ulong>(args, 1), Arg<ulong>(args, 2)), body => new object[] { body[0], StoreItems(body[1]) });
	}

	/// <summary>
	/// args: item index, item ID, equip position (0 takes it off). Answers [equip position].
	/// </summary>
	public void EquipItem(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("EquipItem", ok, fail, server.EquipItem(Me, Arg<ulong>(args, 0), Arg<uint>(args, 1), Arg<uint>(args, 2)), body =>
		{
			foreach (Server.Account.Item change in (List<Server.Account.Item>)body[1])
				SingletonCShap<GameInven>.Instance.EquipItem(change.Idx, change.ItemID, (GameInven.EquipPosition)change.EquipPos);
			return new object[] { (GameInven.EquipPosition)(uint)body[0] };
		});
	}

	/// <summary>
	/// args: item index, item ID, count.
	/// </summary>
	public void SellItem(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("SellItem", ok, fail, server.SellItem(Me, Arg<ulong>(args, 0), Arg<uint>(args, 1), Arg<uint>(args, 2)), body =>
		{
			SingletonCShap<GameInven>.Instance.SellItem((ulong)body[0], (uint)body[1], (uint)body[2]);
			return None;
		});
	}

	/// <summary>
	/// Crystals for real money, step 1. args: shop ID. Answers [order ID].
	/// </summary>
	public void CreateOrderID(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("CreateOrderID", ok, fail, server.CreateOrderID(Me, Arg<uint>(args, 0)), body => body);
	}

	/// <summary>
	/// Step 2. args: shop ID, price, quantity, order ID, receipt, signature. Answers [order ID], also
	/// in the body of a failed reply.
	/// </summary>
	public void CheckReceipt(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("CheckReceipt", ok, fail, server.CheckReceipt(Me, Arg<uint>(args, 0), Arg<string>(args, 3), Arg<string>(args, 4)), body => body);
	}

	/// <summary>
	/// Step 3. args: change type, shop ID, order ID. Answers [shop ID, crystals now, order ID].
	/// </summary>
	public void ChargeCash(NetCallback ok, NetCallback fail = null, params object[] args)
	{
		Send("ChargeCash", ok, fail, server.ChargeCash(Me, Arg<uint>(args, 1), Arg<string>(args, 2)), body => body);
	}
	#endregion
}
