/*
 * Tracks one talent slot of a hero: its level, held in an anti-cheat int, the bonuses that scale
 * with it, and upgrades paid in soul stones. Level limits come from the hero's rank and from the
 * level table in Client.Talent. Costs come from the running totals in that table. Upgrade checks
 * GetUpgradeState and applies the new level locally. It then queues or merges a socket pack, whose
 * reply overwrites the level and stone count with server values.
 */
using System;
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 英雄天赋实例：向天赋注入灵魂石升级，注入总量受英雄星级上限限制
    /// </summary>
    public class TalentInfo
    {
        public HeroInfo Hero;
        public TalentData Data;
        public int Index;
        public cint Level = 0;

        public TalentInfo(HeroInfo hero, TalentData data, int index)
        {
            Hero = hero;
            Data = data;
            Index = index;
        }

        /// <summary>
        /// 注入过灵魂石（1级以上）的天赋才生效
        /// </summary>
        public bool Unlocked
        {
            get { return !Data.IsNullTalent && Level > 0; }
        }

        /// <summary>
        /// 当前星级允许的最高等级
        /// </summary>
        public int MaxLevel
        {
            get
            {
                int max = Hero.Rank.Data.TalentMaxLevel;
                // Uses the last key in Levels; e.g. a rank cap of 10 with a table ending at 8
                // gives 8.
                int tableMax = Client.Talent.Levels.Keys[Client.Talent.Levels.Count - 1];
                return max < tableMax ? max : tableMax;
            }
        }

        public TalentLevelData LevelData
        {
            get { return Client.Talent.Levels[Level]; }
        }

        /// <summary>
        /// 属性百分比加成
        /// </summary>
        public PrimaryAttr ExtraAttr
        {
            // Bonuses scale linearly, so level 3 gives three times the per-level values.
            get { return Data.ExtraAttr * (float)Level.Value; }
        }

        /// <summary>
        /// Buff百分比加成
        /// </summary>
        public ExtraBuff ExtraBuff
        {
            get { return Data.ExtraBuff * (float)Level.Value; }
        }

        /// <summary>
        /// 升一级需注入的灵魂石，满级为0
        /// </summary>
        public int UpgradeSoulStoneCost
        {
            get
            {
                TalentLevelData next;
                if (!Client.Talent.Levels.TryGetValue(Level + 1, out next))
                    return 0;
                // Totals are cumulative: a Total of 30 at the current level and 50 at the next
                // gives a cost of 20; with no next row the cost is 0.
                return next.Total - LevelData.Total;
            }
        }

        public void SetLevel(int level)
        {
            Level = level;
            CheckLevel();
        }

        /// <summary>
        /// 校正等级到 0..MaxLevel
        /// </summary>
        public void CheckLevel()
        {
            if (Level > MaxLevel)
                Level = MaxLevel;
            if (Level < 0)
                Level = 0;
        }

        public TalentUpgradeState GetUpgradeState()
        {
            // The checks run in this order, so the first one that fails decides the result.
            if (Data.IsNullTalent || !Hero.IsUnlocked || Level >= MaxLevel || UpgradeSoulStoneCost <= 0)
                return TalentUpgradeState.MaxLevel;
            // Example: 90 stones already used, a cost of 20 and a rank total of 100 gives 110,
            // which exceeds 100, so SoulStoneFull.
            if (Hero.Rank.CurrentUsedSoulStone + UpgradeSoulStoneCost > Hero.Rank.UpgradeTotalSoulStone)
                return TalentUpgradeState.SoulStoneFull;
            if (Hero.NowSoulStone < UpgradeSoulStoneCost)
                return TalentUpgradeState.NoSoulStone;
            return TalentUpgradeState.CanUpgrade;
        }

        /// <summary>
        /// 升一级：先在本地生效，未发出的同一天赋升级包合并次数
        /// </summary>
        public void Upgrade(Action<bool> onDone = null)
        {
            if (GetUpgradeState() != TalentUpgradeState.CanUpgrade)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            // Stones, level and properties change before the server answers; a failed reply
            // changes nothing here.
            Hero.SoulStone.ChangeAmount(-UpgradeSoulStoneCost);
            Level += 1;
            Hero.CalcProperty();

            PackItem pkg = WsClient.Ins.Find(pack =>
            {
                return pack.M == "Hero" && pack.A == "UpgradeTalent" && pack.P[0] == Hero.Data.ID && pack.P[1] == Index;
            });
            // If a pack for this hero and talent is still unsent (SendTimes 0), only its count
            // P[2] is raised; this call's onDone is not attached to it.
            if (pkg != null && pkg.SendTimes == 0)
            {
                pkg.P[2] = pkg.P[2].AsInt() + 1;
                return;
            }
            // Level was already raised, so this is the level before the first queued upgrade:
            // starting from 3, two merged upgrades leave oldLevel at 3, and the event reports 3
            // and the server's level.
            int oldLevel = (int)Level - 1;
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Hero",
                A = "UpgradeTalent",
                P = new JArray { Hero.Data.ID, Index, 1 },
                OnDone = onDone,
                NotAutoSend = true,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Server values replace the locally applied level and soul stone count.
                        Level = pack.Msg[0].AsInt();
                        Hero.SoulStone.SetAmount(pack.Msg[1].AsInt());
                        Hero.CalcProperty();
                        Client.EventMgr.SendEvent(EventEnum.Hero_UpgradeTalent, Hero.Data.ID, Index, oldLevel, (int)Level);
                    }
                },
            });
        }
    }
}
