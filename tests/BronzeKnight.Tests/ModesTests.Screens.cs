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
    }
}
