/*
 * Models one campaign stage on the client. Its getters decide whether the stage is unlocked,
 * enterable, sweepable or resettable, using chapter order, player level, daily play counts,
 * stamina, sweep tickets and gems. Its actions send Start, GameWin, Sweep/GemSweep and
 * BuyEliteTicket packs through WsClient, and the callbacks copy the server's reply into player,
 * bag and game state. Daily counters live in Client.System.DailyValue under keys built from MapID:
 * play count, elite resets and per-item soul stone drop counts, and CalcDrop reads the last two.
 * InitSanta may swap in a copied LevelData with an extra enemy, which stays in use until CloseGame
 * clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// The xLua hotfix attribute lets the class's members be patched from Lua at runtime, so
    /// behaviour seen here may be overridden.
    /// </summary>
    [XLua.Hotfix]
    public class CampaignInfo : MapInfo
    {
        /// <summary>
        /// Holds the copy that InitSanta builds with the added Santa enemy. While it is non-null,
        /// the LevelData getter returns it instead of the base data, and CloseGame sets it back to
        /// null.
        /// </summary>
        protected LevelData levelData;

        /// <summary>
        /// Best star rating reached on this stage, where 0 means not cleared. Unlocked on the next
        /// stage tests it for &gt; 0, and sweeping requires 3. It is written by Init, GameWin
        /// (keeps the maximum), SetClearRank and Reset.
        /// </summary>
        public int ClearRank;

        public CampaignInfo(CampaignData data) : base(data) { }

        // 关卡数据
        public CampaignData Data
        {
            get
            {
                // The 'as' cast yields null if _data holds some other MapData type. The
                // constructor only accepts CampaignData.
                return _data as CampaignData;
            }
        }

        public override LevelData LevelData
        {
            get
            {
                if (levelData != null)
                    return levelData;
                else
                    return base.LevelData;
            }
        }

        // 当日游戏次数
        public int TodayPlayedTimes
        {
            get
            {
                if (Data.Chapter.CampaignType == CampaignType.Team)
                {
                    // Team campaigns report the guild chapter's battleTime. The setter below still
                    // writes the daily key, so for Team stages a write does not change what this
                    // getter returns.
                    return Client.Campaign.CurrentGuildChapter.battleTime;
                }
                else
                {
                    // For MapID 1203 the key is "Campaign_1203_Played". A missing entry reads as 0
                    // through OptInt(0).
                    return Client.System.DailyValue["Campaign_" + Data.MapID + "_Played"].OptInt(0);
                }
            }
            set
            {
                Client.System.DailyValue["Campaign_" + Data.MapID + "_Played"] = value;
            }
        }

        // 剩余游戏次数
        public int RemainPlayTimes
        {
            get
            {
                // A PlayLimit of 0 or less means unlimited, and the method then returns 1 so that
                // checks against 0 see the stage as playable. Example: limit 3 with 5 plays gives
                // -2, which is clamped to 0.
                if (Data.PlayLimit > 0)
                {
                    int value = Data.PlayLimit - TodayPlayedTimes;
                    return value < 0 ? 0 : value;
                }
                return 1;
            }
        }

        // 上一个关卡
        public CampaignInfo PrevCampaign
        {
            get
            {
                CampaignInfo result = null;
                // Looks up the neighbouring index in the chapter. On a miss, such as index 0, it
                // falls back to the previous chapter's last campaign, and returns null when there
                // is no earlier chapter.
                if (!Data.Chapter.Campaigns.TryGetValue(Data.Index - 1, out result))
                {
                    var chapter = Data.Chapter.PrevChapter;
                    if (chapter != null)
                        result = chapter.LastCampaign;
                }
                return result;
            }
        }

        // 下一个关卡
        public CampaignInfo NextCampaign
        {
            get
            {
                CampaignInfo result = null;
                // Mirrors PrevCampaign: on a miss at the chapter's end it takes the next chapter's
                // first campaign, or null.
                if (!Data.Chapter.Campaigns.TryGetValue(Data.Index + 1, out result))
                {
                    var chapter = Data.Chapter.NextChapter;
                    if (chapter != null)
                        result = chapter.FirstCampaign;
                }
                return result;
            }
        }

        // 是否解锁关卡
        public virtual bool Unlocked
        {
            get
            {
                // A campaign with no chapter is always treated as unlocked.
                if (Data.Chapter == null)
                {
                    return true;
                }

                // 第一个关卡
                if (Data.Index == 0)
                {
                    return Data.Chapter.Unlocked; // 章节解锁时解锁
                }
                else // 前一个关卡通关
                {
                    // Relies on index Index-1 existing in the chapter's Campaigns; the stage
                    // unlocks once that stage has any clear rank.
                    return Data.Chapter.Campaigns[Data.Index - 1].ClearRank > 0;
                }
            }
        }

        // 获取进入状态
        public virtual CampaignEnterState GetEnterState()
        {
            // The order of the checks decides which reason is reported when several apply: lock
            // first, then level, then play limit, then stamina.
            if (!Unlocked)
            {
                return CampaignEnterState.Locked;
            }
            else if (Data.Chapter != null && Client.Me.Level < Data.Chapter.EnterLevel)
            {
                return CampaignEnterState.RequireLevel;
            }
            else if (RemainPlayTimes == 0)
            {
                return CampaignEnterState.Limited;
            }
            else if (Client.Me.Stamina.NowValue < Data.EnterStamina)
            {
                return CampaignEnterState.NeedStamina;
            }

            return CampaignEnterState.CanEnter;
        }

        // 是否可以进入
        public bool CanEnter
        {
            get { return GetEnterState() == CampaignEnterState.CanEnter; }
        }

        // 开始游戏
        public override void StartGame(Action<bool> onDone = null)
        {
            // Fails synchronously through onDone(false) without sending anything.
            if (!CanEnter)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            // onDone is handed to the pack as OnDone and is not called from CallBack, which only
            // acts on success.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Campaign",
                A = "Start",
                P = new JArray() { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The order matters: enemies are set up, then game state and the start
                        // event, then drops, then Santa, and only then is the scene loaded. Santa
                        // therefore joins after InitDrop, carrying its own preset Rewards.
                        InitEnemy();

                        // Msg[0] and Msg[1] are the int and long arguments that Stamina.SetValue
                        // takes.
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());

                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.Campaign;
                        Client.Game.IsOnline = false;
                        Client.Game.GameInfo.Team = Client.Campaign.Team;

                        Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Start, this.Data.MapID, false);

                        // 初始化掉落
                        InitDrop();

                        // 初始化圣诞老人
                        InitSanta();

                        // 进入游戏
                        Client.Game.StartGame(Data.SceneName);
                    }
                }
            });
        }

        // 初始化圣诞老人
        private void InitSanta()
        {
            // Range(1, 101) on ints returns 1..100 inclusive, so SantaRate acts as a percentage.
            // For example, rate 30 passes on rolls 1 to 30. A chapter without Santa data skips all
            // of this.
            if (Data.Chapter.Santa != null && UnityEngine.Random.Range(1, 101) <= Data.Chapter.SantaRate)
            {
                // 添加圣诞老人之前需要保存一份副本，以便结算时取到的是原始的对象
                levelData = new LevelData(Data.LevelData);

                // 用完当副本就释放吧
                Data.LevelData.Release();

                // From this line on, LevelData resolves to the fresh copy in levelData. The
                // reference enemy is drawn from a random group, and Santa copies its rank, rating
                // and level.
                EnemyGroup group = LevelData.EnemyGroups[UnityEngine.Random.Range(0, LevelData.EnemyGroups.Length)];
                EnemyDef refEnemy = group.Enemys[UnityEngine.Random.Range(0, group.Enemys.Length)];
                SantaData santaData = Data.Chapter.Santa;
                GameReward reward = new GameReward();
                foreach (SantaReward santaReward in santaData.Rewards)
                {
                    // The amount grows linearly with the reference enemy's level. For example,
                    // Amount_a 10, Amount_b 2 and level 15 give 40. Gold adds that much to
                    // GoldReward; any other item is added to DroppedItems that many times.
                    int amount = santaReward.Amount_a + santaReward.Amount_b * refEnemy.Level;
                    if (santaReward.Item.ItemType == ItemType.Gold)
                    {
                        reward.GoldReward += amount;
                    }
                    else
                    {
                        for (int i = 0; i < amount; i++)
                            reward.DroppedItems.Add(santaReward.Item);
                    }
                }

                EnemyDef santa = new EnemyDef()
                {
                    ID = santaData.ID,
                    Rank = refEnemy.Rank,
                    Rating = refEnemy.Rating,
                    Level = refEnemy.Level,
                    HeroInfo = new HeroInfo(santaData.ID, refEnemy.Rank, refEnemy.Rating, refEnemy.Level, 0),
                    Rewards = reward,
                };

                // The target group is drawn independently of the reference group, so Santa can
                // join a different group. That group's array is replaced by a new one, one element
                // longer.
                int groupIndex = UnityEngine.Random.Range(0, LevelData.EnemyGroups.Length);
                List<EnemyDef> enemySet = new List<EnemyDef>(LevelData.EnemyGroups[groupIndex].Enemys);
                enemySet.Add(santa);
                LevelData.EnemyGroups[groupIndex].Enemys = enemySet.ToArray();
            }
        }

        // 游戏胜利
        public override void GameWin(Action<bool> onDone = null)
        {
            // Captured once before sending, so the same list is encoded into the request and later
            // passed to ApplyItemAmount.
            var rewardItemList = Client.Game.GameInfo.Reward.GetDroppedItemsList();

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Campaign",
                A = "GameWin",
                P = new JArray()
                {
                    Data.MapID,
                    Client.Game.GameInfo.ClearRank,
                    Client.Game.GameInfo.Reward.GoldReward.Value,
                    RewardItemInfo.EncodeListParam(rewardItemList),
                },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Deducts floor(EnterStamina * 5 / 6), for example 12 gives 10. The
                        // server's stamina from Msg[0] and Msg[1] is then applied two lines later.
                        Client.Me.Stamina.ChangeValue(-Mathf.FloorToInt(Data.EnterStamina * 5f / 6f));
                        // Paired with AfterAddExp at the end of the callback, which runs after
                        // onDone on both success and failure.
                        Client.Me.BeforeAddExp();
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                        Client.Me.Level.SetValue(pack.Msg[2].AsInt(), pack.Msg[3].AsInt());

                        // Msg[4] is indexed by team slot, and each entry holds the two ints for
                        // Level.SetValue. Empty slots are skipped but still use up their index.
                        var heroLevelInfo = pack.Msg[4].AsArray();
                        for (int i = 0; i < Client.Game.GameInfo.Team.Heros.Count; i++)
                        {
                            var hero = Client.Game.GameInfo.Team.Heros[i];
                            if (hero != null)
                                hero.Level.SetValue(heroLevelInfo[i][0].AsInt(), heroLevelInfo[i][1].AsInt()); // 不需要通知，掉落中的英雄不会同时上阵
                        }

                        Client.Me.Gold.SetAmount(pack.Msg[5].AsInt());
                        Client.Bag.ApplyItemAmount(pack.Msg[6].AsArray(), rewardItemList);

                        // 保存今日掉落统计
                        SaveTodayDropCount(Client.Game.GameInfo.Reward.DroppedItems);

                        int oldClearRank = ClearRank;
                        // Keeps the higher rating, so TotalRank grows only by the improvement. For
                        // example, old 2 and new 3 add 1, while a worse run changes neither.
                        ClearRank = ClearRank > Client.Game.GameInfo.ClearRank ? ClearRank : Client.Game.GameInfo.ClearRank;
                        // 累计评星
                        if (ClearRank > oldClearRank)
                            Client.Campaign.TotalRank += (ClearRank - oldClearRank);

                        // 今日游戏次数
                        if (Data.PlayLimit > 0)
                            TodayPlayedTimes = pack.Msg[7].AsInt();

                        // 发送游戏事件
                        Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Win, Data.MapID, oldClearRank, ClearRank, false, false);
                    }

                    // Called on both success and failure, after all state has been updated.
                    if (onDone != null)
                        onDone(pack.Success);

                    Client.Me.AfterAddExp();
                }
            });
        }

        // 游戏失败
        public override void GameFail(Action<bool> onDone = null)
        {
            // 发送游戏事件
            Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Fail, Data.MapID);

            if (onDone != null)
                onDone(true);
        }

        // 关闭游戏
        public override void CloseGame()
        {
            // Drops the Santa copy so that the next LevelData read returns the base data again.
            levelData = null;

            base.CloseGame();
        }

        // 获取重置精英状态
        public SystemFunc GetResetEliteFunc()
        {
            return Client.FuncMgr.GetFunc("Campaign.ResetElite");
        }

        // 今日重置精英
        public int TodayResetElite
        {
            get
            {
                return Client.System.DailyValue["Campaign_ResetElite_" + Data.MapID].OptInt(0);
            }
            set
            {
                Client.System.DailyValue["Campaign_ResetElite_" + Data.MapID] = value;
            }
        }

        // 每日重置精英次数上限
        public int LimitResetElite
        {
            get
            {
                // The daily cap comes from the player's current VIP level data.
                return Client.Me.VIPLevel.Data.LimitResetElite;
            }
        }

        // 重置精英钻石消耗
        public int ResetEliteGemCost
        {
            get
            {
                int cost_a = Client.System.GetMiscValue<int>("Campaign.Elite.ResetGemCost_a");
                int cost_b = Client.System.GetMiscValue<int>("Campaign.Elite.ResetGemCost_b");
                // Integer division makes the cost double every cost_b resets. For example, with
                // cost_a 50 and cost_b 2, resets 0–1 cost 50, resets 2–3 cost 100 and reset 4
                // costs 200.
                return cost_a * (int)Mathf.Pow(2f, TodayResetElite / cost_b);
            }
        }

        // 获取重置精英状态
        public ResetEliteState GetResetEliteState()
        {
            // A reset is offered only for elite stages whose plays are used up. After that come
            // the daily reset cap and then gems.
            if (Data.CampaignType != CampaignType.Elite)
            {
                return ResetEliteState.NotElite;
            }
            else if (RemainPlayTimes > 0)
            {
                return ResetEliteState.HasRemainPlayTimes;
            }
            else if (TodayResetElite >= LimitResetElite)
            {
                return ResetEliteState.Limited;
            }
            else if (Client.Me.Gem.Amount < ResetEliteGemCost)
            {
                return ResetEliteState.NoGem;
            }

            return ResetEliteState.CanReset;
        }

        // 重置精英关
        public void ResetElite(Action<bool> onDone = null)
        {
            if (GetResetEliteState() != ResetEliteState.CanReset)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Campaign",
                A = "BuyEliteTicket",
                P = new JArray() { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                        // Play count is zeroed locally and the reset count is taken from the
                        // server. Clearing the drop statistics restarts the soul stone probability
                        // adjustments in CalcDrop.
                        TodayPlayedTimes = 0;
                        TodayResetElite = pack.Msg[1].AsInt();

                        // 清空掉落统计
                        ClearTodayDropCount();

                        // 发送通知
                        Client.EventMgr.SendEvent(EventEnum.Game_Campgign_ResetElite, Data.MapID);
                    }
                }
            });
        }

        // 获取钻石扫荡状态
        public SystemFunc GetGemSweepFunc()
        {
            return Client.FuncMgr.GetFunc("Campaign.GemSweep");
        }

        // 获取扫荡状态
        public SystemFunc GetMultiSweepFunc()
        {
            return Client.FuncMgr.GetFunc("Campaign.MultiSweep");
        }

        // 扫荡钻石消耗
        public int SweepGemCost
        {
            get
            {
                return Client.System.GetMiscValue<int>("Campaign.GemSweepCost");
            }
        }

        // 获取扫荡状态
        public CampaignEnterState GetSweepState(int count = 1, bool useGem = false)
        {
            // Unlike GetEnterState, this reads Data.Chapter.EnterLevel without a null check, so it
            // requires a chapter.
            if (!Unlocked)
            {
                return CampaignEnterState.Locked;
            }
            else if (Client.Me.Level < Data.Chapter.EnterLevel)
            {
                return CampaignEnterState.RequireLevel;
            }
            else if (count <= 0 || (Data.PlayLimit > 0 && RemainPlayTimes < count))
            {
                return CampaignEnterState.Limited;
            }
            else if (ClearRank < 3)
            {
                return CampaignEnterState.RequireThreeStar;
            }
            else if (Client.Me.Stamina.NowValue < Data.EnterStamina * count)
            {
                return CampaignEnterState.NeedStamina;
            }
            else if (!useGem && (Client.Me.SweepTicket == null || Client.Me.SweepTicket.Amount < count))
            {
                return CampaignEnterState.NoSweepTicket;
            }
            else if (useGem && Client.Me.Gem.Amount < SweepGemCost * count)
            {
                return CampaignEnterState.NoGem;
            }

            return CampaignEnterState.CanEnter;
        }

        // 是否可以扫荡
        public bool CanSweep(int count = 1, bool useGem = false)
        {
            return GetSweepState(count, useGem) == CampaignEnterState.CanEnter;
        }

        // 扫荡关卡，useGem=true则使用钻石扫荡
        public void Sweep(int count = 1, bool useGem = false, Action<bool, SweepResult> onDone = null)
        {
            if (!CanSweep(count, useGem))
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }

            // Sweeping is simulated on the client. Stamina is deducted up front, each run's kills
            // and drops are rolled locally, and only the totals are sent.
            InitEnemy();
            SweepResult results = new SweepResult();

            // The cast applies to EnterStamina alone, and the result is then multiplied by count.
            Client.Me.Stamina.ChangeValue(-(int)Data.EnterStamina * count);

            // Snapshot of the player's level state before any experience is added, kept in the
            // result for display.
            results.MeOldExp = Client.Me.Level.DumpState();
            foreach (var item in Data.SweepReward)
            {
                RewardItemInfo rewardItem = new RewardItemInfo(item);
                // Fixed sweep rewards are scaled by count into Extra. They are kept out of the
                // per-run Rewards, so they are not in the encoded totals, but they do reach
                // ApplyItemAmount.
                rewardItem.Amount = (int)rewardItem.Amount * count;
                results.Extra.Add(rewardItem);
            }

            for (int i = 0; i < count; i++)
            {
                // 发送游戏事件 isSweep=true
                Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Start, Data.MapID, true);

                // 初始化掉落
                InitDrop();

                // Each run sums OnKillEnemy over every enemy in every group, plus the stage's
                // fixed player experience.
                GameReward reward = new GameReward();
                reward.PlayerExp = Data.RewardPlayerExp;
                foreach (var group in LevelData.EnemyGroups)
                {
                    foreach (var enemy in group.Enemys)
                    {
                        reward.Add(OnKillEnemy(enemy));
                    }
                }
                results.Rewards.Add(reward); // 添加到列表

                // 今日游戏次数
                TodayPlayedTimes++;

                // 保存今日掉落统计
                SaveTodayDropCount(reward.DroppedItems);

                // 发送游戏事件
                Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Win, Data.MapID, ClearRank, ClearRank, true, useGem);
            }

            // Released only after the loop, because every simulated run reads LevelData.
            LevelData.Release();

            var totalReward = results.GetTotalReward();
            var totalList = totalReward.GetDroppedItemsList();
            // The combined list of rolled drops plus scaled extras is what the reply's item
            // amounts are applied against.
            List<RewardItemInfo> extraRewardItemList = new List<RewardItemInfo>(totalList);
            extraRewardItemList.AddRange(results.Extra);

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Campaign",
                A = useGem ? "GemSweep" : "Sweep",
                P = new JArray()
                {
                    Data.MapID,
                    count,
                    (int)totalReward.GoldReward,
                    RewardItemInfo.EncodeListParam(totalReward.GetDroppedItemsList()),
                },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Me.BeforeAddExp();
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                        Client.Me.Level.SetValue(pack.Msg[2].AsInt(), pack.Msg[3].AsInt());
                        Client.Me.Gold.SetAmount(pack.Msg[4].AsInt());
                        // Reply layout: stamina in 0–1, level in 2–3, gold in 4, item amounts in
                        // 5, gem or ticket amount in 6 depending on useGem, and play count in 7.
                        Client.Bag.ApplyItemAmount(pack.Msg[5].AsArray(), extraRewardItemList);
                        if (useGem)
                            Client.Me.Gem.SetAmount(pack.Msg[6].AsInt());
                        else
                            Client.Me.SweepTicket.SetAmount(pack.Msg[6].AsInt());

                        // 今日游戏次数
                        if (Data.PlayLimit > 0)
                            TodayPlayedTimes = pack.Msg[7].AsInt();

                        // 如果不是钻石扫荡则发送扫荡券消耗通知
                        if (!useGem)
                        {
                            Client.EventMgr.SendEvent(EventEnum.Item_SweepTicket_Use, Client.Item.FindItemByType(ItemType.SweepTicket).ID, count, Data.MapID);
                        }
                    }
                    else
                    {
                        // 失败了，将之前扫荡结果计入的统计删掉
                        foreach (GameReward item in results.Rewards)
                        {
                            // On failure, each run's soul stone counts are undone and the local
                            // play count is rolled back by count.
                            UnSaveTodayDropCount(item.DroppedItems);
                        }
                        TodayPlayedTimes -= count;
                    }

                    if (onDone != null)
                        onDone(pack.Success, pack.Success ? results : null);

                    Client.Me.AfterAddExp();
                }
            });
        }

        // 设置评星
        public void SetClearRank(int clearRank)
        {
            // Unlike GameWin, this assigns the rank even when it is lower; TotalRank is only ever
            // increased.
            int oldClearRank = ClearRank;
            ClearRank = clearRank;

            // 累计评星
            if (clearRank > oldClearRank)
                Client.Campaign.TotalRank += (clearRank - oldClearRank);
        }

        //
        // 今日掉落物品统计（格式：协议关卡ID[索引], 当日计数[值])
        //
        protected void SaveTodayDropCount(List<ItemData> list)
        {
            foreach (var item in list)
            {
                // Only soul stones are counted, one per list entry, so duplicate entries count
                // more than once.
                if (item.ItemType == ItemType.SoulStone)
                {
                    SetTodayDropCount(item.ID, GetTodayDropCount(item.ID) + 1);
                }
            }
        }

        // 撤销保存今日掉落物品统计
        protected void UnSaveTodayDropCount(List<ItemData> list)
        {
            foreach (var item in list)
            {
                if (item.ItemType == ItemType.SoulStone)
                {
                    int countNow = GetTodayDropCount(item.ID);
                    // The count never goes below zero.
                    if (countNow > 0)
                    {
                        SetTodayDropCount(item.ID, countNow - 1);
                    }
                }
            }
        }

        // 清空当日掉落物品统计
        protected void ClearTodayDropCount()
        {
            // Removes this map's whole entry, resetting the counts of every item on the stage.
            var campaignDrop = Client.System.DailyValue["CampaignDrop"].GetObject();
            if (campaignDrop != null)
            {
                campaignDrop.Remove(Data.MapID.ToString());
            }
        }

        // 获取战斗中物品当日已掉落的计数
        protected int GetTodayDropCount(int itemID)
        {
            // Layout is DailyValue["CampaignDrop"] → { mapID: { itemID: count } }. Any missing
            // level reads as 0.
            var campaignDrop = Client.System.DailyValue["CampaignDrop"].GetObject();
            if (campaignDrop != null)
            {
                var mapDrop = campaignDrop[Data.MapID.ToString()].GetObject();
                if (mapDrop != null)
                {
                    return mapDrop[itemID.ToString()].OptInt(0);
                }
            }
            return 0;
        }

        // 设置战斗中物品当日已掉落的计数
        protected void SetTodayDropCount(int itemID, int count)
        {
            // Missing intermediate objects are created on demand, so the first write for a map or
            // item works.
            var campaignDrop = Client.System.DailyValue["CampaignDrop"].GetObject();
            if (campaignDrop == null)
            {
                campaignDrop = new JObject();
                Client.System.DailyValue["CampaignDrop"] = campaignDrop;
            }

            var mapDrop = campaignDrop[Data.MapID.ToString()].GetObject();
            if (mapDrop == null)
            {
                mapDrop = new JObject();
                campaignDrop[Data.MapID.ToString()] = mapDrop;
            }

            mapDrop[itemID.ToString()] = count;
        }

        // 计算掉落概率
        protected override int CalcDrop(DropItemData data)
        {
            // Normal stages scale probability by the VIP CampaignDropRate on a clone, leaving the
            // shared DropItemData untouched. For example, 200 × 1.5 gives 300, and a rate of
            // exactly 1 skips the clone.
            if (Data.CampaignType == CampaignType.Normal && Client.Me.VIPLevel.Data.CampaignDropRate != 1f)
            {
                DropItemData clonedData = new DropItemData(data);
                clonedData.Probability = (int)((int)clonedData.Probability * Client.Me.VIPLevel.Data.CampaignDropRate);
                return base.CalcDrop(clonedData);
            }
            else if (Data.CampaignType == CampaignType.Elite)
            {
                // 灵魂石从精英征服关获取，具体掉落对应灵魂石检查是否掉落过 如无，则根据征服次数增加概率，如有，则在原有基础上 减少每天一定的概率
                int result = 0;
                if (data.Item.ItemType == ItemType.SoulStone)
                {
                    DropItemData clonedData = new DropItemData(data);
                    int todayCount = GetTodayDropCount(data.Item.ID);
                    if (todayCount > 0)
                    {
                        // Once today's count is above 0, the penalty grows with it: with Sub 30,
                        // two drops subtract 60. Otherwise the bonus grows with plays: with Add 5,
                        // four plays add 20.
                        clonedData.Probability = (int)clonedData.Probability - todayCount * Client.System.GetMiscValue<int>("Campaign.Elite.SoulStone_Sub");
                    }
                    else
                    {
                        clonedData.Probability = (int)clonedData.Probability + TodayPlayedTimes * Client.System.GetMiscValue<int>("Campaign.Elite.SoulStone_Add");
                    }
                    result = base.CalcDrop(clonedData);
                }
                else
                {
                    // 照常掉落
                    result = base.CalcDrop(data);
                }

                // 掉落概率增加取的是操作玩家的VIP等级
                result = (int)(result * Client.Me.VIPLevel.Data.EliteDrop);

                // The EliteDrop scaling above applies to every elite item, soul stone or not, and
                // the int cast truncates.
                return result;
            }
            // Other campaign types, and Normal stages with a rate of 1, use the base calculation
            // unchanged.
            return base.CalcDrop(data);
        }

        // 通知：Campaign信息加载完毕
        public void Init(JObject json)
        {
            // Takes the stored rating from the server's campaign data.
            ClearRank = json["ClearRank"].AsInt();
        }

        // 状态重置
        public void Reset()
        {
            // Only the clear rank is zeroed; the daily counters in DailyValue are left as they
            // are.
            ClearRank = 0;
        }
    }
}
