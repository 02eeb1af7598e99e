// Stands in for the game's server: keeps every player's account in memory and answers each request
// from that state and the request, using the game's own tables (items, shop, quests, maps) for prices
// and rewards. Crystals bought with real money are only credited for an order whose store receipt
// was checked, which only a paid purchase of the billing stand-in produces.
using System;
using System.Collections.Generic;

namespace Server
{
    public class GameServer
    {
        public static readonly GameServer Instance = new GameServer();

        // Result codes besides 0 (OK).
        public const int BadRequest = 9001, NoMoney = 9002, NoKeronStar = 9003, NotYet = 9004,
            BadCoupon = 9005, UsedCoupon = 9006, ReceiptDone = 9012, BadReceipt = 9013;

        // The client's GameInven.EquipPosition values the server needs, and its QUEST_STATUS values.
        const uint MainWeapon = 2, Mercenary1 = 4;
        const byte Progress = 0, RewardReady = 1, Complete = 2;

        const int PageSize = 20;
        const uint MaxKeronStar = 5, KeronStarRegen = 600, StarSendWait = 3600, MailLife = 30 * 86400;
        const uint MaxComposeGrade = 5, MaxMercenaryLevel = 10;
        const uint ExtraRewardShopID = 60022;

        public class Buddy
        {
            public ulong GameID, KakaoID;
            public uint CharID, KeronStarRegenTime, AssistID, AssistGrade, AssistLevel;
            public bool BlockedKeronStar, BlockedMessage;
        }

        public class RankRow
        {
            public ulong UserID;
            public uint Score, Rank;
        }

        class Order
        {
            public ulong User;
            public uint ShopID;
            public bool Checked, Charged;
        }

        readonly Dictionary<ulong, Account> accounts = new Dictionary<ulong, Account>();
        readonly Dictionary<ulong, Account> byKakao = new Dictionary<ulong, Account>();
        readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        // Issued coupons: code -> item ID and count.
        readonly Dictionary<string, uint[]> coupons = new Dictionary<string, uint[]>
        {
            { "GOLDGIFT00000001", new uint[] { 2, 1000 } },
            { "CRYSTALGIFT00001", new uint[] { 1, 10 } },
        };
        readonly Random random = new Random();
        readonly uint startTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        ulong nextGameID = 100001, nextIdx = 1;

        ServerTable items, shops, quests, maps;
        ServerTable Items { get { return items ?? (items = new ServerTable("Tables/MKRP_Item_Table")); } }
        ServerTable Shops { get { return shops ?? (shops = new ServerTable("Tables/MKRP_ShopTable")); } }
        ServerTable Quests { get { return quests ?? (quests = new ServerTable("Tables/MKRP_QuestTable")); } }
        ServerTable Maps { get { return maps ?? (maps = new ServerTable("Tables/MKRP_MapTable")); } }

        // Server clock in seconds; it runs with the host's frame clock.
        public uint Now
        {
            get { return startTime + (uint)UnityEngine.Time.realtimeSinceStartup; }
        }

        #region Accounts
        // The account behind a game ID; an unknown ID (an offline or dev player) gets a new one.
        Account Player(ulong gameID)
        {
            Account a;
            if (!accounts.TryGetValue(gameID, out a))
                a = Create(gameID, 0);
            Regen(a);
            return a;
        }

        // What a new account starts with: the first character and weapon of the item table (the
        // weapon equipped), gold, crystals, full KeronStars, gift mails and a welcome letter.
        Account Create(ulong gameID, ulong kakaoID)
        {
            Account a = new Account { GameID = gameID, KakaoID = kakaoID, Gold = 1000, Crystal = 10, KeronStar = MaxKeronStar, KeronStarTime = Now };
            accounts[gameID] = a;
            if (kakaoID != 0)
                byKakao[kakaoID] = a;

            uint character = FirstItem("Type", "CHARACTER");
            if (character != 0)
            {
                a.Chars.Add(character);
                a.CurrentChar = character;
            }
            uint weapon = FirstItem("InvenType", "WEAPON");
            if (weapon != 0)
                Give(a, weapon, 1)[0].EquipPos = MainWeapon;

            Mail(a, 0, MoneyItem(2), 500);
            Mail(a, 0, MoneyItem(1), 5);
            Mail(a, 0, MoneyItem(3), 5);
            Mail(a, 0, 40005, 3);
            a.Letters.Add(new Account.Letter { Idx = nextIdx++, ExpireTime = Now + MailLife, Message = "환영합니다! 선물을 우편함에 넣어 두었습니다." });
            return a;
        }

