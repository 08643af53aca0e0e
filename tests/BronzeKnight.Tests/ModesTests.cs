/*
 * Runs end-to-end checks of the game's modes, driving the real client against the in-process
 * server that Game holds. Each test first writes the player's or the world's JSON under
 * game.Server.State.Sync. It then enters the game and moves through the UI by tapping and pressing
 * hierarchy paths, and waits on each UI change with game.RunUntil. Last, it checks three things:
 * the shown text, the client's models and the server's JSON. Most tests write their state before
 * EnterGame. Those that change it later either reopen a board or move the server and client clocks
 * together, so that the client reads the change.
 */
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        /// <summary>
        /// Hierarchy paths for the campaign tests; the tests append suffixes such as
        /// /Right/Levels/Level0 or /SweepTicket to them and pass the full path to Launcher and
        /// game.Text.
        /// </summary>
        private const string Adventure = "UI/Menu/AdventureBoard";
        private const string LevelInfo = "UI/Dialog/Panel0/GameLevelInfoDialog";
        private const string Sweep = "UI/Dialog/Panel1/SweepDialog";

        /// <summary>
        /// Returns player 10001's record in the server's state; every caller here holds
        /// game.Server.State.Sync around it, as it reads and writes the same JSON the running
        /// server uses.
        /// </summary>
        private static JsonObject Player(Game game)
        {
            return game.Server.State.Players["10001"].AsObject();
        }

        /// <summary>Into the game and its menu scene (a battle loaded before the menu scene has ended its loading would be ended early by it).</summary>
        private static void EnterBattleReady(Game game)
        {
            game.EnterGame();
            Assert.True(game.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuBGScene"));
            // The predicate is never true, so this call simply lets the game run for 0.5 after the
            // scene switch, and its result is not checked.
            game.RunUntil(() => false, 0.5f);
        }

        private static void OpenAdventure(Game game)
        {
            Game.Tap("Adventure");
            // Waits for level 0's title to be filled as well as for the board to show, so the
            // callers' text checks read the loaded level list.
            Assert.True(game.RunUntil(() => Launcher.IsShown(Adventure) && game.Text(Adventure + "/Right/Levels/Level0/Title") != ""));
        }

        [Fact]
        public void Adventure_map_shows_chapters_levels_and_stars()
        {
            using (var game = new Game())
            {
                // ClearRank 2 on level 101 gives the first level two stars: Stars/2 shows and
                // Stars/3 does not. The second level opens, the third stays locked, and no fourth
                // level slot is shown.
                lock (game.Server.State.Sync)
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 2}}");
                game.EnterGame();

                OpenAdventure(game);

                Assert.Equal("第一章 青铜之路", game.Text(Adventure + "/Right/SectionName"));
                Assert.Equal("1-1 林间小道", game.Text(Adventure + "/Right/Levels/Level0/Title"));
                Assert.True(Launcher.IsShown(Adventure + "/Right/Levels/Level0/Stars/2"));
                Assert.False(Launcher.IsShown(Adventure + "/Right/Levels/Level0/Stars/3"));
                Assert.False(Launcher.IsShown(Adventure + "/Right/Levels/Level1/Locked"));
                Assert.True(Launcher.IsShown(Adventure + "/Right/Levels/Level2/Locked"));
                Assert.False(Launcher.IsShown(Adventure + "/Right/Levels/Level3"));
                // only the unlocked chapter is listed
                Assert.True(game.RunUntil(() => game.Find(Adventure + "/Left/List").transform.childCount == 1));
                // The one chapter row's Name label carries the same text as SectionName on the
                // right side.
                Assert.Equal("第一章 青铜之路", game.Find(Adventure + "/Left/List").transform.GetChild(0).Find("Name").GetComponent<UILabel>().text);

                // Pressing the locked third level opens no level info; the load layer's TextTip
                // shows the lock message instead.
                Launcher.Press(Adventure + "/Right/Levels/Level2");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("此关卡尚未解锁", game.Text("UI/Load/TextTip/Text"));
            }
        }

        /// <summary>The team level-up dialog once it shows: the level, stamina and maximum stamina it shows after.</summary>
        private static string TeamUp(Game game)
        {
            UnityEngine.GameObject dialog = null;
            // The assignment inside the predicate keeps the dialog found on the passing poll, for
            // the label reads below.
            Assert.True(game.RunUntil(() => (dialog = UnityEngine.GameObject.Find("TeamUpDialog")) != null), "team level-up");
            // Joins the three after-values with single spaces, in the order level, stamina,
            // maximum stamina, so level 2 with 68 of 64 stamina reads "2 68 64".
            return string.Join(" ", System.Array.ConvertAll(new[] { "TeamLevelAfter", "NowStaminaAfter", "MaxStaminaAfter" },
                label => dialog.transform.Find(label).GetComponent<UILabel>().text));
        }

        [Fact]
        public void Sweep_a_three_star_level_with_a_sweep_ticket()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                    // 46 exp puts the team just below a level, so the single sweep's exp opens the
                    // team-up dialog read through TeamUp.
                    Player(game)["Player"]["Exp"] = 46;
                }
                game.EnterGame();
                OpenAdventure(game);

                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                // The info dialog shows the ticket count before the sweep; the server's item 13
                // holds the same count, 10 here and 9 after.
                Assert.Equal("10", game.Text(LevelInfo + "/SweepTicket"));
                Launcher.Press(LevelInfo + "/SweepButton");

                // The wait is on Part2 of the sweep dialog; Part0's list holds one SweepItem clone
                // for the single run.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Sweep + "/Part2")));
                Assert.Equal("第一战", game.Text(Sweep + "/Part0/List/SweepItem(Clone)/Title"));
                // The ticket count is waited for rather than read once, as it changes after the
                // sweep dialog is already open.
                Assert.True(game.RunUntil(() => game.Text(LevelInfo + "/SweepTicket") == "9"));
                // 46 + 6 exp passes level 1's 50: level 2, its stamina reward 12 on the sweep's 62 - 6, level 2's maximum 64
                Assert.Equal("2 68 64", TeamUp(game));
                // The server agrees with the dialogs: one ticket spent (10 to 9), one play of
                // level 101 counted for today, and stamina and level as the team-up dialog showed.
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(9, (int)Player(game)["Bag"]["13"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["Campaign_101_Played"]);
                    Assert.Equal(68, (int)Player(game)["Stamina"]["Value"]);
                    Assert.Equal(2, (int)Player(game)["Player"]["Level"]);
                }
                // The client's own stamina model holds the same 68 as the server, not the value
                // from before the sweep.
                Assert.Equal(68, Client.Me.Stamina.NowValue);
            }
        }

        [Fact]
        public void Sweep_without_tickets_pays_gems_after_confirming()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                    // Removing item 13 leaves no tickets, so the info dialog shows 0 and the sweep
                    // asks for gems instead.
                    Player(game)["Bag"].AsObject().Remove("13");
                }
                game.EnterGame();
                OpenAdventure(game);
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Assert.Equal("0", game.Text(LevelInfo + "/SweepTicket"));

                Launcher.Press(LevelInfo + "/SweepButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/NoticeDialog")));
                // The Panel1 notice asks for one gem for one sweep; confirming it opens the sweep
                // dialog.
                Assert.Equal("是否支付1钻石扫荡关卡1次？", game.Text("UI/Dialog/Panel1/NoticeDialog/Text"));
                Launcher.Press("UI/Dialog/Panel1/NoticeDialog/OKButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Sweep));
                // Gems drop by that one gem: the top board and the server's item 2 both end at
                // 499.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "499"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(499, (int)Player(game)["Bag"]["2"]);
                    // A sweep paid with gems still counts as today's play of level 101.
                    Assert.Equal(1, (int)Player(game)["Today"]["Campaign_101_Played"]);
                }
            }
        }

        [Fact]
        public void Sweep_needs_three_stars()
        {
            using (var game = new Game())
            {
                // ClearRank 2 is one star short of the three a sweep needs.
                lock (game.Server.State.Sync)
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 2}}");
                game.EnterGame();
                OpenAdventure(game);

                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Launcher.Press(LevelInfo + "/SweepButton");

                // The refusal comes as a TextTip, and no ticket is spent.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("需要先完成普通模式三星", game.Text("UI/Load/TextTip/Text"));
                // Item 13 is still at its 10, so the failed sweep took nothing.
                lock (game.Server.State.Sync)
                    Assert.Equal(10, (int)Player(game)["Bag"]["13"]);
            }
        }

        private const string Arena = "UI/Menu/ArenaBoard";
        /// <summary>
        /// The arena and conquest confirmations use the Panel0 notice, while the campaign's gem and
        /// reset notices use Panel1's.
        /// </summary>
        private const string Notice = "UI/Dialog/Panel0/NoticeDialog";

        private static void OpenArena(Game game)
        {
            Game.Tap("Arena");
            // Waits until the first opponent slot is active and UIInfo.CanUpdateEnemy has turned
            // false, so the opponent fields the callers read are filled.
            Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/Enemys/Enemy0/Active") && !UIInfo.CanUpdateEnemy));
        }

        [Fact]
        public void Arena_board_shows_rank_tries_team_and_three_opponents()
        {
            using (var game = new Game())
            {
                // Rank 8, history rank 6 and a two-hero team; the board's second hero slot shows
                // level 1.
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Ranking\": 8, \"HistoryRanking\": 6, \"Team\": [1001, 1002]}");
                game.EnterGame();

                OpenArena(game);

                Assert.Equal("8", game.Text(Arena + "/Ranking"));
                // With no Arena_Played today, the tries read 5/5 and the ticket button stays
                // hidden while ChangeButton shows.
                Assert.Equal("5/5", game.Text(Arena + "/FightTimes"));
                Assert.Equal("Lv.1", game.Text(Arena + "/Team/Hero1/Level"));
                // Enemy0 holds rank 1 and Enemy2 rank 3.
                Assert.Equal("1", game.Text(Arena + "/Enemys/Enemy0/Active/Ranking"));
                Assert.Equal("铁壁", game.Text(Arena + "/Enemys/Enemy0/Active/Icon/Name"));
                Assert.Equal("3", game.Text(Arena + "/Enemys/Enemy2/Active/Ranking"));
                Assert.True(Launcher.IsShown(Arena + "/ChangeButton"));
                Assert.False(Launcher.IsShown(Arena + "/TicketButton"));

                // Pressing an opponent opens its team info dialog, whose rank and name match the
                // slot, whose guild line shows the no-guild text and whose first hero has an icon.
                Launcher.Press(Arena + "/Enemys/Enemy0");
                const string Team = "UI/Dialog/Panel0/TeamInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team)));
                Assert.Equal("1", game.Text(Team + "/Ranking"));
                Assert.Equal("铁壁", game.Text(Team + "/Player/Name"));
                Assert.Equal("未加入公会", game.Text(Team + "/Guild"));
                Assert.True(Launcher.IsShown(Team + "/Heros/Hero0/Icon"));
            }
        }

        [Fact]
        public void Arena_buy_a_ticket_when_the_tries_are_used_up()
        {
            using (var game = new Game())
            {
                // Five arena plays today use every try, so the board shows 0/5 and offers the
                // ticket button.
                lock (game.Server.State.Sync)
                    Player(game)["Today"]["Arena_Played"] = 5;
                game.EnterGame();
                OpenArena(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/TicketButton")));
                Assert.Equal("0/5", game.Text(Arena + "/FightTimes"));

                Launcher.Press(Arena + "/TicketButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                // StartsWith checks only the notice's first sentence, the count of today's
                // purchases, and not the price text after it.
                Assert.StartsWith("这是您今天第1次购买门票。", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OKButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("竞技场门票购买成功", game.Text("UI/Load/TextTip/Text"));
                Assert.True(game.RunUntil(() => game.Text(Arena + "/FightTimes") == "5/5"));
                // After the purchase, the tries return to 5/5 and gems end at 450; the server
                // counts one Arena_BuyTicket today and holds the same 450 in item 2.
                Assert.Equal("450", game.Text("UI/Menu/TopBoard/Gem"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)Player(game)["Today"]["Arena_BuyTicket"]);
                    Assert.Equal(450, (int)Player(game)["Bag"]["2"]);
                }
            }
        }

        [Fact]
        public void Arena_reset_the_cooldown_with_gems()
        {
            using (var game = new Game())
            {
                // A LastTime 60 seconds before now keeps the fight cooldown running, so the board
                // shows ResetButton and the NextTime countdown.
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = new JsonObject { ["LastTime"] = GameServer.ServerState.Now - 60 };
                game.EnterGame();
                OpenArena(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/ResetButton") && Launcher.IsShown(Arena + "/NextTime")));
                // The reset's price shows as 50, and the server's gems end at 450 after it.
                Assert.Equal("50", game.Text(Arena + "/Diamond/Num"));

                Launcher.Press(Arena + "/ResetButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Launcher.Press(Notice + "/OKButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("战斗CD重置成功", game.Text("UI/Load/TextTip/Text"));
                Assert.True(game.RunUntil(() => !Launcher.IsShown(Arena + "/NextTime") && Launcher.IsShown(Arena + "/ChangeButton")));
                lock (game.Server.State.Sync)
                {
                    // The reset writes LastTime 0 on the server, and the board drops NextTime and
                    // shows ChangeButton again.
                    Assert.Equal(0, (long)Player(game)["Arena"]["LastTime"]);
                    Assert.Equal(450, (int)Player(game)["Bag"]["2"]);
                }
            }
        }

        [Fact]
        public void Team_setup_adds_a_hero_and_saves_the_arena_defence_team()
        {
            const string Prepare = "UI/Menu/FightPrepareBoard";
            using (var game = new Game())
            {
                // The saved team holds only hero 1001, so the board's second hero slot has no
                // icon.
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Team\": [1001]}");
                game.EnterGame();
                OpenArena(game);
                Assert.False(Launcher.IsShown(Arena + "/Team/Hero1/Icon"));

                Launcher.Press(Arena + "/DefenceButton");
                // The prepare board opened from DefenceButton lists both heroes, marks only the
                // saved one as Selected and labels its save button as saving changes.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1002")));
                Assert.Equal("保存修改", game.Text(Prepare + "/SaveButton/Label"));
                Assert.True(Launcher.IsShown(Prepare + "/Heros/List/1001/Selected"));
                Assert.False(Launcher.IsShown(Prepare + "/Heros/List/1002/Selected"));

                // A press on 1002 selects it at once; no wait is needed before the check.
                Launcher.Press(Prepare + "/Heros/List/1002");
                Assert.True(Launcher.IsShown(Prepare + "/Heros/List/1002/Selected"));
                Launcher.Press(Prepare + "/SaveButton");

                // Saving returns to the arena menu, and its second hero slot now has an icon.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Arena && Launcher.IsShown(Arena + "/Team/Hero1/Icon")));
                // The server stores the team padded to three slots, with null in the empty third.
                lock (game.Server.State.Sync)
                    Assert.Equal("[1001,1002,null]", Player(game)["Arena"]["Team"].ToJsonString());
            }
        }

        [Fact]
        public void Arena_defence_team_of_the_combo_heroes_gets_their_combo_skill_saved()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Hero 1003 is a deep copy of 1002's record with its ID changed, so all three
                    // team entries refer to hero records on the server.
                    Player(game)["Hero"]["1003"] = Player(game)["Hero"]["1002"].DeepClone();
                    Player(game)["Hero"]["1003"]["ID"] = 1003;
                    Player(game)["Arena"] = JsonNode.Parse("{\"Team\": [1001, 1002, 1003]}");
                }
                game.EnterGame();
                OpenArena(game);
                // Nothing is pressed: opening the arena board is enough for ComboSkill 1 to be
                // saved on the server. The value is polled under the lock, with 5 as RunUntil's
                // limit. The (int?) cast reads a missing ComboSkill as null, so the poll goes on
                // instead of throwing until the value appears.
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                        return (int?)Player(game)["Arena"]["ComboSkill"] == 1;
                }, 5));
            }
        }

        private const string Conquest = "UI/Menu/ConquestBoard";

        [Fact]
        public void Conquest_board_shows_the_current_floor_and_reset_returns_to_the_first()
        {
            using (var game = new Game())
            {
                // Item 5 at 80 is the conquest coin count the coin bar shows. VIP level 3 with 600
                // paid gems gives one reset, where the next test's unseeded player has none.
                // Current 1 with floor 1's state at 2 brings the board up on the later floor,
                // which the reset takes back to the first.
                lock (game.Server.State.Sync)
                {
                    Player(game)["Bag"]["5"] = 80;
                    Player(game)["Player"]["VipLevel"] = 3;
                    Player(game)["Player"]["VipPaidGem"] = 600;
                    Player(game)["Conquest"] = JsonNode.Parse("{\"Current\": 1, \"States\": {\"1\": 2}}");
                }
                game.EnterGame();

                Game.Tap("Conquest");
                // Waits for a non-empty Level label, so the three reads below see the loaded
                // floor.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest) && game.Text(Conquest + "/Level") != ""));
                Assert.Equal("第二阶", game.Text(Conquest + "/Level"));
                Assert.Equal("远古守卫2", game.Text(Conquest + "/Enemy/Nickname"));
                Assert.Equal("1", game.Text(Conquest + "/ResetTimes"));

                // Reset asks on the Panel0 notice before anything changes; only OK goes on.
                Launcher.Press(Conquest + "/ResetButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("是否重置远古遗迹？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OKButton");

                // After the reset, the floor label and the guard name go back together and
                // ResetTimes drops from 1 to 0. The server counts one Conquest_Reset today and
                // keeps Current at 1.
                Assert.True(game.RunUntil(() => game.Text(Conquest + "/Level") == "第一阶" && game.Text(Conquest + "/Enemy/Nickname") == "远古守卫1"));
                Assert.Equal("0", game.Text(Conquest + "/ResetTimes"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)Player(game)["Today"]["Conquest_Reset"]);
                    Assert.Equal(1, (int)Player(game)["Conquest"]["Current"]);
                }

                // its store sells for the conquest coins
                Assert.Equal("80", game.Text(Conquest + "/CoinBar/Coin"));
                // Waits for the conquest store menu and its two listed items before reading the
                // store's title.
                Launcher.Press(Conquest + "/StoreButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ConquestStore && StoreBoard.instance.scrollContent.getItemList().Length == 2));
                Assert.Equal("远征商店", game.Text(Store + "/Title"));
            }
        }

        [Fact]
        public void Conquest_reset_without_resets_left_points_to_vip()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Conquest");
                // A player without the VIP seeding opens on the first floor with 0 resets.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest) && game.Text(Conquest + "/Level") == "第一阶"));
                Assert.Equal("0", game.Text(Conquest + "/ResetTimes"));

                Launcher.Press(Conquest + "/ResetButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Launcher.Press(Notice + "/OKButton");

                // The confirmed reset is refused with a second notice pointing to VIP; the wait
                // matches the text because both notices use the same path. No Conquest_Reset entry
                // is written.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice) && game.Text(Notice + "/Text") == "重置次数不足，提升VIP等级增加重置次数。"));
                lock (game.Server.State.Sync)
                    Assert.Null(Player(game)["Today"]["Conquest_Reset"]);
            }
        }

        [Fact]
        public void Elite_level_reset_with_gems_restores_the_tries()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Player"]["Level"] = 3; // the elite chapter opens at level 3
                    Player(game)["Player"]["VipLevel"] = 2;
                    Player(game)["Player"]["VipPaidGem"] = 300;
                    // The three normal levels of chapter one and elite level 1101 are all at three
                    // stars, and three plays of 1101 today use up its tries, so the multi-sweep
                    // button reads as unable to sweep.
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}, \"102\": {\"ClearRank\": 3}, \"103\": {\"ClearRank\": 3}, \"1101\": {\"ClearRank\": 3}}");
                    Player(game)["Today"]["Campaign_1101_Played"] = 3;
                }
                game.EnterGame();
                OpenAdventure(game);

                // The Elite tag switches the right side to the elite chapter in place, hence the
                // wait on SectionName.
                Launcher.Press(Adventure + "/Tags/Elite");
                Assert.True(game.RunUntil(() => game.Text(Adventure + "/Right/SectionName") == "精英 第一章"));
                Assert.Equal("精英1-1 巨魔巢穴", game.Text(Adventure + "/Right/Levels/Level0/Title"));
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Assert.Equal("无法扫荡", game.Text(LevelInfo + "/MultiSweepButton/Label"));

                // BuyCountButton offers the reset; the Panel1 notice names today's first reset and
                // its price of 50 gems.
                Launcher.Press(LevelInfo + "/BuyCountButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/NoticeDialog")));
                Assert.Equal("这是您今天第1次重置该关卡。\n是否要支付 50 钻石重置挑战次数？", game.Text("UI/Dialog/Panel1/NoticeDialog/Text"));
                Launcher.Press("UI/Dialog/Panel1/NoticeDialog/OKButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("重置成功", game.Text("UI/Load/TextTip/Text"));
                // The client's level record shows 3 tries again as soon as the tip appears. On the
                // server, Campaign_1101_Played goes back to 0, Campaign_ResetElite_1101 counts 1
                // and gems end at 450.
                Assert.Equal(3, ((CampaignInfo)UIInfo.BattleLevel).RemainPlayTimes);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(0, (int)Player(game)["Today"]["Campaign_1101_Played"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["Campaign_ResetElite_1101"]);
                    Assert.Equal(450, (int)Player(game)["Bag"]["2"]);
                }
            }
        }

        private const string Mine = "UI/Menu/MineBoard";

        [Fact]
        public void Mine_map_page_lists_the_mines_and_their_owners()
        {
            using (var game = new Game())
            {
                game.EnterGame();

                Game.Tap("Mine");
                // Waits for MineName to be filled, the page data the checks below read.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mine) && game.Text(Mine + "/MineName") != ""));
                Assert.Equal("第一矿区", game.Text(Mine + "/MineName"));
                Assert.Equal("铁矿", game.Text(Mine + "/Mines/Mine0/Name"));
                Assert.Equal("银矿", game.Text(Mine + "/Mines/Mine1/Name"));
                // Mine1's owner shows with a zone suffix after the name, while Mine0 has no owner
                // and its Owner node is hidden.
                Assert.Equal("铁壁[s1_1区]", game.Text(Mine + "/Mines/Mine1/OwnerName"));
                Assert.False(Launcher.IsShown(Mine + "/Mines/Mine0/Owner"));
                // The My panel shows the no-mine text, as the player holds none.
                Assert.Equal("未占领任何矿场", game.Text(Mine + "/My/Name"));

                // every mine slot on the page holds a mine, and a press on each opens its dialog
                var thrown = HeroTests.Logged(UnityEngine.LogType.Exception, () =>
                {
                    // Goes through the Mines node's direct children in turn; each must have a
                    // name. Depending on whether the mine is held, a press opens either the held
                    // or the empty mine dialog.
                    foreach (UnityEngine.Transform mine in game.Find(Mine + "/Mines").transform)
                    {
                        Assert.NotEqual("", game.Text(Mine + "/Mines/" + mine.name + "/Name"));
                        Launcher.Press(Mine + "/Mines/" + mine.name);
                        Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/MineInfoDialog") || Launcher.IsShown("UI/Dialog/Panel0/MineEmptyInfoDialog")));
                        // Game.Back takes a dialog name, so the name is picked from whichever of
                        // the two dialogs is shown.
                        Game.Back(Launcher.IsShown("UI/Dialog/Panel0/MineInfoDialog") ? "MineInfoDialog" : "MineEmptyInfoDialog");
                        // The next press waits until no dialog is open, so it does not reach the
                        // board while the last dialog is still up.
                        Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.None));
                    }
                });
                // HeroTests.Logged gathers the exception logs raised inside the loop; an empty
                // result means no mine dialog threw, even where every assertion passed.
                Assert.Empty(thrown);

                // the page arrows turn the map's pages (the page's fade ends before the next turn)
                Assert.True(game.RunUntil(() => !MinePageController.Ins.IsTweenAlphaActive));
                Launcher.Press(Mine + "/Pages/NextButton");
                Assert.True(game.RunUntil(() => game.Text(Mine + "/MineName") == "第二矿区"));
                // The second page shows PreButton, which turns back to the first.
                Assert.True(Launcher.IsShown(Mine + "/Pages/PreButton"));
                Assert.True(game.RunUntil(() => !MinePageController.Ins.IsTweenAlphaActive));
                Launcher.Press(Mine + "/Pages/PreButton");
                Assert.True(game.RunUntil(() => game.Text(Mine + "/MineName") == "第一矿区"));
                // Back on the first page, Mine1 shows the same owner as on the first visit.
                Assert.Equal("铁壁[s1_1区]", game.Text(Mine + "/Mines/Mine1/OwnerName"));

                // With no mine held, the collect press is answered by a tip and nothing else.
                Launcher.Press(Mine + "/CollectButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("当前无资源可收取", game.Text("UI/Load/TextTip/Text"));

                Launcher.Press(Mine + "/RuleButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.MineRule));
                // The rule dialog's first output row is 600 an hour, the rate the collect test
                // reaches after one hour held.
                Assert.Equal("600/小时", game.Text("UI/Dialog/Panel0/MineRuleDialog/Outputs/0"));
                Assert.Equal("1-10 级", game.Text("UI/Dialog/Panel0/MineRuleDialog/Levels/0"));
                Assert.Equal("11-20 级", game.Text("UI/Dialog/Panel0/MineRuleDialog/Levels/1"));
                Game.Back("MineRuleDialog");

                // its store, the mine shop
                Launcher.Press(Mine + "/StoreButton");
                // The mine store opens under MenuType.NormalStore, so UIInfo.ShowShopType is what
                // marks it as ShopType.Mine; the wait also needs its two items.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.NormalStore && StoreBoard.instance != null && StoreBoard.instance.scrollContent.getItemList().Length == 2));
                Assert.Equal("矿场商店", game.Text(Store + "/Title"));
                Assert.Equal(ShopType.Mine, UIInfo.ShowShopType);
            }
        }

        [Fact]
        public void Mine_collect_the_income_of_the_own_mine()
        {
            using (var game = new Game())
            {
                // The mine was taken an hour ago and runs for two (EndTime is start + 7200), so
                // one hour's output has piled up.
                long start = GameServer.ServerState.Now - 3600;
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Root["Mines"]["111"] = JsonNode.Parse("{\"Level\": 1, \"Player\": {\"ID\": \"10001\", \"AvatarID\": 1, \"Nickname\": \"测试玩家\", \"Level\": 1}, \"StartTime\": " + start + ", \"EndTime\": " + (start + 7200) + "}");
                    // The player's Mine entry points to mine 111, whose record in the world's
                    // Mines gives it to player 10001.
                    Player(game)["Mine"] = JsonNode.Parse("{\"ID\": 111}");
                }
                game.EnterGame();
                Game.Tap("Mine");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mine) && game.Text(Mine + "/My/Name") == "铁矿"));
                // One hour at 600 an hour gives the 600 shown.
                Assert.Equal("600", game.Text(Mine + "/My/NowResource"));

                Launcher.Press(Mine + "/CollectButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Contains("600", game.Text("UI/Load/TextTip/Text"));
                // AllResource shows the bag's total after an x; the server's item 7 holds the same
                // 600.
                Assert.True(game.RunUntil(() => game.Text(Mine + "/My/AllResource") == "x600"));
                lock (game.Server.State.Sync)
                    Assert.Equal(600, (int)Player(game)["Bag"]["7"]);

                // Pressing the own mine panel opens the held-mine dialog, with the owner's
                // nickname taken from the mine record.
                Launcher.Press(Mine + "/My");
                const string Info = "UI/Dialog/Panel0/MineInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info) && game.Text(Info + "/Owner/Name") != ""));
                Assert.Equal("铁矿", game.Text(Info + "/Mine/Name"));
                Assert.Equal("测试玩家", game.Text(Info + "/Owner/Name"));
            }
        }

        [Fact]
        public void Mine_defence_team_keeps_the_empty_place_between_its_heroes()
        {
            using (var game = new Game())
            {
                long start = GameServer.ServerState.Now - 3600;
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Root["Mines"]["111"] = JsonNode.Parse("{\"Level\": 1, \"Player\": {\"ID\": \"10001\", \"AvatarID\": 1, \"Nickname\": \"测试玩家\", \"Level\": 1}, \"StartTime\": " + start + ", \"EndTime\": " + (start + 7200) + "}");
                    // The saved defence team has a gap in the middle: 1001, then null, then 1002.
                    Player(game)["Mine"] = JsonNode.Parse("{\"ID\": 111, \"Team\": [1001, null, 1002]}");
                }
                game.EnterGame();
                Game.Tap("Mine");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mine) && game.Text(Mine + "/My/Name") == "铁矿"));
                Launcher.Press(Mine + "/My");
                const string Info = "UI/Dialog/Panel0/MineInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info) && game.Text(Info + "/Owner/Name") != ""));
                // RightButton on the own mine's dialog opens the team board for its defence team.
                Launcher.Press(Info + "/RightButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                // Saving unchanged must write back the same three slots with the gap in place, not
                // the two heroes packed together.
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip) && game.Text(Tip + "/Text") == "设置成功"));
                lock (game.Server.State.Sync)
                    Assert.Equal("[1001,null,1002]", Player(game)["Mine"]["Team"].ToJsonString());
            }
        }

        private const string Tip = "UI/Load/TextTip";

        /// <summary>
        /// Deals each enemy a million damage credited to Hero.heros[0], so every enemy present dies
        /// in one hit. The loop runs over an array copy, so it does not depend on Enemy.enemies
        /// staying the same while enemies die.
        /// </summary>
        private static void KillEnemies()
        {
            foreach (var enemy in Enemy.enemies.ToArray())
                enemy.characterHealth.Damage(1000000f, false, false, Hero.heros[0]);
        }

        /// <summary>
        /// Trial paths: the map info on Panel0, its level list on Panel1 and the level info on
        /// Panel2, unlike the campaign's LevelInfo on Panel0.
        /// </summary>
        private const string Treasure = "UI/Menu/TreasureBoard";
        private const string TrialMap = "UI/Dialog/Panel0/TrialsMapInfoDialog";
        private const string TrialLevels = "UI/Dialog/Panel1/TrialsLevelDialog";
        private const string TrialLevelInfo = "UI/Dialog/Panel2/GameLevelInfoDialog";

        /// <summary>From the supply trials' map to the first level's info, as the player goes.</summary>
        private static void OpenSupplyTrial(Game game)
        {
            Game.Tap("Treasere");
            // The first map's name is checked before the press, so a different first map fails
            // here rather than deeper in.
            Assert.True(game.RunUntil(() => Launcher.IsShown(Treasure) && game.Text(Treasure + "/Maps/Map0/Name") != ""));
            Assert.Equal("补给试炼", game.Text(Treasure + "/Maps/Map0/Name"));
            Launcher.Press(Treasure + "/Maps/Map0");
            Assert.True(game.RunUntil(() => Launcher.IsShown(TrialMap)));
            // EnterButton opens the level list; its first item is the beginner supply trial, and
            // its press opens the info dialog the callers check.
            Launcher.Press(TrialMap + "/EnterButton");
            Assert.True(game.RunUntil(() => Launcher.IsShown(TrialLevels + "/Scroll/List/TrialsLevelItem")));
            Assert.Equal("补给试炼 初级", game.Text(TrialLevels + "/Scroll/List/TrialsLevelItem/Title"));
            Launcher.Press(TrialLevels + "/Scroll/List/TrialsLevelItem");
            Assert.True(game.RunUntil(() => Launcher.IsShown(TrialLevelInfo)));
        }

        [Fact]
        public void Trials_sweep_a_three_star_trial()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Level 10 and 4995 exp put the team just below a level, so the sweep's exp
                    // brings up the team-up dialog; ClearRank 3 on trial 101 allows the sweep.
                    Player(game)["Player"]["Level"] = 10;
                    Player(game)["Player"]["Exp"] = 4995;
                    Player(game)["Trial"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                }
                game.EnterGame();
                OpenSupplyTrial(game);

                // With both of the day's tries left, the multi-sweep offers two runs, and the
                // campaign's team panel is hidden.
                Assert.Equal("扫荡2次", game.Text(TrialLevelInfo + "/MultiSweepButton/Label"));
                Assert.False(Launcher.IsShown(TrialLevelInfo + "/Team")); // the campaign's team is not the trial's
                Launcher.Press(TrialLevelInfo + "/SweepButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Sweep));
                // The sweep spends one ticket (10 to 9) and one of the chapter's two daily tries,
                // leaving RemainPlayTimes at 1.
                Assert.True(game.RunUntil(() => game.Text(TrialLevelInfo + "/SweepTicket") == "9"));
                Assert.Equal(1, Client.Trial.GetChapter(1).RemainPlayTimes);
                // 4995 + 10 exp passes level 10's 5000: level 11, its stamina reward 21 on the sweep's 80 - 6, its maximum 82
                Assert.Equal("11 95 82", TeamUp(game));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(9, (int)Player(game)["Bag"]["13"]);
                    // Trial plays are counted per chapter, Trial_1_Played for GetChapter(1), not
                    // per level 101.
                    Assert.Equal(1, (int)Player(game)["Today"]["Trial_1_Played"]);
                    // Gold is checked only as a lower bound, item 1 at 10000 + 1000 or more, not
                    // as an exact total.
                    Assert.True((int)Player(game)["Bag"]["1"] >= 10000 + 1000);
                }
            }
        }

        [Fact]
        public void Trials_refuse_entry_when_the_day_s_tries_are_used()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Player"]["Level"] = 10;
                    // Two plays today use both of chapter 1's daily tries, the same limit the
                    // sweep test leaves at 1.
                    Player(game)["Today"]["Trial_1_Played"] = 2;
                }
                game.EnterGame();
                Game.Tap("Treasere");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Treasure) && game.Text(Treasure + "/Maps/Map0/Name") != ""));
                Launcher.Press(Treasure + "/Maps/Map0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(TrialMap)));
                // The map dialog already marks the used-up tries at the end of its description,
                // before any press.
                Assert.EndsWith("(今日次数已用完)", game.Text(TrialMap + "/Describe"));

                Launcher.Press(TrialMap + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip)));
                Assert.Equal("今日次数已用完", game.Text(Tip + "/Text"));
                // The refusal keeps the level list closed: the current dialog is not TrialsLevel.
                Assert.NotEqual(DialogType.TrialsLevel, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        private static void OpenMine(Game game)
        {
            Game.Tap("Mine");
            // Waits for Mine1's owner name, so the map's mine data has loaded before any press.
            Assert.True(game.RunUntil(() => Launcher.IsShown(Mine) && game.Text(Mine + "/Mines/Mine1/OwnerName") != ""));
        }

        [Fact]
        public void Mine_occupy_an_empty_mine()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenMine(game);
                // Mine0 has no owner, so its press opens the empty mine dialog with the occupy
                // button.
                Launcher.Press(Mine + "/Mines/Mine0");
                const string Empty = "UI/Dialog/Panel0/MineEmptyInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Empty)));
                Assert.Equal("铁矿", game.Text(Empty + "/Mine/Name"));
                Launcher.Press(Empty + "/OccupyButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                // Saving the team board sends the occupation; after the reply, mine 111 is the
                // player's and one occupation is counted.
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Mine && Client.Mine.MyMine != null));
                Assert.Equal(111, Client.Mine.MyMine.ID);
                Assert.Equal(1, Client.Mine.MineOccupyTimes);
                // just taken (the reply's start time): nothing piled up yet, the safe time running
                Assert.True(game.RunUntil(() => game.Text(Mine + "/My/NowResource") == "0", 5));
                Assert.NotEqual("已结束", game.Text(Mine + "/My/SafeTime"));
                lock (game.Server.State.Sync)
                {
                    // the owner in the shape MineEnemy.InitInfo reads, from the zone logged in to
                    Assert.Equal("10001", game.Server.State.Root["Mines"]["111"]["Player"]["Player"]["ID"].ToString());
                    Assert.Equal(1, (int)game.Server.State.Root["Mines"]["111"]["Player"]["ZoneID"]);
                    Assert.Equal(111, (int)Player(game)["Mine"]["ID"]);
                    // The team saved from the board is padded to three slots, with null last.
                    Assert.Equal("[1001,1002,null]", Player(game)["Mine"]["Team"].ToJsonString());
                    // robbed twice while the hour passes
                    game.Server.State.Root["Mines"]["111"]["RobCount"] = 2;
                }
                // The server's and the client's clocks move forward together by an hour, so both
                // sides count the same hour of output and robs.
                GameServer.ServerState.ClockShift += 3600;
                Client.System.TimeOffset += 3600;

                // an hour of iron (600) less the two robs of its attack rate (60, then 54 of the 540 left)
                Assert.True(game.RunUntil(() => game.Text(Mine + "/My/NowResource") == "600"));
                Launcher.Press(Mine + "/CollectButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip)));
                // The tip's collected 486 and lost 114 add up to the 600 shown; the collected
                // amount is wrapped in the green color tags, and the rob count and loss in the red
                // ones.
                Assert.Equal("成功收取 " + UIData.StrColorBrightGreen + "486" + UIData.StrColorEnd + " 个魔晶石，被抢夺 " + UIData.StrColorLightRed + "2" + UIData.StrColorEnd
                    + " 次，损失 " + UIData.StrColorLightRed + "114" + UIData.StrColorEnd + " 个魔晶石", game.Text(Tip + "/Text"));
                // AllResource then shows x486, the bag's new total, as item 7 held none before.
                Assert.True(game.RunUntil(() => game.Text(Mine + "/My/AllResource") == "x486"));

                Launcher.Press(Mine + "/My");
                const string Info = "UI/Dialog/Panel0/MineInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info) && game.Text(Info + "/Owner/Name") != ""));
                // LeftButton on the held mine's dialog gives the mine up after a Panel1 notice;
                // then the client's MyMine turns null and the dialog closes.
                Launcher.Press(Info + "/LeftButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/NoticeDialog")));
                Launcher.Press("UI/Dialog/Panel1/NoticeDialog/OKButton");
                Assert.True(game.RunUntil(() => Client.Mine.MyMine == null && !Launcher.IsShown(Info)));
                Assert.True(game.RunUntil(() => game.Text(Mine + "/My/Name") == "未占领任何矿场"));
                lock (game.Server.State.Sync)
                {
                    // Giving the mine up removes mine 111 from the server's Mines, while the
                    // collected 486 stays in item 7.
                    Assert.Null(game.Server.State.Root["Mines"]["111"]);
                    Assert.Equal(486, (int)Player(game)["Bag"]["7"]);
                }
            }
        }

        [Fact]
        public void Mine_rob_an_occupied_mine_in_battle()
        {
            using (var game = new Game())
            {
                // the seeded silver mine was held for its three hours: the income up to its end, 180 minutes of silver (20 a minute)
                EnterBattleReady(game);
                // The mine info dialog for Mine1 shows the other owner, a rob label on its left
                // button, and the 540 a win takes as RobCount.
                OpenMine(game);
                Launcher.Press(Mine + "/Mines/Mine1");
                const string Info = "UI/Dialog/Panel0/MineInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info)));
                Assert.Equal("铁壁", game.Text(Info + "/Owner/Name"));
                Assert.Equal("抢 夺", game.Text(Info + "/LeftButton/Label"));
                Assert.Equal("540", game.Text(Info + "/RobCount"));
                Launcher.Press(Info + "/LeftButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");
                // Waits until the battle has started and the first arena enemy exists, so the kill
                // loop below has targets.
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && global::Game.ArenaEnemy.arenaEnemies[0] != null), "battle started");
                Assert.Equal(GameMode.Mine, Client.Game.Mode);
                Assert.Equal("铁壁", game.Text("UI/Menu/ArenaPlayBoard/Play/Team1/Name"));
                // Null slots and enemies already dead are skipped; each living one takes a million
                // damage.
                foreach (var e in global::Game.ArenaEnemy.arenaEnemies)
                {
                    if (e != null && e.characterHealth.isAlive)
                        e.characterHealth.Damage(1000000f, false, false, Hero.heros[0]);
                }

                // The mine fight ends on the arena victory screen, with 30 as the limit for the
                // win to register.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ArenaVictory, 30), "victory screen");
                // The 540 shown before the fight reaches the client's mine coin, then the server's
                // item 7.
                Assert.True(game.RunUntil(() => (int)Client.Me.MineCoin.Amount == 540));
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/ArenaVictoryBoard/Back")));
                Launcher.Press("UI/Menu/ArenaVictoryBoard/Back");
                // Back leaves the battle: GameManager.ins turns null and the mine menu returns.
                Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == MenuType.Mine), "back to the mines");
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(540, (int)Player(game)["Bag"]["7"]);
                    // The robbed mine is 112, whose RobCount becomes 1, and the day's
                    // MineAttackTimes counts this attack.
                    Assert.Equal(1, (int)game.Server.State.Root["Mines"]["112"]["RobCount"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["MineAttackTimes"]);
                }
            }
        }

        [Fact]
        public void Mine_log_lists_the_day_s_fights()
        {
            using (var game = new Game())
            {
                long now = GameServer.ServerState.Now;
                // Two log entries: a Type 0 win a minute before now, and a Type 3 loss at now
                // against a named attacker, with Count 30.
                lock (game.Server.State.Sync)
                    Player(game)["Mine"] = JsonNode.Parse("{\"Logs\": [{\"Type\": 0, \"Win\": true, \"Time\": " + (now - 60) + ", \"Level\": 1}, {\"Type\": 3, \"Win\": false, \"Time\": " + now + ", \"Nickname\": \"铁壁\", \"Level\": 1, \"Count\": 30}]}");
                game.EnterGame();
                OpenMine(game);
                Launcher.Press(Mine + "/LogButton");
                const string Log = "UI/Dialog/Panel0/MineLogDialog";
                // The list holds four children for the two entries, and the no-logs node stays
                // hidden.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log) && game.Find(Log + "/Scroll/List").transform.childCount == 4));
                Assert.False(Launcher.IsShown(Log + "/NoLogs"));
                // GetComponentsInChildren returns rows in hierarchy order. rows[0] carries the
                // date, and the newer Type 3 entry, rows[2], comes before the older Type 0 one,
                // rows[3].
                var rows = game.Find(Log + "/Scroll/List").GetComponentsInChildren<MineLogItem>();
                // The expected date is now's local date in a month-and-day format, the same form
                // the dialog shows.
                Assert.Equal(System.DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().ToString("M月d日"), rows[0].labDate.text);
                // Names and counts in the log text are wrapped in NGUI color tags, a [FFC800]
                // before and [-] after.
                Assert.Equal("防御[FFC800]铁壁[-]的进攻失败，失去[FFC800]30[-]个魔晶石", rows[2].labLog.text);
                Assert.Equal("成功占领[FFC800]铁矿[-]级矿场", rows[3].labLog.text);
            }
        }

        [Fact]
        public void Glory_open_the_chest_of_today_s_fights()
        {
            const string Chests = "UI/Menu/GloryBoard/Integral/Chests";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Three fights today with a 2000 score unlock chest index 1, while index 2
                    // stays locked.
                    Player(game)["Glory"] = JsonNode.Parse("{\"Score\": 2000, \"HistoryScore\": 2000}");
                    Player(game)["Today"]["Glory_Played"] = 3;
                    Player(game)["Today"]["Glory_Fights"] = 3;
                }
                game.EnterGame();
                Game.Tap("Glory");
                // Waits for all three chests and the score label before the states are read.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GloryBoard") && Client.Glory.GloryChests.Count == 3 && game.Text("UI/Menu/GloryBoard/Integral/Score") != ""));
                Assert.Equal(GloryChestState.UnLocked, Client.Glory.GloryChests[1].State);
                Assert.Equal(GloryChestState.Locked, Client.Glory.GloryChests[2].State);

                // A press on a locked chest gives a tip instead of a reward.
                Launcher.Press(Chests + "/Chest2/Show");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("当前宝箱未解锁", game.Text("UI/Load/TextTip/Text"));

                // The unlocked chest opens the GetItem dialog, with 10 as the limit for the reply.
                Launcher.Press(Chests + "/Chest1/Show");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem, 10));
                Assert.Equal("恭喜获得", GetItemDialog.instance.labTitle.text);
                Assert.True(game.RunUntil(() => GetItemDialog.instance.transform.Find("List").childCount > 0));
                UnityEngine.GameObject reward = GetItemDialog.instance.transform.Find("List").GetChild(0).gameObject;
                // Pressing the first reward down opens its item tip, which names gold; releasing
                // it returns to the GetItem dialog.
                UICamera.Notify(reward, "OnPress", true);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.ItemInfoTip));
                Assert.Equal("金币", UnityEngine.Object.FindObjectOfType<ItemInfoTipDialog>().itemIcon.labName.text);
                UICamera.Notify(reward, "OnPress", false);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                // OKButton gets a click notification directly, which closes the dialog.
                UICamera.Notify(GetItemDialog.instance.transform.Find("OKButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.None));
                // The chest is now Rewarded, and gems reach 520 on the client. The server marks
                // GloryChest_2, one above the board's index 1, and its item 2 matches.
                Assert.Equal(GloryChestState.Rewarded, Client.Glory.GloryChests[1].State);
                Assert.Equal(520, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    Assert.True((bool)Player(game)["Today"]["GloryChest_2"]);
                    Assert.Equal(520, (int)Player(game)["Bag"]["2"]);
                }
            }
        }

        [Fact]
        public void Glory_buy_a_ticket_when_the_tries_are_used_up_and_the_chests_earned_stay_open()
        {
            const string Board = "UI/Menu/GloryBoard";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Glory"] = JsonNode.Parse("{\"Score\": 2000, \"HistoryScore\": 2000}");
                    // Five plays and five fights today use up the tries while counting five fights
                    // toward the chests.
                    Player(game)["Today"]["Glory_Played"] = 5;
                    Player(game)["Today"]["Glory_Fights"] = 5;
                }
                game.EnterGame();
                Game.Tap("Glory");
                // Waits for the tries label and the client's glory team before the map press.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Board) && game.Text(Board + "/Integral/Times") != "" && Client.Glory.Team != null));
                Assert.Equal("今日剩余次数：0/5", game.Text(Board + "/Integral/Times"));

                // With no tries left, the map press asks whether to buy a ticket. OK then brings
                // up the purchase notice, whose text the next wait matches, as both use the same
                // Notice path.
                Launcher.Press(Board + "/Rank/Map");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("挑战次数已用完，是否购买荣耀场门票？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OKButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice) && game.Text(Notice + "/Text").StartsWith("这是您今天第1次购买门票。")));
                Launcher.Press(Notice + "/OKButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("荣耀战场门票购买成功", game.Text("UI/Load/TextTip/Text"));
                // The ticket brings the tries back to 5/5 and Prepare stays hidden. The server
                // resets Glory_Played to 0, counts one Glory_BuyTimes and leaves 450 gems.
                Assert.True(game.RunUntil(() => game.Text(Board + "/Integral/Times") == "今日剩余次数：5/5"));
                Assert.False(Launcher.IsShown(Board + "/Rank/Prepare"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)Player(game)["Today"]["Glory_BuyTimes"]);
                    Assert.Equal(0, (int)Player(game)["Today"]["Glory_Played"]);
                    Assert.Equal(450, (int)Player(game)["Bag"]["2"]);
                }

                // the day's five fights still open the 5-fight chest
                Assert.Equal(GloryChestState.UnLocked, Client.Glory.GloryChests[2].State);
                // Glory_Fights stays at 5, so the 5-fight chest still opens after the purchase,
                // and it lifts gems from 450 to 500.
                Launcher.Press(Board + "/Integral/Chests/Chest2/Show");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem, 10));
                Assert.Equal("恭喜获得", GetItemDialog.instance.labTitle.text);
                lock (game.Server.State.Sync)
                    Assert.Equal(500, (int)Player(game)["Bag"]["2"]);
            }
        }

        [Fact]
        public void Glory_claimed_chest_and_bought_tickets_at_the_VIP_limit_are_refused()
        {
            const string Board = "UI/Menu/GloryBoard";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // A 990 score, five plays, one ticket already bought today and GloryChest_1
                    // already claimed.
                    Player(game)["Glory"] = JsonNode.Parse("{\"Score\": 990, \"HistoryScore\": 990}");
                    Player(game)["Today"]["Glory_Played"] = 5;
                    Player(game)["Today"]["Glory_BuyTimes"] = 1;
                    Player(game)["Today"]["GloryChest_1"] = true;
                }
                game.EnterGame();
                Game.Tap("Glory");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Board) && Client.Glory.GloryChests.Count == 3 && Client.Glory.Team != null));
                // the bronze grade has one chest
                Assert.False(Launcher.IsShown(Board + "/Integral/Chests/Chest1/Show"));
                Assert.True(Launcher.IsShown(Board + "/Integral/Chests/Chest1/Locked"));

                // Chest0 is the server's GloryChest_1, already true, so its press is refused with
                // a tip.
                Launcher.Press(Board + "/Integral/Chests/Chest0/Show");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("当前奖励已领取", game.Text("UI/Load/TextTip/Text"));

                // With a ticket already bought today, the no-tries notice points to VIP instead of
                // offering another ticket, and Prepare stays hidden.
                Launcher.Press(Board + "/Rank/Map");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("挑战次数已用完，是否查看VIP？", game.Text(Notice + "/Text"));
                Assert.False(Launcher.IsShown(Board + "/Rank/Prepare"));
            }
        }

        private const string Mercenary = "UI/Menu/MercenaryBoard";

        [Fact]
        public void Mercenary_send_a_hero_away_for_an_hour()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Hero 1001 is raised to level 10, and item 19 at 100 is the energy the board
                    // shows.
                    Player(game)["Hero"]["1001"]["Level"] = 10;
                    Player(game)["Bag"]["19"] = 100;
                }
                game.EnterGame();
                Game.Tap("Mercenary");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mercenary + "/StartButton")));
                Assert.Equal("100", game.Text(Mercenary + "/Energy"));

                Launcher.Press(Mercenary + "/StartButton");
                const string Team = "UI/Menu/MercenaryTeamBoard";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team + "/Left/List/1001")));
                Assert.Equal(1, game.Find(Team + "/Left/List").transform.childCount); // only heroes of level 10 may go
                Launcher.Press(Team + "/Left/List/1001");
                Assert.Equal(1, game.Find(Team + "/Right/List").transform.childCount);
                Launcher.Press(Team + "/SaveButton");

                const string Time = "UI/Dialog/Panel0/MercenaryTimeDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Time)));
                // Six presses of AddButton bring the time to one hour and the cost to 60 of the
                // 100 energy.
                for (int i = 0; i < 6; i++)
                    Launcher.Press(Time + "/AddButton");
                Assert.Equal("1小时0分钟", game.Text(Time + "/Time"));
                Assert.Equal("60/100", game.Text(Time + "/Energy"));
                Launcher.Press(Time + "/OkButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("成功派出佣兵", game.Text("UI/Load/TextTip/Text"));
                // After sending, energy reads 40 (100 - 60), and the board shows EndWorkButton and
                // the working hero in Hero0.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mercenary + "/EndWorkButton") && game.Text(Mercenary + "/Energy") == "40"));
                Assert.True(Launcher.IsShown(Mercenary + "/Heros/Hero0"));
                Assert.True(Client.Mercenary.IsWorkingHero(1001));
                lock (game.Server.State.Sync)
                {
                    // The server's first job holds the team padded to three slots and 3600 seconds
                    // between StartTime and EndTime, with 40 energy left in item 19.
                    var sent = Player(game)["Mercenary"][0];
                    Assert.Equal("[1001,null,null]", sent["Team"].ToJsonString());
                    Assert.Equal(3600, (long)sent["EndTime"] - (long)sent["StartTime"]);
                    Assert.Equal(40, (int)Player(game)["Bag"]["19"]);
                }
            }
        }

        [Fact]
        public void Mercenary_collect_the_pay_when_the_heroes_are_back()
        {
            using (var game = new Game())
            {
                long now = GameServer.ServerState.Now;
                // The job started two hours ago and ended an hour ago, so the board offers
                // GetRewardButton instead of StartButton.
                lock (game.Server.State.Sync)
                    Player(game)["Mercenary"] = JsonNode.Parse("[{\"ID\": 1, \"Team\": [1001], \"BattlePoint\": 100, \"StartTime\": " + (now - 7200) + ", \"EndTime\": " + (now - 3600) + "}]");
                game.EnterGame();
                Game.Tap("Mercenary");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mercenary + "/GetRewardButton")));
                Assert.False(Launcher.IsShown(Mercenary + "/StartButton"));

                Launcher.Press(Mercenary + "/GetRewardButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("佣兵薪资奖励", UIInfo.GetItemDialogTitle);
                // The hour of work with BattlePoint 100 pays 600 gold; gold reaches 10600 on
                // client and server, and the job leaves the server's list.
                Assert.Equal(600, (int)UIInfo.ShowRewardItemInfoList[0].Amount);
                Assert.True(game.RunUntil(() => (int)Client.Me.Gold.Amount == 10600));
                lock (game.Server.State.Sync)
                {
                    Assert.Empty(Player(game)["Mercenary"].AsArray());
                    Assert.Equal(10600, (int)Player(game)["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Mercenary_recall_pays_the_time_worked_and_returns_half_the_energy_left()
        {
            using (var game = new Game())
            {
                long now = GameServer.ServerState.Now;
                lock (game.Server.State.Sync)
                {
                    // Energy is set to 0, so whatever energy shows afterward is the refund. The
                    // job has run 1800 seconds and has 3630 left, which stays above 60 whole
                    // minutes while the test runs.
                    Player(game)["Bag"]["19"] = 0;
                    Player(game)["Mercenary"] = JsonNode.Parse("[{\"ID\": 1, \"Team\": [1001], \"BattlePoint\": 100, \"StartTime\": " + (now - 1800) + ", \"EndTime\": " + (now + 3630) + "}]");
                }
                game.EnterGame();
                Game.Tap("Mercenary");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Mercenary + "/EndWorkButton")));

                Launcher.Press(Mercenary + "/EndWorkButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Launcher.Press(Notice + "/OKButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                // The refund is 30 energy, half of the 60 whole minutes left. The pay is 300 gold
                // for the 30 minutes worked, half the 600 that a full hour paid in the collect
                // test.
                Assert.Equal("紧急召回获得物品：\n（紧急召回返还30点精力）", UIInfo.GetItemDialogTip);
                Assert.Equal(300, (int)UIInfo.ShowRewardItemInfoList[0].Amount);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(30, (int)Player(game)["Bag"]["19"]);
                    Assert.Equal(10300, (int)Player(game)["Bag"]["1"]);
                    Assert.Empty(Player(game)["Mercenary"].AsArray());
                }
            }
        }
    

        private const string Melee = "UI/Menu/MeleePVPBoard";

        /// <summary>From the main menu's arena building into the melee hub and the first field's team board.</summary>
        private static void OpenMeleeTeam(Game game)
        {
            // The first field's Enter is waited for and its name checked before the press.
            Game.Tap("Melee");
            Assert.True(game.RunUntil(() => Launcher.IsShown(Melee + "/Fields/List/0/Enter")), "melee fields");
            Assert.Equal("青铜角斗场", game.Text(Melee + "/Fields/List/0/Name"));
            Launcher.Press(Melee + "/Fields/List/0/Enter");
        }

        /// <summary>Into the melee hub, the first field's team board, one hero picked and the room entered.</summary>
        private static void EnterMeleeRoom(Game game)
        {
            OpenMeleeTeam(game);
            // The team board's title for the first field is checked; then hero 1001 is picked and
            // the room entered.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/MeleePVPTeamBoard/Left/List/1001")), "melee team board");
            Assert.Equal("英雄（1-30级）", game.Text("UI/Menu/MeleePVPTeamBoard/LeftTitle"));
            Launcher.Press("UI/Menu/MeleePVPTeamBoard/Left/List/1001");
            Launcher.Press("UI/Menu/MeleePVPTeamBoard/EnterButton");
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.MeleePVPRoom), "melee room");
        }

        [Fact]
        public void Melee_brawl_against_robots_from_the_hub_to_the_reward()
        {
            const string Play = "UI/Menu/MeleePVPPlayBoard/Play";
            using (var game = new Game())
            {
                // The melee room goes on to load a battle, hence EnterBattleReady.
                EnterBattleReady(game);
                EnterMeleeRoom(game);
                Assert.Equal("测试玩家", game.Text("UI/Menu/MeleePVPRoomBoard/Player0/Info/Name"));
                const string Room = "UI/Menu/MeleePVPRoomBoard";
                // The phrase list holds four entries; clicking the second sends it to the room
                // chat, closes the list and adds one chat line ending with the phrase.
                Launcher.Press(Room + "/PhraseButton");
                Assert.True(game.RunUntil(() => game.Find(Room + "/Phrases/Scroll/List").transform.childCount == 4));
                UICamera.Notify(game.Find(Room + "/Phrases/Scroll/List").transform.GetChild(1).gameObject, "OnClick", null);
                Assert.False(Launcher.IsShown(Room + "/Phrases"));
                Assert.Equal(1, game.Find(Room + "/Chat/Table").transform.childCount);
                Assert.EndsWith("我：[-]准备好了吗？", game.Find(Room + "/Chat/Table").transform.GetChild(0).GetComponent<UILabel>().text);
                // the room fills with the three robots, then the brawl loads behind the shield help
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/MeleePVPRoomBoard/Player3/Info")), "room full");
                Assert.Equal("铁壁", game.Text("UI/Menu/MeleePVPRoomBoard/Player1/Info/Name"));
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Help/HelpShield")), "shield help");
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted), "brawl started");
                Assert.False(Launcher.IsShown("UI/Help/HelpShield"));
                Assert.Equal(GameMode.MeleePVP, Client.Game.Mode);
                Assert.Equal("测试玩家", game.Text(Play + "/MyTeam/Player0/Player/Name"));
                // Two enemy players are in the brawl.
                Assert.Equal(2, FakeMeleeEnemy.pvpEnemies.Count);

                // both enemy players lose all their heroes to the knight
                Assert.True(game.RunUntil(() =>
                {
                    // Each poll damages every living enemy, so enemies that appear later die too,
                    // until the result menu opens or 60 runs out.
                    foreach (var e in FakeMeleeEnemy.pvpEnemies.ToArray())
                    {
                        if (e.characterHealth.isAlive)
                            e.characterHealth.Damage(1000000f, false, false, Hero.heros[0]);
                    }
                    return MainNGUIController.Instance.CurrentMenuType == MenuType.MeleePVPResult;
                }, 60), "result board");
                const string Result = "UI/Menu/MeleePVPResultBoard";
                // the winning side first: the teammate, then the player with all three kills (铁壁 brought two heroes, 落叶 one)
                Assert.Equal("测试玩家", game.Text(Result + "/Item1/Name"));
                Assert.Equal("3", game.Text(Result + "/Item1/Kill"));
                // The fight's score total is read before Back, for comparison with the day's high
                // score afterward.
                int total = FakeMeleePlayer.mineIns.score.Total;

                Launcher.Press(Result + "/Back");
                // Back from the result ends the battle and shows the reward dialog over the melee
                // menu.
                Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentDialogType == DialogType.MeleePVPReward), "reward dialog");
                Assert.Equal(MenuType.MeleePVP, MainNGUIController.Instance.CurrentMenuType);
                const string Reward = "UI/Dialog/Panel0/MeleePVPRewardDialog";
                // The reward shows 100 melee coins and 2000 gold; the server then holds the 100 in
                // item 4 and 12000 in item 1.
                Assert.Equal("100", game.Text(Reward + "/MeleeCoin"));
                Assert.Equal("2000", game.Text(Reward + "/Gold"));
                Assert.StartsWith(FakeMeleePlayer.mineIns.score.Score.ToString(), game.Text(Reward + "/ThisScore"));
                // This is the day's first fight, so today's high score is its total, on the client
                // and in the server's Melee_HighScore.
                Assert.Equal(total, (int)Client.Melee.TodayHighScore);
                Assert.Equal(100, (int)Client.Me.MeleeCoin.Amount);
                lock (game.Server.State.Sync)
                {
                    var today = Player(game)["Today"];
                    Assert.Equal(1, (int)today["Melee_Played"]);
                    Assert.Equal(total, (int)today["Melee_HighScore"]);
                    Assert.Equal(100, (int)Player(game)["Bag"]["4"]);
                    Assert.Equal(12000, (int)Player(game)["Bag"]["1"]);
                }
                // the team the brawl was fought with stands on the field's team board again
                Game.Back("MeleePVPRewardDialog");
                Launcher.Press(Melee + "/Fields/List/0/Enter");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/MeleePVPTeamBoard/Right/List/MeleePVPTeamListItem")), "saved team");
                // The saved hero is read from PVPTeamBoard.instance.rightList[0].
                Assert.Equal(1001, PVPTeamBoard.instance.rightList[0].Data.ID);
            }
        }
    

        [Fact]
        public void Melee_a_hero_fallen_today_cannot_enter_the_brawl()
        {
            const string Team = "UI/Menu/MeleePVPTeamBoard";
            using (var game = new Game())
            {
                // Melee_DeadHeros lists hero 1001 as fallen today; 1002 is not listed, and its
                // Dead mark stays hidden.
                lock (game.Server.State.Sync)
                    Player(game)["Today"]["Melee_DeadHeros"] = new JsonArray(1001);
                EnterBattleReady(game);
                OpenMeleeTeam(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team + "/Left/List/1001")));
                Assert.True(Launcher.IsShown(Team + "/Left/List/1001/Dead"));
                Assert.False(Launcher.IsShown(Team + "/Left/List/1002/Dead"));

                // The press on the fallen hero is refused with a tip, and rightList stays empty.
                Launcher.Press(Team + "/Left/List/1001");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("该英雄已阵亡，无法出战", game.Text("UI/Load/TextTip/Text"));
                Assert.Empty(PVPTeamBoard.instance.rightList);
                // Hiding the tip first makes the next wait see the new tip, not the one from the
                // hero press still on screen.
                Launcher.Find("UI/Load/TextTip").SetActive(false);
                Launcher.Press(Team + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("请先设置上阵英雄", game.Text("UI/Load/TextTip/Text"));
                // With no hero chosen, Enter is refused and the menu stays on the team board.
                Assert.Equal(MenuType.MeleePVPTeam, MainNGUIController.Instance.CurrentMenuType);
            }
        }

        /// <summary>
        /// The same path as Adventure: the guild campaign opens in the adventure board.
        /// </summary>
        private const string GuildAdventure = "UI/Menu/AdventureBoard";

        /// <summary>The player joins guild 1001 (a member) whose campaign stands open on chapter 201's first level.</summary>
        internal static void JoinGuildWithCampaign(Game game)
        {
            lock (game.Server.State.Sync)
            {
                // The campaign array is read by index in these tests: 0 is chapter 201, 1 the
                // current level 2101, 3 the chest claims and 5 difficulty 2; the other entries are
                // written as given.
                var guild = game.Server.State.Root["Guilds"]["1001"];
                guild["Members"]["10001"] = (int)GuildDuty.Member;
                Player(game)["Player"]["Level"] = 10;
                guild["Campaign"] = JsonNode.Parse("[201, 2101, [], [0, 0], 0, 2, " + (GameServer.ServerState.Now + 3600) + ", 3]");
                Player(game)["Player"]["Guild"] = JsonNode.Parse("{\"ID\": \"1001\", \"Name\": \"铁血军团\"}");
            }
        }

        [Fact]
        public void Guild_campaign_enter_a_level_fight_it_and_keep_the_progress()
        {
            using (var game = new Game())
            {
                JoinGuildWithCampaign(game);
                // 4995 exp sets up the team-up after the win, read through TeamUp.
                lock (game.Server.State.Sync)
                    Player(game)["Player"]["Exp"] = 4995;
                EnterBattleReady(game);
                Game.Tap("Guild");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GuildBoard/GuildBattle")));
                Launcher.Press("UI/Menu/GuildBoard/GuildBattle");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildAdventure + "/GuildRight")), "guild campaign shown");
                // Difficulty 2 and the guild chapter show, the chapter list on the left is hidden,
                // level 0 is open and level 1 is locked.
                Assert.Equal("2级", game.Text(GuildAdventure + "/GuildRight/Difficulty"));
                Assert.False(Launcher.IsShown(GuildAdventure + "/Left"));
                Assert.Equal("公会副本 巨魔巢穴", game.Text(GuildAdventure + "/Right/SectionName"));
                Assert.Equal("巨魔首领", game.Text(GuildAdventure + "/Right/Levels/Level0/Title"));
                Assert.True(Launcher.IsShown(GuildAdventure + "/Right/Levels/Level1/Locked"));

                Launcher.Press(GuildAdventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Launcher.Press(LevelInfo + "/StartButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                // Pressing Start reserves the level for this player, and the guild's
                // CampaignPrepare names 10001 until the fight ends.
                lock (game.Server.State.Sync)
                    Assert.Equal("10001", game.Server.State.Root["Guilds"]["1001"]["CampaignPrepare"]["Player"].ToString());
                // Gold is read before the fight, so the reward is checked as a difference
                // afterward.
                int gold = (int)Client.Me.Gold.Amount;
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Enemy.enemies.Count > 0), "battle started");
                KillEnemies();

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 30), "result screen");
                // The client records one fight on the current guild chapter.
                Assert.True(game.RunUntil(() => Client.Campaign.CurrentGuildChapter.battleTime == 1));
                // 4995 + 10 exp passes level 10's 5000: level 11, its stamina reward 21 on the full 80, its maximum 82
                Assert.Equal("11 101 82", TeamUp(game));
                // the gold the board shows, the battle's coins and the damage's gold, is the gold paid
                Game.Back("TeamUpDialog");
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/VictoryBoard/AddGold") == "+" + (int)Client.Game.GameInfo.Reward.GoldReward));
                int shown = (int)Client.Game.GameInfo.Reward.GoldReward;
                Assert.Equal(gold + shown, (int)Client.Me.Gold.Amount);
                lock (game.Server.State.Sync)
                    Assert.Equal(gold + shown, (int)Player(game)["Bag"]["1"]);
                Launcher.Press("UI/Menu/VictoryBoard/Back");
                Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == MenuType.Adventure), "back to the guild campaign");
                // After returning, level 1 unlocks and level 0 shows three stars.
                Assert.True(game.RunUntil(() => !Launcher.IsShown(GuildAdventure + "/Right/Levels/Level1/Locked")), "the next level opens");
                Assert.True(Launcher.IsShown(GuildAdventure + "/Right/Levels/Level0/Stars/3"));
                // the chest of the tab the board opened on: the guild campaign's first box at 3 stars
                Assert.Equal("3/3", game.Text(GuildAdventure + "/Right/StarBox/Progress"));
                // The chest pays a single item of 1000; after the board is left and opened again,
                // it aims at the next box, at 6 stars.
                Launcher.Press(GuildAdventure + "/Right/StarBox");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem), "chest opened");
                Assert.Equal(1000, (int)Assert.Single(UIInfo.ShowRewardItemInfoList).Amount);
                UICamera.Notify(GetItemDialog.instance.transform.Find("OKButton").gameObject, "OnClick", null);
                // left and opened again, the chest aims at the next box
                Launcher.Press(GuildAdventure + "/Back");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Guild));
                Launcher.Press("UI/Menu/GuildBoard/GuildBattle");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildAdventure + "/Right/StarBox")));
                Assert.Equal("3/6", game.Text(GuildAdventure + "/Right/StarBox/Progress"));
                lock (game.Server.State.Sync)
                {
                    var guild = game.Server.State.Root["Guilds"]["1001"];
                    // The server moves the current level to 2102, clears CampaignPrepare and
                    // counts one guild campaign play today.
                    Assert.Equal(2102, (int)guild["Campaign"][1]);
                    Assert.Null(guild["CampaignPrepare"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["GuildCampaign_Played"]);
                }
            }
        }

        [Fact]
        public void Limited_hero_result_calls_again()
        {
            using (var game = new Game())
            {
                long now = GameServer.ServerState.Now;
                // A limited-hero event with OnceCost 100, a one-entry pool for item 11003 and
                // CallScore 10.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["LimitHero"] = JsonNode.Parse("{\"ID\":1,\"Version\":900,\"ShowTimeBegin\":" + (now - 100) + ",\"ShowTimeEnd\":0,\"StartTime\":" + (now - 100)
                        + ",\"EndTime\":0,\"OnceCost\":100,\"TenCost\":900,\"RankReward\":[],\"Rewards\":[],\"Pool\":[[11003,5]],\"CallScore\":10}");
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/LimitHero");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/LimitHeroBoard") && game.Text("UI/Menu/LimitHeroBoard/GemCount") != ""));
                Launcher.Press("UI/Menu/LimitHeroBoard/BuyOne");
                const string Result = "UI/Dialog/Panel0/LimitHrShowDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Result + "/Down/Again")));
                Assert.Equal("再召唤一次", game.Text(Result + "/Down/Again/Label"));

                Launcher.Press(Result + "/Down/Again");

                // The second call, pressed from the result dialog's Again button, lowers GemCount
                // to 300, and the dialog shows again with one item.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/LimitHeroBoard/GemCount") == "300"));
                Assert.True(game.RunUntil(() => Launcher.IsShown(Result + "/Down/Again")));
                Assert.Equal(1, game.Find(Result + "/Items").transform.childCount);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(22, (int)Player(game)["Bag"]["11003"]);
                    // Score 20 is two calls of CallScore 10.
                    Assert.Equal(20, (int)Player(game)["LimitHero"]["Score"]);
                }
            }
        }

        [Fact]
        public void Guild_campaign_an_elder_opens_it_for_prestige_on_a_chosen_difficulty_and_every_chest_is_reached()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // The player is an elder of guild 1001 and no campaign is written here, so
                    // GuildBattle opens the difficulty dialog.
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)GuildDuty.Elder;
                    Player(game)["Player"]["Level"] = 10;
                    Player(game)["Player"]["Guild"] = JsonNode.Parse("{\"ID\": \"1001\", \"Name\": \"铁血军团\"}");
                }
                EnterBattleReady(game);
                Game.Tap("Guild");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GuildBoard/GuildBattle")));
                Launcher.Press("UI/Menu/GuildBoard/GuildBattle");
                UnityEngine.GameObject diff = null;
                // The difficulty dialog and the notice are found by name with GameObject.Find and
                // must be active; their buttons get click notifications directly.
                Assert.True(game.RunUntil(() => (diff = UnityEngine.GameObject.Find("GuildBattleDiffDialog")) != null && diff.activeInHierarchy), "difficulty dialog");
                Assert.Equal("难度2", diff.transform.Find("Level2/Label").GetComponent<UILabel>().text);

                UICamera.Notify(diff.transform.Find("Level2").gameObject, "OnClick", null);
                UnityEngine.GameObject notice = null;
                Assert.True(game.RunUntil(() => (notice = UnityEngine.GameObject.Find("NoticeDialog")) != null && notice.activeInHierarchy));
                Assert.Equal("是否花费10声望开启公会副本？", notice.transform.Find("Text").GetComponent<UILabel>().text);
                // Confirming spends 10 prestige: client and server both end at 290, and the
                // guild's campaign holds chapter 201, level 2101 and difficulty 2.
                UICamera.Notify(notice.transform.Find("OKButton").gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildAdventure + "/GuildRight")), "guild campaign shown");
                Assert.Equal("2级", game.Text(GuildAdventure + "/GuildRight/Difficulty"));
                Assert.Equal("公会副本 巨魔巢穴", game.Text(GuildAdventure + "/Right/SectionName"));
                Assert.Equal(290, (int)Client.Me.Guild.Prestige);
                lock (game.Server.State.Sync)
                {
                    var guild = game.Server.State.Root["Guilds"]["1001"];
                    Assert.Equal(290, (int)guild["Prestige"]);
                    Assert.Equal(201, (int)guild["Campaign"][0]);
                    Assert.Equal(2101, (int)guild["Campaign"][1]);
                    Assert.Equal(2, (int)guild["Campaign"][5]);
                }
                // No stars yet: 0 of the first box's 3.
                Assert.Equal("0/3", game.Text(GuildAdventure + "/Right/StarBox/Progress"));
                lock (game.Server.State.Sync) // the guild beats both levels: 6 stars
                {
                    var campaign = game.Server.State.Root["Guilds"]["1001"]["Campaign"];
                    // Moving the current level to 2102 and setting index 2 to [[]] stands for both
                    // levels beaten; the board is reopened so the client reads it again.
                    campaign[1] = 2102;
                    campaign[2] = JsonNode.Parse("[[]]");
                }
                Launcher.Press(GuildAdventure + "/Back");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Guild));
                Launcher.Press("UI/Menu/GuildBoard/GuildBattle");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildAdventure + "/Right/StarBox")));
                // Each press claims the next box: at 6 stars, the 3-star box pays 1000 and then
                // the 6-star box pays 50.
                foreach (var (progress, amount) in new[] { ("6/3", 1000), ("6/6", 50) })
                {
                    Assert.Equal(progress, game.Text(GuildAdventure + "/Right/StarBox/Progress"));
                    Launcher.Press(GuildAdventure + "/Right/StarBox");
                    Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem), "chest opened");
                    Assert.Equal(amount, (int)Assert.Single(UIInfo.ShowRewardItemInfoList).Amount);
                    UICamera.Notify(GetItemDialog.instance.transform.Find("OKButton").gameObject, "OnClick", null);
                }
                // the last box is taken: no chest is left
                Assert.False(Launcher.IsShown(GuildAdventure + "/Right/StarBox"));
            }
        }

        [Fact]
        public void Guild_campaign_not_open_a_plain_member_is_told_an_elder_opens_it()
        {
            using (var game = new Game())
            {
                JoinGuildWithCampaign(game);
                // Removing Campaign leaves the guild with none while the player stays a plain
                // member.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"].AsObject().Remove("Campaign");
                EnterBattleReady(game);
                Game.Tap("Guild");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GuildBoard/GuildBattle")));
                Launcher.Press("UI/Menu/GuildBoard/GuildBattle");

                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip)));
                Assert.Equal("需要长老及以上权限开启公会副本", game.Text(Tip + "/Text"));
                // The refusal opens no difficulty dialog, and the guild menu stays current.
                Assert.Null(UnityEngine.GameObject.Find("GuildBattleDiffDialog"));
                Assert.Equal(MenuType.Guild, MainNGUIController.Instance.CurrentMenuType);
            }
        }

        [Fact]
        public void Guild_campaign_damage_ranking_lists_the_members_by_damage()
        {
            using (var game = new Game())
            {
                JoinGuildWithCampaign(game);
                // Member 10002 has 5000 damage and the player 1200, so the player ranks second of
                // two.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["CampaignDamage"] = JsonNode.Parse("{\"10001\": 1200, \"10002\": 5000}");
                game.EnterGame();
                OpenAdventure(game);
                // The Team tag switches the adventure board to the guild campaign.
                Launcher.Press(GuildAdventure + "/Tags/Team");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildAdventure + "/GuildRight/Rank")));

                Launcher.Press(GuildAdventure + "/GuildRight/Rank");
                UnityEngine.GameObject rank = null;
                Assert.True(game.RunUntil(() => (rank = UnityEngine.GameObject.Find("GuildBattleRankDialog")) != null && rank.activeInHierarchy
                    && rank.transform.Find("Scroll/List").childCount == 2), "ranking shown");
                // The ranking lists the higher damage first: 5000 in row 0, 1200 in row 1.
                Assert.Equal("2", rank.transform.Find("RankingText").GetComponent<UILabel>().text);
                var rows = rank.transform.Find("Scroll/List");
                Assert.Equal("骑士甲", rows.GetChild(0).Find("Icon/Name").GetComponent<UILabel>().text);
                Assert.Equal("造成伤害：5000", rows.GetChild(0).GetComponent<PlayerRankingItem>().labScore.text);
                Assert.Equal("造成伤害：1200", rows.GetChild(1).GetComponent<PlayerRankingItem>().labScore.text);
            }
        }

        [Fact]
        public void Guild_campaign_chapter_chest_is_claimed_when_the_score_reaches_it()
        {
            using (var game = new Game())
            {
                JoinGuildWithCampaign(game);
                // Current level 2102 means 2101 is beaten, so the first box's 3 stars are reached
                // and CanGet shows.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["Campaign"][1] = 2102;
                game.EnterGame();
                int gold;
                // Gold is read after entering and before the claim, so the check is a difference
                // of 1000.
                lock (game.Server.State.Sync)
                    gold = (int)Player(game)["Bag"]["1"];
                OpenAdventure(game);
                Launcher.Press(GuildAdventure + "/Tags/Team");
                Assert.True(game.RunUntil(() => game.Text(GuildAdventure + "/Right/StarBox/Progress") == "3/3"));
                Assert.True(Launcher.IsShown(GuildAdventure + "/Right/StarBox/CanGet"));

                Launcher.Press(GuildAdventure + "/Right/StarBox");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("恭喜获得", GetItemDialog.instance.labTitle.text);
                Assert.Equal("3/6", game.Text(GuildAdventure + "/Right/StarBox/Progress"));
                Assert.False(Launcher.IsShown(GuildAdventure + "/Right/StarBox/CanGet"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(gold + 1000, (int)Player(game)["Bag"]["1"]);
                    // The claim writes 1 into the first entry of index 3, and the box moves on to
                    // 3/6.
                    Assert.Equal(1, (int)game.Server.State.Root["Guilds"]["1001"]["Campaign"][3][0]);
                }
            }
        }

        [Fact]
        public void Guild_campaign_level_held_by_another_member_shows_who_prepares()
        {
            using (var game = new Game())
            {
                JoinGuildWithCampaign(game);
                // CampaignPrepare names player 10002 with State 2, which holds the level for
                // another member.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Guilds"]["1001"]["CampaignPrepare"] = JsonNode.Parse("{\"Player\": \"10002\", \"State\": 2, \"Time\": " + GameServer.ServerState.Now + "}");
                game.EnterGame();
                OpenAdventure(game);
                Launcher.Press(GuildAdventure + "/Tags/Team");
                Assert.True(game.RunUntil(() => game.Text(GuildAdventure + "/Right/Levels/Level0/Title") == "巨魔首领"));
                Assert.False(Launcher.IsShown(GuildAdventure + "/Left"));

                Launcher.Press(GuildAdventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Launcher.Press(LevelInfo + "/StartButton");

                // Start is refused with a tip; the info dialog shows the preparing member and
                // their state, and the menu stays on the adventure board.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip)));
                Assert.Equal("其他玩家正在准备，请稍后再试", game.Text(Tip + "/Text"));
                Assert.True(Launcher.IsShown(LevelInfo + "/Player"));
                Assert.Equal("准备中", game.Text(LevelInfo + "/Player/State"));
                Assert.Equal("骑士甲", game.Text(LevelInfo + "/Player/Icon/Name"));
                Assert.Equal(MenuType.Adventure, MainNGUIController.Instance.CurrentMenuType);
                // The hold still names 10002 after the refusal.
                lock (game.Server.State.Sync)
                    Assert.Equal("10002", game.Server.State.Root["Guilds"]["1001"]["CampaignPrepare"]["Player"].ToString());
            }
        }
    }
}
