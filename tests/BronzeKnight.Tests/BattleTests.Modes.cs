using System.Text.Json.Nodes;
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        private const string Adventure = "UI/Menu/AdventureBoard";
        private const string Prepare = "UI/Menu/FightPrepareBoard";

        /// <summary>
        /// The player and his knight and ranger at a level, the given campaign levels cleared.
        /// </summary>
        private static void Train(Game game, int level, params int[] cleared)
        {
            lock (game.Server.State.Sync)
            {
                var player = game.Server.State.Players["10001"];
                player["Player"]["Level"] = level;
                player["Hero"]["1001"]["Level"] = level;
                player["Hero"]["1002"]["Level"] = level;
                foreach (int id in cleared)
                    player["Campaign"]["Info"][id.ToString()] = JsonNode.Parse("{\"ClearRank\": 3}");
            }
            game.EnterGame();
            // the menu's background scene has come (a battle loaded before it would be ended by it)
            Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy), "menu scene");
        }

        /// <summary>
        /// On the fight-prepare board: the knight and the ranger into the team, the fight started and auto fight on.
        /// </summary>
        private static void Fight(Game game, string playBoard)
        {
            Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1002")), "fight prepare");
            foreach (string hero in new[] { "1001", "1002" })
            {
                if (!Launcher.IsShown(Prepare + "/Heros/List/" + hero + "/Selected"))
                    Launcher.Press(Prepare + "/Heros/List/" + hero);
            }
            Launcher.Press(Prepare + "/SaveButton");
            AutoFight(game, playBoard);
        }

        private static void AutoFight(Game game, string playBoard)
        {
            Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Launcher.IsShown(playBoard + "/Play/Auto")), "battle started");
            if (!GameManager.ins.AutoUseSkill)
                Launcher.Press(playBoard + "/Play/Auto");
            Assert.True(GameManager.ins.AutoUseSkill);
        }

        private static void EndsOn(Game game, MenuType result)
        {
            Assert.True(game.RunUntil(() => GameManager.ins.gameIsOver, 120), "battle over");
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == result, 10), result.ToString());
        }

        /// <summary>
        /// The result board's way back, to the screen the battle started from.
        /// </summary>
        private static void Back(Game game, string board, MenuType to)
        {
            Assert.True(game.RunUntil(() => Launcher.IsShown(board + "/Back")), board);
            Launcher.Press(board + "/Back");
            Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == to, 15), "back to " + to);
        }

        [Fact]
        public void Campaign_level_1_3_is_won_in_auto_fight_and_the_victory_board_leads_back_to_the_map()
        {
            using (var game = new Game())
            {
                Train(game, 5, 101, 102);
                Game.Tap("Adventure");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Adventure + "/Right/Levels/Level2") && game.Text(Adventure + "/Right/Levels/Level2/Title") == "1-3 巨魔洞口"));
                Launcher.Press(Adventure + "/Right/Levels/Level2");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton")));
                Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton");
                Fight(game, "UI/Menu/AdventurePlayBoard");

                EndsOn(game, MenuType.Victory);
                lock (game.Server.State.Sync)
                    Assert.True((int)game.Server.State.Players["10001"]["Campaign"]["Info"]["103"]["ClearRank"] > 0);
                // the drop chest opens and lays what dropped on the board, the gold among it
                var drops = Client.Game.GameInfo.Reward.GetDroppedItemsList();
                Transform items = game.Find("UI/Menu/VictoryBoard/Items").transform;
                Assert.True(game.RunUntil(() => !Launcher.IsShown("UI/Menu/VictoryBoard/Box") && items.childCount == drops.Count, 10), "drops laid out");
                Assert.Contains(items.GetComponentsInChildren<VictoryGoodsItem>(), item => item.labName.text == "金币"
                    && item.itemIcon.labAmount.text == "x" + drops.Find(drop => drop.Data.ID == 1).Amount);
                Back(game, "UI/Menu/VictoryBoard", MenuType.Adventure);
            }
        }

        [Fact]
        public void Elite_level_1_1_is_won_in_auto_fight_and_the_victory_board_leads_back_to_the_elite_map()
        {
            using (var game = new Game())
            {
                Train(game, 8, 101, 102, 103);
                Game.Tap("Adventure");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Adventure + "/Tags/Elite")));
                Launcher.Press(Adventure + "/Tags/Elite");
                Assert.True(game.RunUntil(() => game.Text(Adventure + "/Right/Levels/Level0/Title") == "精英1-1 巨魔巢穴"));
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton")));
                Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton");
                Fight(game, "UI/Menu/AdventurePlayBoard");

                EndsOn(game, MenuType.Victory);
                Assert.Equal(2, Client.Campaign[1101].RemainPlayTimes);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["Campaign_1101_Played"]);
                Back(game, "UI/Menu/VictoryBoard", MenuType.Adventure);
                Assert.Equal("精英 第一章", game.Text(Adventure + "/Right/SectionName"));
            }
        }

        [Fact]
        public void Arena_the_first_ranked_opponent_is_beaten_in_auto_fight_and_the_best_ranking_leads_back_to_the_arena()
        {
            const string Arena = "UI/Menu/ArenaBoard";
            using (var game = new Game())
            {
                Train(game, 20);
                Game.Tap("Arena");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/Enemys/Enemy0/Active") && game.Text(Arena + "/Enemys/Enemy0/Active/Icon/Name") == "铁壁"));
                Launcher.Press(Arena + "/Enemys/Enemy0/Active/FightButton");
                Fight(game, "UI/Menu/ArenaPlayBoard");

                EndsOn(game, MenuType.ArenaVictory);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.ArenaBestRanking), "best ranking");
                Assert.Equal("1", game.Text("UI/Dialog/Panel0/ArenaBestRankingDialog/Now"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Arena"]["Ranking"]);
                Back(game, "UI/Dialog/Panel0/ArenaBestRankingDialog", MenuType.Arena);
                Assert.True(game.RunUntil(() => game.Text(Arena + "/Ranking") == "1"));
            }
        }

        [Fact]
        public void Trials_the_supply_trial_is_won_in_auto_fight_and_the_victory_board_leads_back_to_the_trials()
        {
            const string Treasure = "UI/Menu/TreasureBoard";
            using (var game = new Game())
            {
                Train(game, 12);
                Game.Tap("Treasere");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Treasure + "/Maps/Map0") && game.Text(Treasure + "/Maps/Map0/Name") == "补给试炼"));
                Launcher.Press(Treasure + "/Maps/Map0");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/TrialsMapInfoDialog/EnterButton")));
                Launcher.Press("UI/Dialog/Panel0/TrialsMapInfoDialog/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/TrialsLevelDialog/Scroll/List/TrialsLevelItem")));
                Launcher.Press("UI/Dialog/Panel1/TrialsLevelDialog/Scroll/List/TrialsLevelItem");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel2/GameLevelInfoDialog/StartButton")));
                Launcher.Press("UI/Dialog/Panel2/GameLevelInfoDialog/StartButton");
                Fight(game, "UI/Menu/AdventurePlayBoard");

                EndsOn(game, MenuType.Victory);
                lock (game.Server.State.Sync)
                    Assert.True((int)game.Server.State.Players["10001"]["Trial"]["Info"]["101"]["ClearRank"] > 0);
                Back(game, "UI/Menu/VictoryBoard", MenuType.Treasure);
            }
        }

        [Fact]
        public void Conquest_the_first_floor_is_won_in_auto_fight_and_the_victory_board_leads_back_to_the_conquest()
        {
            const string Conquest = "UI/Menu/ConquestBoard";
            using (var game = new Game())
            {
                Train(game, 20);
                Game.Tap("Conquest");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest + "/StartButton") && game.Text(Conquest + "/Level") == "第一阶"));
                Launcher.Press(Conquest + "/StartButton");
                Fight(game, "UI/Menu/ConquestPlayBoard");
                Assert.Equal(2, GameModeConquest.Ins.enemies.Count);
                // a tap on a guard sets the heroes on him under the focus-fire ring
                var target = GameModeConquest.Ins.enemies[1];
                Tap(game, target.transform.position + Vector3.up);
                Assert.True(FocusFire.Ins.gameObject.activeSelf);
                Assert.Same(target.characterHealth, Hero.heros[0].characterAttack.ForceAttackTarget);

                EndsOn(game, MenuType.ArenaVictory);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Conquest"]["States"]["1"]);
                Back(game, "UI/Menu/ArenaVictoryBoard", MenuType.Conquest);
                Assert.Equal(ConquestState.Passed, Client.Conquest.GetConquest().State);
            }
        }

        [Fact]
        public void Glory_a_match_is_won_in_auto_fight_and_the_new_score_leads_back_to_the_glory_board()
        {
            const string Glory = "UI/Menu/GloryBoard";
            using (var game = new Game())
            {
                Train(game, 20);
                Game.Tap("Glory");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Glory) && game.Text(Glory + "/Integral/Score") == "积分：0" && Client.Glory.Team != null));
                Launcher.Press(Glory + "/Rank/Map");
                AutoFight(game, "UI/Menu/GloryPlayBoard");

                EndsOn(game, MenuType.GloryVictory);
                const string Best = "UI/Dialog/Panel0/GloryBestRankingDialog";
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.HonorgroundBestRanking && game.Text(Best + "/Now") == "30"), "new score");
                lock (game.Server.State.Sync)
                    Assert.Equal(30, (int)game.Server.State.Players["10001"]["Glory"]["Score"]);
                Back(game, Best, MenuType.Glory);
                Assert.True(game.RunUntil(() => game.Text(Glory + "/Integral/Score") == "积分：30"));
            }
        }

        /// <summary>
        /// From the melee building into the first field with the given heroes: the room fills with robots and the brawl starts in auto fight.
        /// </summary>
        private static void EnterBrawl(Game game, params string[] heroes)
        {
            const string Team = "UI/Menu/MeleePVPTeamBoard";
            Game.Tap("Melee");
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/MeleePVPBoard/Fields/List/0/Enter")), "melee fields");
            Launcher.Press("UI/Menu/MeleePVPBoard/Fields/List/0/Enter");
            Assert.True(game.RunUntil(() => Launcher.IsShown(Team + "/Left/List/1002")), "melee team board");
            foreach (string hero in heroes)
                Launcher.Press(Team + "/Left/List/" + hero);
            Launcher.Press(Team + "/EnterButton");
            AutoFight(game, "UI/Menu/MeleePVPPlayBoard");
        }

        [Fact]
        public void Melee_the_brawl_is_won_in_auto_fight_its_result_board_shows_the_score_sent_and_leads_back_to_the_reward()
        {
            const string Result = "UI/Menu/MeleePVPResultBoard";
            using (var game = new Game())
            {
                Train(game, 20);
                EnterBrawl(game, "1001", "1002");

                EndsOn(game, MenuType.MeleePVPResult);
                string me = System.Linq.Enumerable.First(new[] { "/Item0", "/Item1", "/Item2", "/Item3" }, row => game.Text(Result + row + "/Name") == "测试玩家");
                Assert.StartsWith(FakeMeleePlayer.mineIns.score.Score + "", game.Text(Result + me + "/Score"));
                int score = FakeMeleePlayer.mineIns.score.Total;
                Assert.True(score > 0);
                lock (game.Server.State.Sync)
                    Assert.Equal(score, (int)game.Server.State.Players["10001"]["Today"]["Melee_HighScore"]);
                Back(game, Result, MenuType.MeleePVP);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.MeleePVPReward), "reward");
            }
        }

        [Fact]
        public void Melee_when_the_player_s_last_hero_falls_his_teammate_fights_on_and_the_lost_brawl_s_defeat_board_leads_back_to_the_reward()
        {
            using (var game = new Game())
            {
                Train(game, 1);
                EnterBrawl(game, "1001");
                Hero knight = Hero.heros[0];

                Assert.True(game.RunUntil(() => !knight.characterHealth.isAlive, 60), "the knight falls");
                // the player watches his teammate fight on
                Assert.False(PlayerController.Ins.enabled);
                Assert.False(HitPoint.Ins.gameObject.activeSelf);
                Assert.False(GameManager.ins.gameIsOver);
                EndsOn(game, MenuType.Defeat);
                lock (game.Server.State.Sync)
                    Assert.Equal("[1001]", game.Server.State.Players["10001"]["Today"]["Melee_DeadHeros"].ToJsonString());
                Back(game, "UI/Menu/DefeatBoard", MenuType.MeleePVP);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.MeleePVPReward), "reward");
            }
        }

        [Fact]
        public void Glory_a_lost_match_s_defeat_board_leads_back_to_the_glory_board()
        {
            const string Glory = "UI/Menu/GloryBoard";
            using (var game = new Game())
            {
                // the only opponent is 铁壁 (level 5, rank and rating 2), too strong for a level-1 team
                lock (game.Server.State.Sync)
                {
                    var opponents = game.Server.State.Root["ArenaEnemies"].AsArray();
                    while (opponents.Count > 1)
                        opponents.RemoveAt(1);
                }
                Train(game, 1);
                Game.Tap("Glory");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Glory) && game.Text(Glory + "/Integral/Score") == "积分：0" && Client.Glory.Team != null));
                Launcher.Press(Glory + "/Rank/Map");
                AutoFight(game, "UI/Menu/GloryPlayBoard");

                EndsOn(game, MenuType.GloryDefeat);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["Glory_Played"]);
                Back(game, "UI/Menu/GloryDefeatBoard", MenuType.Glory);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Glory + "/Rank/Map")));
            }
        }

        [Fact]
        public void World_boss_the_team_fights_the_boss_in_auto_fight_until_the_event_closes_and_the_end_leads_back_to_the_room()
        {
            const string Room = "UI/Menu/WorldBossInfoBoard";
            using (var game = new Game())
            {
                Train(game, 20);
                BossTests.SetClock(12, 29);
                Game.Tap("WorldBoss");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossBoard/EnterButton")), "world boss");
                Launcher.Press("UI/Menu/WorldBossBoard/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/StartButton/Label") == "开始挑战"), "room");
                Launcher.Press(Room + "/StartButton");
                AutoFight(game, "UI/Menu/WorldBossPlayBoard");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.WorldBossEnd, 90), "event over");
                long dealt = GameModeFakeWorldBoss.Ins.MinePlayer.TotalDamage();
                Assert.True(dealt > 0);
                string room = "WorldBoss:" + UIInfo.ShowWorldBossInfo.ID;
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (long?)game.Server.State.Root["BossRooms"][room]["Players"]["10001"]["TotalDamage"] >= dealt; }, 5), "damage sent");
                Back(game, "UI/Dialog/Panel0/WorldBossEndDialog", MenuType.WorldBossInfo);
                Assert.True(game.RunUntil(() => game.Text(Room + "/MyRank") == "1"), "ranked");
            }
        }

        [Fact]
        public void Hero_list_the_orange_card_of_a_hero_not_owned_at_that_rating_opens_the_hero_screen_at_it()
        {
            const string List = "UI/Menu/HeroListBoard/Scroll/List/";
            using (var game = new Game())
            {
                Train(game, 1);
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown(List + "100111")), "orange card");
                Assert.Equal(UIData.HeroFrameName + 11, game.Find(List + "100111/Infos/Frame").GetComponent<UISprite>().spriteName);

                Launcher.Press(List + "100111");
                Assert.True(game.RunUntil(() => Launcher.IsShown(HeroBoard) && game.Text(HeroBoard + "/State/Name") != ""), "hero screen");
                Assert.Equal("Frame_Orange", game.Find(HeroBoard + "/State/RatingFrame").GetComponent<UISprite>().spriteName);
            }
        }
    }
}