        // KeronStars come back one per KeronStarRegen seconds up to MaxKeronStar.
        void Regen(Account a)
        {
            if (a.KeronStar >= MaxKeronStar)
            {
                a.KeronStarTime = Now;
                return;
            }
            uint gained = (Now - a.KeronStarTime) / KeronStarRegen;
            a.KeronStar = Math.Min(MaxKeronStar, a.KeronStar + gained);
            a.KeronStarTime = (a.KeronStar >= MaxKeronStar) ? Now : a.KeronStarTime + gained * KeronStarRegen;
        }

        Reply Ok(Account a, params object[] body)
        {
            return new Reply { Body = body, Gold = a.Gold, Crystal = a.Crystal, KeronStar = a.KeronStar, Exp = a.Exp };
        }

        Reply Fail(Account a, int result, params object[] body)
        {
            Reply reply = Ok(a, body);
            reply.Result = result;
            return reply;
        }

        static ushort Pages(int count)
        {
            return (ushort)Math.Max(1, (count + PageSize - 1) / PageSize);
        }

        static List<T> Page<T>(List<T> list, ushort page)
        {
            int from = Math.Max(0, (page - 1) * PageSize);
            return list.GetRange(Math.Min(from, list.Count), Math.Max(0, Math.Min(PageSize, list.Count - from)));
        }
        #endregion

        #region Items and money
        uint FirstItem(string column, string value)
        {
            return Items.IDs.Find(id => Items.Text(id, column) == value);
        }

        // Money items: sub type 1 crystal, 2 gold, 3 KeronStar.
        uint MoneyItem(uint subType)
        {
            return Items.IDs.Find(id => Items.Text(id, "Type") == "MONEY" && Items.Number(id, "SubType") == subType);
        }

        uint RandomItem(Predicate<uint> match)
        {
            List<uint> pool = Items.IDs.FindAll(match);
            return (pool.Count > 0) ? pool[random.Next(pool.Count)] : 0;
        }

        // Puts count of an item on the account; returns the inventory entries it changed (money,
        // characters and item 0, a service, change none).
        List<Account.Item> Give(Account a, uint itemID, uint count)
        {
            List<Account.Item> changed = new List<Account.Item>();
            if (itemID == 0)
                return changed;
            switch (Items.Text(itemID, "Type"))
            {
                case "MONEY":
                    switch (Items.Number(itemID, "SubType"))
                    {
                        case 1: a.Crystal += count; break;
                        case 2: a.Gold += count; break;
                        case 3: a.KeronStar += count; break;
                    }
                    return changed;
                case "CHARACTER":
                    if (!a.Chars.Contains(itemID))
                        a.Chars.Add(itemID);
                    return changed;
            }

            if (Items.Text(itemID, "Stack") == "STACKABLE")
            {
                Account.Item item = a.Items.Find(i => i.ItemID == itemID);
                if (item == null)
                {
                    item = new Account.Item { Idx = nextIdx++, ItemID = itemID, Grade = 1, Level = 1 };
                    a.Items.Add(item);
                }
                item.Count += count;
                changed.Add(item);
                return changed;
            }

            for (uint n = 0; n < count; n++)
            {
                Account.Item item = new Account.Item { Idx = nextIdx++, ItemID = itemID, Count = 1, Grade = 1, Level = 1 };
                a.Items.Add(item);
                changed.Add(item);
            }
            return changed;
        }

        void Mail(Account a, ulong senderID, uint itemID, uint count)
        {
            if (itemID != 0)
                a.Mails.Add(new Account.Mail { Idx = nextIdx++, ExpireTime = Now + MailLife, SenderID = senderID, ItemID = itemID, Count = count });
        }

