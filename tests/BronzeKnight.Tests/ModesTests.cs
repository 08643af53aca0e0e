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
    }
}
