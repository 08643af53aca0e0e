/*
 * Client-side state for a ranked melee mode with per-day revives, plus record types for mine maps
 * and mine opponents. ModMelee loads its field, bonus-window, reward-tier and buff tables in
 * InitData. It sends server requests through WsClient and stores the replies either in its own
 * fields or in Client.System.DailyValue under Melee_* keys, which the score and revive properties
 * read and write. Cached state is cleared by ResetInfo and by the day-change listener that
 * InitData adds and ResetData removes. Every method, accessor and constructor checks a static
 * hotfix delegate and, when it is set, hands the call to it instead of running the C# body; the
 * MineData constructor differs by running its body first and calling its delegate afterwards.
 */
namespace GameClient
{
    public class ModMelee : ClientModule
    {
        [System.NonSerialized]
        public int YesterdayHighScore;
        [System.NonSerialized]
        public int YesterdayRanking;
        [System.NonSerialized]
        public XPlugin.Security.AntiCheatValue.cint TodayHighScore;
        [System.NonSerialized]
        public int TodayRanking = -1;
        public System.Collections.Generic.List<MeleeReward> RewardList = new System.Collections.Generic.List<MeleeReward>();
        /// <summary>
        /// Keyed and sorted by MapID, so Values[0] is the field with the lowest MapID;
        /// GetAllMeleeHero takes its level floor from that entry.
        /// </summary>
        protected System.Collections.Generic.SortedList<int, MeleeInfo> fieldList = new System.Collections.Generic.SortedList<int, MeleeInfo>();
        protected System.Collections.Generic.List<MeleeBonus> bonusList = new System.Collections.Generic.List<MeleeBonus>();
        protected System.Collections.Generic.List<SkillInfo> buffList = new System.Collections.Generic.List<SkillInfo>();

        /// <summary>
        /// Read only by OnStartGame in this class; ResetInfo clears it.
        /// </summary>
        public MeleeInfo NowField;

        [System.NonSerialized]
        public bool IsAutoFight;
        /// <summary>
        /// Set only after a successful GetMeleeState reply, and cleared by ResetInfo and by the
        /// day-change event, so the state is fetched again once per day or session.
        /// </summary>
        protected bool gotState;

        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        static XLua.__Gen_Hotfix_Delegate233 __Hotfix0_GetFunc;
        static XLua.__Gen_Hotfix_Delegate339 __Hotfix0_GetAllFields;
        static XLua.__Gen_Hotfix_Delegate340 __Hotfix0_get_Item;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_FieldsCount;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_PlayHeroLimit;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_TodayTotalScore;
        static XLua.__Gen_Hotfix_Delegate5 __Hotfix0_set_TodayTotalScore;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_RefreshBuffTime;
        static XLua.__Gen_Hotfix_Delegate341 __Hotfix0_GetAllMeleeBuff;
        static XLua.__Gen_Hotfix_Delegate312 __Hotfix0_GetAllMeleeHero;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_GetMeleeState;
        static XLua.__Gen_Hotfix_Delegate342 __Hotfix0_GetNowBonus;
        static XLua.__Gen_Hotfix_Delegate342 __Hotfix0_GetNextBonus;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_GetBattleLog;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_GetLeaderboard;
        static XLua.__Gen_Hotfix_Delegate233 __Hotfix0_GetResetCDFunc;
        static XLua.__Gen_Hotfix_Delegate20 __Hotfix0_get_DeadHeroIDs;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_set_DeadHeroIDs;
        static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_get_IsAnyHeroDead;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_ReviveGemCost;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_TodayTotalReviveTimes;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_RemainFreeReviveTimes;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_TodayFreeReviveTimes;
        static XLua.__Gen_Hotfix_Delegate5 __Hotfix0_set_TodayFreeReviveTimes;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_TodayPayReviveTime;
        static XLua.__Gen_Hotfix_Delegate5 __Hotfix0_set_TodayPayReviveTime;
        static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_LimitReviveTimes;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_ReviveFree;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_Revive;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_UploadDiedHeros;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_CacheDeadHeros;
        static XLua.__Gen_Hotfix_Delegate343 __Hotfix0_GetCacheDeadHeros;
        static XLua.__Gen_Hotfix_Delegate237 __Hotfix0_IsHeroAlive;
        static XLua.__Gen_Hotfix_Delegate344 __Hotfix0_GetHigherMeleeReward;
        static XLua.__Gen_Hotfix_Delegate344 __Hotfix0_GetNowMeleeReward;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_InitData;
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_ResetData;
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_ResetInfo;
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnStartGame;
        static XLua.__Gen_Hotfix_Delegate275 __Hotfix0_OnEvent;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnMeleeState;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnNowRanking;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnReviveFree;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnRevive;

