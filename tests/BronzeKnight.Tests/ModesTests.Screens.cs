using System.Linq;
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
        private const string Store = "UI/Menu/StoreBoard";

        private static UnityEngine.Component StoreRow(Game game, string price)
        {
            return StoreBoard.instance.scrollContent.getItemList().First(r => r.transform.Find("Price").GetComponent<UILabel>().text == price);
        }

        [Fact]
        public void Arena_and_conquest_stores_open_from_their_boards_and_sell_for_their_coins()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Bag"]["3"] = 500;
                    Player(game)["Bag"]["5"] = 80;
                }
                game.EnterGame();
                OpenArena(game);

                Launcher.Press(Arena + "/StoreButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ArenaStore && StoreBoard.instance != null && StoreBoard.instance.scrollContent.getItemList().Length == 3));
                Assert.Equal("竞技场商店", game.Text(Store + "/Title"));
                Assert.Equal("500", game.Text("UI/Menu/ArenaStoreTopBoard/Coin"));
                UICamera.Notify(StoreRow(game, "100").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/ArenaStoreTopBoard/Coin") == "400"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(400, (int)Player(game)["Bag"]["3"]);
                    Assert.Equal(7, (int)Player(game)["Bag"]["15"]);
                }

                MenuRootController.instance.ShowMenu(MenuType.Conquest);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest) && game.Text(Conquest + "/Level") != ""));
                Assert.Equal("80", game.Text(Conquest + "/CoinBar/Coin"));
                Launcher.Press(Conquest + "/StoreButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ConquestStore && StoreBoard.instance.scrollContent.getItemList().Length == 2));
                Assert.Equal("远征商店", game.Text(Store + "/Title"));
            }
        }

        [Fact]
        public void Arena_pressing_the_defence_team_opens_its_setup()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenArena(game);

                Launcher.Press(Arena + "/Team");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.FightPrepare && Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                Assert.Equal(FightPrepareClass.ArenaDefence, UIInfo.FightClass);
                Assert.Equal("保存修改", game.Text("UI/Menu/FightPrepareBoard/SaveButton/Label"));
            }
        }

        [Fact]
        public void Arena_and_mine_rules_show_the_player_s_rewards_and_the_mine_outputs()
        {
            const string Rule = "UI/Dialog/Panel0/ArenaRuleDialog/Scroll/Table";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Ranking\": 8, \"HistoryRanking\": 6}");
                game.EnterGame();
                OpenArena(game);

                Launcher.Press(Arena + "/RuleButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.ArenaRule));
                Assert.Equal("你的竞技场排名是8名，保持当前的排名（第3至第10名），可领奖励为：", game.Text(Rule + "/Tip"));
                Assert.Equal("6", game.Text(Rule + "/Best/Ranking"));
                Assert.True(Launcher.IsShown(Rule + "/NowReward/Item2"));
                Assert.False(Launcher.IsShown(Rule + "/NowReward/Item3"));
                Assert.True(Launcher.IsShown(Rule + "/Rewards/Tip0/Item4"));
                Assert.False(Launcher.IsShown(Rule + "/Rewards/Tip2/Item3"));
                DialogRootController.instance.CloseDialog();

                OpenMine(game);
                Launcher.Press(Mine + "/RuleButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.MineRule));
                Assert.Equal("600/小时", game.Text("UI/Dialog/Panel0/MineRuleDialog/Outputs/0"));
                Assert.Equal("1-10 级", game.Text("UI/Dialog/Panel0/MineRuleDialog/Levels/0"));
                Assert.Equal("11-20 级", game.Text("UI/Dialog/Panel0/MineRuleDialog/Levels/1"));
            }
        }
    }
}
