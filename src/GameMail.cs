/*
 * Caches mail, which carries items, and letters, each keyed by index, and fetches each list from
 * NetworkManager only when it has never been fetched or its stamp is more than 300 server-time
 * units old. Callers pass an OnUpdate delegate that is queued on a one-shot multicast field. Once
 * data is ready, it is invoked with a reversed copy of the keys, and the field is then reset to
 * null. Mail arrives page by page, and only the last page stamps the refresh time. Each new mail
 * index is also filed under its MailType and, for money items, in a list that RecvPostAll drains.
 */
using UnityEngine;
using ProtocolData;
using System.Collections.Generic;
using Network;

public class GameMail : SingletonCShap<GameMail>
{
    // 새로고침 시간
    uint UpdateTimeMailList = 0;
    uint UpdateTimeLetterList = 0;

    /// <summary>
    /// These are pending subscribers. UpdateMailList and UpdateLetterList invoke them once and then
    /// null them, so a caller must subscribe again for every refresh.
    /// </summary>
    OnUpdate onUpdateMailList;
    OnUpdate onUpdateLetterList;

    // 메일 리스트
    Dictionary<ulong, Mail> mMailList = new Dictionary<ulong, Mail>();

    // 받은 편지 리스트
    Dictionary<ulong, Letter> mLetterList = new Dictionary<ulong, Letter>();

    internal class Mail
    {
        public ulong mailIdx { get; internal set; }
        public MailType mailType { get; internal set; }
        public uint ExpireTime { get; internal set; }
        public ulong SendGameID { get; internal set; }
        public uint ItemID { get; internal set; }
        public uint RemainCnt { get; internal set; }
    }

    internal class Letter
    {
        public ulong letterIdx { get; internal set; }
        public uint Type { get; internal set; }
        public uint ExpireTime { get; internal set; }
        public string Message { get; internal set; }
    }

    /// <summary>
    /// AddMail casts a raw byte to this enum, so byte values other than 0 and 1 still produce a
    /// key, but one that matches neither name.
    /// </summary>
    internal enum MailType
    {
        Normal, // 일반
        Event   // 이벤트
    }

    internal delegate void OnUpdate(List<ulong> list);

    /// <summary>
    /// Each per-type list is emptied before the dictionary is cleared, so any reference to one of
    /// those lists that is still held somewhere sees it empty.
    /// </summary>
    internal void Clear()
    {
        UpdateTimeMailList = 0;
        UpdateTimeLetterList = 0;

        onUpdateMailList = null;
        onUpdateLetterList = null;

        mMailList.Clear();
        foreach (var type in mSortType)
            type.Value.Clear();
        mSortType.Clear();

        mLetterList.Clear();

        moneyMailList.Clear();
    }

    #region Letter
    // 타입별로 리스트를 구성한다 (나중을 위해서..)
    Dictionary<MailType, List<ulong>> mSortType = new Dictionary<MailType, List<ulong>>();

    internal bool IsExistsLetter(ulong letterIdx)
    {
        return mLetterList.ContainsKey(letterIdx);
    }

    internal Letter GetLetter(ulong letterIdx)
    {
        return mLetterList.ContainsKey(letterIdx) ? mLetterList[letterIdx] : null;
    }

    internal void GetLetterList(OnUpdate update)
    {
        onUpdateLetterList += update;

        if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
        {
            // The cached letter list is reused only while it is fresh. For example, with a stamp
            // of 1000 a ServerTime of 1300 serves the cache, while 1301 sends a new request. With
            // the network disabled, the code always requests.
            if (UpdateTimeLetterList == 0 || UpdateTimeLetterList + 300 < SingletonEx<NetworkManager>.Instance.ServerTime)
                SingletonEx<NetworkManager>.Instance.LetterList(ResponseLetterList, null);
            else
                UpdateLetterList();
        }
        else
            SingletonEx<NetworkManager>.Instance.LetterList(ResponseLetterList, null);
    }

    void UpdateLetterList()
    {
        if (onUpdateLetterList != null)
        {
            // 받은편지 리스트는 우선 역순으로 가야 한다. (최근것부터 써줌...)
            // 리스트 복사를 위해서 효율이 안 좋지만, 이 방식을 쓰지 않으면 문제가 생긴다.
            // 리스트가 수정되었지만, 뷰가 업데이트가 아직 되지 않은 상태에서 문제가 발생됨.
            // 메일 리스트의 최대 값은 정해져 있기 때문에 최대 갯수만큼만 사용하면 큰 문제는 없을 것 같다.
            List<ulong> list = new List<ulong>(mLetterList.Keys);
            list.Reverse();

            onUpdateLetterList(list);
        }

        // The field is reset even when nobody subscribed, so each queued delegate fires at most
        // once.
        onUpdateLetterList = null;
    }

