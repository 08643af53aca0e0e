/*
 * Tracks the conquest run: layer configs loaded from the Conquest table and sorted by map ID, the
 * current layer from the server, the chosen team, and each hero's remaining life fraction. The
 * server sends lost fractions, which are stored inverted as remaining life and inverted back by
 * GetTeamDamage. Enemy life is kept as damage on the current layer's enemy player. RefreshInfo
 * rebuilds all player state from the server, a reset clears hero life and loads a new layer, and
 * ResetInfo clears the state locally.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 远征（远古遗迹）模块：逐层挑战，英雄与敌人的血量在各层之间保留
    /// </summary>
    public class ModConquest : ClientModule
    {
        /// <summary>
        /// 各层地图数据
        /// </summary>
        protected List<ConquestData> conquestList = new List<ConquestData>();

        /// <summary>
        /// 当前所在的层
        /// </summary>
        protected ConquestInfo current;

        /// <summary>
        /// 远征阵容
        /// </summary>
        public TeamInfo Team;

        /// <summary>
        /// 英雄剩余生命比例（没有记录即满血）
        /// </summary>
        protected Dictionary<int, float> heroLife = new Dictionary<int, float>();

        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Conquest");
        }

        /// <summary>
        /// 总层数
        /// </summary>
        public int ConquestCount
        {
            get { return conquestList.Count; }
        }

        public ConquestData GetConquestData(int id)
        {
            return conquestList.Find(el => el.MapID == id);
        }

        /// <summary>
        /// 当前未完成的层，所在层已领奖则为null
        /// </summary>
        public ConquestInfo GetConquest()
        {
            if (current == null || current.State == ConquestState.Rewarded)
                return null;
            return current;
        }

        #region 重置

        /// <summary>
        /// 今日已重置次数
        /// </summary>
        public int TodayResetTimes
        {
            // Kept under Conquest_Reset in Client.System.DailyValue and read as 0 when the key is
            // absent.
            get { return Client.System.DailyValue["Conquest_Reset"].OptInt(0); }
            set { Client.System.DailyValue["Conquest_Reset"] = value; }
        }

        /// <summary>
        /// 今日剩余重置次数（按VIP等级）
        /// </summary>
        public int RemainResetTimes
        {
            get
            {
                // Clamped at zero: a VIP limit of 3 with 5 resets used gives 0, not -2.
                int remain = Client.Me.VIPLevel.Data.LimitResetConquest - TodayResetTimes;
                return remain > 0 ? remain : 0;
            }
        }

        /// <summary>
        /// 重置远征：回到第一层，英雄恢复满血
        /// </summary>
        public void ResetConquest(Action<bool> onDone = null)
        {
            // Rejects locally when no resets remain, calling onDone with false and sending
            // nothing.
            if (RemainResetTimes <= 0)
            {
                if (onDone != null) onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "Reset",
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The reply is [today's reset count, new layer state]. Clearing heroLife
                        // makes every hero read as full life again.
                        TodayResetTimes = pack.Msg[0].AsInt();
                        heroLife.Clear();
                        current = new ConquestInfo(pack.Msg[1].AsObject());
                    }
                }
            });
        }

        #endregion

        #region 信息

        /// <summary>
        /// 刷新当前层、英雄血量与阵容
        /// </summary>
        public void RefreshInfo(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "GetState",
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The reply is [current layer or null, [[hero ID, lost fraction], ...],
                        // team heroes].
                        current = pack.Msg[0].IsNull ? null : new ConquestInfo(pack.Msg[0].AsObject());
                        heroLife.Clear();
                        foreach (JToken el in pack.Msg[1].AsArray())
                        {
                            // Stored as remaining life: a hero reported as [5, 0.3] is kept as
                            // 0.7, and heroes not listed stay at full life.
                            heroLife[el[0].AsInt()] = 1f - el[1].AsFloat();
                        }
                        Team = new TeamInfo();
                        Team.LoadHero(pack.Msg[2].AsArray());
                    }
                }
            });
            // onDone is registered as a batch callback after the pack is queued, rather than set
            // on the pack.
            WsClient.Ins.AddBatchCallback(onDone);
        }

        /// <summary>
        /// 查看下一层
        /// </summary>
        public void GetNextConquest(int mapID, Action<bool, ConquestInfo> onDone)
        {
            // Relies on map IDs being consecutive. A gap, or stepping past the last layer, makes
            // GetConquestInfo report failure without a request.
            GetConquestInfo(mapID + 1, onDone);
        }

        /// <summary>
        /// 查看上一层
        /// </summary>
        public void GetPrevConquest(int mapID, Action<bool, ConquestInfo> onDone)
        {
            GetConquestInfo(mapID - 1, onDone);
        }

        protected void GetConquestInfo(int mapID, Action<bool, ConquestInfo> onDone)
        {
            // Only IDs present in the config are requested; otherwise onDone gets false and null.
            if (GetConquestData(mapID) == null)
            {
                if (onDone != null) onDone(false, null);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "GetInfo",
                P = new JArray { mapID },
                CallBack = pack =>
                {
                    ConquestInfo info = null;
                    if (pack.Success)
                    {
                        info = new ConquestInfo(pack.Msg[0].AsObject());
                        // A fetched layer replaces current only when it is not rewarded and
                        // current is missing or rewarded, so viewing other layers never overrides
                        // an unfinished current layer.
                        if (info.State != ConquestState.Rewarded && (current == null || current.State == ConquestState.Rewarded))
                        {
                            current = info;
                        }
                    }
                    if (onDone != null) onDone(pack.Success, info);
                }
            });
        }

        #endregion

        #region 阵容与血量

        /// <summary>
        /// 设置远征阵容（开始战斗时随Conquest.Start发给服务器）
        /// </summary>
        public void SetTeam(TeamInfo team)
        {
            if (Team == null)
                Team = new TeamInfo();
            // Applies team onto the module's own Team instance, creating it first if needed, so
            // the Team reference is kept. The team argument must not be null.
            team.ApplyTo(Team);
        }

        /// <summary>
        /// 还活着的英雄
        /// </summary>
        public List<HeroInfo> GetAvailableHeros()
        {
            // Heroes with no life record count as alive, because GetHeroLife returns 1 for them.
            return Client.Me.GetMyHeros().FindAll(h => GetHeroLife(h.Data.ID) > 0);
        }

        /// <summary>
        /// 出战阵容（去掉已阵亡的英雄）
        /// </summary>
        public TeamInfo GetBattleTeam()
        {
            if (Team == null)
                Team = new TeamInfo();
            // Team itself is not passed to SetHeros. The returned team holds only non-null heroes
            // with life above 0, so a hero left at 0 after a lost battle is left out.
            var team = new TeamInfo(Team);
            team.SetHeros(Team.Heros.FindAll(h => h != null && GetHeroLife(h.Data.ID) > 0));
            return team;
        }

        public float GetHeroLife(int heroID)
        {
            float life;
            // No record means full life, which is 1.
            return heroLife.TryGetValue(heroID, out life) ? life : 1f;
        }

        public void SetHeroLife(int heroID, float life)
        {
            heroLife[heroID] = life;
        }

        public float GetEnemyLife(int heroID)
        {
            if (current == null || current.EnemyPlayer == null)
                return 1f;
            // Enemy damage is stored as a lost fraction, so damage 0.25 gives life 0.75. With no
            // current layer or enemy, every enemy reads as full.
            return 1f - current.EnemyPlayer.GetDamage(heroID);
        }

        public void SetEnemyLife(int heroID, float life)
        {
            // Ignored when no current layer or enemy player is loaded.
            if (current != null && current.EnemyPlayer != null)
                current.EnemyPlayer.SetDamage(heroID, 1f - life);
        }

        /// <summary>
        /// 远征阵容各英雄损失的生命比例：[[英雄ID, 损失比例], ...]
        /// </summary>
        public JArray GetTeamDamage()
        {
            var result = new JArray();
            // Needs Team to be set, and null slots are skipped. A hero at life 0.7 is sent as [ID,
            // 0.3], the inverse of what RefreshInfo stores.
            foreach (var hero in Team.Heros)
            {
                if (hero != null)
                {
                    result.Add(new JArray { hero.Data.ID, 1f - GetHeroLife(hero.Data.ID) });
                }
            }
            return result;
        }

        #endregion

        #region 数据初始化

        public override void InitData(DbAccess db)
        {
            SqliteDataReader reader = db.ReadFullTable("Conquest");
            while (reader.Read())
            {
                conquestList.Add(new ConquestData(reader));
            }
            // Sorting by MapID keeps layers in ascending order whatever the table row order.
            conquestList.Sort((lhs, rhs) => lhs.MapID.CompareTo(rhs.MapID));
        }

        public override void ResetData()
        {
            // Clears only the config; player progress is cleared by ResetInfo.
            conquestList.Clear();
        }

        public override void ResetInfo()
        {
            current = null;
            Team = null;
            heroLife.Clear();
        }

        #endregion
    }
}
