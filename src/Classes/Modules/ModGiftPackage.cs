/*
 * Keeps the client's gift packages in memory, syncs them with the server and caches each one on
 * disk. InitInfo rebuilds the dictionary from the cache: an index file lists each package's ID and
 * read flag, and each package has its own encrypted file under GiftPackage. GetList sends the held
 * IDs and versions. The reply adds, replaces or removes packages through AddPackage and
 * RemovePackage, which keep the dictionary and the package files in step, and then the index is
 * rewritten. GetReward fetches bought packages, records their buy counts and passes their items to
 * the bag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient
{
    public class ModGiftPackage : ClientModule
    {
        public NotifyMark NotifyMark = new NotifyMark();

        /// <summary>
        /// 客户端礼包列表
        /// </summary>
        protected Dictionary<int, GiftPackage> Packages = new Dictionary<int, GiftPackage>();

        /// <summary>
        /// Callers compare the result with null to detect that no package has this ID.
        /// </summary>
        public GiftPackage this[int id]
        {
            get
            {
                return Packages.Get(id);
            }
        }

        /// <summary>
        /// 礼包List排序比较器
        /// </summary>
        private static Comparison<GiftPackage> ArrangeComparison = (l, r) =>
        {
            // Orders by ascending Sort; with Sort values 3 and 1 the difference is 2, so the
            // package with 1 comes first.
            return l.Sort - r.Sort;
        };

        /// <summary>
        /// 礼包List
        /// </summary>
        public List<GiftPackage> PackageList(bool isPopup = false)
        {
            // Only packages that are in time and whose popup flag matches the argument are kept,
            // so popup and non-popup packages are listed separately; each call builds a new list.
            var list = new List<GiftPackage>();
            foreach (var package in Packages.Values)
            {
                if (package.IsInTime && package.isPopup == isPopup)
                {
                    list.Add(package);
                }
            }
            list.Sort(ArrangeComparison);
            return list;
        }

        /// <summary>
        /// 可购买礼包List
        /// </summary>
        public List<GiftPackage> GetCanBuyPackageList(bool isPopup = false)
        {
            // 获得所有弹出/非弹出的礼包
            var list = this.PackageList(isPopup);
            // Same filtered, sorted list minus sold-out packages, with the order kept.
            var canBuyList = new List<GiftPackage>();
            foreach (var package in list)
            {
                if (!package.IsSoldOut)
                {
                    canBuyList.Add(package);
                }
            }
            return canBuyList;
        }

        /// <summary>
        /// 获取服务端礼包列表INDEX
        /// </summary>
        public void GetList(Action<bool> onDone = null)
        {
            // Each held package becomes an [ID, Version] pair, e.g. [[5,2],[7,1]] for package 5 at
            // version 2 and package 7 at version 1.
            var packages = new JArray();
            foreach (var package in Packages.Values)
            {
                var packJson = new JArray();
                packJson.Add(package.ID);
                packJson.Add(package.Version);

                packages.Add(packJson);
            }

            var pack = new PackItem();
            pack.M = "GiftPackage";
            pack.A = "GetList";
            // The whole pair list goes in as the single request parameter.
            pack.P = new JArray() { packages };
            pack.OnDone = onDone;
            pack.CallBack = (rp) =>
            {
                if (rp.Success)
                {
                    // Msg[0] maps package IDs to package JSON and Msg[1] maps IDs to buy counts.
                    // The list is applied first so that packages added by this reply already exist
                    // when their buy counts are set, since UpdateBuyTimes skips unknown IDs.
                    this.UpdatePackageList(rp.Msg[0].AsObject());
                    this.UpdateBuyTimes(rp.Msg[1].AsObject());
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        protected void UpdatePackageList(JObject list)
        {
            // A null value for an ID removes that package, and any other value adds or replaces
            // it. AddPackage always returns true, so the index is rewritten whenever any package
            // arrives; a removal counts only when the ID was held.
            var changed = false;
            foreach (var token in list)
            {
                var id = int.Parse(token.Name);
                var packJson = token.GetObject();
                if (packJson == null)
                {
                    changed |= this.RemovePackage(id);
                }
                else
                {
                    changed |= this.AddPackage(id, packJson);
                }
            }

            if (changed)
            {
                this.SaveIndex();
            }
        }

        protected void UpdateBuyTimes(JObject list)
        {
            foreach (var token in list)
            {
                var id = int.Parse(token.Name);
                var times = token.AsInt();
                // Counts for IDs not held are dropped.
                if (Packages.ContainsKey(id))
                {
                    Packages[id].HasBuyTimes = times;
                }
            }
        }

        /// <summary>
        /// 领取礼包奖励
        /// </summary>
        public void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            Client.IAP.VerifyOrder(null);

            var pack = new PackItem();
            pack.M = "GiftPackage";
            pack.A = "GetReward";
            pack.CallBack = (rp) =>
            {
                List<RewardItemInfo> items = null;
                // The reward list stays null when the request fails or no package comes back, and
                // onDone receives that null.
                if (rp.Success && rp.Msg[0].AsArray().Count > 0)
                {
                    items = new List<RewardItemInfo>();
                    foreach (var token in rp.Msg[0].AsArray())
                    {
                        // Each entry is an [ID, buy count] pair; every item of a known package is
                        // added as a reward, and unknown IDs are skipped.
                        var id = token[0].AsInt();
                        var times = token[1].AsInt();

                        var package = this[id];
                        if (package != null)
                        {
                            package.HasBuyTimes = times;

                            foreach (var item in package.Items)
                            {
                                items.Add(new RewardItemInfo(item));
                            }

                            // 如果礼包有订单数据，则一并发送 ActivityPaied 事件
                            if (package.OrderData != null)
                            {
                                Client.EventMgr.SendEvent(EventEnum.System_ActivityPaied, package.OrderData.ID, 1);
                            }
                        }
                    }
                    Client.Bag.ApplyItemAmount(rp.Msg[1].AsArray(), items);
                }

                if (onDone != null)
                {
                    onDone(rp.Success, items);
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        public override void InitInfo(JObject json)
        {
            // Without an index file nothing is loaded and nothing is deleted.
            if (!CacheFile.IsFileExist("GiftPackage/Index"))
                return;

            string indexJson;
            if (CacheFile.Read("GiftPackage/Index", out indexJson))
            {
                try
                {
                    var list = JArray.Parse(indexJson);
                    foreach (var indexToken in list)
                    {
                        var indexJO = indexToken.AsObject();
                        // A package file missing from disk is skipped without affecting the other
                        // entries.
                        if (!CacheFile.IsFileExist("GiftPackage/" + indexJO["ID"].AsInt()))
                            continue;

                        string packageJson;
                        if (CacheFile.Read("GiftPackage/" + indexJO["ID"].AsInt(), out packageJson))
                        {
                            try
                            {
                                packageJson = DESUtil.DefaultDecrypt(packageJson);
                                var json1 = JObject.Parse(packageJson);
                                // The read flag from the index overrides the one in the package
                                // file, because SaveIndex writes that flag without rewriting
                                // package files; save is false because the data just came from the
                                // cache.
                                json1["IsRead"] = indexJO["IsRead"];
                                this.AddPackage(indexJO["ID"].AsInt(), json1, false);
                                continue;
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                            }
                        }

                        // Reached when reading, decrypting or parsing this package fails; only its
                        // file is deleted, and loading goes on with the next entry.
                        Debug.LogError("Load local GiftPackage [" + indexJO["ID"].AsInt() + "] cache failed! Delete the cache.");
                        CacheFile.DeleteFile("GiftPackage/" + indexJO["ID"].AsInt());
                    }
                    return;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            // Reached when the index can't be read or a step outside the per-package try throws,
            // such as bad index JSON; the whole GiftPackage directory is then removed, package
            // files included.
            Debug.LogError("Load local GiftPackage index failed! Clear all local cache.");
            CacheFile.DeleteDir("GiftPackage");
        }

        public override void ResetInfo()
        {
            // Empties the dictionary without touching the disk cache, so a later InitInfo can load
            // the packages again.
            Packages.Clear();
            NotifyMark = new NotifyMark();
        }

        /// <summary>
        /// 添加礼包数据（需检测判断）
        /// </summary>
        protected bool AddPackage(int id, JObject json, bool save = true)
        {
            // 存在礼包，执行移除操作
            var package = this[id];
            // An existing package is removed first, which resets its notify mark and deletes its
            // cache file, so the replacement starts clean.
            if (package != null)
            {
                package = null;
                RemovePackage(id);
            }

            // 创建礼包，写入客户端数据
            package = new GiftPackage(json);
            // The dictionary key is the ID read from the JSON, while the cache file name uses the
            // id argument.
            Packages.Add(package.ID, package);
            package.CheckNotify();

            // Stores the package encrypted at GiftPackage/<id>; the index is not touched here and
            // is left to SaveIndex.
            if (save)
            {
                var content = package.ToJson().ToString();
                content = DESUtil.DefaultEncrypt(content);
                CacheFile.Save("GiftPackage/" + id, content);
            }

            return true;
        }
        /// <summary>
        /// 移除礼包
        /// </summary>
        protected bool RemovePackage(int id)
        {
            var package = this[id];
            // A missing ID is logged and reported as false, so UpdatePackageList does not count it
            // as a change.
            if (package == null)
            {
                Debug.LogError("RemoveGiftPackage id=" + id + " not exists!");
            }
            else
            {
                package.NotifyMark.Reset();
                Packages.Remove(id);
                CacheFile.DeleteFile("GiftPackage/" + id);
                return true;
            }

            return false;
        }

        public void SaveIndex()
        {
            var list = new JArray();
            foreach (var package in Packages.Values)
            {
                var packageJO = new JObject();
                packageJO["ID"] = package.ID;
                packageJO["IsRead"] = package.IsRead;
                list.Add(packageJO);
            }

            // The index is stored as plain JSON, unlike the package files, which go through
            // DESUtil.DefaultEncrypt.
            CacheFile.Save("GiftPackage/Index", list.ToString());
        }
    }
}
