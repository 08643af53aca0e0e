using System.Linq;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public class EconomyTests
    {
        private static void OpenStore(Game game)
        {
            UIInfo.ShowShopType = ShopType.Normal;
            MenuRootController.instance.ShowMenu(MenuType.NormalStore, false, 1);
            Assert.True(game.RunUntil(() => StoreBoard.instance != null && StoreBoard.instance.scrollContent.getItemList().Length == 6));
        }

        private static int Bag(Game game, string itemID)
        {
            lock (game.Server.State.Sync)
                return (int)game.Server.State.Players["10001"]["Bag"][itemID];
        }

        [Fact]
        public void Store_buy_an_item_with_gold()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenStore(game);
                Assert.Equal("杂货商店", game.Text("UI/Menu/StoreBoard/Title"));
                var row = StoreBoard.instance.scrollContent.getItemList()[0];
                Assert.Equal("2000", row.transform.Find("Price").GetComponent<UILabel>().text);

                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "8,000"));
                Assert.True(row.transform.Find("SoldOut").gameObject.activeSelf);
                Assert.Equal(8000, Bag(game, "1"));
                Assert.Equal(6, Bag(game, "15"));
            }
        }
    }
}