        public ModMelee()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public SystemFunc GetFunc()
        {
            if (__Hotfix0_GetFunc != null)
            {
                return __Hotfix0_GetFunc(this);
            }
            return Client.FuncMgr.GetFunc("Melee");
        }

        public System.Collections.Generic.List<MeleeInfo> GetAllFields()
        {
            if (__Hotfix0_GetAllFields != null)
            {
                return __Hotfix0_GetAllFields(this);
            }
            // Copies the sorted values, in ascending MapID order, so callers can change the list
            // without touching fieldList.
            return new System.Collections.Generic.List<MeleeInfo>(fieldList.Values);
        }

        public MeleeInfo this[int fieldID]
        {
            get
            {
                if (__Hotfix0_get_Item != null)
                {
                    return __Hotfix0_get_Item(this, fieldID);
                }
                MeleeInfo info;
                // TryGetValue leaves info null for an unknown id, so the indexer returns null
                // instead of throwing.
                fieldList.TryGetValue(fieldID, out info);
                return info;
            }
        }

        public int FieldsCount
        {
            get
            {
                if (__Hotfix0_get_FieldsCount != null)
                {
                    return __Hotfix0_get_FieldsCount(this);
                }
                return fieldList.Count;
            }
        }

        public int PlayHeroLimit
        {
            get
            {
                if (__Hotfix0_get_PlayHeroLimit != null)
                {
                    return __Hotfix0_get_PlayHeroLimit(this);
                }
                return Client.System.GetMiscValue<int>("Melee.PlayHeroCount");
            }
        }

        public int TodayTotalScore
        {
            get
            {
                if (__Hotfix0_get_TodayTotalScore != null)
                {
                    return __Hotfix0_get_TodayTotalScore(this);
                }
                // Missing daily values read as 0, so the score starts at zero each day until
                // something sets it.
                return Client.System.DailyValue["Melee_TotalScore"].OptInt(0);
            }
            set
            {
                if (__Hotfix0_set_TodayTotalScore != null)
                {
                    __Hotfix0_set_TodayTotalScore(this, value);
                    return;
                }
                Client.System.DailyValue["Melee_TotalScore"] = value;
            }
        }

        public int RefreshBuffTime
        {
            get
            {
                if (__Hotfix0_get_RefreshBuffTime != null)
                {
                    return __Hotfix0_get_RefreshBuffTime(this);
                }
                return Client.System.GetMiscValue<int>("Melee.RefreshBuffTime");
            }
        }

        public System.Collections.Generic.List<SkillInfo> GetAllMeleeBuff()
        {
            if (__Hotfix0_GetAllMeleeBuff != null)
            {
                return __Hotfix0_GetAllMeleeBuff(this);
            }
            // Returns a copy, so callers can reorder or trim it without changing the loaded buff
            // table.
            return new System.Collections.Generic.List<SkillInfo>(buffList);
        }

        public System.Collections.Generic.List<HeroInfo> GetAllMeleeHero()
        {
            if (__Hotfix0_GetAllMeleeHero != null)
            {
                return __Hotfix0_GetAllMeleeHero(this);
            }
            MinLevelFilter filter = new MinLevelFilter();
            // Uses the minimum level of the lowest-MapID field as the floor for every hero.
            // Indexing Values[0] throws if no field rows were loaded.
            filter.minLevel = (int)fieldList.Values[0].Data.LevelMin;
            System.Collections.Generic.List<HeroInfo> heros = Client.Me.GetMyHeros();
            // Heroes whose level equals minLevel are kept; only those strictly below it are
            // removed.
            heros.RemoveAll(filter.IsBelowMinLevel);
            return heros;
        }

