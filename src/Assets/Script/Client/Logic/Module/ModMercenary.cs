/*
 * Runs the mercenary dispatch feature on the client. It keeps three kinds of data: settings read
 * fresh from the misc config on every access, tip strings loaded once from the database, and a
 * per-slot cache of MercenaryInfo keyed by slot index. GetMercenary lazily creates any slot a
 * caller asks for. RefreshInfo asks the server for the current state and merges the reply into
 * that cache through CheckMercenary. InitData loads the tips and attaches the notify mark.
 * ResetData drops the tips and the mark, and ResetInfo drops only the slot cache.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 佣兵类
    /// </summary>
    public class ModMercenary : ClientModule
    {
        /// <summary>
        /// 通知
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();
        /// <summary>
        /// 提示列表
        /// </summary>
        protected List<string> TipList = new List<string>();
        /// <summary>
        /// 佣兵列表
        /// </summary>
        protected SortedList<int, MercenaryInfo> MercenaryInfos = new SortedList<int, MercenaryInfo>();

        /// <summary>
        /// 功能
        /// </summary>
        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Mercenary");
        }

        /// <summary>
        /// 派遣消耗卡牌体力
        /// </summary>
        public int EnergyCost
        {
            get
            {
                // Nothing here is cached, so a config change shows up on the next read.
                return Client.System.GetMiscValue<int>("Mercenary.EnergyCost");
            }
        }

        /// <summary>
        /// 体力恢复速度
        /// </summary>
        public int EnergyRate
        {
            get
            {
                return Client.System.GetMiscValue<int>("Mercenary.EnergyRate");
            }
        }

        /// <summary>
        /// 派遣需要的体力
        /// </summary>
        public int MinEnergy
        {
            get
            {
                // Derived as TimeMin times EnergyCost, reading the same key that EnergyCost reads;
                // for example TimeMin 2 and EnergyCost 5 give 10.
                var t = Client.System.GetMiscValue<int>("Mercenary.TimeMin");
                var v = Client.System.GetMiscValue<int>("Mercenary.EnergyCost");
                return t * v;
            }
        }

        /// <summary>
        /// 英雄是否正在佣兵
        /// </summary>
        /// <param name="heroId">英雄ID</param>
        public bool IsWorkingHero(int heroId)
        {
            // Scans every slot in key order and stops at the first slot that reports the hero.
            foreach (var mercenary in MercenaryInfos.Values)
                if (mercenary.IsWorkingHero(heroId))
                    return true;
            return false;
        }

        /// <summary>
        /// 获取可派遣的卡牌列表
        /// </summary>
        public List<HeroInfo> GetAvailableHeros()
        {
            var requireLv = Client.System.GetMiscValue<int>("Mercenary.HeroRequireLevel");
            var myHeroList = Client.Me.GetMyHeros();
            // FindAll returns a new list, and the test is inclusive: with a required level of 10,
            // a level-10 hero is kept.
            myHeroList = myHeroList.FindAll(el => el.Level >= requireLv);
            return myHeroList;
        }

        /// <summary>
        /// 获取随机提示
        /// </summary>
        public string GetRandomTip()
        {
            // An empty tip list returns an empty string instead of indexing. The int overload of
            // Range excludes its maximum, so the index stays within 0..Count-1.
            if (TipList.Count == 0)
                return string.Empty;
            else
                return TipList[UnityEngine.Random.Range(0, TipList.Count)];
        }

        /// <summary>
        /// 获取佣兵
        /// </summary>
        /// <param name="index">位置</param>
        public MercenaryInfo GetMercenary(int index)
        {
            MercenaryInfo info = null;
            // A missing slot is created, initialised and stored, so repeated calls for the same
            // index return the same instance.
            if (!MercenaryInfos.TryGetValue(index, out info))
            {
                info = new MercenaryInfo(index);
                info.InitInfo();
                MercenaryInfos.Add(index, info);
            }
            return info;
        }

        /// <summary>
        /// 刷新信息
        /// </summary>
        public void RefreshInfo(Action<bool> onDone = null)
        {
            // The request is queued; onDone is forwarded to the pack, and the callback changes
            // local state only on success.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Mercenary",
                A = "GetState",
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Msg[0] is an array of slot objects, collected by ID. Add throws if the
                        // reply holds the same ID twice.
                        var dic = new Dictionary<int, MercenaryInfo>();
                        var list = pack.Msg[0].AsArray();
                        foreach (var item in list)
                        {
                            var info = new MercenaryInfo(item.AsObject());
                            dic.Add(info.ID, info);
                        }
                        // The merge keeps existing MercenaryInfo instances where possible instead
                        // of replacing the whole cache.
                        CheckMercenary(dic);
                    }
                }
            });
        }

        /// <summary>
        /// 购买体力
        /// </summary>
        /// <param name="cost">消耗</param>
        public void BuyEnergy(int cost, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Mercenary",
                A = "BuyEnergy",
                P = new JArray() { cost },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The reply layout is Msg[0] an int and Msg[1] a long, both for stamina,
                        // then Msg[2] the new energy amount.
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                        Client.Me.Energy.SetAmount(pack.Msg[2].AsInt());
                    }
                }
            });
        }

        /// <summary>
        /// 佣兵检查
        /// </summary>
        protected void CheckMercenary(Dictionary<int, MercenaryInfo> dic)
        {
            // First pass, over the slots already cached. A slot missing from the server reply is
            // reset in place. A slot the server reports is updated from the reply object.
            foreach (var item in this.MercenaryInfos)
            {
                if (!dic.ContainsKey(item.Key))
                {
                    MercenaryInfos[item.Key].ResetInfo();
                }
                else
                {
                    MercenaryInfo info = null;
                    if (MercenaryInfos.TryGetValue(item.Key, out info))
                    {
                        if (info != null)
                        {
                            info.UpdateInfo(dic[item.Key]);
                        }
                        else
                        {
                            this.MercenaryInfos[item.Key] = dic[item.Key];
                            dic[item.Key].InitInfo();
                        }
                    }
                    else
                    {
                        this.MercenaryInfos.Add(item.Key, dic[item.Key]);
                        dic[item.Key].InitInfo();
                    }
                }
            }

            // Second pass: slots the server reports but the cache lacks are added exactly as built
            // from the reply, with no InitInfo call.
            foreach (var item in dic)
            {
                if (!this.MercenaryInfos.ContainsKey(item.Key))
                {
                    this.MercenaryInfos.Add(item.Key, dic[item.Key]);
                }
            }
        }

        public override void InitData(DbAccess db)
        {
            // Hooks this module's mark under the shared root so its state can be shown from there.
            this.NotifyMark.SetParentNotify(Client.System.NotifyMarkRoot);
            // Reads every row of MercenaryTip and casts the Description column to string.
            var reader = db.ReadFullTable("MercenaryTip");
            while (reader.Read())
                TipList.Add((string)reader.GetValue("Description"));
        }

        public override void ResetData()
        {
            // The new mark is not attached to the root until InitData runs again.
            this.NotifyMark = new NotifyMark();
            TipList.Clear();
        }

        public override void ResetInfo()
        {
            // Only the slot cache is cleared; the tips survive until ResetData.
            MercenaryInfos.Clear();
        }
    }
}