        // The shop row's price in "Gold", "Crystal" or "Cash"; -1 when not sold that way.
        int Price(uint shopID, string method)
        {
            int price;
            return Shops.Has(shopID) && int.TryParse(Shops.Text(shopID, method), out price) ? price : -1;
        }

        // Takes the shop row's price in "Gold" or "Crystal" from the wallet: 0 when paid, else the
        // result code.
        int Pay(Account a, uint shopID, string method)
        {
            int price = Price(shopID, method);
            if (price < 0 || (method != "Gold" && method != "Crystal"))
                return BadRequest;
            if ((method == "Gold" ? a.Gold : a.Crystal) < price)
                return NoMoney;
            if (method == "Gold")
                a.Gold -= (uint)price;
            else
                a.Crystal -= (uint)price;
            return 0;
        }

        static string PayMethod(uint payWith)
        {
            return payWith == 0 ? "Gold" : "Crystal";
        }
        #endregion

        #region Login and lists
        // Signs a Kakao user in; a first sign-in (or one after leaving) opens a new account.
        public Reply Login(ulong kakaoID)
        {
            Account a;
            if (!byKakao.TryGetValue(kakaoID, out a))
                a = Create(nextGameID++, kakaoID);
            Regen(a);
            return Ok(a, a.GameID, Now);
        }

        public Reply UserInfo(ulong user)
        {
            Account a = Player(user);
            return Ok(a, a.CurrentChar, a.BlockMessage);
        }

        public Reply CharList(ulong user)
        {
            Account a = Player(user);
            return Ok(a, new List<uint>(a.Chars));
        }

        public Reply ItemList(ulong user, ushort page)
        {
            Account a = Player(user);
            return Ok(a, page, Pages(a.Items.Count), Page(a.Items, page));
        }

        Buddy BuddyOf(Account a, ulong buddyID)
        {
            Account f = accounts[buddyID];
            Account.Item helper = f.Items.Find(i => i.EquipPos == Mercenary1);
            return new Buddy
            {
                GameID = f.GameID, KakaoID = f.KakaoID, CharID = f.CurrentChar, KeronStarRegenTime = a.Buddies[buddyID],
                AssistID = (helper != null) ? helper.ItemID : f.CurrentChar, AssistGrade = (helper != null) ? helper.Grade : 1,
                AssistLevel = (helper != null) ? helper.Level : 1, BlockedKeronStar = f.Left, BlockedMessage = f.BlockMessage,
            };
        }

        public Reply BuddyList(ulong user, ushort page)
        {
            Account a = Player(user);
            List<Buddy> buddies = new List<Buddy>();
            foreach (ulong id in a.Buddies.Keys)
                buddies.Add(BuddyOf(a, id));
            return Ok(a, page, Pages(buddies.Count), Page(buddies, page));
        }

        // Makes buddies of the player and the given Kakao app friends (a friend new to the server
        // gets an account); echoes the page numbers.
        public Reply AddBuddies(ulong user, ushort page, ushort total, List<ulong> kakaoIDs)
        {
            Account a = Player(user);
            List<Buddy> added = new List<Buddy>();
            foreach (ulong kakaoID in kakaoIDs)
            {
                Account f;
                if (!byKakao.TryGetValue(kakaoID, out f))
                    f = Create(nextGameID++, kakaoID);
                if (f == a || a.Buddies.ContainsKey(f.GameID))
                    continue;
                a.Buddies[f.GameID] = 0;
                f.Buddies[a.GameID] = 0;
                added.Add(BuddyOf(a, f.GameID));
            }
            return Ok(a, page, total, added);
        }

        public Reply QuestList(ulong user, ushort page)
        {
            Account a = Player(user);
            return Ok(a, (ushort)a.Quests.Count, page, Pages(a.Quests.Count), Page(a.Quests, page));
        }

        public Reply ClearMapList(ulong user)
        {
            Account a = Player(user);
            return Ok(a, new List<uint>(a.ClearMaps));
        }

        public Reply CharSelect(ulong user, uint charID)
        {
            Account a = Player(user);
            if (!a.Chars.Contains(charID))
                return Fail(a, BadRequest);
            a.CurrentChar = charID;
            return Ok(a, charID);
        }