        public void GetMeleeState(System.Action<bool> onDone = null)
        {
            if (__Hotfix0_GetMeleeState != null)
            {
                __Hotfix0_GetMeleeState(this, onDone);
                return;
            }
            // A successful state reply has already arrived, so onDone reports success at once and
            // no request is sent.
            if (gotState)
            {
                if (onDone != null)
                {
                    onDone(true);
                }
                return;
            }
            // onDone is attached only to this state request, and the ranking request below carries
            // none. The callback therefore reflects the state reply, not whether the ranking has
            // arrived.
            WsClient.Ins.AddPack(new PackItem { M = "Melee", A = "GetMeleeState", OnDone = onDone, CallBack = OnMeleeState }, false);
            if (TodayRanking == -1)
            {
                WsClient.Ins.AddPack(new PackItem { M = "Melee", A = "GetNowRanking", CallBack = OnNowRanking }, false);
            }
        }

        public MeleeBonus GetNowBonus()
        {
            if (__Hotfix0_GetNowBonus != null)
            {
                return __Hotfix0_GetNowBonus(this);
            }
            // Bonus windows are matched on the whole hour of the game clock, so minutes are
            // ignored.
            int hour = Client.System.NowTime.Hour;
            foreach (MeleeBonus bonus in bonusList)
            {
                // The window is half-open. For a bonus with StartTime 12 and EndTime 14, hours 12
                // and 13 match, but hour 14 does not. The first matching entry in table order
                // wins.
                if (hour >= (int)bonus.StartTime && hour < (int)bonus.EndTime)
                {
                    return bonus;
                }
            }
            return null;
        }

        public MeleeBonus GetNextBonus()
        {
            if (__Hotfix0_GetNextBonus != null)
            {
                return __Hotfix0_GetNextBonus(this);
            }
            int hour = Client.System.NowTime.Hour;
            foreach (MeleeBonus bonus in bonusList)
            {
                // Returns the first bonus in table order that starts later today. With starts at
                // 12 and 18, hour 15 gives the 18 entry.
                if (hour < (int)bonus.StartTime)
                {
                    return bonus;
                }
            }
            // No window starts later today, so it wraps to the first table entry, for example at
            // hour 20 in the case above. This throws if the bonus table is empty.
            return bonusList[0];
        }

        public void GetBattleLog(System.Action<bool, System.Collections.Generic.List<MeleeBattleLog>> onDone = null)
        {
            if (__Hotfix0_GetBattleLog != null)
            {
                __Hotfix0_GetBattleLog(this, onDone);
                return;
            }
            // The handler object keeps onDone until the reply arrives, because the pack callback
            // takes only the PackItem.
            BattleLogHandler handler = new BattleLogHandler();
            handler.onDone = onDone;
            WsClient.Ins.AddPack(new PackItem { M = "Melee", A = "GetBattleLog", CallBack = handler.OnBattleLog }, false);
        }

        public void GetLeaderboard(System.Action<bool, System.Collections.Generic.List<MeleeLeaderPlayer>> onDone = null)
        {
            if (__Hotfix0_GetLeaderboard != null)
            {
                __Hotfix0_GetLeaderboard(this, onDone);
                return;
            }
            LeaderboardHandler handler = new LeaderboardHandler();
            handler.onDone = onDone;
            // The handler needs the owner because a successful leaderboard reply also updates
            // TodayRanking.
            handler.owner = this;
            WsClient.Ins.AddPack(new PackItem { M = "Melee", A = "GetLeaderBoard", CallBack = handler.OnLeaderboard }, false);
        }

        public SystemFunc GetResetCDFunc()
        {
            if (__Hotfix0_GetResetCDFunc != null)
            {
                return __Hotfix0_GetResetCDFunc(this);
            }
            return Client.FuncMgr.GetFunc("Melee.ResetCD");
        }

