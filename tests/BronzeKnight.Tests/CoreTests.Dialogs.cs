using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class CoreTests
    {
        [Fact]
        public void Alchemy_continue_uses_a_batch_of_ten_after_asking()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                DialogRootController.instance.ShowDialog(DialogType.Gold, false);
                GameObject gold = Shown(game, "GoldDialog");
                Press(gold, "ContinueButton");
                GameObject ask = Shown(game, "GoldContinueDialog");
                Assert.Equal("10", Text(ask, "UseCount"));
                Assert.Equal("x150", Text(ask, "GemCount"));
                Assert.Equal("x100000", Text(ask, "GoldCount"));

                Press(ask, "OKButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "110,000"));
                Assert.Equal("350", game.Text("UI/Menu/TopBoard/Gem"));
                Assert.False(ask.activeInHierarchy);
                Assert.True(game.RunUntil(() => GoldDialog.instance.scrollAlchemy.GetComponentsInChildren<AlchemyItem>().Length == 10, 10));
                lock (game.Server.State.Sync)
                    Assert.Equal(10, (int)game.Server.State.Players["10001"]["Today"]["Alchemy"]);

                // the day's ten uses are spent: asking again only tells so
                Press(gold, "ContinueButton");
                ask = Shown(game, "GoldContinueDialog");
                Assert.Equal("0", Text(ask, "UseCount"));
                Press(ask, "OKButton");
                Assert.True(TipShows(game, "今日炼金术已无使用次数"));
            }
        }
    }
}