        public Reply OptionSetting(ulong user, bool blockMessage)
        {
            Account a = Player(user);
            a.BlockMessage = blockMessage;
            return Ok(a, blockMessage);
        }

        // The account stays for its buddies' lists, marked as left; the Kakao user starts over.
        public Reply LeaveGame(ulong user)
        {
            Account a = Player(user);
            a.Left = true;
            byKakao.Remove(a.KakaoID);
            return Ok(a);
        }
        #endregion

        #region Stage
        public Reply GameStart(ulong user, uint mapID)
        {
            Account a = Player(user);
            if (a.KeronStar == 0)
                return Fail(a, NoKeronStar, false);
            a.KeronStar--;
            a.PlayingMap = mapID;
            return Ok(a, true);
        }

        // Books a played stage: gold and score up to the map's limits, exp by the share of the map's
        // best score reached, the clear gold and the cleared map on a win, the best score, and three
        // reward boxes to pick from (one free pick).
        public Reply GameEnd(ulong user, uint mapID, bool win, uint score, uint gold)
        {
            Account a = Player(user);
            uint maxScore = Maps.Number(mapID, "MaxScore"), maxMoney = Maps.Number(mapID, "MaxMoney");
            if (maxScore > 0)
                score = Math.Min(score, maxScore);
            if (maxMoney > 0)
                gold = Math.Min(gold, maxMoney);

            a.Gold += gold + (win ? Maps.Number(mapID, "RewardGold") : 0);
            if (maxScore > 0)
                a.Exp += (uint)((ulong)Maps.Number(mapID, "MaxExp") * score / maxScore);
            uint best;
            if (!a.BestScores.TryGetValue(mapID, out best) || score > best)
                a.BestScores[mapID] = score;
            if (win && !a.ClearMaps.Contains(mapID))
                a.ClearMaps.Add(mapID);

            uint goldItem = MoneyItem(2);
            a.Rewards.Clear();
            a.FreeRewards = 1;
            for (int i = 0; i < 3; i++)
            {
                uint itemID = RandomItem(id => id == goldItem || Items.Text(id, "InvenType") == "CONSUMABLE");
                a.Rewards.Add(new Account.Item { ItemID = itemID, Grade = 1, Count = (itemID == goldItem) ? 100u : 1u });
            }
            return Ok(a, (uint)a.Rewards.Count, new List<Account.Item>(a.Rewards));
        }

        // Opens one of the remaining reward boxes at random: the free pick, or a pick paid in crystals.
        public Reply Reward(ulong user, bool paid)
        {
            Account a = Player(user);
            if (a.Rewards.Count == 0 || (!paid && a.FreeRewards == 0))
                return Fail(a, BadRequest);
            if (paid)
            {
                int result = Pay(a, ExtraRewardShopID, "Crystal");
                if (result != 0)
                    return Fail(a, result);
            }
            else
                a.FreeRewards--;

            Account.Item box = a.Rewards[random.Next(a.Rewards.Count)];
            a.Rewards.Remove(box);
            return Ok(a, box.ItemID, box.Count, box.Grade, Give(a, box.ItemID, box.Count));
        }

        public Reply HelpBuddy(ulong user, ulong buddyID)
        {
            Account a = Player(user);
            if (!a.Buddies.ContainsKey(buddyID))
                return Fail(a, BadRequest);
            return Ok(a, buddyID, Now);
        }

        public Reply RankList(ulong user, uint mapID)
        {
            Account a = Player(user);
            List<RankRow> rows = new List<RankRow>();
            List<Account> players = new List<Account> { a };
            foreach (ulong id in a.Buddies.Keys)
                if (!accounts[id].Left)
                    players.Add(accounts[id]);
            foreach (Account p in players)
            {
                uint score;
                p.BestScores.TryGetValue(mapID, out score);
                rows.Add(new RankRow { UserID = p.GameID, Score = score });
            }
            rows.Sort((x, y) => y.Score.CompareTo(x.Score));
            for (int i = 0; i < rows.Count; i++)
                rows[i].Rank = (uint)(i + 1);
            return Ok(a, mapID, rows);
        }
        #endregion

