/*
 * Runs a single offline cross-guild battle against one GuildAcrossPlayerInfo. StartGame loads
 * today's fight data, turns the enemy's heroes into enemy definitions and hands the map to the
 * game. GameWin and GameFail then report the outcome to the server and update the locally held
 * score and counters. Kills give no gold or drops, and auto-fight is turned off. BattleTeam and
 * EnemyPlayer must be filled in by the caller before StartGame.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GuildAcrossFightInfo : MapInfo
    {
        /// <summary>
        /// Typed view of the base _data, which StartGame sets.
        /// </summary>
        public new GuildAcrossFightData Data { get { return _data as GuildAcrossFightData; } }

        public TeamInfo BattleTeam;
        public GuildAcrossPlayerInfo EnemyPlayer;



        public GuildAcrossFightInfo() : base(null)
        {
            BattleTeam = new TeamInfo();
            EnemyPlayer = new GuildAcrossPlayerInfo();
        }

        public override void StartGame(Action<bool> onDone = null)
        {
            // Without a team leader the game is not started, and onDone(false) is the only signal
            // to the caller.
            if (BattleTeam.Leader == null)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            // The map data has to be assigned before InitEnemy, which writes into LevelData.
            _data = Client.Me.Guild.GuildAcrossFight.TodayFightData;

            InitEnemy();
            InitDrop();
            Client.Game.MapInfo = this;
            Client.Game.Mode = GameMode.GuildAcross;
            Client.Game.IsOnline = false;
            Client.Game.GameInfo.Team = BattleTeam;
            // Client game state is set first so that the started scene sees this map, mode and
            // team.
            Client.Game.StartGame(Data.SceneName);
        }

        public override void GameWin(Action<bool> onDone = null)
        {
            // The server receives the enemy's player ID and guild ID. Counters change only when
            // the reply succeeds, with Msg[0] as the win count and Msg[1] as today's fight count.
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = "Win",
                P = new JArray 
                { 
                    EnemyPlayer.PlayerID,
                    EnemyPlayer.Guild.ID
                },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The configured win score is added on the client instead of being read
                        // back from the server.
                        Client.Me.Guild.GuildAcrossFight.MyScore += Client.System.GetMiscValue<int>("GuildAcross.WinScore");
                        Client.Me.Guild.GuildAcrossFight.WinCount = pack.Msg[0].AsInt();
                        Client.Me.Guild.GuildAcrossFight.TodayFightTimes = pack.Msg[1].AsInt();
                        // Once the entry state reports Limited, the notification mark is cleared.
                        if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Limited)
                        {
                            Client.Guild.AcrossFightNotifyMark.ChangeNotify(false);
                        }
                    }
                }
            }, false);
        }

        public override void GameFail(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "GuildAcross",
                A = "Fail",
                P = new JArray 
                { 
                    EnemyPlayer.PlayerID,
                    EnemyPlayer.Guild.ID
                },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Same as a win, but the configured fail score is added and Msg[0] is
                        // today's failed count.
                        Client.Me.Guild.GuildAcrossFight.MyScore += Client.System.GetMiscValue<int>("GuildAcross.FailScore");
                        Client.Me.Guild.GuildAcrossFight.TodayFailedTimes = pack.Msg[0].AsInt();
                        Client.Me.Guild.GuildAcrossFight.TodayFightTimes = pack.Msg[1].AsInt();
                        if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Limited)
                        {
                            Client.Guild.AcrossFightNotifyMark.ChangeNotify(false);
                        }
                    }
                }
            }, false);
        }

        public override bool CanAutoFight { get { return false; } }

        protected override int GetKillGoldReward(EnemyDef enemyDef)
        {
            return 0;
        }

        protected override List<ItemData> GetKillDropItems(EnemyDef enemyDef)
        {
            return new List<ItemData>();
        }

        public override void InitEnemy()
        {
            // Extra team effects are applied before the heroes are copied into enemy definitions.
            EnemyPlayer.Team.MakeExtraEffect();
            // Empty hero slots are dropped, so for Heros [A, null, B] the enemy group gets two
            // entries in the order A, B.
            var heros = new List<HeroInfo>(EnemyPlayer.Team.Heros);
            heros.RemoveAll((el) => el == null);
            LevelData.EnemyGroups[0].Enemys = new EnemyDef[heros.Count];
            for (int i = 0; i < heros.Count; i++)
            {
                EnemyDef enemy = new EnemyDef();
                enemy.HeroInfo = heros[i];
                enemy.ID = enemy.HeroInfo.Data.ID;
                enemy.Rank = (int)enemy.HeroInfo.Rank;
                enemy.Rating = (int)enemy.HeroInfo.Rating;
                enemy.Level = (int)enemy.HeroInfo.Level;
                LevelData.EnemyGroups[0].Enemys[i] = enemy;
            }
            // Only the first enemy group is used, and it keeps a reference to the enemy team
            // itself.
            LevelData.EnemyGroups[0].Team = EnemyPlayer.Team;
        }

        public override void InitDrop()
        {
        }
    }
}
