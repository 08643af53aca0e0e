/*
 * Checks two economy rules end to end through a Game whose server state the tests can read and
 * write: a growth fund level reward is refused before the fund is bought, and a top-up row marked
 * for a double first purchase pays double only once. Each test drives the UI with taps or OnClick
 * notifications and polls with RunUntil until the client settles. It then reads the player's
 * server state under its Sync lock to confirm what was or was not stored.
 */
using System.Linq;
using BronzeKnight.Host;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class EconomyTests
    {
        [Fact]
        public void Growth_fund_level_reward_is_refused_before_the_fund_is_bought()
        {
            using (var game = new Game())
            {
                // The level is written under the Sync lock and before EnterGame, so the client
                // logs in at level 5 and the fund's level 5 task (2002 of activity 102) already
                // counts as completed.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Player"]["Level"] = 5;
                game.EnterGame();
                Game.Tap("Announcement");
                AnnouncementItem fund = null;
                // The activity row is found by the title text the player sees; RunUntil keeps
                // polling because the dialog and its list fill in over several frames.
                Assert.True(game.RunUntil(() => AnnouncementDialog.instance != null && (fund = AnnouncementDialog.instance.scrollContent.getItemList()
                    .Cast<AnnouncementItem>().FirstOrDefault(r => r.labTitle.text == "成长基金")) != null), "activities");
                UICamera.Notify(fund.gameObject, "OnClick", null);
                AnnouncementTaskItem task = null;
                Assert.True(game.RunUntil(() => (task = Object.FindObjectsOfType<AnnouncementTaskItem>().FirstOrDefault(t => t.labName.text == "基金·5级")) != null), "fund tasks");
                Assert.Equal(TaskState.Completed, Client.Activity[102].GetTaskInfo(2002).State);

                UICamera.Notify(task.gameObject, "OnClick", null);
                // Tapping a completed reward of an unbought fund should only raise the tip; the
                // asserts after it check that the gem label, the task state and the server's
                // reward record all stay unchanged.
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "请先购买成长基金"));
                Assert.Equal("500", game.Text("UI/Menu/TopBoard/Gem"));
                Assert.Equal(TaskState.Completed, Client.Activity[102].GetTaskInfo(2002).State);
                lock (game.Server.State.Sync)
                {
                    Assert.Null(game.Server.State.Player(10001)["ActivityTasks"]["102"]["Reward"]["2002"]);
                    Assert.Equal(500, Bag(game, "2"));
                }
            }
        }

        [Fact]
        public void Top_up_the_first_purchase_of_a_double_order_gives_double()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press("UI/Menu/TopBoard/Gem/Add");
                BaseListItem row = null;
                Assert.True(game.RunUntil(() => DiamondDialog.instance != null && (row = DiamondDialog.instance.showDiamond.scrollContent.getItemList()
                    .FirstOrDefault(r => r.transform.Find("Amount").GetComponent<UILabel>().text == "300钻石")) != null), "top-up");
                Assert.Equal("首次购买双倍", row.transform.Find("Intro").GetComponent<UILabel>().text);
                // The finally turns the flag off again even when an assert inside throws, so later
                // tests don't start with it on.
                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    UICamera.Notify(row.gameObject, "OnClick", null);
                    // The gems start at 500: the first tap on the 300-gem row adds 600 (500 + 600
                    // = 1,100), and the second adds only 300 (1,100 + 300 = 1,400).
                    Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "1,100"), "first: 600");
                    UICamera.Notify(row.gameObject, "OnClick", null);
                    Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "1,400"), "second: 300");
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1400, Bag(game, "2"));
                    // Ticket 2 counts the two purchases of item 2, and VipPaidGem is 600, the 300
                    // paid twice, so the doubled bonus is not counted as paid.
                    Assert.Equal(2, (int)game.Server.State.Player(10001)["IAP"]["IAPList"]["2"]["Ticket"]);
                    Assert.Equal(600, (int)game.Server.State.Player(10001)["Player"]["VipPaidGem"]);
                }
            }
        }
    }
}
