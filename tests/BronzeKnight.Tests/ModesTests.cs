using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public class ModesTests
    {
        private const string Adventure = "UI/Menu/AdventureBoard";
        private const string LevelInfo = "UI/Dialog/Panel0/GameLevelInfoDialog";
        private const string Sweep = "UI/Dialog/Panel1/SweepDialog";

        private static JsonObject Player(Game game)
        {
            return game.Server.State.Players["10001"].AsObject();
        }

        private static void OpenAdventure(Game game)
        {
            UIInfo.BattleLevel = null; // a fresh process has no level chosen
            MenuRootController.instance.ShowMenu(MenuType.Adventure);
            Assert.True(game.RunUntil(() => Launcher.IsShown(Adventure) && game.Text(Adventure + "/Right/Levels/Level0/Title") != ""));
        }

        [Fact]
        public void Adventure_map_shows_chapters_levels_and_stars()
        {
            using (var game = new Game())
            {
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
                Assert.Equal("第一章 青铜之路", game.Find(Adventure + "/Left/List").transform.GetChild(0).Find("Name").GetComponent<UILabel>().text);

                Launcher.Press(Adventure + "/Right/Levels/Level2");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("此关卡尚未解锁", game.Text("UI/Load/TextTip/Text"));
            }
        }

        [Fact]
        public void Sweep_a_three_star_level_with_a_sweep_ticket()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                game.EnterGame();
                OpenAdventure(game);

                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Assert.Equal("10", game.Text(LevelInfo + "/SweepTicket"));
                Launcher.Press(LevelInfo + "/SweepButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Sweep && Launcher.IsShown(Sweep + "/Part2")));
                Assert.Equal("第一战", game.Text(Sweep + "/Part0/List/SweepItem(Clone)/Title"));
                Assert.True(game.RunUntil(() => game.Text(LevelInfo + "/SweepTicket") == "9"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(9, (int)Player(game)["Bag"]["13"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["Campaign_101_Played"]);
                    Assert.Equal(56, (int)Player(game)["Stamina"]["Value"]);
                }
                Assert.Equal(56, Client.Me.Stamina.NowValue);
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
                    Player(game)["Bag"].AsObject().Remove("13");
                }
                game.EnterGame();
                OpenAdventure(game);
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Assert.Equal("0", game.Text(LevelInfo + "/SweepTicket"));

                Launcher.Press(LevelInfo + "/SweepButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/NoticeDialog")));
                Assert.Equal("是否支付1钻石扫荡关卡1次？", game.Text("UI/Dialog/Panel1/NoticeDialog/Text"));
                Launcher.Press("UI/Dialog/Panel1/NoticeDialog/OK");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Sweep));
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "499"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(499, (int)Player(game)["Bag"]["2"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["Campaign_101_Played"]);
                }
            }
        }

        [Fact]
        public void Sweep_needs_three_stars()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 2}}");
                game.EnterGame();
                OpenAdventure(game);

                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Launcher.Press(LevelInfo + "/SweepButton");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("需要先完成普通模式三星", game.Text("UI/Load/TextTip/Text"));
                lock (game.Server.State.Sync)
                    Assert.Equal(10, (int)Player(game)["Bag"]["13"]);
            }
        }

        private const string Arena = "UI/Menu/ArenaBoard";
        private const string Notice = "UI/Dialog/Panel0/NoticeDialog";

        private static void OpenArena(Game game)
        {
            UIInfo.CanUpdateEnemy = true; // what the main menu's arena button does
            MenuRootController.instance.ShowMenu(MenuType.Arena, true, 1);
            Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/Enemys/Enemy0/Active") && !UIInfo.CanUpdateEnemy));
        }

        [Fact]
        public void Arena_board_shows_rank_tries_team_and_three_opponents()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Ranking\": 8, \"HistoryRanking\": 6, \"Team\": [1001, 1002]}");
                game.EnterGame();

                OpenArena(game);

                Assert.Equal("8", game.Text(Arena + "/Ranking"));
                Assert.Equal("5/5", game.Text(Arena + "/FightTimes"));
                Assert.Equal("Lv.1", game.Text(Arena + "/Team/Hero1/Level"));
                Assert.Equal("1", game.Text(Arena + "/Enemys/Enemy0/Active/Ranking"));
                Assert.Equal("铁壁", game.Text(Arena + "/Enemys/Enemy0/Active/Icon/Name"));
                Assert.Equal("3", game.Text(Arena + "/Enemys/Enemy2/Active/Ranking"));
                Assert.True(Launcher.IsShown(Arena + "/ChangeButton"));
                Assert.False(Launcher.IsShown(Arena + "/TicketButton"));
            }
        }

        [Fact]
        public void Arena_buy_a_ticket_when_the_tries_are_used_up()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Today"]["Arena_Played"] = 5;
                game.EnterGame();
                OpenArena(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/TicketButton")));
                Assert.Equal("0/5", game.Text(Arena + "/FightTimes"));

                Launcher.Press(Arena + "/TicketButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.StartsWith("这是您今天第1次购买门票。", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("竞技场门票购买成功", game.Text("UI/Load/TextTip/Text"));
                Assert.True(game.RunUntil(() => game.Text(Arena + "/FightTimes") == "5/5"));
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
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = new JsonObject { ["LastTime"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60 };
                game.EnterGame();
                OpenArena(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Arena + "/ResetButton") && Launcher.IsShown(Arena + "/NextTime")));
                Assert.Equal("50", game.Text(Arena + "/Diamond/Num"));

                Launcher.Press(Arena + "/ResetButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Launcher.Press(Notice + "/OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("战斗CD重置成功", game.Text("UI/Load/TextTip/Text"));
                Assert.True(game.RunUntil(() => !Launcher.IsShown(Arena + "/NextTime") && Launcher.IsShown(Arena + "/ChangeButton")));
                lock (game.Server.State.Sync)
                {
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
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Team\": [1001]}");
                game.EnterGame();
                OpenArena(game);
                Assert.False(Launcher.IsShown(Arena + "/Team/Hero1/Icon"));

                Launcher.Press(Arena + "/DefenceButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1002")));
                Assert.Equal("保存修改", game.Text(Prepare + "/SaveButton/Label"));
                Assert.True(Launcher.IsShown(Prepare + "/Heros/List/1001/Selected"));
                Assert.False(Launcher.IsShown(Prepare + "/Heros/List/1002/Selected"));

                Launcher.Press(Prepare + "/Heros/List/1002");
                Assert.True(Launcher.IsShown(Prepare + "/Heros/List/1002/Selected"));
                Launcher.Press(Prepare + "/SaveButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Arena && Launcher.IsShown(Arena + "/Team/Hero1/Icon")));
                lock (game.Server.State.Sync)
                    Assert.Equal("[1001,1002,null]", Player(game)["Arena"]["Team"].ToJsonString());
            }
        }

        private const string Conquest = "UI/Menu/ConquestBoard";

        [Fact]
        public void Conquest_board_shows_the_current_floor_and_reset_returns_to_the_first()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Player"]["VipLevel"] = 3;
                    Player(game)["Player"]["VipPaidGem"] = 600;
                    Player(game)["Conquest"] = JsonNode.Parse("{\"Current\": 1, \"States\": {\"1\": 2}}");
                }
                game.EnterGame();

                MenuRootController.instance.ShowMenu(MenuType.Conquest);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest) && game.Text(Conquest + "/Level") != ""));
                Assert.Equal("第二阶", game.Text(Conquest + "/Level"));
                Assert.Equal("远古守卫2", game.Text(Conquest + "/Enemy/Nickname"));
                Assert.Equal("1", game.Text(Conquest + "/ResetTimes"));

                Launcher.Press(Conquest + "/ResetButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("是否重置远古遗迹？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OK");

                Assert.True(game.RunUntil(() => game.Text(Conquest + "/Level") == "第一阶" && game.Text(Conquest + "/Enemy/Nickname") == "远古守卫1"));
                Assert.Equal("0", game.Text(Conquest + "/ResetTimes"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)Player(game)["Today"]["Conquest_Reset"]);
                    Assert.Equal(1, (int)Player(game)["Conquest"]["Current"]);
                }
            }
        }

        [Fact]
        public void Conquest_reset_without_resets_left_points_to_vip()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                MenuRootController.instance.ShowMenu(MenuType.Conquest);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest) && game.Text(Conquest + "/Level") == "第一阶"));
                Assert.Equal("0", game.Text(Conquest + "/ResetTimes"));

                Launcher.Press(Conquest + "/ResetButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Launcher.Press(Notice + "/OK");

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
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}, \"102\": {\"ClearRank\": 3}, \"103\": {\"ClearRank\": 3}, \"1101\": {\"ClearRank\": 3}}");
                    Player(game)["Today"]["Campaign_1101_Played"] = 3;
                }
                game.EnterGame();
                OpenAdventure(game);

                Launcher.Press(Adventure + "/Tags/Elite");
                Assert.True(game.RunUntil(() => game.Text(Adventure + "/Right/SectionName") == "精英 第一章"));
                Assert.Equal("精英1-1 巨魔巢穴", game.Text(Adventure + "/Right/Levels/Level0/Title"));
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                Assert.Equal("无法扫荡", game.Text(LevelInfo + "/MultiSweepButton/Label"));

                Launcher.Press(LevelInfo + "/BuyCountButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/NoticeDialog")));
                Assert.Equal("这是您今天第1次重置该关卡。\n是否要支付 50 钻石重置挑战次数？", game.Text("UI/Dialog/Panel1/NoticeDialog/Text"));
                Launcher.Press("UI/Dialog/Panel1/NoticeDialog/OK");

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("重置成功", game.Text("UI/Load/TextTip/Text"));
                Assert.Equal(3, ((CampaignInfo)UIInfo.BattleLevel).RemainPlayTimes);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(0, (int)Player(game)["Today"]["Campaign_1101_Played"]);
                    Assert.Equal(1, (int)Player(game)["Today"]["Campaign_ResetElite_1101"]);
                    Assert.Equal(450, (int)Player(game)["Bag"]["2"]);
                }
            }
        }
    }
}
