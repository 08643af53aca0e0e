/*
 * Holds local data for one friend and sends friend actions to the server. Each action queues a
 * PackItem on WsClient.Ins with module "Friend", an action name and the friend's PlayerID as the
 * first parameter, and passes the caller's onDone along as OnDone. Where a CallBack is given, it
 * changes local state only when the pack succeeds. InitInfo fills the fields from server JSON, and
 * CheckNotify turns pending stamina and gifts into the NotifyMark state.
 */
using System;
using XPlugin.Data.Json;
using System.Collections.Generic;

namespace GameClient
{
    public class FriendInfo : PlayerInfo
    {
        public NotifyMark NotifyMark;
        public long LoginTime;
        /// <summary>
        /// Stamina waiting to be collected from this friend. A value above zero lights the notify
        /// mark in CheckNotify, and a successful GetSta resets it to 0.
        /// </summary>
        public int ReceivedSta;
        /// <summary>
        /// Gifts keyed by the integer form of each entry name in the server's "Gift" object.
        /// </summary>
        public Dictionary<int, FriendGiftInfo> GiftDict;

        public FriendInfo()
        {
            NotifyMark = new NotifyMark();
            GiftDict = new Dictionary<int, FriendGiftInfo>();
        }

        /// <summary>
        /// 是否可以发送体力
        /// </summary>
        public bool CanSendSta { get { return !TodaySendSta; } }
        /// <summary>
        /// 今天是否发送过体力
        /// </summary>
        public bool TodaySendSta
        {
            get { return Client.System.DailyValue.Get("Friend.SendSta_" + this.PlayerID).OptBool(false); }
            // The setter creates the "Friend" object in DailyValue if it is missing, then stores
            // the flag under "SendSta_" plus PlayerID. The getter reads the flag through the
            // "Friend.SendSta_" path and gives false when it is absent.
            set
            {
                JObject self = Client.System.DailyValue["Friend"].GetObject();
                if (self == null)
                    Client.System.DailyValue["Friend"] = self = new JObject();
                self["SendSta_" + this.PlayerID] = value;
            }
        }
        /// <summary>
        /// 发送体力
        /// </summary>
        public void SendSta(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "SendSta",
                P = new JArray(this.PlayerID),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.TodaySendSta = true;
                    }
                }
            });
        }
        /// <summary>
        /// 领取体力
        /// </summary>
        public void GetSta(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "GetSta",
                P = new JArray(this.PlayerID),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.ReceivedSta = 0;
                        // The new stamina comes from the server reply: Msg[0] as an int and Msg[1]
                        // as a long, both passed to Stamina.SetValue. NotifyMark keeps its state
                        // until CheckNotify is next called.
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                    }
                }
            });
        }
        /// <summary>
        /// 删除好友
        /// </summary>
        public void Delete(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "Delete",
                P = new JArray(this.PlayerID),
                OnDone = onDone,
            });
        }

        /// <summary>
        /// 是否有赠送道具
        /// </summary>
        public bool HasGift { get { return GiftDict.Count > 0; } }
        /// <summary>
        /// 获取赠送道具列表
        /// </summary>
        public List<FriendGiftInfo> GetGiftList()
        {
            return SortGiftList(new List<FriendGiftInfo>(GiftDict.Values));
        }
        public List<FriendGiftInfo> SortGiftList(List<FriendGiftInfo> list)
        {
            //整理一份新的List
            List<FriendGiftInfo> newList = new List<FriendGiftInfo>();
            newList.AddRange(list);
            //排序
            newList.Sort((linfo, rinfo) =>
            {
                // Comparing right to left sorts by Time in descending order, so the newest gift
                // comes first: times 5 and 9 end up ordered 9, 5.
                return rinfo.Time.CompareTo(linfo.Time);
            });
            //刷新原List
            list.Clear();
            // The sorted copy is written back into the list that was passed in, so the caller's
            // list is reordered in place and is also the return value.
            list.AddRange(newList);
            return list;
        }
        /// <summary>
        /// 赠送道具
        /// </summary>
        public void GiveItem(ItemData item, int amount, Action<bool> onDone = null)
        {
            // This is checked locally before any request is sent. For example, with NowAmount 3
            // and amount 5, onDone gets false and nothing goes to the server.
            if (!item.CanGive || item.NowAmount < amount)//不能赠送、数量不足
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "GiveItem",
                P = new JArray(this.PlayerID, item.ID, amount),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The remaining amount is taken from the server reply rather than reduced
                        // locally.
                        item.SetAmount(pack.Msg[0].AsInt());
                        Client.EventMgr.SendEvent(EventEnum.Friend_SendGift, this, item.ID, amount);
                    }
                }
            });
        }
        /// <summary>
        /// 赠送神器
        /// </summary>
        public void GiveArtifact(ArtifactInfo artifact, Action<bool> onDone = null)
        {
            if (!artifact.Data.FindRewardData().CanGive)//不能赠送
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "GiveArtifact",
                P = new JArray(this.PlayerID, artifact.Data.ID, artifact.Index),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        artifact.Remove();
                        Client.EventMgr.SendEvent(EventEnum.Friend_SendGift, this, artifact.Data.ID, 1);
                    }
                }
            });
        }

        public override void InitInfo(JObject json)
        {
            base.InitInfo(json);
            this.LoginTime = json["LoginTime"].OptLong(0);
            this.ReceivedSta = json["ReceivedSta"].OptInt(0);
            JObject gift = json["Gift"].GetObject();
            // GiftDict is cleared only when a "Gift" object is present, so JSON without one keeps
            // the gifts already held. An entry name that is not an integer makes int.Parse throw.
            if (gift != null)
            {
                this.GiftDict.Clear();
                foreach (var child in gift)
                {
                    int key = int.Parse(child.Name);
                    FriendGiftInfo info = new FriendGiftInfo(this, key, child.AsObject());
                    this.GiftDict.Add(key, info);
                }
            }
        }
        public void CheckNotify()
        {
            this.NotifyMark.ChangeNotify(this.ReceivedSta > 0 || this.HasGift);
        }
    }
}
