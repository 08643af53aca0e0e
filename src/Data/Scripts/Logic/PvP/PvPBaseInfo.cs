/*
 * FakeMeleePlayer models one participant in a melee PvP match, and its static members hold the
 * state shared by all participants: a registry keyed by index, the running index, the winning
 * union, the first-blood flag and the local player. Building one with no JSON creates the local
 * player, resets the index to 1 and clears the registry, so it has to come before the JSON-built
 * opponents. Each opponent takes the next index and a union derived from it. Damage and kill
 * callbacks add to the player's score with field-configured factors and trigger kill tips, and the
 * static rank helpers all reuse one shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using Game;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    public class FakeMeleePlayer
    {
        /// <summary>
        /// Number of unions; players are spread across them by index.
        /// </summary>
        private const int UnionSeparated = 2;

        public static int WinnerUnion = 0;

        /// <summary>
        /// Keyed by index; entries persist across matches until the local-player constructor clears
        /// it.
        /// </summary>
        public static Dictionary<int, FakeMeleePlayer> allPlayer = new Dictionary<int, FakeMeleePlayer>();

        public static bool FirstBlood = false;

        public static FakeMeleePlayer mineIns = null;

        [System.NonSerialized]
        public CharacterCom currentCharacter = null;

        //玩家编号
        public int num = 0;

        [System.NonSerialized]
        public static int index = 0;

        //玩家阵营
        [System.NonSerialized]
        public int union = 0;
        //当前pvp状态
        [System.NonSerialized]
        public PVPPlayerState state = 0;
        //判断是否是我自己
        [System.NonSerialized]
        public bool isMine = false;

        //游戏角色信息
        public PlayerInfo playerInfo;
        public TeamInfo teamInfo;
        public PVPScore score;

        [System.NonSerialized]
        public XPlugin.Security.AntiCheatValue.cint BattlePoint = 0;

        public int nowSpawnedIndex;

        public List<HeroInfo> deadHeros = new List<HeroInfo>();

        public FakeMeleePlayer(JObject json = null)
        {
            if (json == null)
            {
                // The local player is always index 1 in union 0; num is left at its default 0
                // here.
                index = 1;
                union = 0;
                isMine = true;
                playerInfo = Client.Me;
                teamInfo = UIInfo.ShowMeleeInfo.BattleTeam;
                score = new PVPScore();
                BattlePoint = teamInfo.TotalBattlePoint;
                mineIns = this;

                deadHeros = new List<HeroInfo>();
                // Cleared before this instance is registered below, so the registry starts over
                // with the local player.
                allPlayer.Clear();
            }
            else
            {
                index++;
                score = new PVPScore();
                var playerJson = json["Player"].AsObject();
                playerInfo = new PlayerInfo();
                playerInfo.InitInfo(playerJson);
                var heros = new List<HeroInfo>();
                var heroArray = json["Hero"].AsArray();

                foreach (JObject v in heroArray)
                {
                    var hero = new HeroInfo(v);
                    heros.Add(hero);
                }
                teamInfo = new TeamInfo();
                teamInfo.HerosLimit = 0;
                teamInfo.AutoArrange = true;
                teamInfo.SetHeros(heros);
                BattlePoint = teamInfo.TotalBattlePoint;

                num = index;
                // With 2 unions, index 2 gives union 1, index 3 gives 0 and index 4 gives 1, so
                // the local player shares union 0 with the odd indexes.
                union = (index - 1) % UnionSeparated;
            }
            // A repeated index keeps the player registered first.
            if (!allPlayer.ContainsKey(index))
            {
                allPlayer.Add(index, this);
            }
        }

        public HeroInfo CurrentHeroInfo
        {
            get
            {
                // Returns null once nowSpawnedIndex is past the last hero.
                if (nowSpawnedIndex >= teamInfo.Heros.Count)
                {
                    return null;
                }

                return teamInfo.Heros[nowSpawnedIndex];
            }
        }

        public int NowHeroIndex
        {
            get
            {
                // One-based position of the current hero.
                return nowSpawnedIndex + 1;
            }
        }

        public int totalHeroCount
        {
            get
            {
                return teamInfo.Heros.Count;
            }
        }
        //排序所有玩家
        private static List<FakeMeleePlayer> sortList = new List<FakeMeleePlayer>();

        public static List<FakeMeleePlayer> SortAllPlayers()
        {
            sortList.Clear();
            sortList.AddRange(allPlayer.Values);
            // Sorts by score, highest first; the result is the shared static list, so the next
            // call to either rank helper overwrites it.
            sortList.Sort((lhs, rhs) => { return rhs.score.Score - lhs.score.Score; });
            return sortList;
        }

        public static List<FakeMeleePlayer> OverPlayerRank()
        {
            sortList.Clear();
            foreach (var p in allPlayer.Values)
            {
                //排序顺序为获胜方->失败方
                if (p.union == WinnerUnion)
                {
                    // Winners are inserted at the front, so they come before the losers and appear
                    // in reverse of the dictionary's order, while the losers keep that order.
                    sortList.Insert(0, p);
                }
                else
                {
                    sortList.Add(p);
                }
            }
            return sortList;
        }

        public List<FakeMeleePlayer> GetAllFakeMeleePlayers()
        {
            return new List<FakeMeleePlayer>(allPlayer.Values);
        }

        //pvp玩家的英雄受伤
        public void HeroDamaged(float damage, CharacterCom murderer)
        {
            // Damage is scaled by the field's factor and truncated, e.g. 37.8 × 2 = 75.6 adds 75.
            score.Score += (int)(damage * Client.Melee.NowField.Data.ScoreDamaged.Value);
        }

        //pvp玩家的英雄造成伤害
        public void HeroCauseDamage(float damage, CharacterCom sufferer)
        {
            score.Score += (int)(damage * Client.Melee.NowField.Data.ScoreCauseDamage.Value);
        }

        public void HeroDie(CharacterCom c, FakeMeleePlayer killedPlayer, CharacterCom murderer)
        {
            //连续被杀提示
            string s = score.GetEndKillString();
            // A tip is shown only when the score returns non-empty text for the ended streak; the
            // combo is then reset and the HUD shows the reset count.
            if (s != string.Empty)
            {
                GameModeMelee.Ins.uiInterface.ShowKillTip(this, killedPlayer, murderer, currentCharacter, s);
            }
            score.ResetComboKill();
            //重置连杀清空头顶信息
            currentCharacter.characterHealth.hud.SetKillCount((int)score.ComboKillCount);
        }

        public void KillHero(CharacterCom c, FakeMeleePlayer killedPlayer, CharacterCom sufferer)
        {
            // While FirstBlood is false, the first-kill tip is shown before the kill is counted.
            if (!FirstBlood)
            {
                string s = score.GetFirstKillString();
                GameModeMelee.Ins.uiInterface.ShowKillTip(this, killedPlayer, c, sufferer, s);
            }
            // The kill is counted before the combo text is read, so that text reflects this kill.
            score.AddKillCount();
            string ss = score.GetComboKillString();
            if (ss != string.Empty)
            {
                GameModeMelee.Ins.uiInterface.ShowKillTip(this, killedPlayer, c, sufferer, ss);
            }
            c.characterHealth.hud.SetKillCount((int)score.ComboKillCount);
        }

        public void FinalKill(CharacterCom c, FakeMeleePlayer killedPlayer, CharacterCom sufferer)
        {
            //本方阵营所有人的连杀数归于0
            foreach (var pi in allPlayer.Values)
            {
                // Every player in this union, including this one, gets FinalKill applied to their
                // score.
                if (pi.union == this.union)
                {
                    pi.score.FinalKill();
                }
            }
            string s = score.GetFinalKillString();
            GameModeMelee.Ins.uiInterface.ShowKillTip(this, killedPlayer, c, sufferer, s);
        }

        //玩家状态
        public enum PVPPlayerState
        {
            InRoom,
            RoomFull,
            ReadyToLoad,
            LoadFinish,
            ReadyToGame,
            Playing,
            Watching,
            Left,
        };
      
    }
}
