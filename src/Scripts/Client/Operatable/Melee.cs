/*
 * Holds the player's state for one melee map and drives the melee flow against the server: picking
 * an eligible team, fetching robot opponents, starting the run, reporting the final score and
 * resetting the replay cooldown. Each server call is queued as a "Melee" pack, and its callback
 * updates this object and the shared Client.Melee state only when the pack succeeds. StartGame and
 * RequestRobot do nothing while the game mode is already MeleePVP. At the end, SendScoreToServer
 * ranks the fake players and sends this player's ranking, total and dead heroes; GameWin and
 * GameFail show the result screen only after that request succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;
using XPlugin.Data;
using XPlugin.Data.Json;

namespace GameClient
{
    public class MeleeInfo : MapInfo
    {
        /// <summary>
        /// Today's high score as it stood when the run started, kept before GameEnd returns the new
        /// one.
        /// </summary>
        public cint OldHighScore;
        /// <summary>
        /// Per-run results. ThisScore, ThisBonus and ThisWinBonus are taken from this player's
        /// PVPScore at the end of a run; GetMeleeCoin and GetGold come from the GameEnd reply.
        /// </summary>
        public cint ThisScore;
        public cint ThisWinBonus;
        public cint ThisBonus;
        public cint GetMeleeCoin;
        public cint GetGold;
        /// <summary>
        /// Timestamp of the last play, compared against Client.System.NowTimeStamp. A value of 0
        /// means no cooldown, and RestCD sets it back to 0.
        /// </summary>
        public long LastPlayTime;

        public MeleeData Data
        {
            get { return _data as MeleeData; }
        }

        #region 间隔
        /// <summary>
        /// Cooldown length, read from the misc setting on every access and in the same units as
        /// NowTimeStamp.
        /// </summary>
        public int PlayInterval
        {
            get
            {
                return Client.System.GetMiscValue<int>("Melee.PlayInterval");
            }
        }

        /// <summary>
        /// Seconds left before another run is allowed, clamped at 0. With PlayInterval 600 and a
        /// last play 200 seconds ago it returns 400; at 700 seconds ago the result would be -100,
        /// so 0 is returned.
        /// </summary>
        public int PlayCDTime
        {
            get
            {
                if (LastPlayTime == 0)
                    return 0;

                int t = PlayInterval - (int)(Client.System.NowTimeStamp - LastPlayTime);
                if (t < 0)
                    return 0;
                return t;
            }
        }

        public override bool CanBoostFight
        {
            get { return false; }
        }
        #endregion

        public int ResetCDGemCost
        {
            get
            {
                return Client.System.GetMiscValue<int>("Melee.ResetCDGemCost");
            }
        }

        #region 队伍
        public TeamInfo BattleTeam;

        /// <summary>
        /// Robots starts empty and is filled by RequestRobot. The battle team starts empty, with
        /// HerosLimit 0 and AutoArrange on.
        /// </summary>
        public MeleeInfo(MeleeData data) : base(data)
		{
            Robots = new List<FakeMeleePlayer>();
			BattleTeam = new TeamInfo();
            BattleTeam.HerosLimit = 0;
            BattleTeam.AutoArrange = true;
		}

        /// <summary>
        /// Both level bounds are inclusive. With LevelMin 10 and LevelMax 20, levels 10 and 20 pass
        /// and 21 does not.
        /// </summary>
        public bool CanHeroEnter(HeroInfo hero)
        {
            return hero.Level.Level >= Data.LevelMin && hero.Level.Level <= Data.LevelMax;
        }

        /// <summary>
        /// 获取可供上阵的英雄
        /// </summary>
        public List<HeroInfo> GetAvailableHeros()
        {
            // 踢出不合格的阵容英雄
            if (BattleTeam != null)
            {
                // The index only advances when no hero is removed, because RemoveHero shifts the
                // next hero into slot i.
                int i = 0;
                while (i < BattleTeam.Heros.Count)
                {
                    if (!CanHeroEnter(BattleTeam.Heros[i]) || BattleTeam.Heros[i].IsMeleeHeroDead)
                    {
                        BattleTeam.RemoveHero(i);
                    }
                    else
                    {
                        ++i;
                    }
                }
            }

            // The returned list is filtered by level only. Heroes marked IsMeleeHeroDead are
            // pruned from BattleTeam above but stay in this list.
            List<HeroInfo> heros = Client.Me.GetMyHeros();
            heros.RemoveAll(el => !CanHeroEnter(el));
            return heros;
        }

        /// <summary>
        /// 检查上阵英雄存活，并显示存活状态
        /// </summary>
        /// <param name="team">上阵队伍</param>
        /// <param name="onDone">完成回调</param>
        public void SetBattleTeam(TeamInfo team, Action<bool, bool> onDone = null)
        {
            // The server checks the team's hero IDs, which are sent as a single nested array.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Melee",
                A = "CheckHero",
                P = new JArray() { new JArray(team.GetIDList()) },

                CallBack = (pack) =>
                {
                    bool isValid = false;
                    if (pack.Success)
                    {
                        // Msg[0] is the validity flag. When it is false, Msg[1] holds dead hero
                        // IDs that replace Client.Melee.DeadHeroIDs, and BattleTeam is left
                        // unchanged.
                        isValid = pack.Msg[0].AsBool();

                        if (isValid)
                        {
                            team.ApplyTo(BattleTeam);
                        }
                        else
                        {
                            Client.Melee.DeadHeroIDs = pack.Msg[1].AsArray();
                        }
                    }

                    // onDone receives whether the request succeeded and whether the team was
                    // valid; isValid stays false when the request failed.
                    if (onDone != null)
                    {
                        onDone(pack.Success, isValid);
                    }
                }
            }, false);
        }
        #endregion

        #region 模拟PVP
        public List<FakeMeleePlayer> Robots;

        /// <summary>
        /// 请求加入房间
        /// </summary>
        /// <param name="callback">完成回调</param>
        /// <returns>模拟PVP玩家</returns>
        public FakeMeleePlayer RequestEnterRoom(PVPRoomCallback callback)
        {
            // Records this map as the current melee field and returns a new player built from null
            // data, without any server request.
            Client.Melee.NowField = this;

            var fPlayer = new FakeMeleePlayer(null);
            return fPlayer;
        }

        /// <summary>
        /// 请求对手信息
        /// </summary>
        public void RequestRobot(Action<bool> onDone = null)
        {
            // While a melee game is running the request is skipped, and onDone is never invoked.
            if (Client.Game.Mode == GameMode.MeleePVP)
                return;

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Melee",
                A = "RequestRobot",
                P = new JArray() { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Melee.NowField = this;

                        FakeMeleePlayer mine = new FakeMeleePlayer(null);
                        JArray ja = pack.Msg[0].AsArray();
                        // The previous robots are discarded and replaced with one FakeMeleePlayer
                        // per JSON object in Msg[0].
                        Robots.Clear();
                        foreach (JToken jt in ja)
                        {
                            FakeMeleePlayer fp = new FakeMeleePlayer(jt.AsObject());
                            Robots.Add(fp);
                        }
                    }
                }
            }, false);
        }

        /// <summary>
        /// Delegates to the ProcessController instance, which needs its roomCallback set.
        /// </summary>
        public void ChangeRoom()
        {
            ProcessController.Ins.ChangeRoom();
        }

        public void LeaveRoom()
        {
        }

        public void DisconnectFromPhoton()
        {
        }
        #endregion

        #region 开始游戏
        public override void StartGame(Action<bool> onDone = null)
        {
            if (Client.Game.Mode == GameMode.MeleePVP)
                return;

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Melee",
                A = "Start",
                P = new JArray() { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Kept here because GameEnd later overwrites Client.Melee.TodayHighScore.
                        OldHighScore = Client.Melee.TodayHighScore;

                        // Per-run counters are cleared; ThisWinBonus is only set in
                        // SendScoreToServer.
                        ThisScore = 0;
                        ThisBonus = 0;
                        GetMeleeCoin = 0;
                        GetGold = 0;

                        Client.Melee.IsAutoFight = false;
                        
                        // Mode, map, time limit and team are all set before Client.Game.StartGame
                        // loads the scene. Setting Mode to MeleePVP also makes later StartGame and
                        // RequestRobot calls return early.
                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.MeleePVP;
                        Client.Game.IsOnline = false;
                        Client.Game.TimeLimit = Client.System.GetMiscValue<int>("Melee.TimeLimit");

                        Client.Game.GameInfo.Team = BattleTeam;

                        Client.EventMgr.SendEvent(EventEnum.Game_Melee_Start);

                        Client.Game.StartGame(Data.SceneName);
                    }
                }
            }, false);
        }
        #endregion

        #region 游戏结束(激战)
        /// <summary>
        /// Win and fail both report the score first and show the result screen only if the report
        /// succeeds. The end event carries the mode, the map ID and 0.
        /// </summary>
        public override void GameWin(Action<bool> onDone = null)
        {
            SendScoreToServer(true, ret => 
            {
                if (ret)
                {
                    Client.EventMgr.SendEvent(EventEnum.GameScene_End, Client.Game.Mode, Data.MapID, 0);
                    UI.MainNGUIController.Instance.ShowVictory();
                }
            });
        }

        public override void GameFail(Action<bool> onDone = null)
        {
            SendScoreToServer(true, ret => 
            {
                if (ret)
                {
                    Client.EventMgr.SendEvent(EventEnum.GameScene_End, Client.Game.Mode, Data.MapID, 0);
                    UI.MainNGUIController.Instance.ShowDefeat();
                }
            });
        }

        public void SendScoreToServer(bool isLeaving, Action<bool> onDone = null)
        {
            // Rankings follow the sorted order starting at 1; with three players, the first sorted
            // gets 1 and the last gets 3. This player is the first entry returned by mineIns.
            List<FakeMeleePlayer> allPlayers = FakeMeleePlayer.SortAllPlayers();
            FakeMeleePlayer player = FakeMeleePlayer.mineIns.GetAllFakeMeleePlayers()[0];
            for (int i = 0; i < allPlayers.Count; i++)
            {
                allPlayers[i].score.Ranking = i + 1;
            }

            JArray jo = new JArray();

            PVPScore myScore = player.score;

            ThisScore = myScore.Score;
            ThisBonus = (int)myScore.Bonus;
            ThisWinBonus = (int)myScore.WinBonus;

            JArray deadHeros = new JArray();
            foreach (HeroInfo h in player.deadHeros)
            {
                deadHeros.Add(h.Data.ID);
            }

            // The payload is [ranking, total score, array of dead hero IDs].
            jo.Add(myScore.Ranking.Value);
            jo.Add(myScore.Total);
            jo.Add(deadHeros);

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Melee",
                A = "GameEnd",
                P = jo,
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Only heroes not already flagged as dead are appended to the shared dead
                        // list.
                        foreach (HeroInfo h in player.deadHeros)
                        {
                            if (!h.IsMeleeHeroDead)
                            {
                                Client.Melee.DeadHeroIDs.Add(h.Data.ID);
                            }
                        }

                        // Reply layout: 0 is today's high score, 1 melee coin gained, 2 melee coin
                        // balance, 3 gold gained, 4 gold balance, 5 today's total score.
                        Client.Melee.TodayHighScore = pack.Msg[0].AsInt();
                        GetMeleeCoin = pack.Msg[1].AsInt();
                        Client.Me.MeleeCoin.SetAmount(pack.Msg[2].AsInt());
                        GetGold = pack.Msg[3].AsInt();
                        Client.Me.Gold.SetAmount(pack.Msg[4].AsInt());

                        Client.Melee.TodayTotalScore = pack.Msg[5].AsInt();

                        Client.EventMgr.SendEvent(EventEnum.Game_Melee_End);
                    }
                }
            }, false);
        }
        #endregion

        #region CD
        /// <summary>
        /// On success the server's new gem balance from Msg[0] is applied, and LastPlayTime is
        /// reset to 0 so PlayCDTime returns 0.
        /// </summary>
        public void RestCD(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Melee",
                A = "ResetCD",
                P = new JArray() { Data.MapID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());

                        LastPlayTime = 0;
                    }
                }
            }, false);
        }
        #endregion
    }
}