        #region Quests
        // Stores the client's progress; a quest reaching its table goal becomes ready for its reward.
        public Reply UpdateQuest(ulong user, List<Account.Quest> changes)
        {
            Account a = Player(user);
            List<Account.Quest> updated = new List<Account.Quest>();
            foreach (Account.Quest change in changes)
            {
                Account.Quest q = a.Quests.Find(x => x.ID == change.ID);
                if (q == null)
                {
                    q = new Account.Quest { ID = change.ID };
                    a.Quests.Add(q);
                }
                q.CondValue = change.CondValue;
                q.CondValueCnt = change.CondValueCnt;
                if (q.Status != Complete)
                    q.Status = (q.CondValueCnt >= Quests.Number(q.ID, "CondValueCnt")) ? RewardReady : Progress;
                // An attendance day pays itself when it is reached; the answer still says reward, once.
                if (q.Status == RewardReady && Quests.Text(q.ID, "CondType") == "LOGIN_EVENT")
                {
                    PayQuest(a, q);
                    updated.Add(new Account.Quest { ID = q.ID, CondValue = q.CondValue, CondValueCnt = q.CondValueCnt, Status = RewardReady });
                    continue;
                }
                updated.Add(q);
            }
            return Ok(a, updated);
        }

        // Pays a quest's reward and completes it: RewardItem 0 is gold, 1 crystals, anything else an item ID.
        List<Account.Item> PayQuest(Account a, Account.Quest q)
        {
            q.Status = Complete;
            uint reward = Quests.Number(q.ID, "RewardItem"), value = Quests.Number(q.ID, "ItemValue");
            return Give(a, (reward == 0) ? MoneyItem(2) : (reward == 1) ? MoneyItem(1) : reward, value);
        }

        public Reply CompleteQuest(ulong user, uint questID)
        {
            Account a = Player(user);
            Account.Quest q = a.Quests.Find(x => x.ID == questID);
            if (q == null || q.Status != RewardReady)
                return Fail(a, BadRequest);
            return Ok(a, questID, PayQuest(a, q));
        }

        public Reply UseCoupon(ulong user, string code)
        {
            Account a = Player(user);
            uint[] gift;
            if (!coupons.TryGetValue(code, out gift))
                return Fail(a, BadCoupon);
            if (a.UsedCoupons.Contains(code))
                return Fail(a, UsedCoupon);
            a.UsedCoupons.Add(code);
            return Ok(a, Give(a, gift[0], gift[1]));
        }
        #endregion

        #region Buddies and mail
        // Sends a buddy one KeronStar by mail; then the next one may go after StarSendWait seconds.
        // A buddy who left takes none (the answer says so).
        public Reply SendKeronStar(ulong user, ulong buddyID)
        {
            Account a = Player(user);
            if (!a.Buddies.ContainsKey(buddyID))
                return Fail(a, BadRequest);
            Account f = accounts[buddyID];
            if (!f.Left)
            {
                if (a.Buddies[buddyID] > Now)
                    return Fail(a, NotYet);
                Mail(f, a.GameID, MoneyItem(3), 1);
                a.Buddies[buddyID] = Now + StarSendWait;
            }
            return Ok(a, BuddyOf(a, buddyID));
        }

        List<Account.Mail> LiveMails(Account a)
        {
            a.Mails.RemoveAll(m => m.ExpireTime < Now);
            return a.Mails;
        }

        public Reply PostList(ulong user, ushort page)
        {
            Account a = Player(user);
            List<Account.Mail> mails = LiveMails(a);
            return Ok(a, page, Pages(mails.Count), Page(mails, page));
        }

        public Reply LetterList(ulong user)
        {
            Account a = Player(user);
            a.Letters.RemoveAll(l => l.ExpireTime < Now);
            return Ok(a, new List<Account.Letter>(a.Letters));
        }

