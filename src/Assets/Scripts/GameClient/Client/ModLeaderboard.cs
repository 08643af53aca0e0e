/*
 * Fetches leaderboards from the server and turns each row into an IPlayerLeader entry. Each Get
 * method queues one request on WsClient, builds one entry per row by calling InitInfo on the row's
 * JSON object, and passes the success flag and the list, null on failure, to onDone. The entry
 * classes are player records that report themselves as Player and supply a ranking index and
 * display text; the artifact entries also sort by artifact battle points, and the guild boss entry
 * can be built by copying an existing BossLeaderPlayer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    public class ArtifactBattlePowerLeaderInfo : PlayerInfo, IPlayerLeader, IComparable<IPlayerLeader>
    {
        public int Ranking;
        public float BattlePower;

        public override void InitInfo(JObject json)
        {
            base.InitInfo(json);
            Ranking = json["Ranking"].AsInt();
            // BattlePower stays 0 when the row has no Artifact object or no BattlePower value.
            if (json["Artifact"].GetObject() != null)
            {
                BattlePower = json["Artifact"]["BattlePower"].OptInt(0);
            }
        }

        public PlayerInfo Player
        {
            get { return this; }
        }

        public int RankingIndex
        {
            get { return Ranking; }
        }

        public string RankingText
        {
            // Formatted with digit grouping and no decimals, e.g. 1234567 shows as 1,234,567.
            get { return "战斗力：" + BattlePower.ToString("#,0"); }
        }

        /// <summary>
        /// Subtracts this entry's battle points from the other's, so higher points sort first: this
        /// at 500 against other at 300 gives -200, placing this entry ahead.
        /// </summary>
        public int CompareTo(IPlayerLeader other)
        {
            return other.Player.Artifact.GetBattlePoint() - this.Player.Artifact.GetBattlePoint();
        }
    }

    public class CampaignLeaderInfo : PlayerInfo, IPlayerLeader
    {
        public int Ranking;
        public int CampaignRank;

        public override void InitInfo(JObject json)
        {
            base.InitInfo(json);
            Ranking = json["Ranking"].AsInt();
            CampaignRank = json["CampaignRank"].AsInt();
        }

        public PlayerInfo Player
        {
            get { return this; }
        }

        public int RankingIndex
        {
            get { return Ranking; }
        }

        public string RankingText
        {
            get { return "战役之星：" + CampaignRank; }
        }
    }

    /// <summary>
    /// Ranking and TotalDamage come from BossLeaderPlayer.
    /// </summary>
    public class GuildBossLeaderInfo : BossLeaderPlayer, IPlayerLeader
    {
        public GuildBossLeaderInfo()
        {

        }

        /// <summary>
        /// Copies the base player data through CopyInfo, then the ranking and damage fields
        /// separately.
        /// </summary>
        public GuildBossLeaderInfo(BossLeaderPlayer player)
        {
            this.CopyInfo(player);
            this.Ranking = player.Ranking;
            this.TotalDamage = player.TotalDamage;
        }

        public PlayerInfo Player
        {
            get { return this; }
        }

        public int RankingIndex
        {
            get { return Ranking; }
        }

        public string RankingText
        {
            get { return "总伤害：" + TotalDamage; }
        }
    }

    public class ModLeaderboard : ClientModule
    {
        public SystemFunc GetFunc()
        {
            // Looks up the leaderboard system function by its fixed key in the function manager.
            return Client.FuncMgr.GetFunc("LeaderBoard");
        }

        //王者战场排名
        public void GetCampaignLeaderBoard(Action<bool, List<IPlayerLeader>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Campaign",
                A = "GetLeaderBoard",
                CallBack = pack =>
                {
                    // The list stays null on failure; rows are read from position 1 of the reply.
                    List<IPlayerLeader> list = null;
                    if (pack.Success)
                    {
                        list = new List<IPlayerLeader>();
                        foreach (var jv in pack.Msg[1].AsArray())
                        {
                            var info = new CampaignLeaderInfo();
                            info.InitInfo(jv.AsObject());
                            list.Add(info);
                        }
                    }

                    if (onDone != null)
                        onDone(pack.Success, list);
                },
            });
        }

        //玩家等级排名
        public void GetPlayerLevelLeaderBoard(Action<bool, List<IPlayerLeader>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Player",
                A = "GetLeaderBoard",
                CallBack = pack =>
                {
                    List<IPlayerLeader> list = null;
                    if (pack.Success)
                    {
                        list = new List<IPlayerLeader>();
                        foreach (var jv in pack.Msg[1].AsArray())
                        {
                            var info = new PlayerLeaderInfo();
                            info.InitInfo(jv.AsObject());
                            list.Add(info);
                        }
                    }

                    if (onDone != null)
                        onDone(pack.Success, list);
                }
            });
        }

        //世界Boss排名
        public void GetWorldBossLeaderBoard(Action<bool, long, WorldBossInfo, List<IPlayerLeader>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "WorldBoss",
                A = "GetLeaderBoard",
                CallBack = pack =>
                {
                    WorldBossInfo bossInfo = null;
                    List<IPlayerLeader> list = null;
                    // Reply layout: 0 boss ID, 1 victory damage, 2 boss total damage, 3 my damage,
                    // 4 my ranking, 5 leaderboard rows.
                    long victoryDamage = 0;
                    // When position 0 is not a number, onDone still gets the pack's success flag,
                    // but with zero damage, a null boss and a null list.
                    if (pack.Success && pack.Msg[0].IsNumber)
                    {
                        // The boss record from Client.WorldBoss is modified in place; an unknown
                        // ID leaves bossInfo null, but the list is still built.
                        bossInfo = Client.WorldBoss[pack.Msg[0].AsInt()];
                        victoryDamage = pack.Msg[1].AsLong();
                        if (bossInfo != null)
                        {
                            bossInfo.TotalDamage = pack.Msg[2].AsLong();
                            //WS伤害值GetWorldBossLeaderBoard发生改变
                            bossInfo.MyDamage = pack.Msg[3].AsLong();
                            Debug.LogError("WS伤害值GetWorldBossLeaderBoard发生改变：" + bossInfo.MyDamage);
                            bossInfo.Ranking = pack.Msg[4].AsInt();
                        }

                        list = new List<IPlayerLeader>();
                        foreach (var jv in pack.Msg[5].AsArray())
                        {
                            var info = new WorldBossLeaderInfo();
                            info.InitInfo(jv.AsObject());
                            list.Add(info);
                        }
                    }

                    if (onDone != null)
                        onDone(pack.Success, victoryDamage, bossInfo, list);
                }
            });
        }

        public void GetArtifactBattlePowerBoard(Action<bool, int,List<IPlayerLeader>> onDone)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Artifact",
                A = "GetBattlePowerBoard",
                CallBack = pack =>
                {
                    List<IPlayerLeader> list = null;
                    // myRanking stays 0 when the call fails or the player is not in the returned
                    // list.
                    int myRanking = 0;
                    if (pack.Success)
                    {
                        list = new List<IPlayerLeader>();
                        foreach (var jv in pack.Msg[1].AsArray())
                        {
                            var info = new ArtifactBattlePowerLeaderInfo();
                            info.InitInfo(jv.AsObject());
                            list.Add(info);
                        }

                        // Sorting reorders entries by battle points but does not change each
                        // entry's server-given RankingIndex.
                        list.Sort((l, r) => ((IComparable<IPlayerLeader>)l).CompareTo(r));
                        foreach (var p in list)
                        {
                            // The first entry flagged IsMe supplies the player's own ranking.
                            if (p.Player.IsMe)
                            {
                                myRanking = p.RankingIndex;
                                break;
                            }

                        }
                    }
                    if (onDone != null)
                        onDone(pack.Success, myRanking, list);
                }
            });
        }
    }
}
