// Stands in for the game's server: what it stores for one player (wallet, characters, inventory,
// mail, letters, quests, buddies, cleared maps and best scores).
using System.Collections.Generic;

namespace Server
{
    public class Account
    {
        public class Item
        {
            public ulong Idx;
            public uint ItemID, Count, EquipPos, Grade, Level, Exp;
        }

        public class Mail
        {
            public ulong Idx;
            public byte Type;
            public uint ExpireTime;
            public ulong SenderID;
            public uint ItemID, Count;
        }

        public class Letter
        {
            public ulong Idx;
            public byte Type;
            public uint ExpireTime;
            public string Message;
        }

        public class Quest
        {
            public uint ID, CondValue, CondValueCnt;
            public byte Status;     // 0 progress, 1 reward, 2 complete (the client's QUEST_STATUS)
        }

        public ulong GameID, KakaoID;
        public bool Left;               // the player left the game; buddies can no longer send to it
        public bool BlockMessage;       // the player's option: no game messages through Kakao
        public uint Gold, Crystal, KeronStar, Exp;
        public uint KeronStarTime;      // server time the last regenerated KeronStar counts from
        public uint CurrentChar;
        public List<uint> Chars = new List<uint>();
        public List<Item> Items = new List<Item>();
        public List<Mail> Mails = new List<Mail>();
        public List<Letter> Letters = new List<Letter>();
        public List<Quest> Quests = new List<Quest>();
        public Dictionary<ulong, uint> Buddies = new Dictionary<ulong, uint>();   // buddy game ID -> next time a star may be sent
        public Dictionary<uint, uint> BestScores = new Dictionary<uint, uint>();  // map ID -> best score
        public List<uint> ClearMaps = new List<uint>();
        public List<string> UsedCoupons = new List<string>();
        public uint PlayingMap;
        public List<Item> Rewards = new List<Item>();   // reward boxes of the last game still to be opened
        public uint FreeRewards;                        // boxes of them that may still be opened for free

        public Item FindItem(ulong idx)
        {
            return Items.Find(item => item.Idx == idx);
        }
    }
}
