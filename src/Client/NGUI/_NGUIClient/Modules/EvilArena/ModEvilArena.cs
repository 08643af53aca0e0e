/*
 * Client module for the evil arena that holds arena info, challengers, the previous champion,
 * enemy players, bot arena maps and boss buffs. InitData fills them from SQLite tables, and
 * RefreshInfo and RefreshEnemy later replace parts of them from server packets queued on
 * WsClient.Ins. The defence team is cached in EvilArenaInfo.BattleTeam: GetTeam fills it,
 * SendDefenceTeam pushes it back, and SaveDefenceTeam writes it only after the server confirms.
 * EvilArenaInfo must already exist before any refresh or save call, because every callback writes
 * into it.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient
{
    public class ModEvilArena : ClientModule
    {
        /// <summary>
        /// 恶魔竞技场详细信息
        /// </summary>
        public EvilArenaInfo EvilArenaInfo;

        public List<EvilArenaInfo> ChallengerList;
        /// <summary>
        /// 上届冠军信息
        /// </summary>
        public EvilArenaEnemy PreviousChampion;

        public EvilArenaEnemy EnemyPlayers;

        /// <summary>
        /// 恶魔竞技场boss列表
        /// </summary>
        protected List<EvilData> BotArenaList;

        public ModEvilArena()
        {
            ChallengerList = new List<EvilArenaInfo>();
            BotArenaList = new List<EvilData>();
        }
        /// <summary>
        /// Static, so every ModEvilArena instance shares it. InitData adds to it with
        /// Dictionary.Add, so the same buff ID loaded twice without ResetData clearing it in
        /// between throws ArgumentException.
        /// </summary>
        protected static Dictionary<Int32, BossBuff> buffList = new Dictionary<Int32, BossBuff>();

        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("EvilArena");
        }

        public SystemFunc GetBuyTicketFunc()
        {
            return Client.FuncMgr.GetFunc("BotArean.BuyTicket");
        }

        /// <summary>
        /// 购买一次挑战机会花费的钻石数
        /// </summary>
        public int BuyTicketGemCost
        {
            get { return Client.System.GetMiscValue<int>("EvilArena.BuyTicketGemCost"); }
        }

        /// <summary>
        /// 退出地图时的清理操作
        /// </summary>
        public void ReleaseData()
        {
        }

        /// <summary>
        /// 获取当前恶魔竞技场boss
        /// </summary>
        /// <returns>如果没有活动则返回null</returns>
        public EvilData GetBotArena()
        {
            // Only the first loaded row counts as the current boss; null is returned when the
            // EvilArena table had no rows.
            if (BotArenaList.Count == 0)
                return null;
            return BotArenaList[0];
        }

        /// <summary>
        /// 刷新个人参与活动信息
        /// </summary>
        /// <param name="onDone"></param>
        public void RefreshInfo(Action<bool> onDone = null)
        {
            //获取信息
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "GetState",
                CallBack = pack =>
                {
                    // A failed reply leaves every field as it was.
                    if (pack.Success)
                    {
                        // Clearing first makes the list hold only the server's latest challengers,
                        // replacing the rows loaded in InitData.
                        ChallengerList.Clear();
                        //玩家是否是冠军，剩余次数，上届冠军信息，挑战者列表
                        EvilArenaInfo.IsChampion = pack.Msg[0].AsBool();
                        EvilArenaInfo.PlayTimes = pack.Msg[1].AsInt();
                        PreviousChampion = new EvilArenaEnemy(pack.Msg[2].AsObject());
                        foreach (JToken token in pack.Msg[3].AsArray())
                        {
                            EvilArenaInfo info = new EvilArenaInfo(token);
                            ChallengerList.Add(info);
                        }
                    }
                }
            }, false);

            //获取阵容
            if (EvilArenaInfo.BattleTeam == null)
            {
                // The team is requested only when none is cached, and ResetInfo nulls it so the
                // next RefreshInfo fetches it again.
                WsClient.Ins.AddPack(new PackItem()
                {
                    M = "EvilArena",
                    A = "GetTeam",
                    CallBack = pack =>
                    {
                        if (pack.Success)
                        {
                            EvilArenaInfo.BattleTeam = new TeamInfo();
                            EvilArenaInfo.BattleTeam.LoadHero(pack.Msg[0].AsArray());
                            // Msg[1] is the server's combo skill ID or null. Whenever it disagrees
                            // with the locally loaded ComboSkill, the local team is sent back.
                            // Server null with a local skill sends; server 5 with local 7 sends;
                            // server 5 with local 5 sends nothing.
                            if (pack.Msg[1].IsNull)
                            {
                                if (EvilArenaInfo.BattleTeam.ComboSkill != null)
                                {
                                    SendDefenceTeam(EvilArenaInfo.BattleTeam);
                                }
                            }
                            else
                            {
                                if (EvilArenaInfo.BattleTeam.ComboSkill == null || EvilArenaInfo.BattleTeam.ComboSkill.Data.ID != pack.Msg[1].AsInt())
                                {
                                    SendDefenceTeam(EvilArenaInfo.BattleTeam);
                                }
                            }
                        }
                    }
                }, false);
            }
            // The enemy refresh is queued after the state and team packets, and onDone is handed
            // to AddBatchCallback rather than to any single packet.
            RefreshEnemy();
            WsClient.Ins.AddBatchCallback(onDone);
        }


        //刷新可挑战排行榜玩家
        public void RefreshEnemy(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "RefreshEnemy",
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Each element replaces EnemyPlayers, so only the last entry in the array
                        // remains; an empty array keeps the previous value.
                        foreach (JToken token in pack.Msg[0].AsArray())
                        {
                            JObject objects = token.AsObject();

                            EnemyPlayers = new EvilArenaEnemy(objects);
                        }
                    }
                }
            }, false);
        }

        /// <summary>
        /// Sends the team without a callback, so the cached BattleTeam is never changed by the
        /// reply. P is [hero ID array, combo skill ID as a string, or an empty string when there is
        /// no combo].
        /// </summary>
        private void SendDefenceTeam(TeamInfo team)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "SetTeam",
                P = new JArray { new JArray(team.GetIDList()), team.ComboSkill == null ? string.Empty : team.ComboSkill.Data.ID.ToString() }
            }, false);
        }

        public void SaveDefenceTeam(TeamInfo team, Action<bool> onDone = null)
        {
            // Reports success without a request when the team matches the cached one. This check
            // needs BattleTeam to be non-null.
            if (EvilArenaInfo.BattleTeam.IsSame(team))
            {
                if (onDone != null)
                    onDone(true);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "SetTeam",
                P = new JArray { new JArray(team.GetIDList()), team.ComboSkill == null ? string.Empty : team.ComboSkill.Data.ID.ToString() },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The cache is updated only on success, so a failed save leaves BattleTeam
                        // unchanged.
                        team.ApplyTo(EvilArenaInfo.BattleTeam);
                    }
                }
            }, false);
        }

        public void GetLeaderBoard(LeaderBoardType type, Action<bool, List<EvilArenaEnemy>> onAction = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "GetLeaderBoard",
                P = new JArray { (int)type },
                CallBack = pack =>
                {
                }
            }, false);
        }

        public override void InitData(DbAccess db)
        {
            // Tables load in a fixed order; the EvilBuff step needs Client.Item to be loaded
            // already.
            SqliteDataReader reader = db.ReadFullTable("EvilArena");
            while (reader.Read())
            {
                BotArenaList.Add(new EvilData(reader));
            }

            reader = db.ReadFullTable("EvilArenaInfo");
            // Only the first row of EvilArenaInfo is used.
            reader.Read(); EvilArenaInfo = new EvilArenaInfo(reader);

            reader = db.ReadFullTable("ChallengersInfo");
            while (reader.Read())
            {
                EvilArenaInfo info = new EvilArenaInfo(reader);
                ChallengerList.Add(info);
            }

            reader = db.ReadFullTable("PreviousChampion");
            PreviousChampion = new EvilArenaEnemy(reader);

            reader = db.ReadFullTable("EnemyPlayers");
            EnemyPlayers = new EvilArenaEnemy(reader);

            reader = db.ReadFullTable("EvilBuff");
            while (reader.Read())
            {
                int id = (int)reader.GetValue("ID");
                // Each ID must name an item that is a BossBuff. Otherwise `as` yields null and the
                // InitData call throws.
                BossBuff config = Client.Item[id] as BossBuff;
                config.InitData(reader);
                buffList.Add(config.ID, config);
            }
        }

        public override void ResetData()
        {
            // Clearing the shared buff dictionary lets a later InitData add the same IDs again
            // without key collisions.
            EvilArenaInfo = null;
            buffList.Clear();
        }

        /// <summary>
        /// 战斗阵容置空
        /// </summary>
        public override void ResetInfo()
        {
            EvilArenaInfo.BattleTeam = null;
        }

        /// <summary>
        /// 获取buff列表
        /// </summary>
        /// <returns></returns>
        public List<BossBuff> GetBuffList()
        {
            // Returns a new list, so callers can change it without touching the dictionary; the
            // order follows dictionary enumeration.
            return new List<BossBuff>(buffList.Values);
        }
    }
}