        public Reply RecvPost(ulong user, ulong mailIdx)
        {
            Account a = Player(user);
            Account.Mail mail = LiveMails(a).Find(m => m.Idx == mailIdx);
            if (mail == null)
                return Fail(a, BadRequest);
            a.Mails.Remove(mail);
            List<Account.Item> changed = Give(a, mail.ItemID, mail.Count);
            return Ok(a, mail.Idx, mail.ItemID, mail.Count, (uint)a.Mails.Count, changed);
        }

        // Takes every mail that holds money.
        public Reply RecvPostAll(ulong user)
        {
            Account a = Player(user);
            foreach (Account.Mail mail in LiveMails(a).FindAll(m => Items.Text(m.ItemID, "Type") == "MONEY"))
            {
                a.Mails.Remove(mail);
                Give(a, mail.ItemID, mail.Count);
            }
            return Ok(a);
        }
        #endregion

        #region Shop
        // A shop row gives Count of its ItemID; a mercenary row a random mercenary, a lucky box a
        // random piece of equipment or consumable. payWith 0 pays gold, otherwise crystals.
        public Reply BuyItem(ulong user, uint shopID, uint payWith)
        {
            Account a = Player(user);
            int result = Pay(a, shopID, PayMethod(payWith));
            if (result != 0)
                return Fail(a, result);
            uint itemID = Shops.Number(shopID, "ItemID"), count = Math.Max(1, Shops.Number(shopID, "Count"));
            switch (Shops.Text(shopID, "Type"))
            {
                case "Mercenary":
                    itemID = RandomItem(id => Items.Text(id, "Type") == "MERCENARY");
                    break;
                case "LuckyBox":
                    itemID = RandomItem(id => Items.Text(id, "Type") == "ARMOR" || Items.Text(id, "Type") == "CONSUMABLE");
                    break;
            }
            List<Account.Item> changed = Give(a, itemID, count);
            return Ok(a, itemID, count, (changed.Count > 0) ? changed[0].Grade : 0, changed);
        }

        public Reply BuyCharactor(ulong user, uint shopID, uint payWith)
        {
            Account a = Player(user);
            int result = Pay(a, shopID, PayMethod(payWith));
            if (result != 0)
                return Fail(a, result);
            uint itemID = Shops.Number(shopID, "ItemID");
            Give(a, itemID, 1);
            return Ok(a, itemID);
        }

        // KeronStar and gold packages.
        public Reply BuyMoney(ulong user, uint shopID, uint payWith)
        {
            Account a = Player(user);
            int result = Pay(a, shopID, PayMethod(payWith));
            if (result != 0)
                return Fail(a, result);
            Give(a, Shops.Number(shopID, "ItemID"), Shops.Number(shopID, "Count"));
            return Ok(a);
        }

        // Upgrade rows raise the owned BaseItemID item to their item's level; other rows (mercenary
        // level-ups) add Count levels to the item with that index. Paid with the row's sale method.
        public Reply UpgradeItem(ulong user, uint shopID, uint itemID, ulong idx)
        {
            Account a = Player(user);
            string type = Shops.Text(shopID, "Type");
            bool upgrade = type == "UpgradeWeapon" || type == "UpgradeArmor";
            Account.Item item = upgrade ? a.Items.Find(i => i.ItemID == Shops.Number(shopID, "BaseItemID")) : a.FindItem(idx);
            if (item == null || (!upgrade && item.Level >= MaxMercenaryLevel))
                return Fail(a, BadRequest);
            int result = Pay(a, shopID, Shops.Text(shopID, "SaleMethod"));
            if (result != 0)
                return Fail(a, result);

            item.Level = upgrade ? Items.Number(Shops.Number(shopID, "ItemID"), "Level")
                                 : Math.Min(MaxMercenaryLevel, item.Level + Math.Max(1, Shops.Number(shopID, "Count")));
            return Ok(a, new List<Account.Item> { item });
        }