        public XPlugin.Data.Json.JArray DeadHeroIDs
        {
            get
            {
                if (__Hotfix0_get_DeadHeroIDs != null)
                {
                    return __Hotfix0_get_DeadHeroIDs(this);
                }
                XPlugin.Data.Json.JArray ids = Client.System.DailyValue["Melee_DeadHeros"].GetArray();
                // A day with no stored list gets an empty array, which is written back through the
                // setter. The same array object is then stored and returned, so later Clear and
                // Contains calls work on it.
                if (ids == null)
                {
                    ids = new XPlugin.Data.Json.JArray();
                    DeadHeroIDs = ids;
                }
                return ids;
            }
            set
            {
                if (__Hotfix0_set_DeadHeroIDs != null)
                {
                    __Hotfix0_set_DeadHeroIDs(this, value);
                    return;
                }
                Client.System.DailyValue["Melee_DeadHeros"] = value;
            }
        }

        public bool IsAnyHeroDead
        {
            get
            {
                if (__Hotfix0_get_IsAnyHeroDead != null)
                {
                    return __Hotfix0_get_IsAnyHeroDead(this);
                }
                return DeadHeroIDs.Count > 0;
            }
        }

        public int ReviveGemCost
        {
            get
            {
                if (__Hotfix0_get_ReviveGemCost != null)
                {
                    return __Hotfix0_get_ReviveGemCost(this);
                }
                // The cost doubles after every ReviveGemCost_b paid revives, using integer
                // division. With a of 10, b of 3 and 7 paid revives, 7/3 gives 2, so the cost is
                // 10 * 2^2 = 40. Because of the integer division, ReviveGemCost_b must be
                // non-zero.
                int baseCost = Client.System.GetMiscValue<int>("Melee.ReviveGemCost_a");
                int doubleEvery = Client.System.GetMiscValue<int>("Melee.ReviveGemCost_b");
                return baseCost * (int)UnityEngine.Mathf.Pow(2f, TodayPayReviveTime / doubleEvery);
            }
        }

        public int TodayTotalReviveTimes
        {
            get
            {
                if (__Hotfix0_get_TodayTotalReviveTimes != null)
                {
                    return __Hotfix0_get_TodayTotalReviveTimes(this);
                }
                return TodayFreeReviveTimes + TodayPayReviveTime;
            }
        }

        public int RemainFreeReviveTimes
        {
            get
            {
                if (__Hotfix0_get_RemainFreeReviveTimes != null)
                {
                    return __Hotfix0_get_RemainFreeReviveTimes(this);
                }
                int remain = LimitReviveTimes - TodayFreeReviveTimes;
                // Clamped at zero. With a limit of 3 and 5 free revives already recorded, this
                // returns 0 instead of -2.
                return remain > 0 ? remain : 0;
            }
        }

        public int TodayFreeReviveTimes
        {
            get
            {
                if (__Hotfix0_get_TodayFreeReviveTimes != null)
                {
                    return __Hotfix0_get_TodayFreeReviveTimes(this);
                }
                return Client.System.DailyValue["Melee_FreeRevive"].OptInt(0);
            }
            set
            {
                if (__Hotfix0_set_TodayFreeReviveTimes != null)
                {
                    __Hotfix0_set_TodayFreeReviveTimes(this, value);
                    return;
                }
                Client.System.DailyValue["Melee_FreeRevive"] = value;
            }
        }

        public int TodayPayReviveTime
        {
            get
            {
                if (__Hotfix0_get_TodayPayReviveTime != null)
                {
                    return __Hotfix0_get_TodayPayReviveTime(this);
                }
                return Client.System.DailyValue["Melee_PayRevive"].OptInt(0);
            }
            set
            {
                if (__Hotfix0_set_TodayPayReviveTime != null)
                {
                    __Hotfix0_set_TodayPayReviveTime(this, value);
                    return;
                }
                Client.System.DailyValue["Melee_PayRevive"] = value;
            }
        }

        public int LimitReviveTimes
        {
            get
            {
                if (__Hotfix0_get_LimitReviveTimes != null)
                {
                    return __Hotfix0_get_LimitReviveTimes(this);
                }
                // The free-revive allowance comes from the player's current VIP level row, so it
                // changes when the VIP level changes.
                return Client.Me.VIPLevel.Data.FreeMeleeRevive;
            }
        }