    /// <summary>
    /// An existing index is overwritten with a new Letter, so a repeated index from the server
    /// replaces the entry instead of throwing.
    /// </summary>
    internal void AddLetter(ulong letterIdx, byte letterType, uint expireTime, string message)
    {
        if (mLetterList.ContainsKey(letterIdx))
            mLetterList[letterIdx] = new Letter { letterIdx = letterIdx, Type = letterType, ExpireTime = expireTime, Message = message };
        else
            mLetterList.Add(letterIdx, new Letter { letterIdx = letterIdx, Type = letterType, ExpireTime = expireTime, Message = message });
    }

    internal void DelLetter(ulong letterIdx, OnUpdate update)
    {
        // The delegate is queued only when the letter exists. For an unknown index, update is
        // never called.
        if (mLetterList.ContainsKey(letterIdx))
        {
            mLetterList.Remove(letterIdx);

            onUpdateLetterList += update;
            UpdateLetterList();
        }
    }

    NetCallback ResponseLetterList(params object[] args)
    {
        // The args are not read. The code stamps the time and notifies subscribers with whatever
        // letters are cached at that moment.
        UpdateTimeLetterList = SingletonEx<NetworkManager>.Instance.ServerTime;

        UpdateLetterList();

        return ResponseMailList;
    }
    #endregion

    #region Mail
    internal bool IsExistsMail(ulong mailIdx)
    {
        return mMailList.ContainsKey(mailIdx);
    }

    internal Mail GetMail(ulong mailIdx)
    {
        return mMailList.ContainsKey(mailIdx) ? mMailList[mailIdx] : null;
    }

    // 메일 리스트
    internal void GetMailList(OnUpdate update)
    {
        onUpdateMailList += update;

        if (SingletonEx<NetworkManager>.Instance.enabledNetwork)
        {
            // The first page is requested with the previous stamp as the last argument. With the
            // network disabled, the fixed pair 1, 1 is sent instead.
            if (UpdateTimeMailList == 0 || UpdateTimeMailList + 300 < SingletonEx<NetworkManager>.Instance.ServerTime)
                SingletonEx<NetworkManager>.Instance.PostList(ResponseMailList, null, 1u, UpdateTimeMailList);
            else
                UpdateMailList();
        }
        else
            SingletonEx<NetworkManager>.Instance.PostList(ResponseMailList, null, 1, 1);
    }

    /// <summary>
    /// Only a new index is added to mSortType and moneyMailList. Overwriting an existing index
    /// replaces the Mail object but leaves those two lists unchanged.
    /// </summary>
    internal void AddMail(ulong mailIdx, byte mailType, uint expireTime, ulong sendGameID, uint itemID, uint remainCnt)
    {
        if (mMailList.ContainsKey(mailIdx))
            mMailList[mailIdx] = new Mail
            {
                mailIdx = mailIdx,
                mailType = (MailType)mailType,
                ExpireTime = expireTime,
                SendGameID = sendGameID,
                ItemID = itemID,
                RemainCnt = remainCnt
            };
        else
        {
            mMailList.Add(mailIdx, new Mail
            {
                mailIdx = mailIdx, 
                mailType = (MailType)mailType, 
                ExpireTime = expireTime, 
                SendGameID = sendGameID, 
                ItemID = itemID,
                RemainCnt = remainCnt
            });

            // 메일 타입별 리스트 구성
            if (!mSortType.ContainsKey((MailType)mailType))
                mSortType.Add((MailType)mailType, new List<ulong>());

            mSortType[(MailType)mailType].Add(mailIdx);

            // 돈타입 인덱스 리스트 구성
            if (SingletonCShap<ItemData>.Instance.GetItemType(itemID) == ItemData.ITEM_TYPE.MONEY)
                moneyMailList.Add(mailIdx);
        }
    }

    internal void DelMail(ulong mailIdx, OnUpdate update)
    {
        // The index is removed from the type list, the money list and the main dictionary, so that
        // all three stay in step before subscribers are notified.
        if (mMailList.ContainsKey(mailIdx))
        {
            MailType type = mMailList[mailIdx].mailType;
            if (mSortType.ContainsKey(type))
                mSortType[type].Remove(mailIdx);

            moneyMailList.Remove(mailIdx);

            mMailList.Remove(mailIdx);

            onUpdateMailList += update;
            UpdateMailList();
        }
    }

