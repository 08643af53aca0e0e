using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public class HeroTests
    {
        const string HeroList = "UI/Menu/HeroListBoard/Scroll/List";

        [Fact]
        public void Hero_list_shows_owned_heroes_first()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                MenuRootController.instance.ShowMenu(MenuType.HeroList, true);

                Assert.True(game.RunUntil(() => game.Find(HeroList).transform.childCount >= 2 && game.Text(HeroList + "/1001/Infos/Name") != ""));
                Assert.Equal("青铜骑士", game.Text(HeroList + "/1001/Infos/Name"));
                Assert.Equal("1", game.Text(HeroList + "/1001/Infos/Has/Level"));
            }
        }
    }
}
