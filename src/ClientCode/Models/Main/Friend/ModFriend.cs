/*
 * Keeps the client's friend state: a dictionary of friends keyed by player ID, a list of pending
 * friend requests, and three notify marks chained under the toolbar mark. Player actions are sent
 * as WsClient packs with module "Friend", and reply arrays are parsed into model objects for the
 * caller's callback. InitData chains the marks, registers the server push handlers and listens for
 * client start-up. On start-up InitMyFriends reloads everything. After that, pushes keep the
 * dictionary and request list current and re-raise each change through EventMgr. ResetData undoes
 * the wiring, and ResetInfo clears the stored data.
 */
namespace GameClient
{
    using XPlugin.Data.Json;
    using XPlugin.Data.SQLite;
    using System.Collections.Generic;
    using System;

    using System.Collections.Concurrent;
    using XLua;
    using Object = System.Object;

    /// <summary>
    /// Plain holder for four integer level and stamina figures, with no behaviour of its own.
    /// </summary>
    public class PlayerLevelState
    {
        public int Level;
        public int NowStamina;
        public int MaxStamina;
        public int MaxHeroLevel;
    }


	[Hotfix]
	public class ModFriend : ClientModule
	{
		/// <summary>
		/// Read from the misc config on every access, not cached, so a config change shows up at
		/// once.
		/// </summary>
		public int SendStaAmount
		{
			get{ return Client.System.GetMiscValue<int>("Friend.SendSta"); }
		}

		/// <summary>
		/// 再次赠送体力的cd时间（秒）
		/// </summary>
		public int SendStaCD
		{
			get{ return Client.System.GetMiscValue<int>("Friend.SendStaCD"); }
		}

		/// <summary>
		/// After InitData, FriendMark and RequestMark are children of NotifyMark, which is a child
		/// of the toolbar mark. Each friend loaded by InitMyFriends hangs its own mark under
		/// FriendMark.
		/// </summary>
		public NotifyMark NotifyMark = new NotifyMark();
		public NotifyMark FriendMark = new NotifyMark();
		public NotifyMark RequestMark = new NotifyMark();

		/// <summary>
		/// Replaced in full by InitMyFriends and appended to by the OnRequest push, which does not
		/// check for duplicates.
		/// </summary>
		public List<FriendRequest> RequestList = new List<FriendRequest>();

		/// <summary>
		/// Keyed by PlayerID. Dictionary.Add in InitMyFriends and OnNewFriend throws if that ID is
		/// already a key.
		/// </summary>
		protected Dictionary<string,FriendInfo> friendList = new Dictionary<string,FriendInfo>();//ID,info
		protected List<string> AskAddFriendList = new List<string>();//加好友申请的id

