/*
 * Represents one activity shop built from a JSON entry, and keeps its item list and notification
 * marks in step with the server's daily refresh hours. The constructor parses the entry and links
 * NotifyMark under a parent mark. The parent depends on whether the name carries a consume
 * threshold. The constructor also hangs ReadNotifyMark beneath NotifyMark and registers Update
 * with the client timer. Update compares lastTime with the latest refresh hour already reached and
 * lights the mark. When a handler is subscribed, Update also fetches items through GetShopItem.
 * GetLastRefreshTime, GetShopItem and RefreshShopItem each queue a packet whose callback updates
 * lastTime, OnSaleItems or the currency balance. ToJson writes back every field the constructor
 * reads except IsRead.
 */
using XPlugin.Data.Json;
using System;
using System.Collections.Generic;
using XPlugin.Security;
using XPlugin.UI;

namespace GameClient
{
    public class ActivityShopInfo
    {
        

        public NotifyMark NotifyMark = new NotifyMark();
        public NotifyMark ReadNotifyMark = new NotifyMark();
        //JSON数据
        public int ID;
        public int Version;
        public int Sort;
        public string Name;
        public string Detail;
        public List<int> RefreshTime;
        private string _RefreshTime;
        public ItemInfo RefreshCurrency;
        public List<ActivityShopItemInfo> OnSaleItems;
        public DownloadTexture DetailPic;
        public bool IsRead;

        /// <summary>
        /// Server timestamp of the shop's last refresh; zero or less means none is known yet, which
        /// IsAutoRefresh treats as due.
        /// </summary>
        protected Int64 lastTime;
        protected int needConsume;

        /// <summary>
        /// 有自动刷新时
        /// </summary>
        public event Action OnAutoRefresh;

        public ActivityShopInfo(JObject info)
        {
            ID = info["ID"].AsInt();
            Version = info["Version"].AsInt();
            // Name may carry a consume threshold after a '|': "Gift|500" gives Name "Gift" and
            // needConsume 500. Without a '|', or with more than one, needConsume stays 0.
            Name = info["Name"].AsString().Split('|')[0];
            if (info["Name"].AsString().Split('|').Length == 2)
            {
                needConsume = int.Parse(info["Name"].AsString().Split('|')[1]);
            }
            Detail = info["Description"].OptString();
            Sort = info["Sort"].AsInt();
            RefreshCurrency = new ItemInfo(info["CurrencyID"].AsInt(), info["CurrencyAmount"].AsInt());
            RefreshTime = new List<int>();
            _RefreshTime = info["RefreshTime"].AsString();
            // RefreshTime is a '|'-separated list of hours, such as "5|12|21" giving [5, 12, 21].
            // int.Parse throws on an empty or non-numeric piece. GetNextAutoRefreshTime and
            // IsAutoRefresh read the list as ascending.
            string[] _rf=_RefreshTime.Split("|".ToCharArray());
            foreach (var time in _rf)
            {
                RefreshTime.Add(int.Parse(time));
            }
            DetailPic = new DownloadTexture(CacheFile.RootDir+"ActivityShop/",info["Url"].GetString());
            IsRead = info["IsRead"].OptBool(false);
            // Shops with a consume threshold report their marks under a separate parent from
            // ordinary shops.
            if (needConsume > 0)
            {
                NotifyMark.SetParentNotify(Client.ActivityShop.CrackShopNotifyMark);
            }
            else
            {
                NotifyMark.SetParentNotify(Client.ActivityShop.NotifyMark);
            }
            // The read mark sits under NotifyMark, so an unread shop also lights the shop mark's
            // chain.
            ReadNotifyMark.SetParentNotify(NotifyMark);
            Client.Timer.AddUpdateTimer(2, Update);
        }

        public int NeedConsume
        {
            get { return needConsume; }
        }

        public bool IsCrackShop
        {
            get { return NeedConsume > 0; }
        }

        /// <summary>
        /// Returns the first listed hour strictly after the current hour. When none is left today,
        /// it returns the first hour plus 24 to mean tomorrow: with [5, 12, 21] at 22:00 this gives
        /// 29. An empty list throws here.
        /// </summary>
        public int GetNextAutoRefreshTime()
        {
            int nowHour = Client.System.NowTime.Hour;

            foreach (var time in RefreshTime)
            {
                if (time > nowHour)
                    return time;
            }

            return RefreshTime[0] + 24;
        }

        private void Update()
        {
            bool flag = IsAutoRefresh();
            NotifyMark.ChangeNotify(flag);
            // The fetch only runs when someone listens. send blocks a second request while one is
            // still pending, because the timer keeps calling Update during that wait.
            if (flag && null != OnAutoRefresh && !send)
            {
                send = true;
                GetShopItem((ret, newItem) =>
                {
                    // newItem is true only when the response changed lastTime, so listeners are
                    // not told about an unchanged list.
                    if (ret && newItem && null != OnAutoRefresh)
                    {
                        OnAutoRefresh();
                    }
                    send = false;
                });
            }
        }

        /// <summary>
        /// True while an auto-refresh request started by Update is in flight.
        /// </summary>
        private bool send;

        /// <summary>
        /// 标记为已读
        /// </summary>
        public void Read()
        {
            // Acts only on the first call: clears the unread mark and asks the shop manager to
            // save.
            if (!IsRead)
            {
                IsRead = true;
                CheckNotify();
                Client.ActivityShop.SaveIndex();  
            }
        }