    /// <summary>
    /// Pages arrive one at a time. Until the current page equals the last one, the next page is
    /// requested and null is returned. Only the last page stamps the refresh
    /// time and notifies subscribers.
    /// </summary>
    NetCallback ResponseMailList(params object[] args)
    {
        // If there are fewer than two arguments, the code returns null without stamping or
        // notifying.
        if (ParamsUtil.checkParams(args, 2))
        {
            ushort curPage = ParamsUtil<ushort>.GetValue(args[0]);
            ushort maxPage = ParamsUtil<ushort>.GetValue(args[1]);

            // For example, with maxPage 3, pages 1 and 2 request curPage + 1, computed as a uint,
            // and return null. Page 3 stamps the time and notifies subscribers.
            if (curPage == maxPage)
            {
                UpdateTimeMailList = SingletonEx<NetworkManager>.Instance.ServerTime;

                UpdateMailList();
                return ResponseMailList;
            }
            else
                SingletonEx<NetworkManager>.Instance.PostList(ResponseMailList, null, (uint)curPage + 1, UpdateTimeMailList);
        }

        return null;
    }

    void UpdateMailList()
    {
        if (onUpdateMailList != null)
        {
            // 우선 역순으로 가야 한다. (최근것부터 써줌...)
            List<ulong> list = new List<ulong>(mMailList.Keys);
            list.Reverse();

            onUpdateMailList(list);
        }

        onUpdateMailList = null;
    }

    // 메일을 받는다
    internal void RecvPost(ulong mailIdx, OnUpdate update)
    {
        onUpdateMailList += update;
        // mailIdx must already be cached, because the indexer throws otherwise. The delegate is
        // queued first so that ResponseRecvPost can notify it.
        SingletonEx<NetworkManager>.Instance.RecvPost(ResponseRecvPost, null, mailIdx, mMailList[mailIdx].ItemID);
    }

    NetCallback ResponseRecvPost(params object[] args)
    {
        if (ParamsUtil.checkParams(args, 5))
        {
            // Arguments arrive in a fixed order: post index, item id, item count, remaining count
            // and item list.
            ulong postIndex = ParamsUtil<ulong>.GetValue(args[0]);
            uint itemId = ParamsUtil<uint>.GetValue(args[1]);
            uint itemCount = ParamsUtil<uint>.GetValue(args[2]);
            uint remainCount = ParamsUtil<uint>.GetValue(args[3]);
            List<NetworkManager.Item> item = args[4] as List<NetworkManager.Item>;

            // postIndex must still be cached, and its type list must exist, or these lookups
            // throw.
            mSortType[mMailList[postIndex].mailType].Remove(postIndex);

            moneyMailList.Remove(postIndex);

            mMailList.Remove(postIndex);
            UpdateMailList();

            // The alert text is message 60012, formatted with the item's name and the received
            // count as arguments.
            SingletonEx<NoticeManager>.Instance.ShowAlert(
                string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60012), 
                SingletonCShap<ItemData>.Instance.GetItemName(itemId), itemCount), null);
        }

        return ResponseRecvPost;
    }

    // 전체 받기가 가능한 돈 타입 메일 인덱스 리스트
    List<ulong> moneyMailList = new List<ulong>();

    // 메일을 모두 받는다
    internal void RecvPostAll(OnUpdate update)
    {
        onUpdateMailList += update;
        SingletonEx<NetworkManager>.Instance.RecvPostAll(ResponseRecvPostAll, null);
    }

    NetCallback ResponseRecvPostAll(params object[] args)
    {
        // Only money-typed entries are removed here. This loop modifies mMailList and mSortType,
        // not moneyMailList, so the enumeration stays valid; the list is cleared afterwards.
        foreach (var idx in moneyMailList)
        {
            if (SingletonCShap<ItemData>.Instance.GetItemType(mMailList[idx].ItemID) == ItemData.ITEM_TYPE.MONEY)
            {
                mSortType[mMailList[idx].mailType].Remove(idx);
                mMailList.Remove(idx);
            }
        }

        moneyMailList.Clear();

        UpdateMailList();
        // Message 60013 confirms the bulk receive. It takes no format arguments.
        SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage(60013), null);

        return ResponseRecvPostAll;
    }

    // 받을수 있는 돈 타입의 아이템이 있는지
    internal bool IsExistsMoneyMails() { return moneyMailList.Count > 0; }
    #endregion
}
