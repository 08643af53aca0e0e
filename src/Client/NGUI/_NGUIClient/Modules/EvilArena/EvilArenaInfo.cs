/*
 * Runs one challenge against the holder kept in Client.EvilArena.EnemyPlayers. State comes from a
 * table row or a JSON token. StartGame asks the server to begin, then turns the holder's team into
 * the map's single enemy group and hands the map to Client.Game. GameWin and GameFail report the
 * outcome with the holder ID and the battle team's hero IDs, and a win reply updates IsChampion.
 * Auto fight and kill gold are turned off for this mode.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 恶魔竞技场挑战信息：冠军状态、剩余次数、阵容与冠军奖励
    /// </summary>
    public class EvilArenaInfo : MapInfo
    {
        public bool IsChampion;

        /// <summary>
        /// 剩余挑战次数
        /// </summary>
        public int PlayTimes;

        public TeamInfo BattleTeam;

        /// <summary>
        /// 冠军奖励
        /// </summary>
        public List<RewardItemInfo> Rewards = new List<RewardItemInfo>();

        public EvilArenaInfo(SqliteDataReader reader) : base(null)
        {
            IsChampion = (bool)reader.GetValue("IsChampion");
            PlayTimes = (int)reader.GetValue("PlayTimes");
            // Reward columns run from Reward1 to Reward3. A null ID skips that slot and its amount
            // is not read, so a row with only Reward1 and Reward3 set yields two rewards.
            for (int i = 1; i <= 3; i++)
            {
                int? id = reader.GetNullable<int>("Reward" + i + "_ID");
                if (id != null)
                {
                    Rewards.Add(new RewardItemInfo(id.Value, (int)reader.GetValue("Reward" + i + "_Amount")));
                }
            }
        }

        public EvilArenaInfo(JToken token) : base(null)
        {
            JObject json = token.AsObject();
            IsChampion = json["IsChampion"].OptBool(false);
            PlayTimes = json["PlayTimes"].OptInt(0);
            // Each reward is an [ID, amount] pair, and a missing Rewards key gives an empty list.
            foreach (JToken r in json["Rewards"].OptArray(new JArray()))
            {
                Rewards.Add(new RewardItemInfo(r[0].AsInt(), r[1].AsInt()));
            }
        }

        /// <summary>
        /// 保存战斗阵容
        /// </summary>
        public void SetBattleTeam(TeamInfo team)
        {
            if (team == null)
                return;
            if (BattleTeam == null)
                BattleTeam = new TeamInfo();
            Client.EvilArena.SaveDefenceTeam(team);
        }

        public override void StartGame(Action<bool> onDone = null)
        {
            EvilArenaEnemy enemy = Client.EvilArena.EnemyPlayers;
            // Fails at once, without a request, when there is no battle team or leader, no holder
            // or holder team, or no challenges left.
            if (BattleTeam == null || BattleTeam.Leader == null || enemy == null || enemy.Team == null || PlayTimes <= 0)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "Start",
                P = new JArray() { enemy.PlayerID },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The server returns the remaining challenge count, which replaces the
                        // local value.
                        PlayTimes = pack.Msg[0].AsInt();
                        _data = Client.EvilArena.GetBotArena();
                        // Enemy setup and the global game state are completed before
                        // Client.Game.StartGame is called with the map's scene name.
                        InitEnemy();
                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.EvilArena;
                        Client.Game.IsOnline = false;
                        Client.Game.GameInfo.Team = BattleTeam;
                        Client.Game.StartGame(_data.SceneName);
                    }
                }
            }, false);
        }

        public override void GameWin(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "Win",
                P = new JArray() { Client.EvilArena.EnemyPlayers.PlayerID, new JArray(BattleTeam.GetIDList()) },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The first element of the win reply tells whether this player is now
                        // champion.
                        IsChampion = pack.Msg[0].AsBool();
                    }
                }
            }, false);
        }

        public override void GameFail(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "EvilArena",
                A = "Fail",
                P = new JArray() { Client.EvilArena.EnemyPlayers.PlayerID, new JArray(BattleTeam.GetIDList()) },
                OnDone = onDone
            }, false);
        }

        public override bool CanAutoFight
        {
            get { return false; }
        }

        /// <summary>
        /// Kills in this mode give no gold.
        /// </summary>
        protected override int GetKillGoldReward(EnemyDef enemyDef)
        {
            return 0;
        }

        public override void InitEnemy()
        {
            // Relies on EnemyPlayers and its Team being set, which StartGame checks before it
            // sends its request.
            TeamInfo team = Client.EvilArena.EnemyPlayers.Team;
            team.MakeExtraEffect();
            var heroList = new List<HeroInfo>(team.Heros);
            // Empty team slots are dropped so enemy indexes stay contiguous. A team of [A, null,
            // B] yields two enemies, with A at 0 and B at 1.
            heroList.RemoveAll(el => el == null);
            LevelData.EnemyGroups[0].Enemys = new EnemyDef[heroList.Count];
            for (int i = 0; i < heroList.Count; i++)
            {
                EnemyDef enemy = new EnemyDef();
                enemy.HeroInfo = heroList[i];
                enemy.ID = enemy.HeroInfo.Data.ID;
                enemy.Rank = (int)enemy.HeroInfo.Rank;
                enemy.Rating = (int)enemy.HeroInfo.Rating;
                enemy.Level = enemy.HeroInfo.Level;
                LevelData.EnemyGroups[0].Enemys[i] = enemy;
            }
            LevelData.EnemyGroups[0].Team = team;
        }

        public override void InitDrop()
        {
        }
    }
}
