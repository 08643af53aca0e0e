/*
 * Runs one arena match against another player. StartGame needs a leader and an opponent, then
 * sends an Arena/Start request; on success it saves the rankings, takes a random arena, builds the
 * enemy group from the opponent's team and makes itself the current game map. GameWin and GameFail
 * send the opponent ID and the team's hero IDs, then raise Game_Arena_End with the outcome. A win
 * also applies the new ranking, hero levels and gems from the reply. Kills give no gold or items,
 * and auto fight is off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    public class ArenaInfo : MapInfo
    {
        public TeamInfo BattleTeam = new TeamInfo();

        public ArenaEnemy EnemyPlayer;
        /// <summary>
        /// 本回合比赛前的排名
        /// </summary>
        public int OldRanking;
        /// <summary>
        /// 本回合比赛前的历史最高排名
        /// </summary>
        public int OldHistroyRanking;

        /// <summary>
        /// 得到宝石的数量
        /// </summary>
        public int GemGet;

        /// <summary>
        /// Map data starts as null and is only assigned in StartGame's success callback, so Data is
        /// null before a match starts.
        /// </summary>
        public ArenaInfo() : base(null)
        {
        }

        public ArenaData Data
        {
            // The as cast gives null when _data is unset or is not ArenaData.
            get { return _data as ArenaData; }
        }

        public override void StartGame(Action<bool> onDone = null)
        {
            // A missing leader or opponent reports false to onDone at once and sends no request.
            if (BattleTeam.Leader == null)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            if (EnemyPlayer == null)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem() {
                M = "Arena",
                A = "Start",
                P = new JArray() { EnemyPlayer.PlayerID },
                OnDone = onDone,
                CallBack = delegate(PackItem pack)
                {
                    if (pack.Success)
                    {
                        // Saves the rankings before the match, since GameWin later overwrites
                        // Client.Arena.Ranking with the server's value.
                        OldRanking = Client.Arena.Ranking;
                        OldHistroyRanking = Client.Arena.HistroyRanking;
                        GemGet = 0;
                        // _data must be set here, before InitEnemy runs and before Data.SceneName
                        // is read below.
                        _data = Client.Arena.GetRandomArena();
                        InitEnemy();
                        InitDrop();
                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.Arena;
                        Client.Game.IsOnline = false;
                        Client.Game.GameInfo.Team = BattleTeam;
                        Client.EventMgr.SendEvent(EventEnum.Game_Arena_Start);
                        Client.Game.StartGame(Data.SceneName);
                    }
                }
            }, false);
        }

        public override void GameWin(Action<bool> onDone = null)
        {
            // The payload is [opponent ID, [team hero IDs]], the same shape GameFail sends.
            var json = new JArray() { EnemyPlayer.PlayerID, new JArray(BattleTeam.GetIDList()) };
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Arena",
                A = "Win",
                P = json,
                OnDone = onDone,
                CallBack = delegate(PackItem pack)
                {
                    if (pack.Success)
                    {
                        // Reply layout: Msg[0] new ranking, Msg[1] one pair per hero slot, Msg[2]
                        // gems won, Msg[3] new gem total.
                        Client.Arena.Ranking = pack.Msg[0].AsInt();
                        // A lower ranking is better, and a value of 0 or less means no best is
                        // recorded. For example, a best of 12 and a new ranking of 8 sets the best
                        // to 8, while a new ranking of 15 keeps 12.
                        if (Client.Arena.HistroyRanking <= 0 || Client.Arena.Ranking < Client.Arena.HistroyRanking)
                        {
                            Client.Arena.HistroyRanking = Client.Arena.Ranking;
                        }

                        var levels = pack.Msg[1].AsArray();
                        // levels is read by slot index, and empty slots are counted too, so the
                        // reply's pairs must follow the order of Heros.
                        for (int i = 0; i < BattleTeam.Heros.Count; i++)
                        {
                            HeroInfo h = BattleTeam.Heros[i];
                            if (h != null)
                            {
                                h.Level.SetValue(levels[i][0].AsInt(), levels[i][1].AsInt());
                            }
                        }
                        GemGet = pack.Msg[2].AsInt();
                        Client.Me.Gem.SetAmount(pack.Msg[3].AsInt());
                        Client.EventMgr.SendEvent(EventEnum.Game_Arena_End, true);
                    }
                }
            }, false);
        }

        public override void GameFail(Action<bool> onDone = null)
        {
            var json = new JArray() { EnemyPlayer.PlayerID, new JArray(BattleTeam.GetIDList()) };
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Arena",
                A = "Fail",
                P = json,
                OnDone = onDone,
                CallBack = delegate(PackItem pack)
                {
                    if (pack.Success)
                    {
                        // A loss gives no gems and leaves both rankings as they were.
                        GemGet = 0;
                        Client.EventMgr.SendEvent(EventEnum.Game_Arena_End, false);
                    }
                }
            }, false);
        }

        public override bool CanAutoFight
        {
            get
            {
                return false;
            }
        }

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
            //生成魔化后团队
            EnemyPlayer.Team.MakeExtraEffect();
            //取出怪物
            var heroList = new List<HeroInfo>(EnemyPlayer.Team.Heros);
            // Empty team slots are dropped, so Enemys only holds real heroes. For example, 5 slots
            // with 2 empty give 3 EnemyDefs.
            heroList.RemoveAll(el => el == null);
            // Only enemy group 0 is used, and each call replaces its whole enemy array.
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

            // Links the group to the opponent's team, whose extra effects were applied above.
            LevelData.EnemyGroups[0].Team = EnemyPlayer.Team;
        }

        /// <summary>
        /// Left empty because arena matches give no drops.
        /// </summary>
        public override void InitDrop()
        {
        }
    }
}