        // Two unequipped mercenaries of one grade (up to MaxComposeGrade) become one of the next grade
        // (either one's kind).
        public Reply ComposeItem(ulong user, uint shopID, ulong idx1, ulong idx2)
        {
            Account a = Player(user);
            Account.Item first = a.FindItem(idx1), second = a.FindItem(idx2);
            if (first == null || second == null || first == second || Items.Text(first.ItemID, "Type") != "MERCENARY" || Items.Text(second.ItemID, "Type") != "MERCENARY"
                || first.Grade != second.Grade || first.Grade > MaxComposeGrade || first.EquipPos != 0 || second.EquipPos != 0)
                return Fail(a, BadRequest);
            int result = Pay(a, shopID, Shops.Text(shopID, "SaleMethod"));
            if (result != 0)
                return Fail(a, result);

            a.Items.Remove(first);
            a.Items.Remove(second);
            Account.Item merged = new Account.Item { Idx = nextIdx++, ItemID = (random.Next(2) == 0) ? first.ItemID : second.ItemID, Count = 1, Grade = first.Grade + 1, Level = 1 };
            a.Items.Add(merged);
            return Ok(a, merged.ItemID, new List<Account.Item> { merged });
        }

        // Equips into a slot (0 takes the item off). The answer lists the slot changes in order:
        // the item moved out of its old slot, the item pushed out of the new one, then the item itself.
        public Reply EquipItem(ulong user, ulong idx, uint itemID, uint pos)
        {
            Account a = Player(user);
            Account.Item item = a.FindItem(idx);
            if (item == null || item.ItemID != itemID)
                return Fail(a, BadRequest);

            List<Account.Item> changes = new List<Account.Item>();
            if (item.EquipPos != 0 && item.EquipPos != pos)
                changes.Add(new Account.Item { Idx = item.Idx, ItemID = item.ItemID });
            Account.Item holder = a.Items.Find(i => i.EquipPos == pos && i != item);
            if (pos != 0 && holder != null)
            {
                holder.EquipPos = 0;
                changes.Add(new Account.Item { Idx = holder.Idx, ItemID = holder.ItemID });
            }
            item.EquipPos = pos;
            if (pos != 0)
                changes.Add(new Account.Item { Idx = item.Idx, ItemID = item.ItemID, EquipPos = pos });
            return Ok(a, pos, changes);
        }

        public Reply SellItem(ulong user, ulong idx, uint itemID, uint count)
        {
            Account a = Player(user);
            Account.Item item = a.FindItem(idx);
            if (item == null || item.ItemID != itemID || item.EquipPos != 0 || count == 0 || count > item.Count)
                return Fail(a, BadRequest);
            a.Gold += Items.Number(itemID, "SellPrice") * count;
            item.Count -= count;
            if (item.Count == 0)
                a.Items.Remove(item);
            return Ok(a, idx, itemID, item.Count);
        }
        #endregion

        #region Crystals for real money
        public Reply CreateOrderID(ulong user, uint shopID)
        {
            Account a = Player(user);
            if (Price(shopID, "Cash") < 0)
                return Fail(a, BadRequest);
            string orderID = string.Format("ORDER-{0}-{1}", a.GameID, nextIdx++);
            orders[orderID] = new Order { User = a.GameID, ShopID = shopID };
            return Ok(a, orderID);
        }

        // Accepts a store receipt once for an order this server issued to this player for this row.
        public Reply CheckReceipt(ulong user, uint shopID, string orderID, string receipt)
        {
            Account a = Player(user);
            Order order;
            if (!orders.TryGetValue(orderID, out order) || order.User != a.GameID || order.ShopID != shopID
                || receipt == null || !receipt.Contains(orderID))
                return Fail(a, BadReceipt, orderID);
            if (order.Checked)
                return Fail(a, ReceiptDone, orderID);
            order.Checked = true;
            return Ok(a, orderID);
        }

        // Credits the crystals of a checked order, once.
        public Reply ChargeCash(ulong user, uint shopID, string orderID)
        {
            Account a = Player(user);
            Order order;
            if (!orders.TryGetValue(orderID, out order) || order.User != a.GameID || order.ShopID != shopID || !order.Checked)
                return Fail(a, BadReceipt);
            if (order.Charged)
                return Fail(a, ReceiptDone);
            order.Charged = true;
            Give(a, Shops.Number(shopID, "ItemID"), Shops.Number(shopID, "Count"));
            return Ok(a, shopID, a.Crystal, orderID);
        }
        #endregion
    }
}
