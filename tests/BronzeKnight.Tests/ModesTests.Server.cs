/*
 * Drives the client from the main menu into the ranking board's arena tab, then checks the six
 * listed opponents, their order, the last row's rank and the board's title and empty ranking text.
 */
using System.Linq;
using BronzeKnight.Host;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        [Fact]
        public void Arena_leaderboard_lists_the_ranked_opponents()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // Waits up to 10 for both the menu background and an idle loader, so the Rank tap
                // lands on a finished menu; each later step polls through RunUntil in the same
                // way.
                Assert.True(game.RunUntil(() => BackGroundMovement.instance != null && LoadRootController.instance.CurrentType() == LoadType.None, 10));
                Game.Tap("Rank");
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