        public void ReviveFree(System.Action<bool> onDone = null)
        {
            if (__Hotfix0_ReviveFree != null)
            {
                __Hotfix0_ReviveFree(this, onDone);
                return;
            }
            // With no dead heroes recorded, the request is skipped and onDone gets false.
            if (!IsAnyHeroDead)
            {
                if (onDone != null)
                {
                    onDone(false);
                }
                return;
            }
            WsClient.Ins.AddPack(new PackItem { M = "Melee", A = "ReviveHerosFree", OnDone = onDone, CallBack = OnReviveFree }, false);
        }

        public void Revive(System.Action<bool> onDone = null)
        {
            if (__Hotfix0_Revive != null)
            {
                __Hotfix0_Revive(this, onDone);
                return;
            }
            if (!IsAnyHeroDead)
            {
                if (onDone != null)
                {
                    onDone(false);
                }
                return;
            }
            // Paid counterpart of ReviveFree with the same precondition. The new paid count and
            // gem balance arrive in OnRevive.
            WsClient.Ins.AddPack(new PackItem { M = "Melee", A = "ReviveHeros", OnDone = onDone, CallBack = OnRevive }, false);
        }

        public void UploadDiedHeros(System.Action<bool> onDone = null)
        {
            if (__Hotfix0_UploadDiedHeros != null)
            {
                __Hotfix0_UploadDiedHeros(this, onDone);
            }
        }

        public void CacheDeadHeros(System.Collections.Generic.List<int> heroIDs)
        {
            if (__Hotfix0_CacheDeadHeros != null)
            {
                __Hotfix0_CacheDeadHeros(this, heroIDs);
            }
        }

        public System.Collections.Generic.List<int> GetCacheDeadHeros()
        {
            if (__Hotfix0_GetCacheDeadHeros != null)
            {
                return __Hotfix0_GetCacheDeadHeros(this);
            }
            return null;
        }

        public bool IsHeroAlive(int id)
        {
            if (__Hotfix0_IsHeroAlive != null)
            {
                return __Hotfix0_IsHeroAlive(this, id);
            }
            // Fast path: an empty dead list means every hero is alive, without searching.
            if (DeadHeroIDs.Count == 0)
            {
                return true;
            }
            return !DeadHeroIDs.Contains(id);
        }

        public MeleeReward GetHigherMeleeReward()
        {
            if (__Hotfix0_GetHigherMeleeReward != null)
            {
                return __Hotfix0_GetHigherMeleeReward(this);
            }
            // The scan depends on RewardList being in ascending Ranking order, which is the order
            // the MeleeReward table is read in. It finds the tier holding the current rank and
            // returns the tier just before it. With tier ranks 1, 10 and 100, a rank of 5 matches
            // tier 10 and returns tier 1.
            if (TodayRanking > 0)
            {
                for (int i = 0; i < RewardList.Count; i++)
                {
                    if (TodayRanking <= RewardList[i].Ranking)
                    {
                        if (i == 0)
                        {
                            // The rank is already in the first tier, so there is nothing higher to
                            // show.
                            return null;
                        }
                        return RewardList[i - 1];
                    }
                }
            }
            // Reached when there is no rank yet (-1 or 0) or when the rank is beyond every tier,
            // for example 500 with the tiers above. The last tier is returned as the target.
            if (RewardList.Count > 0)
            {
                return RewardList[RewardList.Count - 1];
            }
            return null;
        }

        public MeleeReward GetNowMeleeReward()
        {
            if (__Hotfix0_GetNowMeleeReward != null)
            {
                return __Hotfix0_GetNowMeleeReward(this);
            }
            // Returns the first tier whose Ranking is at least the current rank. A rank of 5 gives
            // the tier with rank 10. With no rank, or a rank past every tier, it returns null.
            if (TodayRanking > 0)
            {
                foreach (MeleeReward reward in RewardList)
                {
                    if (TodayRanking <= reward.Ranking)
                    {
                        return reward;
                    }
                }
            }
            return null;
        }