        /// <summary>
        /// 上一次刷新时间
        /// </summary>
        public void GetLastRefreshTime(Action<bool> onDone = null)
        {
            var pack = new PackItem();
            pack.M = "ActivityShop";
            pack.A = "GetLastRefreshTime";
            pack.P = new JArray() { ID };
            pack.OnDone = onDone;
            pack.CallBack = (p) =>
            {
                if (p.Success)
                {
                    lastTime = p.Msg[0].AsLong();
                    // Re-evaluates the notify mark right away with the new timestamp instead of
                    // waiting for the next timer tick.
                    Update();
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        public void GetShopItem(Action<bool,bool> onDone = null)
        {
            // A cached list is reused until a refresh hour passes. onDone(true, false) then means
            // success with no new items, and no packet is sent.
            if (OnSaleItems != null && !IsAutoRefresh())
            {
                if (onDone != null)
                {
                    onDone(true, false);
                }
                return;
            }

            var pack = new PackItem();
            pack.M = "ActivityShop";
            pack.A = "GetShopItem";
            pack.P = new JArray() { ID };
            pack.CallBack = (p) =>
            {
                // Captures lastTime before the response, so the second onDone argument tells
                // whether the server returned a different refresh timestamp.
                var temp = lastTime;
                if (p.Success)
                {
                    OnSaleItems = new List<ActivityShopItemInfo>();
                    var items = p.Msg[0].AsArray();
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i].AsArray();
                        ActivityShopItemInfo newItem = new ActivityShopItemInfo(this, item, i);
                        OnSaleItems.Add(newItem);
                    }
                    lastTime = p.Msg[1].AsInt();
                    Update();
                }
                if (onDone != null)
                {
                    onDone(p.Success, temp != lastTime);
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        public ActivityShopRefreshState GetRefreshState()
        {
            // The shop can be refreshed by hand only while the owned refresh currency covers the
            // cost.
            if (RefreshCurrency.Data.NowAmount < RefreshCurrency.Amount)
            {
                return ActivityShopRefreshState.NoCurrency;
            }
            return ActivityShopRefreshState.CanRefresh;
        }

        public bool CanRefresh
        {
            get { return GetRefreshState() == ActivityShopRefreshState.CanRefresh; }
        }

        public void RefreshShopItem(Action<bool> onDone = null)
        {
            // Reports failure without contacting the server when the cost can't be paid.
            if(!CanRefresh)
            {
                if(onDone!=null)
                    onDone(false);
                return;
            }
            var pack = new PackItem();
            pack.M = "ActivityShop";
            pack.A = "RefreshShopItem";
            pack.P = new JArray() { ID };
            pack.OnDone = onDone;
            pack.CallBack = (p) =>
            {
                if (p.Success)
                {
                    // The response carries the new currency balance first and the new item list
                    // second. lastTime is not changed by a manual refresh.
                    RefreshCurrency.Data.SetAmount(p.Msg[0].AsInt());
                    OnSaleItems = new List<ActivityShopItemInfo>();
                    var items = p.Msg[1].AsArray();
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i].AsArray();
                        ActivityShopItemInfo newItem = new ActivityShopItemInfo(this, item, i);
                        OnSaleItems.Add(newItem);
                    }
                    Client.EventMgr.SendEvent(EventEnum.ActivityShop_RefreshItem, ID);
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        /// <summary>
        /// 返回表示该条目的JSON对象
        /// </summary>
        public JObject ToJson()
        {
            JObject obj = new JObject();
            obj["ID"] = ID;
            obj["Version"] = Version;
            // Re-appends the threshold so the Name field parses back the same way in the
            // constructor.
            if (needConsume != 0)
            {
                obj["Name"] = Name + "|" + needConsume;
            }
            else
            {
                obj["Name"] = Name;
            }
            obj["Description"] = Detail;
            obj["Sort"] = Sort;
            obj["CurrencyID"] = RefreshCurrency.Data.ID;
            obj["CurrencyAmount"] = RefreshCurrency.Amount.Value;
            obj["RefreshTime"] = _RefreshTime;
            obj["Url"] = DetailPic.URL;
            return obj;
        }

        public void CheckNotify()
        {
            ReadNotifyMark.ChangeNotify(!IsRead);
        }

        /// <summary>
        /// A refresh is due when lastTime is older than the latest refresh hour already reached.
        /// The loop walks hours from latest to earliest. With [5, 12, 21] at 14:30, it stops at 12,
        /// so any lastTime before today's 12:00 is due.
        /// </summary>
        private bool IsAutoRefresh()
        {
            if (lastTime <= 0)
            {
                return true;
            }
            var nowTime = Client.System.NowTime;
            var nowHour = nowTime.Hour;
            for (int i = RefreshTime.Count - 1; i >= 0; i--)
            {
                if (nowHour >= RefreshTime[i])
                {
                    var refTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, RefreshTime[i], 0, 0);
                    return lastTime < refTime.ToTimeStamp();
                }
            }
            // Before the first hour of the day, the last hour of yesterday applies: at 03:00 with
            // [5, 12, 21] the cutoff is yesterday's 21:00. An empty list never counts as due once
            // lastTime is set.
            if (RefreshTime.Count > 0)
            {
                var refTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, RefreshTime[RefreshTime.Count - 1], 0, 0);
                refTime = refTime.AddDays(-1);
                return lastTime < refTime.ToTimeStamp();
            }
            return false;
        }
    }
}
