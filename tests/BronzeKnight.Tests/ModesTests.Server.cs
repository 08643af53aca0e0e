using System.Linq;
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        /// <summary>A building tapped once the menu background is up and the loading page gone.</summary>
        private static void TapBuilding(Game game, string building)
        {
            Assert.True(game.RunUntil(() => BackGroundMovement.instance != null && LoadRootController.instance.CurrentType() == LoadType.None, 10));
            Game.Tap(building);
        }

        private static void TapMine(Game game)
        {
            TapBuilding(game, "Mine");
            Assert.True(game.RunUntil(() => Launcher.IsShown(Mine) && game.Text(Mine + "/Mines/Mine1/OwnerName") != ""));
        }

        [Fact]
        public void Mine_occupied_shows_its_start_and_the_server_keeps_the_owner_with_its_zone()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                TapMine(game);
                Launcher.Press(Mine + "/Mines/Mine0");
                const string Empty = "UI/Dialog/Panel0/MineEmptyInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Empty)));
                Launcher.Press(Empty + "/OccupyButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Mine && Client.Mine.MyMine != null));

                // just taken: nothing piled up yet, the safe time running
                Assert.True(game.RunUntil(() => game.Text(Mine + "/My/NowResource") == "0", 5));
                Assert.NotEqual("已结束", game.Text(Mine + "/My/SafeTime"));
                lock (game.Server.State.Sync)
                {
                    var mine = game.Server.State.Root["Mines"]["111"];
                    Assert.Equal((long)mine["StartTime"], Client.Mine.MyMine.StartTime);
                    // the owner in the shape MineEnemy.InitInfo reads, from the zone logged in to
                    Assert.Equal("测试玩家", mine["Player"]["Player"]["Nickname"].ToString());
                    Assert.Equal(1, (int)mine["Player"]["ZoneID"]);
                }
            }
        }

        [Fact]
        public void Mine_robbed_after_its_time_is_up_pays_the_income_only_up_to_its_end()
        {
            using (var game = new Game())
            {
                long start = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 36000;
                lock (game.Server.State.Sync)
                {
                    // ten hours ago for three hours: 180 minutes of silver (20 a minute), 15% of it robbed
                    game.Server.State.Root["Mines"]["112"]["StartTime"] = start;
                    game.Server.State.Root["Mines"]["112"]["EndTime"] = start + 10800;
                }
                EnterBattleReady(game);
                TapMine(game);
                Launcher.Press(Mine + "/Mines/Mine1");
                const string Info = "UI/Dialog/Panel0/MineInfoDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Info)));
                Assert.Equal("540", game.Text(Info + "/RobCount"));
                Launcher.Press(Info + "/LeftButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && global::Game.ArenaEnemy.arenaEnemies[0] != null), "battle started");
                foreach (var e in global::Game.ArenaEnemy.arenaEnemies)
                {
                    if (e != null && e.characterHealth.isAlive)
                        e.characterHealth.Damage(1000000f, false, false, Hero.heros[0]);
                }

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ArenaVictory, 30), "victory screen");
                Assert.True(game.RunUntil(() => (int)Client.Me.MineCoin.Amount == 540));
                lock (game.Server.State.Sync)
                    Assert.Equal(540, (int)Player(game)["Bag"]["7"]);
            }
        }

        [Fact]
        public void Arena_leaderboard_lists_the_ranked_opponents()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                TapBuilding(game, "Rank");
                Assert.True(game.RunUntil(() => RankingBoard.instance != null && Launcher.IsShown("UI/Menu/RankingBoard/Tabs/Arena")));
                Launcher.Press("UI/Menu/RankingBoard/Tabs/Arena");

                Assert.True(game.RunUntil(() => RankingBoard.instance.scrollContent.getItemList().Length == 6));
                var rows = RankingBoard.instance.scrollContent.getItemList().Select(r => (RankingItem)r).ToArray();
                Assert.Equal("竞技场排行榜", RankingBoard.instance.labTitle.text);
                Assert.Equal("铁壁", rows[0].playerIcon.labName.text);
                Assert.Equal("孤狼", rows[5].playerIcon.labName.text);
                Assert.Equal("6", rows[5].labRanking[0].text);
                Assert.Equal(string.Empty, RankingBoard.instance.labRankingText.text);
            }
        }
    }
}
