/*
 * Tracks a hero's rank, decides whether it can be raised, and raises it through a server request.
 * GetUpgradeState tests in order: max rank, the hero's rating limit, soul stones spent on talents
 * against the rank's requirement, and gold. UpgradeRank sends the request and, on success, applies
 * the returned gold and rank. SetRank then refreshes the notify mark, recalculates hero
 * properties, rechecks talents and raises OnUpgrade. HeroRankState captures values before and
 * after an upgrade, and HeroRankData holds one rank's costs read from SQLite.
 */
using System;
using System.Data;
using UnityEngine;
using XPlugin.Data.SQLite;
using XPlugin.Data.Json;
using AVal = XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// Plain snapshot filled by HeroRank.DumpState; since BaseAttr is a struct, the copy does not
    /// follow later hero changes.
    /// </summary>
    public class HeroRankState
    {
        public int Rank;
        public int BattlePoint;
        public PrimaryAttr BaseAttr;
        public int TalentMaxLevel;

        public HeroRankState()
        {
        }

        /// <summary>
        /// Resolved from Client.Hero.Ranks on every read rather than stored.
        /// </summary>
        public HeroRankData RankData { get { return Client.Hero.Ranks[Rank]; } }
    }

    public class HeroRank
    {
        private HeroInfo Hero;
        /// <summary>
        /// Defaults to 1, but the constructor always overwrites it.
        /// </summary>
        public AVal.cint Rank = 1;

        public HeroRank(HeroInfo hero, int rank)
        {
            Hero = hero;
            Rank = rank;
        }

        public event Action<int, int> OnUpgrade = null;

        /// <summary>
        /// A null HeroRank converts to 0, so a missing rank compares as rank 0.
        /// </summary>
        public static implicit operator int(HeroRank heroRank)
        {
            return (heroRank == null ? 0 : heroRank.Rank.Value);
        }

        public override string ToString()
        {
            return Rank.ToString();
        }

        public HeroRankData Data { get { return Client.Hero.Ranks[Rank]; } }
        public int MaxRank { get { return Client.Hero.MaxRank; } }
        public bool IsMaxRank { get { return (int)Rank >= MaxRank; } }

        public HeroRankUpgradeState GetUpgradeState()
        {
            if (IsMaxRank)
                return HeroRankUpgradeState.MaxRank;
            // Rank is capped by the hero's rating, even below the global maximum.
            if ((int)Rank >= Hero.RatingLimitRank)
                return HeroRankUpgradeState.RatingLimit;
            // Compares soul stones already spent on talents, not the hero's stock, against this
            // rank's requirement.
            if (CurrentUsedSoulStone < UpgradeTotalSoulStone)
                return HeroRankUpgradeState.SoulStoneNotFull;
            if (Client.Me.Gold.Amount < UpgradeGoldCost)
                return HeroRankUpgradeState.NoGold;
            return HeroRankUpgradeState.CanUpgrade;
        }

        /// <summary>
        /// NoGold also counts as upgradeable, so the notify mark lights once soul stones are
        /// complete even if gold is short. UpgradeRank itself still refuses that state.
        /// </summary>
        public bool CanUpgradeRank
        {
            get
            {
                HeroRankUpgradeState state = GetUpgradeState();
                return state == HeroRankUpgradeState.CanUpgrade || state == HeroRankUpgradeState.NoGold;
            }
        }

        /// <summary>
        /// Recomputed on each read by summing LevelData.Total over all talents. For example, totals
        /// of 10, 20 and 5 give 35.
        /// </summary>
        public int CurrentUsedSoulStone
        {
            get
            {
                int total = 0;
                foreach (TalentInfo talent in Hero.Talents)
                    total += talent.LevelData.Total;
                return total;
            }
        }

        public int UpgradeTotalSoulStone { get { return (int)Data.UpgradeSoulStone; } }

        public int UpgradeGoldCost { get { return (int)Data.UpgradeGold; } }

        public void SetRank(int rank)
        {
            // Acts only on a real change, so setting the same rank triggers no recalculation or
            // event.
            if (Rank != rank)
            {
                int oldRank = (int)Rank;
                Rank = rank;
                CheckNotify();
                Hero.CalcProperty();
                CheckTalentLevel();
                // Handlers get the old and new rank after properties and talents have been
                // updated.
                if (OnUpgrade != null)
                    OnUpgrade(oldRank, Rank);
            }
        }

        public void UpgradeRank(Action<bool, HeroRankState, HeroRankState> onDone = null)
        {
            // Any state but CanUpgrade, NoGold included, fails locally with null states and sends
            // no request.
            if (GetUpgradeState() != HeroRankUpgradeState.CanUpgrade)
            {
                if (onDone != null)
                    onDone(false, null, null);
                return;
            }

            WsClient.Ins.AddAllWait();
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Hero", A = "UpgradeRank",
                P = new JArray() { Hero.Data.ID },
                CallBack = delegate(PackItem pack)
                {
                    HeroRankState oldState = null;
                    HeroRankState newState = null;
                    // On failure both states stay null and no local value changes.
                    if (pack.Success)
                    {
                        // The old snapshot is taken before the reply is applied, so the two states
                        // differ by exactly this upgrade.
                        oldState = DumpState();
                        // The reply carries the new rank at index 0 and the gold balance at index
                        // 1. Gold is set to that balance, not reduced by UpgradeGoldCost locally.
                        Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());
                        SetRank(pack.Msg[0].AsInt());
                        newState = DumpState();
                    }
                    if (onDone != null)
                        onDone(pack.Success, oldState, newState);
                }
            }, false);
        }

        public HeroRankState DumpState()
        {
            return new HeroRankState()
            {
                Rank = Rank,
                BaseAttr = Hero.BaseAttr,
                BattlePoint = Hero.BattlePoint,
                TalentMaxLevel = Hero.Rank.Data.TalentMaxLevel,
            };
        }

        public NotifyMark NotifyMark;
        /// <summary>
        /// Enabling creates a mark chained under the hero's mark and subscribes to soul stone
        /// changes. Disabling unsubscribes and resets the mark. Setting the current value again is
        /// a no-op, which keeps the handler from being added twice.
        /// </summary>
        public bool NotifyEnabled
        {
            get { return NotifyMark != null; }
            set
            {
                if (value)
                {
                    if (NotifyMark != null)
                        return;
                    NotifyMark = new NotifyMark();
                    NotifyMark.SetParentNotify(Hero.NotifyMark);
                    // With no soul stone item, no handler is attached, and the mark updates only
                    // through SetRank and the initial check.
                    if (Hero.Data.SoulStone != null)
                        Hero.Data.SoulStone.OnAmountChange += CheckNotify;
                    CheckNotify();
                }
                else
                {
                    if (NotifyMark == null)
                        return;
                    if (Hero.Data.SoulStone != null)
                        Hero.Data.SoulStone.OnAmountChange -= CheckNotify;
                    NotifyMark.Reset();
                    NotifyMark = null;
                }
            }
        }
        void CheckNotify()
        {
            // Does nothing while notifications are disabled.
            if (NotifyEnabled)
                NotifyMark.ChangeNotify(CanUpgradeRank);
        }

        void CheckTalentLevel()
        {
            foreach (TalentInfo talentInfo in Hero.Talents)
                talentInfo.CheckLevel();
        }
    } // class HeroRank

    /// <summary>
    /// One rank's unlock and upgrade costs plus its talent level cap, each column cast to int on
    /// read.
    /// </summary>
    public class HeroRankData
    {
        public AVal.cint UnlockSoulStone;
        public AVal.cint UnlockGold;
        public AVal.cint SoulStoneReward;
        public AVal.cint SoulStoneConvert;
        public AVal.cint UpgradeSoulStone;
        public AVal.cint UpgradeGold;
        public AVal.cint TalentMaxLevel;

        public HeroRankData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            UnlockSoulStone = (int)reader.GetValue("UnlockSoulStone");
            UnlockGold = (int)reader.GetValue("UnlockGold");
            SoulStoneReward = (int)reader.GetValue("SoulStoneReward");
            SoulStoneConvert = (int)reader.GetValue("SoulStoneConvert");
            UpgradeSoulStone = (int)reader.GetValue("UpgradeSoulStone");
            UpgradeGold = (int)reader.GetValue("UpgradeGold");
            TalentMaxLevel = (int)reader.GetValue("TalentMaxLevel");
        }
    } // class HeroRankData
} // namespace GameClient
