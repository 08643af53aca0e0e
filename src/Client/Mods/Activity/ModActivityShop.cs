/*
 * Keeps an in-memory map of activity shops keyed by ID, mirrors it to a local cache and syncs it
 * with the server. InitInfo rebuilds the map from a plain-text index plus one DES-encrypted file
 * per shop. QueryShop sends each held shop's ID and version. The reply maps IDs to new data or
 * null, which UpdateShopList turns into AddShop or RemoveShop calls before rewriting the index.
 * The index keeps only ID and IsRead, and InitInfo copies IsRead back into each shop's JSON on
 * load.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;
using GameClient;

namespace GameClient
{
    public class ModActivityShop : ClientModule
    {
        public NotifyMark NotifyMark = new NotifyMark();
        public NotifyMark CrackShopNotifyMark = new NotifyMark();

        /// <summary>
        /// Filled by AddShop and emptied by RemoveShop or ResetInfo; the indexer reads it without
        /// throwing on unknown IDs.
        /// </summary>
        protected Dictionary<int, ActivityShopInfo> shopList = new Dictionary<int, ActivityShopInfo>();

        public SystemFunc GetFunc()
        { return Client.FuncMgr.GetFunc("Activity.Shop"); }

        /// <summary>
        /// Yields null for an ID not in the map, which AddShop and RemoveShop use to tell new shops
        /// from existing ones.
        /// </summary>
        public ActivityShopInfo this[int shopID]
        {
            get
            {
                ActivityShopInfo info;
                shopList.TryGetValue(shopID, out info);
                return info;
            }
        }

        /// <summary>
        /// Crack picks shops flagged IsCrackShop and Mat picks the rest; any other type gives an
        /// empty list.
        /// </summary>
        public List<ActivityShopInfo> GetShopList(ActivityShopType type)
        {
            List<ActivityShopInfo> infoList = new List<ActivityShopInfo>();
            foreach(ActivityShopInfo info in shopList.Values)
            {
                if (type == ActivityShopType.Crack && info.IsCrackShop)
                    infoList.Add(info);
                else if (type == ActivityShopType.Mat && !info.IsCrackShop)
                    infoList.Add(info);
            }
            // Ascending by Sort, e.g. shops with Sort 3, 1, 2 come back in order 1, 2, 3.
            infoList.Sort(delegate (ActivityShopInfo lhs, ActivityShopInfo rhs)
            {
                return lhs.Sort - rhs.Sort;
            });
            return infoList;
        }

        public void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            Client.IAP.VerifyOrder(null);
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "ActivityShop",
                A = "GetReward",
                CallBack = delegate (PackItem pack)
                {
                    List<RewardItemInfo> rewardList = null;
                    // rewardList stays null when the request fails or the first message array is
                    // empty, so onDone can receive (true, null).
                    if (pack.Success && pack.Msg[0].AsArray().Count > 0)
                    {
                        rewardList = new List<RewardItemInfo>();
                        foreach (JToken token in pack.Msg[0].AsArray())
                        { rewardList.Add(new RewardItemInfo(token[0].AsInt(), token[1].AsInt())); }

                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), rewardList);
                    }
                    if (onDone != null)
                        onDone(pack.Success, rewardList);
                },
            }, false);
        }

        public void QueryShop(Action<bool> onDone = null)
        {
            // Each entry is an [ID, Version] pair for a shop already held, so an empty map sends
            // an empty array.
            JArray array = new JArray();
            foreach (ActivityShopInfo info in shopList.Values)
            {
                JArray ver = new JArray();
                ver.Add(info.ID);
                ver.Add(info.Version);
                array.Add(ver);
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "ActivityShop",
                A = "QueryShop",
                P = new JArray() { array },
                CallBack = delegate(PackItem pack)
                {
                    if (pack.Success)
                        UpdateShopList(pack.Msg[0].AsObject());
                    // Reports whether any shop is held after the reply, not whether the request
                    // itself succeeded.
                    if (onDone != null)
                        onDone(shopList.Count > 0);
                },
            }, false);
        }

        public void CheckAllShopsAutoRefresh(Action<bool> onDone = null)
        {
            // Each shop's refresh-time request is sent without its own callback; onDone is
            // registered once through AddBatchCallback instead.
            foreach (ActivityShopInfo info in shopList.Values)
            { info.GetLastRefreshTime(null); }
            WsClient.Ins.AddBatchCallback(onDone);
        }

        public override void InitInfo(JObject json)
        {
            // With no index there is nothing to load, and the cache is left as it is.
            if (!CacheFile.IsFileExist("ActivityShop/Index"))
                return;
            //加载本地缓存
            string indexDec;
            if (CacheFile.Read("ActivityShop/Index", out indexDec))
            {
                try
                {
                    JArray shopIndexArray = JArray.Parse(indexDec);
                    foreach (JToken info in shopIndexArray)
                    {
                        JObject shopInfoJson = info.AsObject();
                        // A shop listed in the index but lacking its own file is skipped without
                        // logging.
                        if (!CacheFile.IsFileExist("ActivityShop/" + shopInfoJson["ID"].AsInt()))
                            continue;

                        string shopInfoDec;
                        if (CacheFile.Read("ActivityShop/" + shopInfoJson["ID"].AsInt(), out shopInfoDec))
                        {
                            try
                            {
                                // Shop files are encrypted while the index is stored as plain
                                // text.
                                shopInfoDec = DESUtil.DefaultDecrypt(shopInfoDec);
                                JObject shopJson = JObject.Parse(shopInfoDec);
                                // The read flag lives in the index, so it overrides whatever the
                                // shop file holds.
                                shopJson["IsRead"] = shopInfoJson["IsRead"];
                                // save is false because this data was just read from the cache and
                                // needs no rewrite.
                                AddShop(shopInfoJson["ID"].AsInt(), shopJson, false);
                                // Skips the deletion below, which runs only when reading,
                                // decrypting or parsing this shop failed.
                                continue;
                            }
                            catch (Exception e)
                            { Debug.LogException(e); }
                            
                        }
                        Debug.LogError("Load local activityshop [" + shopInfoJson["ID"].AsInt() +
                            "] cache failed! Delete the cache.");
                        CacheFile.DeleteFile("ActivityShop/" + shopInfoJson["ID"].AsInt());
                    }
                    // Reached after the whole index is walked, so the directory wipe below runs
                    // only on an index read or parse failure.
                    return;
                }
                catch (Exception e)
                { Debug.LogException(e); }
            }
            Debug.LogError("Load local activityshop index failed! Clear all local cache.");
            CacheFile.DeleteDir("ActivityShop");
        }

        public override void ResetInfo()
        {
            // Only memory is cleared; cache files stay for the next InitInfo.
            shopList.Clear();
            // Fresh instances replace the marks, so anything still holding the old objects keeps
            // those.
            NotifyMark = new NotifyMark();
            CrackShopNotifyMark = new NotifyMark();
        }

        //仅更新可通知的活动
        protected void UpdateShopList(JObject noticeList)
        {
            // Results are OR-ed so the index is written once if any add or remove changed the map;
            // RemoveShop gives false for unknown IDs.
            bool isUpdate = false;
            foreach(JToken token in noticeList)
            {
                // Each key of the notice object is a shop ID; int.Parse throws on a non-numeric
                // key.
                int id = int.Parse(token.Name);
                JObject data = token.GetObject();
                if (data == null)
                { isUpdate |= RemoveShop(id); }
                else
                { isUpdate |= AddShop(id, data); }
            }
            if(isUpdate)
                SaveIndex();
        }
        /// <summary>
        /// Always replaces any existing entry and always returns true; save is false only for cache
        /// loads.
        /// </summary>
        protected bool AddShop(int id, JObject json, bool save = true)
        {
            ActivityShopInfo curShop = this[id];
            if(curShop != null)
            {
                curShop = null;
                RemoveShop(id);
            }
            curShop = new ActivityShopInfo(json);
            shopList.Add(curShop.ID, curShop);
            //已经被Index记录的Notify Mark取消保存后会在SaveIndex时写入
            curShop.CheckNotify();

            if(save)
            {
                string data = curShop.ToJson().ToString();
                data = DESUtil.DefaultEncrypt(data);
                CacheFile.Save("ActivityShop/" + id, data);
            }
            return true;
        }
        protected bool RemoveShop(int id)
        {
            ActivityShopInfo info = this[id];
            if(info == null)
            { Debug.LogError("RemoveActivityShop id=" + id + " not exists!"); }
            else
            {
                // The read mark is reset before the shop leaves the map.
                info.ReadNotifyMark.Reset();
                shopList.Remove(id);
                CacheFile.DeleteFile("ActivityShop/" + id);
                return true;
            }
            return false;
        }

        public void SaveIndex()
        {
            JArray array = new JArray();
            foreach (ActivityShopInfo info in shopList.Values)
            {
                JObject shop = new JObject();
                shop["ID"] = info.ID;
                shop["IsRead"] = info.IsRead;
                array.Add(shop);
            }
            // Written as plain text; only ID and IsRead are kept, with full shop data in the
            // per-ID encrypted files.
            CacheFile.Save("ActivityShop/Index", array.ToString());
        }
    }
}
