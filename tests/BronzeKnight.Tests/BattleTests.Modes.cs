/*
 * These tests drive each battle mode end to end through the client UI, against the in-process
 * server state held by a Game: campaign, elite, arena, trials, conquest, glory, melee, world boss
 * and the hero list. Each test first seeds the player's JSON state under game.Server.State.Sync,
 * then calls Train to set levels and enter the game. It then reaches a battle by pressing UI
 * paths, and starts it with Fight, or with AutoFight where there is no prepare board. EndsOn waits
 * for the battle to end on the expected result menu. Back then presses that board's or dialog's
 * Back control and waits until the battle manager is gone and the origin menu is current. Every
 * read or write of server state takes the Sync lock.
 */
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
        /// <summary>
        /// Root path of the adventure board; level slots, tabs and the section name are reached by
        /// appending child names to it.
        /// </summary>
        private const string Adventure = "UI/Menu/AdventureBoard";
        /// <summary>
        /// Root path of the fight-prepare board that Fight works on, reached from campaign, elite,
        /// trial and arena entries.
        /// </summary>
        private const string Prepare = "UI/Menu/FightPrepareBoard";

        /// <summary>
        /// The player and his knight and ranger at a level, the given campaign levels cleared.
        /// </summary>
        private static void Train(Game game, int level, params int[] cleared)
        {
            // All seeding is done under the Sync lock, the same lock every test holds whenever it
            // touches server state.
            lock (game.Server.State.Sync)
            {
                // Every test plays as player "10001"; his state is a JsonNode tree edited in place
                // through indexers.
                var player = game.Server.State.Players["10001"];
                player["Player"]["Level"] = level;
                // Hero 1001 is the knight and 1002 the ranger, set to the same level as the
                // player.
                player["Hero"]["1001"]["Level"] = level;
                player["Hero"]["1002"]["Level"] = level;
                // Each cleared id gets a fresh Info entry with ClearRank 3, replacing any entry
                // already there. For example, the 2-5 test passes 101–103 and 201–204, and its win
                // then records 205.
                foreach (int id in cleared)
                    player["Campaign"]["Info"][id.ToString()] = JsonNode.Parse("{\"ClearRank\": 3}");
            }
            // EnterGame runs only after the writes, so the client starts from the trained state.
            game.EnterGame();
            // the menu's background scene has come (a battle loaded before it would be ended by it)
            Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy), "menu scene");
        }

        /// <summary>
        /// On the fight-prepare board: the knight and the ranger into the team, the fight started and auto fight on.
        /// </summary>
        private static void Fight(Game game, string playBoard)
        {
            // Waiting for the ranger's entry ensures the hero list is filled before its Selected
            // markers are read.
            Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1002")), "fight prepare");
            // A press toggles a hero, so each one is pressed only while its Selected child is
            // hidden. A hero already in the team is left as is.
            foreach (string hero in new[] { "1001", "1002" })
            {
                if (!Launcher.IsShown(Prepare + "/Heros/List/" + hero + "/Selected"))
                    Launcher.Press(Prepare + "/Heros/List/" + hero);
            }
            // This button starts the fight; in the arena its label reads as the start-battle label
            // checked there.
            Launcher.Press(Prepare + "/SaveButton");
            AutoFight(game, playBoard);
        }

        /// <summary>
        /// Waits for a loaded, started battle whose Auto button is shown. Glory and world boss
        /// tests call it directly because they skip the prepare board.
        /// </summary>
        private static void AutoFight(Game game, string playBoard)
        {
            Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Launcher.IsShown(playBoard + "/Play/Auto")), "battle started");
            // Auto is pressed only when AutoUseSkill is off, and the assertion after it checks
            // that the press switched it on at once.
            if (!GameManager.ins.AutoUseSkill)
                Launcher.Press(playBoard + "/Play/Auto");
            Assert.True(GameManager.ins.AutoUseSkill);
        }

        /// <summary>
        /// GameManager.ins is dereferenced without a null check, so this must be called while a
        /// battle is loaded. It waits up to 120 for the end, then up to 10 for the result menu.
        /// </summary>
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
            // The board may be a result menu or a dialog; both expose a Back child.
            Assert.True(game.RunUntil(() => Launcher.IsShown(board + "/Back")), board);
            Launcher.Press(board + "/Back");
            // GameManager.ins becoming null shows the battle has been torn down, not just that the
            // menu changed.
            Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == to, 15), "back to " + to);
        }

        [Fact]
        public void Campaign_level_2_5_is_won_in_auto_fight_the_knight_levels_up_and_the_victory_board_shows_the_gains_and_leads_back_to_the_map()
        {
            using (var game = new Game())
            {
                // Exp is seeded before Train so that the client enters with these values.
                lock (game.Server.State.Sync)
                {
                    // the knight 50 exp short of level 6 (HeroLevel 5: 2500), the ranger at the start of level 5
                    game.Server.State.Players["10001"]["Hero"]["1001"]["Exp"] = 2450;
                    game.Server.State.Players["10001"]["Hero"]["1002"]["Exp"] = 1600;
                }
                // Level 5 with 101–103 and 201–204 cleared puts 2-5 on the board as the next
                // level.
                Train(game, 5, 101, 102, 103, 201, 202, 203, 204);
                Game.Tap("Adventure");
                // Slots are numbered from zero, so Level4 is the fifth slot of the chapter, and
                // its title must be 2-5.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Adventure + "/Right/Levels/Level4") && game.Text(Adventure + "/Right/Levels/Level4/Title") == "2-5 萨满祭坛"));
                Assert.Equal("普通", game.Text(Adventure + "/Tags/Normal/Label"));
                Assert.Equal("精英", game.Text(Adventure + "/Tags/Elite/Label"));
                Assert.Equal("公会副本", game.Text(Adventure + "/Tags/Team/Label"));
                Launcher.Press(Adventure + "/Right/Levels/Level4");
                // Pressing a level slot opens its info dialog on Panel0, and the fight starts from
                // there.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton")));
                Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton");
                Fight(game, "UI/Menu/AdventurePlayBoard");
                // The wave counter reads 1/1, so this level has a single wave.
                Assert.Equal("1/1", game.Text("UI/Menu/AdventurePlayBoard/Play/Wave"));

                EndsOn(game, MenuType.Victory);
                // An active first star shows the level was cleared with at least one star.
                Assert.True(game.Find("UI/Menu/VictoryBoard/Stars/Star0").activeSelf);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    // Client and server must agree on the rank recorded for level 205, and the
                    // next line checks that it is a real clear.
                    Assert.Equal(Client.Campaign[205].ClearRank, (int)player["Campaign"]["Info"]["205"]["ClearRank"]);
                    Assert.True(Client.Campaign[205].ClearRank > 0);
                    // the level's 6 stamina: a sixth at the start, the rest at the win
                    Assert.Equal((int)Client.Me.Stamina.MaxValue - 6, (int)player["Stamina"]["Value"]);
                    Assert.Equal(6, (int)player["Hero"]["1001"]["Level"]);
                    // Exp is kept as a running total: 2450 + 100 hero exp = 2550, which passes the
                    // 2500 threshold, so the level becomes 6.
                    Assert.Equal(2550, (int)player["Hero"]["1001"]["Exp"]);
                }
                // The client's own stamina and hero level must match the server after the win.
                Assert.Equal((int)Client.Me.Stamina.MaxValue - 6, Client.Me.Stamina.NowValue);
                Assert.Equal(6, (int)Client.Hero[1001].MyInfo.Level);
                // the drop chest opens and lays what dropped on the board, the gold among it
                var drops = Client.Game.GameInfo.Reward.GetDroppedItemsList();
                Transform items = game.Find("UI/Menu/VictoryBoard/Items").transform;
                // The box hides once opened, and the wait ends when one item child has been laid
                // out per dropped item.
                Assert.True(game.RunUntil(() => !Launcher.IsShown("UI/Menu/VictoryBoard/Box") && items.childCount == drops.Count, 10), "drops laid out");
                // Drop ID 1 is the gold; its row must show the amount prefixed by "x".
                Assert.Contains(items.GetComponentsInChildren<VictoryGoodsItem>(), item => item.labName.text == "金币"
                    && item.itemIcon.labAmount.text == "x" + drops.Find(drop => drop.Data.ID == 1).Amount);
                // then the team's and the heroes' gains count up: the level's 8 team exp and 100 hero exp, the gold, the knight's new level
                const string Board = "UI/Menu/VictoryBoard/";
                // Hero0's +100 is used as the signal that the count-up has finished; the other
                // gains are read right after it without waiting.
                Assert.True(game.RunUntil(() => game.Text(Board + "Heros/Hero0/AddExp") == "+100", 5), "gains shown");
                Assert.Equal("+8", game.Text(Board + "AddExp"));
                Assert.Equal("+" + (int)Client.Game.GameInfo.Reward.GoldReward, game.Text(Board + "AddGold"));
                Assert.Equal("+100", game.Text(Board + "Heros/Hero1/AddExp"));
                // Hero0 is the knight, now 6 with LvUp shown. The ranger has 1600 + 100 = 1700,
                // still under 2500, so he stays at 5.
                Assert.Equal("6", game.Text(Board + "Heros/Hero0/Level"));
                Assert.True(Launcher.IsShown(Board + "Heros/Hero0/LvUp"));
                Assert.Equal("5", game.Text(Board + "Heros/Hero1/Level"));
                // Victory from the campaign returns to the adventure board.
                Back(game, "UI/Menu/VictoryBoard", MenuType.Adventure);
            }
        }

        [Fact]
        public void Elite_level_1_1_is_won_in_auto_fight_and_the_victory_board_leads_back_to_the_elite_map()
        {
            using (var game = new Game())
            {
                // Elite 1-1 needs only chapter one cleared; the level is 8 for both player and
                // heroes.
                Train(game, 8, 101, 102, 103);
                Game.Tap("Adventure");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Adventure + "/Tags/Elite")));
                Launcher.Press(Adventure + "/Tags/Elite");
                // The elite tab swaps the level titles; the wait ends when slot 0 shows elite 1-1.
                Assert.True(game.RunUntil(() => game.Text(Adventure + "/Right/Levels/Level0/Title") == "精英1-1 巨魔巢穴"));
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton")));
                Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton");
                Fight(game, "UI/Menu/AdventurePlayBoard");

                EndsOn(game, MenuType.Victory);
                // Elite level 1101 has two plays left after one; the server counts that play under
                // a Today key named after the level.
                Assert.Equal(2, Client.Campaign[1101].RemainPlayTimes);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["Campaign_1101_Played"]);
                Back(game, "UI/Menu/VictoryBoard", MenuType.Adventure);
                // The section name shows elite chapter one, so Back returned to the elite tab and
                // not the normal one.
                Assert.Equal("精英 第一章", game.Text(Adventure + "/Right/SectionName"));
            }
        }

        [Fact]
        public void Arena_the_first_ranked_opponent_is_beaten_in_auto_fight_and_the_best_ranking_leads_back_to_the_arena()
        {
            const string Arena = "UI/Menu/ArenaBoard";
            using (var game = new Game())
            {
                // The arena state is replaced whole: rank 8, best rank 6, and a team of the knight
                // and ranger.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Arena"] = JsonNode.Parse("{\"Ranking\": 8, \"HistoryRanking\": 6, \"Team\": [1001, 1002]}");
                Train(game, 20);
                Game.Tap("Arena");
                // Opponent 0 must be shown and named before its rank and fight button are read.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/Enemys/Enemy0/Active") && game.Text(Arena + "/Enemys/Enemy0/Active/Icon/Name") == "铁壁"));
                Assert.Equal("1", game.Text(Arena + "/Enemys/Enemy0/Active/Ranking"));
                Launcher.Press(Arena + "/Enemys/Enemy0/Active/FightButton");
                // Arena fights also go through the prepare board, where the save button reads as a
                // start-battle button.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/SaveButton/Label")));
                Assert.Equal("开始战斗", game.Text(Prepare + "/SaveButton/Label"));
                Fight(game, "UI/Menu/ArenaPlayBoard");
                // the opponent's portrait turns the camera to his hero
                Assert.Equal("铁壁", game.Text("UI/Menu/ArenaPlayBoard/Play/Team1/Name"));
                Launcher.Press("UI/Menu/ArenaPlayBoard/Play/Team1/Hero0");
                // global::Game names the Game namespace, since plain Game here resolves to the
                // harness type used in new Game().
                Assert.Same(global::Game.ArenaEnemy.arenaEnemies[0], LTHCamera.instance.targetCharacter);

                // An arena win ends on the ArenaVictory menu; the best-rank dialog then opens over
                // it.
                EndsOn(game, MenuType.ArenaVictory);
                const string Best = "UI/Dialog/Panel0/ArenaBestRankingDialog";
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.ArenaBestRanking), "best ranking");
                // History shows the old best of 6, Now the new rank of 1.
                Assert.Equal("6", game.Text(Best + "/History"));
                Assert.Equal("1", game.Text(Best + "/Now"));
                Assert.Equal("5", game.Text(Best + "/Reward"));
                // Leaving the dialog ends the battle and returns to the arena board, whose rank
                // then refreshes to 1.
                Back(game, Best, MenuType.Arena);
                Assert.True(game.RunUntil(() => game.Text(Arena + "/Ranking") == "1"));
                Assert.Equal(1, Client.Arena.Ranking);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(1, (int)player["Arena"]["Ranking"]);
                    Assert.Equal(1, (int)player["Today"]["Arena_Played"]);
                    // Item "2" in the bag must hold 505 after the win.
                    Assert.Equal(505, (int)player["Bag"]["2"]);
                    // the beaten opponent takes the player's old place
                    Assert.Equal(8, (int)game.Server.State.Root["ArenaEnemies"][0]["Ranking"]);
                }
            }
        }

        [Fact]
        public void Trials_the_supply_trial_is_won_in_auto_fight_and_the_victory_board_leads_back_to_the_trials()
        {
            // The trial screens stack: map info opens on Panel0, the level list on Panel1 and the
            // level info on Panel2.
            const string Treasure = "UI/Menu/TreasureBoard";
            const string Map = "UI/Dialog/Panel0/TrialsMapInfoDialog";
            const string Levels = "UI/Dialog/Panel1/TrialsLevelDialog";
            using (var game = new Game())
            {
                Train(game, 12);
                // "Treasere" is the tap target the harness uses for the trials building.
                Game.Tap("Treasere");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Treasure + "/Maps/Map0") && game.Text(Treasure + "/Maps/Map0/Name") == "补给试炼"));
                Launcher.Press(Treasure + "/Maps/Map0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Map + "/EnterButton")));
                Assert.Equal("击败守卫，夺取补给金币。\n", game.Text(Map + "/Describe"));
                // The supply trial's map info lists a single level.
                Assert.Equal(1, game.Find(Map + "/Scroll/List").transform.childCount);
                Launcher.Press(Map + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Levels + "/Scroll/List/TrialsLevelItem")));
                Assert.Equal("6", game.Text(Levels + "/StaminaCost"));
                // The fight count sits inside colour markup, so only the closing tags and the
                // count are matched.
                Assert.Contains("2[-][/c]次", game.Text(Levels + "/FightTimes"));
                Launcher.Press(Levels + "/Scroll/List/TrialsLevelItem");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel2/GameLevelInfoDialog/StartButton")));
                Launcher.Press("UI/Dialog/Panel2/GameLevelInfoDialog/StartButton");
                // Trials reuse the adventure play board, so Client.Game.Mode is what tells the
                // mode apart.
                Fight(game, "UI/Menu/AdventurePlayBoard");
                Assert.Equal(GameMode.Trial, Client.Game.Mode);

                EndsOn(game, MenuType.Victory);
                // The trial's rank reaches the client after the result menu shows, so it is
                // awaited, not asserted at once.
                Assert.True(game.RunUntil(() => Client.Trial[101].ClearRank > 0));
                // Chapter 1 has one play left after this run.
                Assert.Equal(1, Client.Trial.GetChapter(1).RemainPlayTimes);
                Back(game, "UI/Menu/VictoryBoard", MenuType.Treasure);
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    // The trial team is saved as three slots, with the unused third slot written
                    // as null.
                    Assert.Equal("[1001,1002,null]", player["Trial"]["Team"]["1"].ToJsonString());
                    Assert.Equal(Client.Trial[101].ClearRank, (int)player["Trial"]["Info"]["101"]["ClearRank"]);
                    Assert.Equal(1, (int)player["Today"]["Trial_1_Played"]);
                }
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
                // The start button and the first-tier label must both be shown before the run
                // starts.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest + "/StartButton") && game.Text(Conquest + "/Level") == "第一阶"));
                Launcher.Press(Conquest + "/StartButton");
                Fight(game, "UI/Menu/ConquestPlayBoard");
                // The first floor has two enemies; index 1 is the guard tapped below.
                Assert.Equal(2, GameModeConquest.Ins.enemies.Count);
                // a tap on a guard sets the heroes on him under the focus-fire ring
                var target = GameModeConquest.Ins.enemies[1];
                // The tap point is one unit above the guard's transform position, in world space.
                Tap(game, target.transform.position + Vector3.up);
                Assert.True(FocusFire.Ins.gameObject.activeSelf);
                // The first hero's forced attack target must be the tapped guard's health
                // component.
                Assert.Same(target.characterHealth, Hero.heros[0].characterAttack.ForceAttackTarget);

                // Conquest shares the ArenaVictory result menu and its board.
                EndsOn(game, MenuType.ArenaVictory);
                lock (game.Server.State.Sync)
                    Assert.Equal((int)ConquestState.Passed, (int)game.Server.State.Players["10001"]["Conquest"]["States"]["1"]);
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
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Glory"] = JsonNode.Parse("{\"Score\": 990, \"HistoryScore\": 990}");
                Train(game, 20);
                Game.Tap("Glory");
                // Client.Glory.Team must also be loaded, because the match started by Rank/Map
                // needs it.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Glory) && game.Text(Glory + "/Integral/Score") == "积分：990" && Client.Glory.Team != null));
                Assert.Equal("第一赛季", game.Text(Glory + "/Rank/Season"));
                // The tip's 10 points is 1000 - 990, the silver line checked after the win.
                Assert.Equal("距离下一段位还差10分", game.Text(Glory + "/Integral/ScoreTip"));
                Launcher.Press(Glory + "/Rank/Map");
                // The map button starts the match at once, with no prepare board, so AutoFight is
                // called directly.
                AutoFight(game, "UI/Menu/GloryPlayBoard");
                Assert.Equal(GameMode.Glory, Client.Game.Mode);
                Assert.Equal("测试玩家", game.Text("UI/Menu/GloryPlayBoard/Play/Team0/Name"));

                EndsOn(game, MenuType.GloryVictory);
                const string Best = "UI/Dialog/Panel0/GloryBestRankingDialog";
                // The glory best-score dialog uses the HonorgroundBestRanking type; it waits until
                // Now shows the new score.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.HonorgroundBestRanking && game.Text(Best + "/Now") == "1020"), "new score");
                // A win adds 30: 990 + 30 = 1020, the score the server keeps below.
                Assert.Equal("30", game.Text(Best + "/Add"));
                Assert.Equal(2, (int)Client.Glory.Grade); // silver from 1000 on
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(1020, (int)player["Glory"]["Score"]);
                    Assert.Equal(1, (int)player["Today"]["Glory_Played"]);
                    Assert.Equal(1, (int)player["Glory"]["WinCount"]);
                }
                Back(game, Best, MenuType.Glory);
                Assert.True(game.RunUntil(() => game.Text(Glory + "/Integral/Score") == "积分：1020"));
            }
        }

        /// <summary>
        /// From the melee building into the first field with the given heroes: the room fills with robots and the brawl starts in auto fight.
        /// </summary>
        private static void EnterBrawl(Game game, params string[] heroes)
        {
            // Melee has its own team board, so heroes are pressed directly with no check for
            // Selected. The listed heroes must start unselected.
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
                // The player's row is found among the four result rows by his name; First throws
                // if no row matches.
                string me = System.Linq.Enumerable.First(new[] { "/Item0", "/Item1", "/Item2", "/Item3" }, row => game.Text(Result + row + "/Name") == "测试玩家");
                // The row shows the fight's score first, so only the start of the text is
                // compared.
                Assert.StartsWith(FakeMeleePlayer.mineIns.score.Score + "", game.Text(Result + me + "/Score"));
                // The Total, not the shown Score, is what the server keeps as the day's high
                // score.
                int score = FakeMeleePlayer.mineIns.score.Total;
                Assert.True(score > 0);
                lock (game.Server.State.Sync)
                    Assert.Equal(score, (int)game.Server.State.Players["10001"]["Today"]["Melee_HighScore"]);
                Back(game, Result, MenuType.MeleePVP);
                // After the melee result, the melee screen opens its reward dialog.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.MeleePVPReward), "reward");
            }
        }

        [Fact]
        public void Melee_when_the_player_s_last_hero_falls_his_teammate_fights_on_and_the_lost_brawl_s_defeat_board_leads_back_to_the_reward()
        {
            using (var game = new Game())
            {
                // At level 1 with only the knight, the player's side is meant to fall before the
                // brawl ends.
                Train(game, 1);
                EnterBrawl(game, "1001");
                // Only the knight was picked, so he is the first entry of Hero.heros.
                Hero knight = Hero.heros[0];

                // It waits up to 60 for the knight's health to report death.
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
                    // Only the first opponent is kept; each pass removes index 1 until a single
                    // entry is left.
                    var opponents = game.Server.State.Root["ArenaEnemies"].AsArray();
                    while (opponents.Count > 1)
                        opponents.RemoveAt(1);
                }
                Train(game, 1);
                Game.Tap("Glory");
                // Glory was not seeded, so the score starts at 0.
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
                // With the clock at 12:29, at most a minute of the event remains.
                BossTests.SetClock(12, 29);
                Game.Tap("WorldBoss");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossBoard/EnterButton")), "world boss");
                Launcher.Press("UI/Menu/WorldBossBoard/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/StartButton/Label") == "开始挑战"), "room");
                Launcher.Press(Room + "/StartButton");
                AutoFight(game, "UI/Menu/WorldBossPlayBoard");
                // the fight lasts until the event closes at 12:30
                Assert.InRange(GameManager.ins.AreaTime, 1f, 60f);

                // The event's close opens the WorldBossEnd dialog; the test waits up to 90 for it.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.WorldBossEnd, 90), "event over");
                // The damage the player's side dealt is read from the client before the server is
                // checked.
                long dealt = GameModeFakeWorldBoss.Ins.MinePlayer.TotalDamage();
                Assert.True(dealt > 0);
                // The server keys boss rooms by "WorldBoss:" followed by the boss ID shown.
                string room = "WorldBoss:" + UIInfo.ShowWorldBossInfo.ID;
                // what was dealt goes to the server with the run's end, and the player leaves the room
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                    {
                        var boss = game.Server.State.Root["BossRooms"][room];
                        // The nullable cast makes a missing TotalDamage compare false, so the wait
                        // keeps polling. It ends once the damage is stored, a DeadTime is set and
                        // InRoom is empty.
                        return (long?)boss["Players"]["10001"]["TotalDamage"] >= dealt && (long)boss["Players"]["10001"]["DeadTime"] > 0 && boss["InRoom"].AsArray().Count == 0;
                    }
                }, 5), "damage sent, run over");
                // Leaving the end dialog returns to the boss room board, where the player then
                // shows rank 1.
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
                // A level-1 player is enough; the card is for a hero the player does not own at
                // that rating.
                Train(game, 1);
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown(List + "100111")), "orange card");
                // The frame sprite name is HeroFrameName with 11 appended.
                Assert.Equal(UIData.HeroFrameName + 11, game.Find(List + "100111/Infos/Frame").GetComponent<UISprite>().spriteName);

                Launcher.Press(List + "100111");
                // HeroBoard is the hero screen's path; a non-empty name shows the screen has been
                // filled.
                Assert.True(game.RunUntil(() => Launcher.IsShown(HeroBoard) && game.Text(HeroBoard + "/State/Name") != ""), "hero screen");
                Assert.Equal("Frame_Orange", game.Find(HeroBoard + "/State/RatingFrame").GetComponent<UISprite>().spriteName);
            }
        }
    }
}
