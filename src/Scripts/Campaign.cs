/*
 * Models campaign chapters and the guild boss battle on the client. ChapterData is filled from one
 * SQLite row, holds its campaigns by index, and works out clear state and unlock state by asking
 * Client.Campaign for neighbouring chapters. GuildCampaignInfo drives a guild boss stage through
 * WsClient packs: GetState or EnterPrepare load the prepare state, the battle player and saved
 * per-wave enemy life fractions; StartGame rebuilds enemies from those fractions; GameOver reports
 * results and applies the server's totals. InitData must run before BattleProcess is read, because
 * CurMaxStar is its divisor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game;
using GameClient;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.Events;
using Game;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using UnityEngine.Assertions;
using GameClient;
using XPlugin.Security;

namespace GameClient
{
    //关卡章节数据
    public class ChapterData
    {
        public int ID;
        public int Index;

        public string Name;
        public CampaignType CampaignType;
		public XPlugin.Security.AntiCheatValue.cint EnterLevel;

        public SantaData Santa;
        public int SantaRate;

        public SortedList<int, CampaignInfo> Campaigns = new SortedList<int, CampaignInfo>();

        /// <summary>
        /// Reads one chapter row; the Santa columns are read only when SantaID is not null, so
        /// otherwise Santa stays null and SantaRate stays 0.
        /// </summary>
        public ChapterData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Index = (int)reader.GetValue("ChapterIndex");
            Name = (string)reader.GetValue("Name");
            CampaignType = (CampaignType)reader.GetValue("ChapterType");
            // The plain int read from the row is stored in the anti-cheat cint field.
            EnterLevel = (int)reader.GetValue("EnterLevel");

            var santaID = reader.GetNullable<int>("SantaID");
            if (santaID != null)
            {
                Santa = Client.Hero.GetSantaData((int)santaID);
                SantaRate = (int)reader.GetValue("SantaRate");
            }
        }

        public ChapterData PrevChapter
        {
            // Chapters of one CampaignType are chained by Index, so the neighbour is the same type
            // at Index ± 1; when GetChapter has nothing there, callers such as Unlocked treat the
            // result as null.
            get { return Client.Campaign.GetChapter(CampaignType, Index - 1); }
        }

        public ChapterData NextChapter
        {
            get { return Client.Campaign.GetChapter(CampaignType, Index + 1); }
        }

        public int CampaignsCount
        {
            get { return Campaigns.Count; }
        }

        public CampaignInfo FirstCampaign
        {
            get
            {
                // SortedList's indexer takes a key, not a position, so this and LastCampaign work
                // only while campaign keys run 0..Count-1; GuildCampaignInfo.Unlocked relies on
                // the same layout through Data.Index - 1.
                if (CampaignsCount > 0)
                {
                    return Campaigns[0];
                }
                return null;
            }
        }

        public CampaignInfo LastCampaign
        {
            get
            {
                if (CampaignsCount > 0)
                {
                    return Campaigns[CampaignsCount - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Any campaign with ClearRank 0 gives NotClear at once; otherwise all ranks at 3 give
        /// ThreeStar. For example, ranks 3,2,3 give Clear and 3,0,3 give NotClear. An empty chapter
        /// skips the loop and gives ThreeStar.
        /// </summary>
        public ChapterClearState ChapterClearState
        {
            get
            {
                var is3Star = true;
                for (int i = 0; i < Campaigns.Count; i++)
                {
                    var clearRank = Campaigns[i].ClearRank;
                    if (clearRank == 0)
                    {
                        return ChapterClearState.NotClear;
                    }
                    if (clearRank < 3)
                    {
                        is3Star = false;
                    }
                }
                return is3Star ? ChapterClearState.ThreeStar : ChapterClearState.Clear;
            }
        }

		public bool Unlocked
		{
			get
			{
				// A chapter with no campaigns is never unlocked, whatever its neighbours are.
				if (CampaignsCount == 0)
				{
					return false;
				}

				// 难度关
				if (CampaignType == CampaignType.Elite)
				{
					var chapNormal = Client.Campaign.GetChapter(CampaignType.Normal, Index);  // 理论上两个类型的章节 Index 相同
					if(chapNormal != null && chapNormal.ChapterClearState == ChapterClearState.NotClear)  // 对应章节的普通关没解锁
						return false;
				}

				// The first chapter of a type has no previous chapter and is open. Any later
				// chapter needs the last campaign of the previous chapter cleared with a rank
				// above 0.
				var prevChapter = PrevChapter;
				if (prevChapter == null)
				{
					return true;
				}
				var last = prevChapter.LastCampaign;
				return last != null && last.ClearRank > 0;
			}
		}
	}

    // 公会boss战信息
    public class GuildCampaignInfo : CampaignInfo
    {
        public PlayerInfo BattlePlayer;  // 上次/当前战斗玩家
        public CampaignPrepareState PrepareState;  // 战斗状态
        public override PrimaryAttr AttrFactor
        {
            get
            {
                // The base factor is scaled by 1 + ChapterDiff, so a ChapterDiff of 0.5 gives 1.5,
                // while MoveSpeed, LifeHealing and AttackRate are held at 1 so difficulty does not
                // change them.
                var factor = (PrimaryAttr)(1+Client.Campaign.CurrentGuildChapter.ChapterDiff);
                factor.MoveSpeed = 1.0f;  factor.LifeHealing = 1.0f;  factor.AttackRate = 1.0f;
                return base.AttrFactor * factor; 
            }
        }

        public override bool Unlocked
		{
			get
			{
                // A campaign with no chapter is open; the first campaign follows its chapter's
                // unlock state; each later one needs the previous campaign in the chapter at
                // ClearRank 3, so a two-star clear keeps the next stage locked.
                if (Data.Chapter == null)
                {
                    return true;
                }
                if (Data.Index == 0)
                {
                    return Data.Chapter.Unlocked;
                }
                return Data.Chapter.Campaigns[Data.Index - 1].ClearRank == 3;
			}
		}

        /// <summary>
        /// Each list entry is one wave, mapping an enemy HeroData.ID to its remaining life
        /// fraction. GetEnemyLife fills it, and InitEnemy and SetEnemyLifeOnBattle read it.
        /// </summary>
        public List<Dictionary<int, float>> EnemyLifePer = new List<Dictionary<int, float>>();  // 战斗结束/中途退出保存的当前敌人的血量
        public float BattleProcess  // 战斗进度（避免其他波数的怪打死后没存入）
        {
            get
            {
                if (EnemyLifePer.Count == 0) return 0;
                // Each saved fraction is taken from the enemy total. With CurMaxStar 10 and saved
                // fractions 0.5 and 1.0, the result is 8.5 / 10 = 0.85. With no saved data the
                // progress is 0.
                float curStar = CurMaxStar;//基础为最大值，减去剩余敌人的血量比例
                foreach (var wave in EnemyLifePer)
                {
                    foreach (var per in wave.Values)
                    {
                        curStar -= per;
                    }
                }
                return curStar / CurMaxStar;
            }
        }

        public int BattleTime  // 战斗限时（0 表示不限时）
        {
            get
            {
                return Client.System.GetMiscValue<int>("Campaign.Guild.TimeLimit");
            }
        }

        public long PrepareTimeStamp;  // 预备状态开始时间

        public int PrepareTime  // 预备状态限时
        {
            get
            {
                // InPrepare and any other state except InPlay use the prepare limit; InPlay uses
                // the battle limit instead.
                if (PrepareState == CampaignPrepareState.InPrepare)
                {
                    return Client.System.GetMiscValue<int>("Campaign.Guild.PrepareTimeLimit");
                }
                else if (PrepareState == CampaignPrepareState.InPlay)
                {
                    return Client.System.GetMiscValue<int>("Campaign.Guild.TimeLimit");
                }
                return Client.System.GetMiscValue<int>("Campaign.Guild.PrepareTimeLimit");
            }
        }

        public int RemainPrepareTime  // 预备状态剩余时间
        {
            // This is not clamped, so it goes negative once the elapsed time passes the limit.
            get { return PrepareTime - PastPrepareTime; }
        }

        public int PastPrepareTime  // 预备状态已消耗时间
        {
            get
            {
                int ret = 0;
                try {
                    // The difference is taken on the same clock as NowTimeStamp. Convert.ToInt32
                    // throws OverflowException when the long is outside int range; that is logged
                    // and the elapsed time reads as 0.
                    var dif = Client.System.NowTimeStamp - PrepareTimeStamp;
                    ret = Convert.ToInt32(dif);
                }
                catch (Exception) {
                    Debug.LogError("数值太大");
                }
                return ret;
            }
        }

        public GuildCampaignInfo(CampaignData data) : base(data) { }

        public override void StartGame(Action<bool> onDone = null)
        {
            // When CanEnter is false, no request is sent and onDone gets false at once.
            if (!CanEnter)
            {
                if (onDone != null)
                {
                    onDone(false);
                }
                return;
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildCampaign",
                A = "Start",
                P = new JArray { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    // On success, InitEnemy and InitDrop run before Client.Game.StartGame, so
                    // enemy HeroInfo, team, time limit and drops are all set when the scene
                    // starts. Stamina comes from Msg[0] and Msg[1].
                    if (pack.Success)
                    {
                        InitEnemy();
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.Campaign;
                        Client.Game.IsOnline = false;
                        Client.Game.GameInfo.Team = Client.Campaign.Team;
                        Client.Game.TimeLimit = BattleTime;
                        // 战报数据面板
                        Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Start, Data.MapID, false);

					    InitDrop();
                        Client.Game.StartGame(Data.SceneName);
                    }
                }
            });
        }

		// 可能会同时关掉当前预备状态，自己要重新取一次状态
		public override void GameWin(Action<bool> onDone = null)
		{
			// A win and a loss send the same GameOver request; only the isWin argument differs.
			GameOver(true, onDone);
		}

		// 可能会同时关掉当前预备状态，自己要重新取一次状态
		// 失败的话，如果刚才正在战斗，应该会得到预备状态，要自行关闭；如果是第一个打就失败退出，那么不能关闭预备状态
		public override void GameFail(Action<bool> onDone = null)
        {
			// 战报数据面板
			Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Fail, Data.MapID);
			GameOver(false, onDone);
        }

		/// <summary>
		/// Only the client that is BattlePlayer releases the prepare state; BattlePlayer is cleared
		/// only if the server accepts the cancel.
		/// </summary>
		public override void CloseGame()
		{
			base.CloseGame();
			if (BattlePlayer == Client.Me) {
				CancelPrepare((ret) => {  // 关闭预备状态
					if (ret) {
						BattlePlayer = null;
					}
				});
			}
		}

        public void GameOver(bool isWin, Action<bool> onDone = null)
        {
            // Damage gold is the chapter ratio times the summed hero damage, truncated to int. For
            // example, 0.01 × 12345 gives 123. It is added to GoldReward only after the reply, for
            // display.
            List<RewardItemInfo> rewardItemList = Client.Game.GameInfo.Reward.GetDroppedItemsList();
            List<HeroDamageStatis> damageTable = UIInterface.MineDamageStatis;  // 个人的伤害统计数据
            long playerTotalDamage = damageTable.Count > 0 ? (long)damageTable.Sum(p => p.Damage) : 0;
            int damageGetGold = (int)(Client.Campaign.CurrentGuildChapter.DamageGoldRatio * playerTotalDamage);
            // SetBattleProcess runs before GetEnemyLifeToJson, so the enemy life state sent to the
            // server is the one just recorded.
            GameModeCampaign.Ins.SetBattleProcess();
            int oldRank = ClearRank;
            // The stored rank keeps the best result. An old rank of 2 and a new result of 1 send
            // and keep 2; oldRank keeps the pre-battle value for the Win event.
            ClearRank = ClearRank > Client.Game.GameInfo.ClearRank ? ClearRank : Client.Game.GameInfo.ClearRank;
            var json = GameModeCampaign.Ins.GetEnemyLifeToJson();
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildCampaign",
                A = "GameOver",
                P = new JArray { Data.MapID, ClearRank, (int)Client.Game.GameInfo.Reward.GoldReward, RewardItemInfo.EncodeListParam(rewardItemList), json, playerTotalDamage },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        BattlePlayer = null;
                        // Floor of 5/6 of EnterStamina, so an EnterStamina of 6 takes 5; SetValue
                        // on the next line then replaces stamina with the server's numbers.
                        Client.Me.Stamina.ChangeValue(-1 * Mathf.FloorToInt(Data.EnterStamina * 5f / 6f));  // 服务器是扣满体，客户端这里少扣1/6的接近还剩1/6的体
                        Client.Me.BeforeAddExp();
                        Client.Me.Stamina.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                        Client.Me.Level.SetValue(pack.Msg[2].AsInt(), pack.Msg[3].AsInt());
                        // Msg[4] holds one level and exp pair per team slot, matched by index to
                        // Team.Heros; empty slots are skipped.
                        JArray jDamageItems = pack.Msg[4].AsArray();
                        for (int i = 0; i < Client.Game.GameInfo.Team.Heros.Count; i++)
                        {
                            HeroInfo hero = Client.Game.GameInfo.Team.Heros[i];
                            if (hero != null)
                            {
                                hero.Level.SetValue(jDamageItems[i][0].AsInt(), jDamageItems[i][1].AsInt());
                            }
                        }
                        Client.Me.Gold.SetAmount(pack.Msg[5].AsInt());
                        Client.Bag.ApplyItemAmount(pack.Msg[6].AsArray(), rewardItemList);
                        SaveTodayDropCount(Client.Game.GameInfo.Reward.DroppedItems);
                        // Msg[7] is read only for stages with a play limit.
                        if (Data.PlayLimit > 0)
                        {
                            Client.Campaign.CurrentGuildChapter.battleTime = pack.Msg[7].AsInt();
                        }

                        // 战报数据面板
                        Client.EventMgr.SendEvent(EventEnum.Game_Campaign_Win, Data.MapID, oldRank, ClearRank, false, false);
                    }
                    // onDone, the GoldReward bump and AfterAddExp all run on failure too, so the
                    // BeforeAddExp/AfterAddExp pair can be unbalanced when the request fails.
                    if (onDone != null)
                    {
                        onDone(pack.Success);
                    }
                    Client.Game.GameInfo.Reward.GoldReward += damageGetGold;  // 界面显示出来
                    Client.Me.AfterAddExp();
                }
            });
        }

        public void CancelPrepare(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildCampaign",
                A = "CancelPrepare",
                OnDone = onDone,
                CallBack = (pack) =>
                    {
                        if (pack.Success)
                        {
                            // The server accepted the cancel: the stage goes back to OK with no
                            // battle player.
                            PrepareState = CampaignPrepareState.OK; 
                            BattlePlayer = null;
                        }
                    }
            });
        }

        public void EnterPrepare(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildCampaign",
                A = "EnterPrepare",
                P = new JArray { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
						// Msg[0] enemy lives are written to the current guild chapter's
						// curCampInfo, which is not necessarily this instance.
						if(Client.Campaign.CurrentGuildChapter != null)
							Client.Campaign.CurrentGuildChapter.curCampInfo.GetEnemyLife(pack.Msg[0].AsArray());
                        PrepareState = pack.Msg[1].OptEnum(CampaignPrepareState.NotOpen);
                        // Any state other than OK means another player holds the stage, read from
                        // Msg[2] with its start time in Msg[3]. OK means this client takes the
                        // battle.
                        if (PrepareState != CampaignPrepareState.OK)
                        {
                            var info = new PlayerInfo();
                            info.InitInfo(pack.Msg[2].AsObject());
							BattlePlayer = info;
                            PrepareTimeStamp = pack.Msg[3].AsLong();
                        }
                        else
                        {
                            BattlePlayer = Client.Me;
                        }
                    }
                }
            });
        }

        public void GetState(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {   
                M = "GuildCampaign",
                A = "GetState",
                P = new JArray { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // A missing or unknown state reads as NotOpen, and then nothing else in
                        // the reply is read.
                        PrepareState = pack.Msg[0].OptEnum(CampaignPrepareState.NotOpen);
                        if (PrepareState != CampaignPrepareState.NotOpen)
                        {
                            if (PrepareState != CampaignPrepareState.OK)
                            {
                                // The player object in Msg[1] is read only when non-empty;
                                // otherwise the previous BattlePlayer is kept.
                                if (pack.Msg[1].Count > 0)
                                {
                                    var info = new PlayerInfo();
                                    info.InitInfo(pack.Msg[1].AsObject());
                                    BattlePlayer = info;
                                }
                                PrepareTimeStamp = pack.Msg[2].AsLong();
                            }
                            var arr = pack.Msg[3].AsArray();
                            if (arr != null)
                            {
                                GetEnemyLife(arr);
                            }
                            Client.Campaign.CurrentGuildChapter.battleTime = pack.Msg[4].AsInt();
                        }
                    }
                }
            });
        }

        #region 服务器发送开始游戏

        /// <summary>
        /// Set once by InitData as the total enemy count across all groups, and used by
        /// BattleProcess as its maximum.
        /// </summary>
        public int CurMaxStar;   // 一关的所有怪物数
        public virtual void InitEnemy()
        {
            //重置关卡，清除lastEnemyGroup的数据BOSS指针
            levelData = new LevelData(Data.LevelData);
            var groupCount = 0;
            foreach (var group in LevelData.EnemyGroups)
            {
                var enemyCount = 0;
                foreach (var enemy in group.Enemys)
                {
                    // When saved lives exist, the wave at the same index as this group must be
                    // present. An enemy whose HeroData.ID is not in that wave is taken out of the
                    // group and gets no HeroInfo.
                    if (EnemyLifePer.Count() != 0)
                    {
                        var wave = EnemyLifePer[groupCount];
                        if (!wave.ContainsKey(enemy.HeroData.ID))
                        {
                            var list = group.Enemys.ToList();
                            list.RemoveAt(enemyCount);
                            group.Enemys = list.ToArray<EnemyDef>();
                            continue;
                        }
                    }
                    var e = new HeroInfo(enemy.ID, enemy.Rank, enemy.Rating, enemy.Level);
                    for (var i = 0; i < e.Skills.Count; ++i)
                    {
                        var lvl = e.Skills[i].MaxLevel;
                        // Skill level is MaxLevel × SkillFactor, truncated, with a floor of 1.
                        // MaxLevel 5 with factor 0.5 gives 2; with factor 0.1 it gives 0, which
                        // becomes 1.
                        lvl = (int)(lvl * _data.SkillFactor);
                        e.Skills[i].Level = lvl >= 1 ? lvl : 1;
                    }
                    for (var i = 0; i < e.RuneStones.Count; ++i)
                    {
                        e.RuneStones[i].Equiped = true;
                    }

                    // Properties are calculated before BaseAttr is scaled, so the ChapterDiff
                    // factor multiplies the finished base attributes.
                    e.CalcProperty();

                    var factor = (PrimaryAttr)Client.Campaign.CurrentGuildChapter.ChapterDiff;
                    factor.MoveSpeed = 1.0f;  factor.LifeHealing = 1.0f;  factor.AttackRate = 1.0f;
                    e.BaseAttr *= factor;
                    enemy.HeroInfo = e;
                    enemyCount++;
                }
                groupCount++;
            }
        }

        public void SetEnemyLifeOnBattle(List<Game.Enemy> enemies, int curWave)
        {
            // Without saved lives every enemy keeps full HP.
            if (EnemyLifePer.Count() == 0) return;
            var wave = EnemyLifePer[curWave];
            for (int i = 0; i < enemies.Count; ++i)
            {
                var e = enemies[i];
                var id = e.enemyDef.HeroData.ID;
                if (wave.ContainsKey(id))
                {
                    // Only enemies whose ID is in this wave's entry are changed. HPMax 2000 with
                    // fraction 0.25 sets HP to 500.
                    e.c.characterHealth.SetHPSafe(e.c.characterHealth.HPMax*wave[id]);   // 应该读了每一波的信息，但初始化每一波的信息的时候信息集只有第一波，目前没问题
                }
            }
        }

        /// <summary>
        /// Expects an array of waves, each an array of [heroID, lifeFraction] pairs. Empty pairs
        /// are skipped, and Dictionary.Add throws ArgumentException on a repeated ID within one
        /// wave.
        /// </summary>
        public void GetEnemyLife(JArray json)
        {
            // Old waves are dropped so the list mirrors only the latest server data.
            if (EnemyLifePer.Count != 0) EnemyLifePer.Clear();
            foreach (var j in json)
            {
                var w = j.AsArray();
                var lifes = new Dictionary<int, float>();
                foreach (var l in w)
                {
                    var key = l.AsArray();
                    if (key.Count > 0)
                    {
                        lifes.Add(key[0].AsInt(), key[1].AsFloat());
                    }
                }
                EnemyLifePer.Add(lifes);
            }
        }

        /// <summary>
        /// IsInit makes the count one-time per instance; later calls keep the first CurMaxStar even
        /// if LevelData changes.
        /// </summary>
        private bool IsInit;
        public void InitData()
        {
            if (!IsInit)
            {
                IsInit = true;
                CurMaxStar = 0;
                foreach (var group in LevelData.EnemyGroups)
                {
                    // Counts every enemy in every group, so groups of 3 and 4 give 7.
                    CurMaxStar += group.Enemys.Length;
                }
            }
        }

        #endregion
    }

}
