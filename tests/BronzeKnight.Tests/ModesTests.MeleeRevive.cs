/*
 * Checks that a VIP player revives the fallen melee heroes for free. The server is seeded with VIP
 * level 4, paid gems and hero 1001 dead today. After the notice is confirmed, the test checks the
 * client's remaining free revives, the emptied dead list, the day's free-revive counter and the
 * gem bag.
 */
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        [Fact]
        public void Melee_a_vip_revives_the_fallen_heroes_free_as_many_times_as_the_vip_table_gives()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // VIP 4: one free revive a day
                    Player(game)["Player"]["VipLevel"] = 4;
                    Player(game)["Player"]["VipPaidGem"] = 2000;
                    Player(game)["Today"]["Melee_DeadHeros"] = new JsonArray(1001);
                }
                game.EnterGame();
                Game.Tap("Melee");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Melee + "/ReviveButton")));

                Launcher.Press(Melee + "/ReviveButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("是否确定复活所有英雄？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OKButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "所有英雄已复活"));
                // The single free revive is used up, so none remain.
                Assert.Equal(0, Client.Melee.RemainFreeReviveTimes);
                lock (game.Server.State.Sync)
                {
                    Assert.Empty(Player(game)["Today"]["Melee_DeadHeros"].AsArray());
                    Assert.Equal(1, (int)Player(game)["Today"]["Melee_FreeRevive"]);
                    // Bag slot 2 still holding 500 gems shows the revive charged nothing.
                    Assert.Equal(500, (int)Player(game)["Bag"]["2"]);
                }
            }
        }
    }
}
