/*
 * Checks that opening the Conquest chest of a floor hands out its rewards. It seeds the player's
 * Conquest record on the server with Current 1 and floor 1 in state 1, then opens the Conquest
 * board and presses its chest. It then checks the reward dialog, the client's coin count, and the
 * server's floor state and gold bag.
 */
using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        [Fact]
        public void Conquest_chest_of_a_passed_floor_gives_its_gold_and_coins()
        {
            using (var game = new Game())
            {
                // Server state is written under its Sync lock before EnterGame, so the client
                // loads the record already seeded.
                lock (game.Server.State.Sync)
                    Player(game)["Conquest"] = JsonNode.Parse("{\"Current\": 1, \"States\": {\"1\": 1}}");
                game.EnterGame();
                Game.Tap("Conquest");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Conquest) && game.Text(Conquest + "/Level") == "第一阶"));

                Launcher.Press(Conquest + "/Box");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem), "chest opened");
                Assert.Equal("恭喜获得", UIInfo.GetItemDialogTitle);
                Assert.Equal(new[] { 1000, 10 }, UIInfo.ShowRewardItemInfoList.Select(i => (int)i.Amount));
                Assert.Equal(10, (int)Client.Me.ConquestCoin.Amount);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal((int)ConquestState.Rewarded, (int)Player(game)["Conquest"]["States"]["1"]);
                    // The chest's 1000 gold is added to bag slot 1, giving 11000.
                    Assert.Equal(11000, (int)Player(game)["Bag"]["1"]);
                }
            }
        }
    }
}