        public override void InitData(XPlugin.Data.SQLite.DbAccess db)
        {
            if (__Hotfix0_InitData != null)
            {
                __Hotfix0_InitData(this, db);
                return;
            }
            // Registered here and removed in ResetData, so each InitData must be paired with a
            // ResetData to avoid adding the listener twice.
            Client.EventMgr.AddListener(EventEnum.System_OverDay, OnEvent);
            Mono.Data.Sqlite.SqliteDataReader reader = db.ReadFullTable("MeleeField");
            while (reader.Read())
            {
                MeleeData data = new MeleeData(reader);
                MeleeInfo info = new MeleeInfo(data);
                // SortedList.Add throws on a duplicate MapID, so each MeleeField row needs a
                // unique map ID.
                fieldList.Add(data.MapID, info);
            }
            reader = db.ReadFullTable("MeleeBonus");
            while (reader.Read())
            {
                MeleeBonus bonus = new MeleeBonus(reader);
                bonusList.Add(bonus);
            }
            reader = db.ReadFullTable("MeleeReward");
            while (reader.Read())
            {
                MeleeReward reward = new MeleeReward(reader);
                RewardList.Add(reward);
            }
            reader = db.ReadFullTable("MeleeBuff");
            int index = 0;
            while (reader.Read())
            {
                // The buff's position in the table is passed as the SkillInfo index, and no owning
                // hero is given.
                SkillInfo skill = new SkillInfo((HeroInfo)null, (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Skill_ID"), index);
                skill.Level = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Skill_Lv");
                buffList.Add(skill);
                index++;
            }
        }

        public override void ResetData()
        {
            if (__Hotfix0_ResetData != null)
            {
                __Hotfix0_ResetData(this);
                return;
            }
            // Clears only the table-loaded data. Per-player fields are reset separately in
            // ResetInfo.
            fieldList.Clear();
            bonusList.Clear();
            RewardList.Clear();
            buffList.Clear();
            Client.EventMgr.RemoveListener(EventEnum.System_OverDay, OnEvent);
        }

        public override void ResetInfo()
        {
            if (__Hotfix0_ResetInfo != null)
            {
                __Hotfix0_ResetInfo(this);
                return;
            }
            gotState = false;
            YesterdayHighScore = 0;
            YesterdayRanking = 0;
            TodayHighScore = 0;
            // Restores the not-fetched marker, so the next GetMeleeState also asks for the ranking
            // again.
            TodayRanking = -1;
            NowField = null;
        }

        public void OnStartGame()
        {
            if (__Hotfix0_OnStartGame != null)
            {
                __Hotfix0_OnStartGame(this);
                return;
            }
            if (NowField != null)
            {
                NowField.StartGame(null);
            }
        }

        /// <summary>
        /// Ignores its arguments. The only registration shown is for the day-change event, which
        /// makes the next GetMeleeState fetch again and empties the stored dead-hero list.
        /// </summary>
        private void OnEvent(EventEnum eventEnum, object[] args)
        {
            if (__Hotfix0_OnEvent != null)
            {
                __Hotfix0_OnEvent(this, eventEnum, args);
                return;
            }
            gotState = false;
            DeadHeroIDs.Clear();
        }

        private void OnMeleeState(PackItem pack)
        {
            if (__Hotfix0_OnMeleeState != null)
            {
                __Hotfix0_OnMeleeState(this, pack);
                return;
            }
            // On failure the previous values and gotState stay as they were. The reply elements
            // are, in order, yesterday's high score, yesterday's rank and today's high score.
            if (pack.Success)
            {
                YesterdayHighScore = pack.Msg[0].AsInt();
                YesterdayRanking = pack.Msg[1].AsInt();
                TodayHighScore = pack.Msg[2].AsInt();
                gotState = true;
            }
        }

        private void OnNowRanking(PackItem pack)
        {
            if (__Hotfix0_OnNowRanking != null)
            {
                __Hotfix0_OnNowRanking(this, pack);
                return;
            }
            if (pack.Success)
            {
                TodayRanking = pack.Msg[0].AsInt();
            }
        }

        private void OnReviveFree(PackItem pack)
        {
            if (__Hotfix0_OnReviveFree != null)
            {
                __Hotfix0_OnReviveFree(this, pack);
                return;
            }
            if (pack.Success)
            {
                // Takes the server's count as it is instead of adding to the local one, which
                // keeps the client in step with the server.
                TodayFreeReviveTimes = pack.Msg[0].AsInt();
                DeadHeroIDs.Clear();
                // The event argument is true for a free revive and false for a paid one (see
                // OnRevive).
                Client.EventMgr.SendEvent(EventEnum.Game_Melee_Revive, new object[] { true });
            }
        }

        private void OnRevive(PackItem pack)
        {
            if (__Hotfix0_OnRevive != null)
            {
                __Hotfix0_OnRevive(this, pack);
                return;
            }
            if (pack.Success)
            {
                TodayPayReviveTime = pack.Msg[0].AsInt();
                // Element 1 of the reply is the new gem balance, which replaces the local amount
                // instead of deducting ReviveGemCost on the client.
                Client.Me.Gem.SetAmount(pack.Msg[1].AsInt());
                DeadHeroIDs.Clear();
                Client.EventMgr.SendEvent(EventEnum.Game_Melee_Revive, new object[] { false });
            }
        }

        /// <summary>
        /// Holds the level floor for the List.RemoveAll predicate used in GetAllMeleeHero.
        /// </summary>
        private sealed class MinLevelFilter
        {
            internal int minLevel;
            static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
            static XLua.__Gen_Hotfix_Delegate11 __Hotfix0_IsBelowMinLevel;

            public MinLevelFilter()
            {
                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor(this);
                }
            }

            internal bool IsBelowMinLevel(HeroInfo el)
            {
                if (__Hotfix0_IsBelowMinLevel != null)
                {
                    return __Hotfix0_IsBelowMinLevel(this, el);
                }
                return (int)(LevelModel)el.Level < minLevel;
            }
        }

        private sealed class BattleLogHandler
        {
            internal System.Action<bool, System.Collections.Generic.List<MeleeBattleLog>> onDone;
            static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
            static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnBattleLog;

            public BattleLogHandler()
            {
                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor(this);
                }
            }

            internal void OnBattleLog(PackItem pack)
            {
                if (__Hotfix0_OnBattleLog != null)
                {
                    __Hotfix0_OnBattleLog(this, pack);
                    return;
                }
                // Stays null on failure, so onDone receives (false, null) and only a successful
                // reply produces a list.
                System.Collections.Generic.List<MeleeBattleLog> logs = null;
                if (pack.Success)
                {
                    logs = new System.Collections.Generic.List<MeleeBattleLog>();
                    foreach (XPlugin.Data.Json.JToken item in pack.Msg[0].AsArray())
                    {
                        logs.Add(new MeleeBattleLog(item.AsObject()));
                    }
                }
                if (onDone != null)
                {
                    onDone(pack.Success, logs);
                }
            }
        }

