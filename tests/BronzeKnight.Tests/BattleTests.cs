using System.Text.Json.Nodes;
using Game;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public class BattleTests
    {
        [Fact]
        public void Enter_a_campaign_level_fight_it_and_win()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                MenuRootController.instance.ShowMenu(MenuType.Adventure);

                Client.Campaign[101].StartGame();

                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameIsOver, 30), "battle over");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 30), "victory screen");
                Assert.True(Client.Campaign[101].ClearRank > 0);
                lock (game.Server.State.Sync)
                {
                    var info = game.Server.State.Players["10001"]["Campaign"]["Info"]["101"];
                    Assert.Equal(Client.Campaign[101].ClearRank, (int)info["ClearRank"]);
                }

                UICamera.Notify(game.Find("UI/Menu/VictoryBoard/Back"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == MenuType.Adventure), "back to the map");
            }
        }
    }
}