		/// <summary>
		/// Returns null for an unknown ID, because TryGetValue leaves the reference-type out value
		/// at its default.
		/// </summary>
		public FriendInfo this[string id]
		{
            get
            {
                FriendInfo info;
				friendList.TryGetValue(id, out info);
                return info;
			}
		}
        //友方
		public List<FriendInfo> GetFriendList()
		{
            // Sorts a fresh copy of the values, so the dictionary is untouched and the order is
            // rebuilt on every call.
            return SortedFriendList(new List<FriendInfo>(friendList.Values));
        }
        //排序
        public List<FriendInfo> SortedFriendList(List<FriendInfo> list)
        {
            // Sorts in place and returns the same list. Friends with a gift come first, then
            // higher ReceivedSta, then those that can be sent stamina, then higher level. Example:
            // with ReceivedSta 2 on the left and 5 on the right, the comparer returns 1, so the
            // friend with 5 comes first. With levels 30 left and 20 right it returns -10, so level
            // 30 comes first.
            list.Sort((linfo,rinfo)=>
            {
                if (linfo.HasGift != rinfo.HasGift)
                {
                    return linfo.HasGift ? -1 : 1;
                }
                if(linfo.ReceivedSta != rinfo.ReceivedSta)
                {
                    return linfo.ReceivedSta < rinfo.ReceivedSta ? 1 : -1;
                }
                if (linfo.CanSendSta != rinfo.CanSendSta)
                {
                    return linfo.CanSendSta ? -1 : 1;
                }
                return rinfo.Level - linfo.Level;

            });
            return list;
        }
        //随机查找
        public void FindRandom(Action<bool, List<PlayerInfo>> onDone)
        {
            // Sends the same Find request with an empty name, and its results are handled exactly
            // like a named search.
            FindFriend(string.Empty, onDone);
        }
        //查找
        public void FindFriend(string name, Action<bool, List<PlayerInfo>> onDone)
        {
            // The list is built only on success. On failure onDone receives false and a null list.
            // Msg[0] holds an array of player objects.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "Find",
                P = new JArray() { name },
                CallBack = (pack) =>
                {
                    List<PlayerInfo> list = null;
                    if (pack.Success)
                    {
                        list = new List<PlayerInfo>();
                        foreach (var obj in pack.Msg[0].AsArray())
                        {
                            PlayerInfo player = new PlayerInfo();
                            player.InitInfo(obj.AsObject());
                            list.Add(player);
                        }
                    }
                    if (onDone != null)
                    {
                        onDone(pack.Success, list);
                    }
                }
            }, false);
        }
        //申请添加好友
        public void RequestFriend(PlayerInfo player,Action<bool> onDone = null)
        {
			if (player.IsMe || player.IsMyFriend)
			{
                if (onDone != null)
                {
				    onDone(false);
				    return;
                }
			}
            // Only OnDone is set, so a reply changes no local state and is just passed to onDone.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "Request",
                P = new JArray() { player.PlayerID },
                OnDone = onDone
            },false);
		}
        /// <summary>
        /// Same pattern as FindFriend, with each element of Msg[0] becoming a FriendGiftLog.
        /// </summary>
        public void GetGiftLog(Action<bool, List<FriendGiftLog>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "GiftLog",
                CallBack = (pack) =>
                {
                    List<FriendGiftLog> list = null;
                    if (pack.Success)
                    {
                        list = new List<FriendGiftLog>();
                        foreach (var obj in pack.Msg[0].AsArray())
                        {
                            FriendGiftLog log = new FriendGiftLog(obj.AsObject());
                            list.Add(log);
                        }
                    }
                    if (onDone != null)
                    {
                        onDone(pack.Success, list);
                    }
                }
            }, false);
        }
		/// <summary>
		/// isShowWaiting is inverted into NotShowWaiting. If the reply fails, the current friends
		/// and requests are kept, because clearing happens only inside the success branch.
		/// </summary>
		public void InitMyFriends(bool isShowWaiting, Action<bool> onDone = null)
		{
			WsClient.Ins.AddPack(new PackItem()
			{
                M = "Friend",
                A = "GetMyFriends",
                NotShowWaiting = !isShowWaiting,
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Both the dictionary and FriendMark's children are cleared before the
                        // rebuild, so the marks of removed friends no longer feed into FriendMark.
                        friendList.Clear();
                        FriendMark.CleanSub();
                        foreach (var obj in pack.Msg[0].AsArray())
                        {
                            FriendInfo info = new FriendInfo();

                            info.InitInfo(obj.AsObject());
                            friendList.Add(info.PlayerID, info);
                            // The friend's mark is attached before CheckNotify, so its computed
                            // state reaches FriendMark and from there the toolbar.
                            info.NotifyMark.SetParentNotify(FriendMark);
                            info.CheckNotify();
                        }
                        // Msg[1] carries the pending requests, which replace the old list.
                        RequestList.Clear();
                        foreach (var obj in pack.Msg[1].AsArray())
                        {
                            RequestList.Add(new FriendRequest(obj.AsObject()));
                        }
                        CheckRequestNotify();
                    }
                }

            }, false);
        }
        //检查请求
        public void CheckRequestNotify()
        {
            // Lit whenever at least one request is pending. An empty list turns it off.
            RequestMark.ChangeNotify(RequestList.Count > 0);
        }

		/// <summary>
		/// The marks are chained root first. Each server push name is bound to the handler below,
		/// and the client start-up event triggers a full friend reload.
		/// </summary>
		public override void InitData(DbAccess db)
		{
			NotifyMark.SetParentNotify(Client.System.NotifyMarkToolBar);
			FriendMark.SetParentNotify(NotifyMark);
			RequestMark.SetParentNotify(NotifyMark);
			WsClient.Ins.RegisterRPC("Friend.OnRequest", OnRequest);
			WsClient.Ins.RegisterRPC("Friend.OnNewFriend", OnNewFriend);
			WsClient.Ins.RegisterRPC("Friend.OnDelete", OnDelete);
			WsClient.Ins.RegisterRPC("Friend.OnReceiveSta", OnReceiveSta);
			WsClient.Ins.RegisterRPC("Friend.OnReceiveGift", OnReceiveGift);
			WsClient.Ins.RegisterRPC("Friend.OnGiftGet", OnGiftGet);

            Client.EventMgr.AddListener(EventEnum.System_ClientInited, OnWsClientConnected);
		}

		/// <summary>
		/// Mirrors InitData by resetting the marks and removing every handler it registered. Friend
		/// data is cleared separately in ResetInfo.
		/// </summary>
		public override void ResetData()
		{
			NotifyMark.Reset();
			FriendMark.Reset();
			RequestMark.Reset();
			WsClient.Ins.RemoveRPC("Friend.OnRequest");
			WsClient.Ins.RemoveRPC("Friend.OnNewFriend");
			WsClient.Ins.RemoveRPC("Friend.OnDelete");
			WsClient.Ins.RemoveRPC("Friend.OnReceiveSta");
			WsClient.Ins.RemoveRPC("Friend.OnReceiveGift");
			WsClient.Ins.RemoveRPC("Friend.OnGiftGet");

            Client.EventMgr.RemoveListener(EventEnum.System_ClientInited, OnWsClientConnected);
		}

		/// <summary>
		/// Clears the stored data only. The notify marks keep their state until ResetData.
		/// </summary>
		public override void ResetInfo()
		{
			friendList.Clear();
			RequestList.Clear();
            AskAddFriendList.Clear();
        }

	    /// <summary>
	    /// Passes false so the reload shows no waiting indicator.
	    /// </summary>
	    private void OnWsClientConnected(EventEnum eventEnum, Object[] args)
	    {
            InitMyFriends(false);
	    }
        /// <summary>
        /// args[0] is the request object. The new request lights RequestMark before the event is
        /// raised.
        /// </summary>
        private void OnRequest(JArray args)
        {
            JObject infoObj = args[0].AsObject();
            FriendRequest request = new FriendRequest(infoObj);
            RequestList.Add(request);
            CheckRequestNotify();
            Client.EventMgr.SendEvent(EventEnum.Friend_OnRequest, request);
        }
        /// <summary>
        /// args[0] is the new friend's info object, and the new friend is added under its PlayerID.
        /// </summary>
        private void OnNewFriend(JArray args)
        {
            JObject infoObj = args[0].AsObject();
            FriendInfo fri = new FriendInfo();
            fri.InitInfo(infoObj);
            friendList.Add(fri.PlayerID, fri);
            Client.EventMgr.SendEvent(EventEnum.Friend_OnNewFriend, fri);
        }
        /// <summary>
        /// The friend is looked up before removal so the event still carries its info. For an
        /// unknown ID the event carries null, and Remove does nothing.
        /// </summary>
        private void OnDelete(JArray args)
        {
            String playerID = args[0].AsString();
            FriendInfo fri = this[playerID];
            friendList.Remove(playerID);
            Client.EventMgr.SendEvent(EventEnum.Friend_OnDelete, fri);
        }
        /// <summary>
        /// args[1] is the new running total, not an increase. The event gets the difference: old 10
        /// and new 15 send 5. Pushes for a player not in the list are ignored.
        /// </summary>
        private void OnReceiveSta(JArray args)
        {
            String peer = args[0].AsString();
            int stamina = args[1].AsInt();
            FriendInfo info = this[peer];
            if (info != null)
            {
                int oldValue = info.ReceivedSta;
                info.ReceivedSta = stamina;
                info.CheckNotify();
                Client.EventMgr.SendEvent(EventEnum.Friend_OnReceiveSta, info, stamina - oldValue);
            }
        }
        /// <summary>
        /// Args are peer ID, gift id and gift object. A gift with an ID already in GiftDict
        /// replaces the old entry.
        /// </summary>
        private void OnReceiveGift(JArray args)
        {
            String peer = args[0].AsString();
            FriendInfo info = this[peer];
            if (info != null)
            {
                int id = args[1].AsInt();
                JObject Gift = args[2].AsObject();
                FriendGiftInfo gift = new FriendGiftInfo(info, id, Gift);
                info.GiftDict[gift.ID] = gift;
                info.CheckNotify();
                Client.EventMgr.SendEvent(EventEnum.Friend_OnReceiveGift, info, gift);
            }
        }
        /// <summary>
        /// Only raises the event for a known friend and changes no local state.
        /// </summary>
        private void OnGiftGet(JArray args)
        {
            String peer = args[0].AsString();
            FriendInfo info = this[peer];
            if (info != null)
            {
                Client.EventMgr.SendEvent(EventEnum.Friend_OnGiftGet, info);
            }
           
        }
        /// <summary>
        /// Matches by PlayerID only, so a different PlayerInfo instance with the same ID counts as
        /// listed.
        /// </summary>
        public bool IsInAskAddFriendList(PlayerInfo player)
        {
            return AskAddFriendList.Contains(player.PlayerID);
        }

    }
}