        private sealed class LeaderboardHandler
        {
            internal System.Action<bool, System.Collections.Generic.List<MeleeLeaderPlayer>> onDone;
            internal ModMelee owner;
            static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
            static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnLeaderboard;

            public LeaderboardHandler()
            {
                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor(this);
                }
            }

            internal void OnLeaderboard(PackItem pack)
            {
                if (__Hotfix0_OnLeaderboard != null)
                {
                    __Hotfix0_OnLeaderboard(this, pack);
                    return;
                }
                System.Collections.Generic.List<MeleeLeaderPlayer> players = null;
                if (pack.Success)
                {
                    // A successful leaderboard reply also carries the player's own rank, so it
                    // refreshes TodayRanking without a separate GetNowRanking call.
                    owner.TodayRanking = pack.Msg[0].AsInt();
                    players = new System.Collections.Generic.List<MeleeLeaderPlayer>();
                    foreach (XPlugin.Data.Json.JToken item in pack.Msg[1].AsArray())
                    {
                        MeleeLeaderPlayer player = new MeleeLeaderPlayer();
                        player.InitInfo(item.AsObject());
                        players.Add(player);
                    }
                }
                if (onDone != null)
                {
                    onDone(pack.Success, players);
                }
            }
        }
    }
    public class MineData : MapData
    {
        public int Level;
        public string Name;
        public SpriteData Icon;
        public XPlugin.Security.AntiCheatValue.cfloat Attack;
        public XPlugin.Security.AntiCheatValue.cint OutPut;
        public XPlugin.Security.AntiCheatValue.cint OwnTime;
        public XPlugin.Security.AntiCheatValue.cint SafeTime;
        static XLua.__Gen_Hotfix_Delegate9 _c__Hotfix0_ctor;

        public MineData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            MapID = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "ID");
            Level = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Level");
            Name = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Name");
            // The icon column may be null, so it is read as a nullable int and used as the key
            // into Client.Icon.
            Icon = Client.Icon[XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "Icon")];
            // Attack is stored as text and parsed with float.Parse, which uses the current culture
            // and throws FormatException on text it cannot parse.
            Attack = float.Parse((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Attack"));
            OutPut = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Output");
            OwnTime = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "OwnTime");
            SafeTime = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "SafeTime");
            SceneName = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "SceneName");
            BgMusic = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "BgMusic");
            this.LevelData = new LevelData();
            this.LevelData.RoadLine = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "RoadLine");
            // Mine maps get a single enemy group that carries only the camera value from the row.
            this.LevelData.EnemyGroups = new EnemyGroup[1];
            this.LevelData.EnemyGroups[0] = new EnemyGroup();
            this.LevelData.EnemyGroups[0].Camera = (float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Camera");
            // Runs after every field is filled, so the delegate can adjust the loaded values but
            // cannot stop the C# body from running.
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this, reader);
            }
        }
    }
    public class MineEnemy : PlayerInfo
    {
        public int ServerID;
        public TeamInfo Team;
        public bool isRobot;
        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_InitInfo;
        static XLua.__Gen_Hotfix_Delegate8 __Hotfix0_get_ServerName;

        public MineEnemy()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public override void InitInfo(XPlugin.Data.Json.JObject json)
        {
            if (__Hotfix0_InitInfo != null)
            {
                __Hotfix0_InitInfo(this, json);
                return;
            }
            XPlugin.Data.Json.JObject player = json;
            // Accepts either a reply that wraps the player under "Player" or a flat player object.
            // The robot flag is read only in the wrapped form.
            if (json["Player"].GetObject() != null)
            {
                player = json["Player"].AsObject();
                isRobot = player["Robot"].OptBool(false);
            }
            base.InitInfo(player);
            string guildID = player["GuildID"].GetString();
            // A missing GuildID leaves Guild as it was instead of clearing it.
            if (guildID != null)
            {
                Guild = new GuildInfo();
                Guild.ID = guildID;
                Guild.Name = player["GuildName"].OptString();
            }
            // ZoneID, Team, ComboSkill and Buff are read from the outer json, not from the
            // unwrapped player object.
            ServerID = json["ZoneID"].OptInt(0);
            XPlugin.Data.Json.JArray team = json["Team"].OptArray(null);
            if (team != null)
            {
                Team = new TeamInfo();
                Team.AutoArrange = true;
                Team.LoadHero(team);
            }
            // This is a separate check, so when the json has no "Team" array, a Team from an
            // earlier InitInfo still has its combo skill, artifact and buffs reloaded.
            if (Team != null)
            {
                XPlugin.Data.Json.JObject comboSkill = json["ComboSkill"].GetObject();
                if (comboSkill != null)
                {
                    Team.LoadComboSkill(comboSkill);
                }
                Team.LoadArtifact(Artifact);
                Team.LoadBuff(Client.Buff.GetBuffList(json["Buff"].GetArray()));
            }
        }

        public string ServerName
        {
            get
            {
                if (__Hotfix0_get_ServerName != null)
                {
                    return __Hotfix0_get_ServerName(this);
                }
                if (isRobot)
                {
                    return "s1_1区";
                }
                // Keeps the part of PlayerID before the first underscore and appends the zone. For
                // example, PlayerID "s3_1001" with ServerID 7 gives "s3_7区".
                return PlayerID.Split('_')[0] + "_" + ServerID + "区";
            }
        }
    }
}
