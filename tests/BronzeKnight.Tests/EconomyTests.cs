using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using UnityEngine;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class EconomyTests
    {
        /// <summary>
        /// Path prefix of the main menu's activity icons.
        /// </summary>
        private const string Icons = "UI/Menu/MainMidTopBoard/";

        /// <summary>
        /// A tap on an object a screen holds.
        /// </summary>
        private static void Press(Component screen, string child)
        {
            // Find returns null for a path the screen lacks, so a wrong child name fails here with
            // a null reference rather than pressing nothing.
            UICamera.Notify(screen.transform.Find(child).gameObject, "OnClick", null);
        }

        /// <summary>
        /// OK on the notice dialog that asks.
        /// </summary>
        private static void PressNoticeOK(Game game)
        {
            // The notice dialog opens after the press that asks, so it is waited for before its OK
            // is pressed.
            NoticeDialog notice = null;
            Assert.True(game.RunUntil(() => (notice = UnityEngine.Object.FindObjectOfType<NoticeDialog>()) != null));
            UICamera.Notify(notice.butOK, "OnClick", null);
        }

        /// <summary>
        /// Waits for the dialog of what was got and closes it with its OK.
        /// </summary>
        private static void CloseGetItem(Game game)
        {
            // Waits for the GetItem dialog, then requires OK to close it at once; a dialog that
            // stays open fails here.
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
            Press(GetItemDialog.instance, "OKButton");
            Assert.NotEqual(DialogType.GetItem, MainNGUIController.Instance.CurrentDialogType);
        }

        private static void OpenStore(Game game)
        {
            Launcher.Press("UI/Menu/BattleBottomBoard/Store");
            // The general store opens with six goods; waiting for all six keeps row 0 from being
            // read before the list is built.
            Assert.True(game.RunUntil(() => StoreBoard.instance != null && StoreBoard.instance.gameObject.activeInHierarchy
                && StoreBoard.instance.scrollContent.getItemList().Length == 6));
        }

        /// <summary>
        /// The alchemy crit rate the stand-in rolls at (its seed's Alchemy.CritRate).
        /// </summary>
        internal static void SetAlchemyCritRate(Game game, double rate)
        {
            // Every alchemy use reads this rate. A rate of 1 makes every use crit.
            lock (game.Server.State.Sync)
                game.Server.State.Config["Alchemy"]["CritRate"] = rate;
        }

        private static int Bag(Game game, string itemID)
        {
            // Reads the server's bag under the lock, because the server writes it from requests
            // while the game runs. Only player 10001 is read.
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
                // The store opens on the general store.
                Assert.Equal("杂货商店", game.Text("UI/Menu/StoreBoard/Title"));
                var row = StoreBoard.instance.scrollContent.getItemList()[0];
                // Row 0 costs 2,000 gold.
                Assert.Equal("2000", row.transform.Find("Price").GetComponent<UILabel>().text);

                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);

                // Gold 10,000 − 2,000 = 8,000. The item bought lifts item 15 to 6.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "8,000"));
                Assert.True(row.transform.Find("SoldOut").gameObject.activeSelf);
                Assert.Equal(8000, Bag(game, "1"));
                Assert.Equal(6, Bag(game, "15"));

                // A sold-out row shows the sold-out tip and opens no buy dialog.
                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.Equal("该物品已售罄", game.Text("UI/Load/TextTip/Text"));
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);
            }
        }
    

        [Fact]
        public void Store_auto_refresh_brings_new_goods_after_the_refresh_hour()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenStore(game);
                var row = StoreBoard.instance.scrollContent.getItemList()[0];
                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => row.transform.Find("SoldOut").gameObject.activeSelf));

                // the goods were drawn before the last refresh hour; the client's periodic sync finds it out
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Shops"]["1"]["LastTime"] = GameServer.ServerState.Now - 3 * 86400;
                // Set three days back, the last refresh hour has surely passed. The check is
                // called directly instead of waiting for the client's periodic sync.
                Client.Shop.CheckAllShopsAutoRefresh();

                Assert.True(game.RunUntil(() => !row.transform.Find("SoldOut").gameObject.activeSelf));
                Assert.False(Client.Shop.GetShop(ShopType.Normal).OnSaleItems[0].IsSoldOut);
                lock (game.Server.State.Sync)
                {
                    var shop = game.Server.State.Player(10001)["Shops"]["1"];
                    // The server stamps the refresh with its current time, so LastTime lands
                    // within the last minute.
                    Assert.True((long)shop["LastTime"] > GameServer.ServerState.Now - 60);
                    // The second field of the first goods entry is the sold-out mark the buy had
                    // set; the new goods start unsold.
                    Assert.False((bool)shop["Items"][0][1]);
                }
            }
        }

        [Fact]
        public void Store_manual_refresh_with_gems()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenStore(game);
                // The label of the first row is kept so the new batch can be told apart by its
                // name.
                var first = StoreBoard.instance.scrollContent.getItemList()[0].transform.Find("Name").GetComponent<UILabel>();
                string before = first.text;

                UICamera.Notify(game.Find("UI/Menu/StoreBoard/RefreshButton"), "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Notice));
                var notice = UnityEngine.Object.FindObjectOfType<NoticeDialog>();
                // A manual refresh first asks to confirm its cost of 20 gems.
                Assert.StartsWith("显示一批新货物需要消耗20", notice.labText.text);
                UICamera.Notify(notice.butOK, "OnClick", null);

                // Gems 500 − 20 = 480.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "480"));
                // The first check guards against the label object being destroyed while the list
                // is rebuilt.
                Assert.True(game.RunUntil(() => first != null && first.text != before));
                Assert.Equal(480, Bag(game, "2"));
                // Each paid refresh is counted for the day; this is the first.
                Assert.Equal(1, Client.Shop.GetShop(ShopType.Normal).TodayManualRefresh);
            }
        }

        [Fact]
        public void Store_refresh_without_enough_gems_offers_a_top_up()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Bag"]["2"] = 10;
                game.EnterGame();
                OpenStore(game);

                UICamera.Notify(game.Find("UI/Menu/StoreBoard/RefreshButton"), "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Notice));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<NoticeDialog>().butOK, "OnClick", null);

                // After the confirm, the lack of gems opens a second notice offering a top-up; the
                // bag stays at 10.
                Assert.True(game.RunUntil(() => UnityEngine.Object.FindObjectOfType<NoticeDialog>()?.labText.text == "钻石不足，是否充值？"));
                Assert.Equal(10, Bag(game, "2"));
            }
        }

        private static GameObject OpenTopUpAndPress60Gems(Game game)
        {
            Launcher.Press("UI/Menu/TopBoard/Gem/Add");
            BaseListItem row = null;
            // The gem rows are found by their amount label rather than position, so a change in
            // row order does not pick another row.
            Assert.True(game.RunUntil(() => DiamondDialog.instance != null && (row = DiamondDialog.instance.showDiamond.scrollContent.getItemList()
                .FirstOrDefault(r => r.transform.Find("Amount").GetComponent<UILabel>().text == "60钻石")) != null));
            // The 60-gem row costs 6 yuan; tests that count top-ups rely on that price.
            Assert.Equal("6元", row.transform.Find("Price").GetComponent<UILabel>().text);
            UICamera.Notify(row.gameObject, "OnClick", null);
            return row.gameObject;
        }

        [Fact]
        public void Top_up_unpaid_grants_nothing()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenTopUpAndPress60Gems(game);

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip") && game.Text("UI/Load/TextTip/Text") == "支付失败"));
                // The predicate is never true, so this just runs the game for one second. A late
                // grant would show up in the checks below.
                game.RunUntil(() => false, 1);
                // Nothing was paid, so gems stay at the starting 500 and the row's paid count
                // stays 0.
                Assert.Equal("500", game.Text("UI/Menu/TopBoard/Gem"));
                Assert.Equal(500, Bag(game, "2"));
                Assert.Equal(0, Client.IAP[1].PaiedTimes);
            }
        }

        [Fact]
        public void Top_up_with_cash_tickets_is_paid_by_the_server_without_the_sdk()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Bag"]["11"] = 10;
                game.EnterGame();
                OpenTopUpAndPress60Gems(game);

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip") && game.Text("UI/Load/TextTip/Text") == "充值成功！"));
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "620"));
                // 10 − 6 = 4 tickets left after the 6-yuan row.
                Assert.Equal(4, Client.Item.FindItemByType(ItemType.CashTicket).NowAmount);
                Assert.Equal(4, Bag(game, "11"));
                // Gems go from 500 to 620, the same rise as a top-up paid through the SDK.
                Assert.Equal(620, Bag(game, "2"));
            }
        }

        [Fact]
        public void Top_up_paid_grants_the_gems_and_vip_exp()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // The paid flag is set before the row is pressed, and the finally below resets it
                // even if the wait fails.
                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    OpenTopUpAndPress60Gems(game);

                    Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip") && game.Text("UI/Load/TextTip/Text") == "充值成功！"));
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                // Gems 500 → 620 after the 60-gem row.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "620"));
                Assert.Equal(620, Bag(game, "2"));
                Assert.Equal(1, Client.IAP[1].PaiedTimes);
                // 60 paid gems reach VIP 1. The VIP-up dialog opens after the top-up dialog has
                // updated its level.
                Assert.True(game.RunUntil(() => DiamondDialog.instance.labNowVIPLv.text == "1"));
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.VIPUp));
                var vipUp = UnityEngine.Object.FindObjectOfType<VIPUpDialog>();
                Assert.Equal("1", vipUp.labNowLv.text);
                Assert.Equal("技能点上限11", vipUp.table.GetComponentInChildren<VIPInfoItem>().labInfo.text);
                // 60 paid out of the 300 the next level needs.
                Assert.Equal("60/300", DiamondDialog.instance.labPastDiamond.text);
                Assert.Equal(60, Client.Me.VIPLevel.PaidGem);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Player(10001)["Player"]["VipLevel"]);
                // The paid order is empty again once the client has redeemed it.
                Assert.Equal("", com.cyvezo.SDKManager.getInstance().getPaidOrder());
            }
        }

        [Fact]
        public void Monthly_sign_in_gives_the_day_s_reward_past_the_seventh_and_starts_again_in_a_new_month()
        {
            using (var game = new Game())
            {
                // eight sign-ins this month; the page holds a row for each day of the month
                System.DateTime today = System.DateTime.Today;
                // Eight sign-ins already this month, so today's press is the ninth.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["SignIn"] = new JsonObject { ["Count"] = 8, ["Year"] = today.Year, ["Month"] = today.Month };
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/SignIn");
                // The page holds one row per day of the current month, so the wait needs the full
                // count.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.SignIn
                    && SignInDialog.instance.scrollContent.getItemList().Length == System.DateTime.DaysInMonth(today.Year, today.Month)));
                Assert.Equal(today.Month + "月签到奖励", SignInDialog.instance.labTitle.text);
                Assert.Equal("本月已累计签到 [c][f50602]8[-][/c] 次", SignInDialog.instance.labListTitle.text);
                Assert.True(SignInDialog.instance.butTodySigin.IsEnable);
                // today's reward shows what it is
                Press(SignInDialog.instance, "Today/ItemIcon");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.SignInItem));
                // Today's reward is the one for the ninth sign-in of the month.
                Assert.Equal("本月第9次签到可领取此奖励", UnityEngine.Object.FindObjectOfType<SignInItemDialog>().transform.Find("Tip").GetComponent<UILabel>().text);
                Game.Back("SignInItemDialog");

                Press(SignInDialog.instance, "Today/SignInButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.SignInGet));
                Assert.Contains("x1000", UnityEngine.Object.FindObjectOfType<SignInGetDialog>().labName.text);
                // The ninth reward is 1,000 gold: 10,000 + 1,000 = 11,000.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "11,000"));
                Assert.Equal(9, Client.SignIn.SignInCount);
                // One sign-in a day: after it the client refuses another.
                Assert.False(Client.SignIn.CanSignIn);
                Assert.Equal(11000, Bag(game, "1"));

                // the stand-in's clock on the next month's first day: back on the page, its rows and count start again
                System.DateTime next = today.AddDays(1 - today.Day).AddMonths(1);
                // The shift moves the server clock by whole seconds from today to that first day.
                GameServer.ServerState.ClockShift += (long)(next - today).TotalSeconds;
                // Going back re-shows the sign-in page, which reloads for the new month.
                Game.Back("SignInGetDialog");
                Assert.True(game.RunUntil(() => SignInDialog.instance.labTitle.text == next.Month + "月签到奖励"));
                Assert.Equal("本月已累计签到 [c][f50602]0[-][/c] 次", SignInDialog.instance.labListTitle.text);
                Assert.True(SignInDialog.instance.butTodySigin.IsEnable);
                // In the new month the count is 0 and today's row is day 1.
                Assert.Equal(1, Client.SignIn.TodaySignInData.Day);
            }
        }

        [Fact]
        public void Daily_task_completes_from_its_checker_and_its_reward_is_claimed()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/SignIn");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.SignIn));
                // The sign-in gathers 1,000 gold, which completes daily task 101.
                Press(SignInDialog.instance, "Today/SignInButton");
                Assert.True(game.RunUntil(() => Client.Task[101].State == TaskState.Completed));
                // Both dialogs are closed so the daily-task button on the main menu receives the
                // press.
                Game.Back("SignInGetDialog");
                Game.Back("SignInDialog");

                Launcher.Press("UI/Menu/TopRightBoard/List/DailyTask");
                Transform row = null;
                // Rows are named by task ID; the wait covers the dialog opening and the list being
                // built.
                Assert.True(game.RunUntil(() => (row = DailyTaskDialog.instance?.scrollContent.transform.Find("101")) != null));
                // A fully shown reward tag marks the row as claimable.
                Assert.Equal(1f, row.Find("GetRewardTag").GetComponent<UISprite>().alpha);
                UICamera.Notify(row.gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：积少成多", GetItemDialog.instance.labTitle.text);
                // Task 101 pays 10 gems: 500 → 510.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "510"));
                Assert.Equal(TaskState.Rewarded, Client.Task[101].State);
                lock (game.Server.State.Sync)
                {
                    var daily = game.Server.State.Player(10001)["Today"]["DailyTask"];
                    // The server records the 1,000 gold gathered by the sign-in as the task's
                    // stat.
                    Assert.Equal(1000, (int)daily["Stat"]["GatherGold"]);
                    Assert.True((bool)daily["Reward"]["101"]);
                }

                // claiming it completes "finish 1 daily task"; the claim-all button takes that one
                CloseGetItem(game);
                // Task 102 completes only after the first claim, so it is checked after the
                // GetItem dialog closes.
                Assert.True(game.RunUntil(() => Client.Task[102].State == TaskState.Completed));
                UICamera.Notify(DailyTaskDialog.instance.transform.Find("GetAllButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => Client.Task[102].State == TaskState.Rewarded && MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                // 11,000 after the sign-in, plus the gold from the claimed rewards, gives 13,000.
                Assert.Equal(13000, Bag(game, "1"));
            }
        }

        [Fact]
        public void Alchemy_turns_gems_into_gold()
        {
            using (var game = new Game())
            {
                // the stand-in's crit rate set to always: the use crits with its times (x2)
                SetAlchemyCritRate(game, 1);
                game.EnterGame();
                Launcher.Press("UI/Menu/TopBoard/Gold/Add");
                // A use costs 10 gems and the limit shows all 10 uses left.
                Assert.True(game.RunUntil(() => GoldDialog.instance != null && GoldDialog.instance.labGemCount.text == "10"));
                Assert.Contains("10/10", GoldDialog.instance.labLimitCount.text);

                Press(GoldDialog.instance, "VIPButton");

                // 10,000 gold × 2 crit = 20,000 gained: 10,000 + 20,000 = 30,000.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "30,000"));
                var log = GoldDialog.instance.scrollAlchemy.GetComponentInChildren<AlchemyItem>();
                Assert.Equal("10", log.labGemCount.text);
                Assert.Equal("20000", log.labGoldCount.text);
                Assert.Equal("暴击x2", log.labCritCount.text);
                Assert.Equal("获得金钱：20000", GoldDialog.instance.widGold.labGold.text);
                Assert.Equal("暴击x2", GoldDialog.instance.widCrit.labCrit.text);
                // One use spent: 9 of 10 left, and gems 500 − 10 = 490.
                Assert.True(game.RunUntil(() => GoldDialog.instance.labLimitCount.text.Contains("9/10")));
                Assert.Equal("490", game.Text("UI/Menu/TopBoard/Gem"));
                Assert.Equal(490, Bag(game, "2"));
                Assert.Equal(30000, Bag(game, "1"));
            }
        }

        [Fact]
        public void Vip_page_shows_each_levels_privileges()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/VIP");
                Assert.True(game.RunUntil(() => DiamondDialog.instance != null && DiamondDialog.instance.labTitle.text == "特权"));
                var vip = DiamondDialog.instance.widVIP.GetComponent<VIPInfoShow>();
                Assert.True(vip.gameObject.activeInHierarchy);
                // The page opens on level 1 and shows 0 of the 60 paid gems it needs. No lower
                // level exists, so the left arrow hides.
                Assert.Equal("1", vip.labNowVIPLv.text);
                Assert.Equal("每日可购买体力2次\n技能点上限11", vip.labNowInfo.text);
                Assert.False(vip.goLeftButton.activeSelf);
                Assert.Equal("0/60", DiamondDialog.instance.labPastDiamond.text);

                Press(vip, "RightButton");
                Assert.Equal("2", vip.labNowVIPLv.text);
                Assert.StartsWith("每日可购买体力", vip.labNowInfo.text);
                // Level 2 privileges differ from level 1, so the text must change.
                Assert.NotEqual("每日可购买体力2次\n技能点上限11", vip.labNowInfo.text);
                Assert.True(vip.goLeftButton.activeSelf);
                // Left goes back to level 1 with the same text as before.
                Press(vip, "LeftButton");
                Assert.Equal("1", vip.labNowVIPLv.text);
                Assert.Equal("每日可购买体力2次\n技能点上限11", vip.labNowInfo.text);
            }
        }

        [Fact]
        public void Turntable_spin_with_gems_gives_a_prize()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/Turntable");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Turntable));
                var dialog = TurntableDialog.instance;
                // Two free-priced turns today, the first costing 10 gems and the first prize
                // 5,000.
                Assert.Equal("2/2", dialog.labRemainTimes.text);
                Assert.Equal("x10", dialog.labCostCurrencyAmount.text);
                Assert.Equal("x5000", dialog.GetItems[0].labAmount.text);

                UICamera.Notify(dialog.transform.Find("MidButton").gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("转盘奖励", GetItemDialog.instance.labTitle.text);
                // After one turn: 1 left and the next costs 20.
                Assert.Equal("1/2", dialog.labRemainTimes.text);
                Assert.Equal("x20", dialog.labCostCurrencyAmount.text);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Player(10001)["Turntable"]["1"]);
                // The prize may itself be gems, so only a floor is checked: 500 − 10 = 490.
                Assert.True(Bag(game, "2") >= 490);
            }
        }

        [Fact]
        public void Turntable_turn_that_costs_money_is_given_only_when_paid()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // the third turn, which costs money, open to VIP 0
                    game.Server.State.Player(10001)["Turntable"] = new System.Text.Json.Nodes.JsonObject { ["1"] = 2 };
                    game.Server.State.Root["Turntable"]["VipLimit"] = "3";
                }
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/Turntable");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Turntable));
                var dialog = TurntableDialog.instance;
                // The third turn is priced in money, not gems.
                Assert.Equal("6元", dialog.labRMB.text);

                UICamera.Notify(dialog.transform.Find("MidButton").gameObject, "OnClick", null);
                // The unpaid press is given a second to go through; no prize dialog opens and the
                // server count stays at 2.
                game.RunUntil(() => false, 1);
                Assert.NotEqual(DialogType.GetItem, MainNGUIController.Instance.CurrentDialogType);
                lock (game.Server.State.Sync)
                    Assert.Equal(2, (int)game.Server.State.Player(10001)["Turntable"]["1"]);

                // The paid flag is reset in finally so a failed wait does not leave later payments
                // paid.
                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    UICamera.Notify(dialog.transform.Find("MidButton").gameObject, "OnClick", null);
                    Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                Assert.Equal("转盘奖励", GetItemDialog.instance.labTitle.text);
                // Client and server both count 3 turns once the paid turn is granted.
                Assert.Equal(3, Client.Turntable.ActivityInfo.HasBuyTimes);
                lock (game.Server.State.Sync)
                    Assert.Equal(3, (int)game.Server.State.Player(10001)["Turntable"]["1"]);
            }
        }

        [Fact]
        public void First_top_up_activity_reward_is_claimed_after_a_paid_top_up()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press(Icons + "FirstRecharge");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.FirstRecharge));
                var dialog = UnityEngine.Object.FindObjectOfType<FirstRechargeDialog>();
                // Before any top-up the claim button is hidden and the go-to button offers a
                // top-up.
                Assert.False(dialog.goRewardButton.activeSelf);
                Assert.Equal("去充值", dialog.gotoBtn.labBtn.text);
                // Four reward icons are shown.
                Assert.Equal(4, dialog.posReward.childCount);

                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    OpenTopUpAndPress60Gems(game);
                    Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "620"));
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                // The top-up raises VIP, so the VIP-up dialog opens. It and the top-up dialog are
                // closed to return to the first top-up dialog.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.VIPUp));
                Game.Back("VIPUpDialog");
                Game.Back("DiamondDialog");
                // The claim button shows once the dialog sees the paid top-up.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.FirstRecharge && dialog.goRewardButton.activeSelf));

                Press(dialog, "RewardButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：首充礼包", GetItemDialog.instance.labTitle.text);
                // The reward adds 100 gems to the 620: 720.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "720"));
                // Gold 10,000 + 20,000 from the reward = 30,000.
                Assert.Equal(30000, Bag(game, "1"));
                lock (game.Server.State.Sync)
                {
                    var state = game.Server.State.Player(10001)["ActivityTasks"]["101"];
                    // The 6-yuan payment is recorded as the pay amount.
                    Assert.Equal(6, (int)state["Stat"]["PayAmount"]);
                    Assert.True((bool)state["Reward"]["1001"]);
                    // A 30-day month card: its deadline lies past 29 days from now.
                    Assert.True((long)game.Server.State.Player(10001)["MonthCard"]["DeadLine"] > GameServer.ServerState.Now + 29 * 86400);
                }

                // the month card it gave: its daily claim pays the row's reward
                Assert.Equal(30, Client.Me.MonthCard.RemainDays);
                CloseGetItem(game);
                Game.Back("FirstRechargeDialog");
                Launcher.Press("UI/Menu/TopRightBoard/List/DailyTask");
                Transform row = null;
                // Daily task 9024 is the month card's claim; its row appears once the dialog is
                // built.
                Assert.True(game.RunUntil(() => (row = DailyTaskDialog.instance?.scrollContent.transform.Find("9024")) != null));
                Assert.Equal(1f, row.Find("GetRewardTag").GetComponent<UISprite>().alpha);
                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：月卡", GetItemDialog.instance.labTitle.text);
                // The month card's daily claim adds 10 gems: 720 → 730.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "730"));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Player(10001)["Today"]["DailyTask"]["Reward"]["9024"]);
            }
        }

        [Fact]
        public void Alchemy_with_no_uses_left_today_shows_the_tip()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Today"]["Alchemy"] = 10;
                game.EnterGame();
                Launcher.Press("UI/Menu/TopBoard/Gold/Add");
                Assert.True(game.RunUntil(() => GoldDialog.instance != null && GoldDialog.instance.labLimitCount.text.Contains("/10")));
                // With no uses left, the VIP tip shows instead of the exchange tip.
                Assert.True(GoldDialog.instance.goVIPTip.activeSelf);
                Assert.False(GoldDialog.instance.goChangeTip.activeSelf);

                Press(GoldDialog.instance, "VIPButton");

                Assert.Equal("今日炼金术已无使用次数", game.Text("UI/Load/TextTip/Text"));
                // The refused use takes no gems.
                Assert.Equal(500, Bag(game, "2"));
            }
        }

        /// <summary>
        /// The activities' icon, then the activity shown first.
        /// </summary>
        private static AnnouncementDialog OpenActivities(Game game, int rows)
        {
            // Waits for the row count given, so callers name how many activities they added.
            Launcher.Press(Icons + "Announcement");
            Assert.True(game.RunUntil(() => AnnouncementDialog.instance != null && AnnouncementDialog.instance.gameObject.activeInHierarchy
                && AnnouncementDialog.instance.scrollContent.getItemList().Length == rows));
            return AnnouncementDialog.instance;
        }

        [Fact]
        public void Growth_fund_unpaid_is_not_bought_and_test_paid_is()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                ActivityInfo fund = null;
                // The growth fund activity arrives after login, so it is waited for.
                Assert.True(game.RunUntil(() => (fund = Client.Activity[102]) != null));
                var task = fund.GetTaskInfo(2001);
                Assert.Equal(GrowthFundState.CanBuy, ((GrowthFundChecker)task.TaskChecker).GetGrowthFundState());
                // The growth fund is the only activity by default, so its detail shows first with
                // the buy button.
                var buy = OpenActivities(game, 1).detailGoto;
                Assert.True(buy.gameObject.activeInHierarchy);

                UICamera.Notify(buy.gameObject, "OnClick", null);
                // Unpaid, the purchase fails and the task's progress stays 0.
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "购买失败"));
                Assert.Equal(0, task.Progress);

                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    UICamera.Notify(buy.gameObject, "OnClick", null);
                    Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "购买成功"));
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                // Paid, progress reaches 1 and the task is marked rewarded.
                Assert.Equal(1, task.Progress);
                Assert.Equal(TaskState.Rewarded, task.State);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Player(10001)["ActivityTasks"]["102"]["Stat"]["2001_GrowthFund"]);

                // bought up: the buy button goes
                Assert.True(game.RunUntil(() => !buy.gameObject.activeInHierarchy));
            }
        }
        [Fact]
        public void Normal_task_completes_from_its_checker_and_its_reward_is_claimed()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Player"]["Level"] = 5;
                game.EnterGame();
                Launcher.Press("UI/Menu/TopRightBoard/List/Task");
                Transform row = null, vip = null;
                Assert.True(game.RunUntil(() => (row = TaskDialog.instance?.scrollContent.transform.Find("1")) != null
                    && (vip = TaskDialog.instance.scrollContent.transform.Find("2")) != null));
                Assert.Equal(1f, row.Find("GetRewardTag").GetComponent<UISprite>().alpha);
                Assert.Equal("0/1", vip.Find("Progress").GetComponent<UILabel>().text);
                Assert.Equal(TaskState.Doing, Client.Task[2].State);

                UICamera.Notify(row.gameObject, "OnClick", null);

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：初露锋芒", GetItemDialog.instance.labTitle.text);
                // Task 1 pays 50 gems and 5,000 gold: 500 → 550, 10,000 → 15,000.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "550"));
                Assert.Equal(TaskState.Rewarded, Client.Task[1].State);
                Assert.Equal(15000, Bag(game, "1"));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Player(10001)["Task"]["Reward"]["1"]);
                CloseGetItem(game);
                // A claimed normal task leaves the list.
                Assert.True(game.RunUntil(() => TaskDialog.instance.scrollContent.transform.Find("1") == null));
            }
        }
        [Fact]
        public void Task_checkers_count_shop_buys_and_special_top_ups()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Bag"]["11"] = 10;
                game.EnterGame();
                Assert.Equal(TaskState.Doing, Client.Task[3].State);
                OpenStore(game);
                UICamera.Notify(StoreBoard.instance.scrollContent.getItemList()[0].gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);
                // One store purchase completes task 3.
                Assert.True(game.RunUntil(() => Client.Task[3].State == TaskState.Completed));

                // a 6-yuan top-up counts for the 6-yuan special, not the 30-yuan one
                OpenTopUpAndPress60Gems(game);
                Assert.True(game.RunUntil(() => Client.Task[4].State == TaskState.Completed));
                Assert.Equal(TaskState.Doing, Client.Task[5].State);
                Assert.Equal("0/1", Client.Task[5].ProgressStr);
                // The stat is written when the server handles the top-up, so the wait takes the
                // lock on each poll instead of holding it.
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                        return game.Server.State.Player(10001)["Task"]["Stat"]["PaySpecial_6"] != null;
                }));
                lock (game.Server.State.Sync)
                {
                    var stat = game.Server.State.Player(10001)["Task"]["Stat"];
                    Assert.Equal(1, (int)stat["BuyItem"]);
                    Assert.Equal(1, (int)stat["PaySpecial_6"]);
                    // A 6-yuan top-up leaves the 30-yuan special untouched.
                    Assert.Null(stat["PaySpecial_30"]);
                }
            }
        }
        [Fact]
        public void Task_checkers_of_date_hour_func_config_and_combos()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["FuncConfig"]["FuncConfig"]["QQGroup"] = true;
                game.EnterGame();
                var stat = new NormalTaskStat();
                var now = Client.System.NowTime;
                // AddDays rolls over month and year ends, so "tomorrow" is always a different date
                // from today.
                var tomorrow = now.AddDays(1);
                var today = TaskChecker.CreateChecker("AtDate", now.Month + "," + now.Day, 1, stat);
                var otherDay = TaskChecker.CreateChecker("AtDate", tomorrow.Month + "," + tomorrow.Day, 1, stat);
                // The range is from this hour to the next; at 23 the upper end is 24.
                var thisHour = TaskChecker.CreateChecker("DailyTime", "0|" + now.Hour + "|" + (now.Hour + 1), 1, stat);
                // The range runs from the next hour to 24. At 23 it starts at 24, which is still
                // later than now.
                var laterHours = TaskChecker.CreateChecker("DailyTime", "0|" + (now.Hour + 1) + "|24", 1, stat);
                var config = TaskChecker.CreateChecker("FuncConfig", "QQGroup|false", 1, stat);
                var unset = TaskChecker.CreateChecker("FuncConfig", "WeChat|false", 1, stat);
                var all = TaskChecker.CreateChecker<ComboAndChecker>(string.Empty, 1, stat);
                all.Add(today);
                all.Add(laterHours);
                var any = TaskChecker.CreateChecker<ComboOrChecker>(string.Empty, 1, stat);
                any.Add(otherDay);
                any.Add(config);
                // These are enabled by hand because they are checked directly rather than through
                // a task.
                all.Enabled = any.Enabled = thisHour.Enabled = unset.Enabled = true;

                Assert.True(today.Completed);
                Assert.Equal("已签到", today.ProgressStr);
                Assert.False(otherDay.Completed);
                Assert.True(thisHour.Completed);
                Assert.False(laterHours.Completed);
                Assert.Equal("时间未到", laterHours.ProgressStr);
                Assert.True(config.Completed);
                Assert.False(unset.Completed);
                // The AND combo fails on its later-hours part. The OR combo passes on the config
                // part although the other date fails.
                Assert.False(all.Completed);
                Assert.True(any.Completed);
                // An unknown task type makes no checker and returns null.
                Assert.Null(TaskChecker.CreateChecker("NoSuchTask", string.Empty, 1, stat));
            }
        }
        private static void AddSpecialSale(Game game)
        {
            lock (game.Server.State.Sync)
            {
                // One item 12, enough for one exchange of the two the task allows.
                game.Server.State.Player(10001)["Bag"]["12"] = 1;
                // Task 3001 is complete from level alone. Task 3002 trades one item 12 for 50
                // gems, at most twice.
                game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(@"{ ""ID"": 103, ""Index"": 3, ""Type"": 2, ""Version"": 1,
                    ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""限时特卖"", ""IconID"": 201, ""StartTime"": 0, ""EndTime"": 0,
                    ""Detail"": ""特卖与兑换"", ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """", ""Task"": {
                    ""3001"": { ""ID"": 3001, ""Name"": ""新人特惠"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""PlayerLevel"",
                        ""TaskParam"": """", ""TaskGoal"": 1, ""Reward"": [[1, 3000]], ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """" },
                    ""3002"": { ""ID"": 3002, ""Name"": ""金条兑换"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""Exchange"",
                        ""TaskParam"": ""[[12,1]]"", ""TaskGoal"": 2, ""Reward"": [[2, 50]], ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """" } } }"));
                // an activity whose page leads to the sale
                game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(@"{ ""ID"": 106, ""Index"": 0, ""Type"": 0, ""Version"": 1,
                    ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""特卖开启"", ""IconID"": 201, ""StartTime"": 0, ""EndTime"": 0, ""Detail"": """",
                    ""GotoBtnText"": ""去看看"", ""GotoViewName"": ""DialogType|SpecialSell"", ""GotoViewArgs"": """" }"));
            }
        }

        /// <summary>
        /// Reached through the linked activity's go-to button, not from a main-menu icon.
        /// </summary>
        [Fact]
        public void Special_sale_claims_a_task_and_exchanges_items()
        {
            using (var game = new Game())
            {
                AddSpecialSale(game);
                game.EnterGame();
                // Two rows: the linking activity and the growth fund. The sale itself is shown on
                // its own dialog.
                var page = OpenActivities(game, 2);
                Assert.Equal("去看看", page.taskGoto.labBtn.text);
                UICamera.Notify(page.taskGoto.gameObject, "OnClick", null);
                SpecialTaskItem task = null;
                ExchangeTaskItem exchange = null;
                Assert.True(game.RunUntil(() => (task = UnityEngine.Object.FindObjectOfType<SpecialTaskItem>()) != null
                    && (exchange = UnityEngine.Object.FindObjectOfType<ExchangeTaskItem>()) != null
                    && SpecialSellDialog.instance.scrollContent.getItemList().Length == 1));
                var dialog = SpecialSellDialog.instance;
                Assert.Equal("限时特卖", ((SpecialSellItem)dialog.scrollContent.getItemList()[0]).labTitle.text);
                Assert.Equal("特卖与兑换", dialog.labDetail.text);
                Assert.Equal("3001", task.name);
                Assert.Equal(1f, task.sprGetRewardTag.alpha);
                Assert.Equal("0/2", exchange.labProgress.text);
                // The exchange row shows its cost (1 item) and its reward (50 gems).
                Assert.Equal(new[] { "x1", "x50" }, exchange.posReward.GetComponentsInChildren<CommonItemIcon>().Select(i => i.labAmount.text));

                UICamera.Notify(task.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：新人特惠", GetItemDialog.instance.labTitle.text);
                CloseGetItem(game);
                // The claimed task shows its completed tag once the GetItem dialog closes.
                Assert.True(game.RunUntil(() => task.sprCompletedTag.alpha == 1f));

                Press(exchange, "ExButton");
                // Exchanging asks to confirm before the request is sent.
                Assert.Equal("是否确认兑换？", UIInfo.NoticeText);
                PressNoticeOK(game);
                // One exchange: gems 500 + 50 = 550.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "550"));
                CloseGetItem(game);
                Assert.True(game.RunUntil(() => exchange.labProgress.text == "1/2"));
                Press(exchange, "ExButton");
                // The second exchange is refused on the client, with no item 12 left.
                Assert.Equal("所需物品不足", game.Text("UI/Load/TextTip/Text"));
                Assert.Equal(0, Bag(game, "12"));
                // Gold 10,000 + 3,000 from task 3001 = 13,000.
                Assert.Equal(13000, Bag(game, "1"));
                lock (game.Server.State.Sync)
                {
                    var state = game.Server.State.Player(10001)["ActivityTasks"]["103"];
                    Assert.Equal(1, (int)state["Stat"]["3002_Exchange"]);
                    Assert.True((bool)state["Reward"]["3001"]);
                }
            }
        }
        /// <summary>
        /// An opening carnival from start to end (seconds from now): day 1 (begun) with a level task and a top-up task,
        /// day 2 not begun yet.
        /// </summary>
        private static void AddCarnival(Game game, long start, long end)
        {
            // Times are stored as server seconds. Start and end are offsets from now, so negative
            // values put them in the past.
            long now = GameServer.ServerState.Now;
            // Doubled braces are literal JSON braces for string.Format; single ones take the
            // arguments.
            string task = @"{{ ""ID"": {0}, ""TaskMode"": 4, ""Name"": ""{1}"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""{2}"", ""TaskParam"": """",
                ""TaskGoal"": {3}, ""Reward"": [[{4}]], ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """" }}";
            string activity = @"{{ ""ID"": {0}, ""Index"": {0}, ""Type"": 0, ""Version"": 1, ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""{1}"",
                ""IconID"": 201, ""StartTime"": {2}, ""EndTime"": {3}, ""Detail"": """", ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """",
                ""Task"": {{ ""{4}"": {5} }} }}";
            // Day 1 holds a level task with goal 1 and a pay-amount task with goal 6.
            string day1 = string.Format(activity, 11, "等级达人", now + start, now + end, 1, string.Format(task, 1, "等级达人", "PlayerLevel", 1, "1, 1000"))
                + "," + string.Format(activity, 12, "充值达人", now + start, now + end, 2, string.Format(task, 2, "充值达人", "PayAmount", 6, "2, 100"));
            string day2 = string.Format(activity, 21, "升级冲刺", now + start, now + end, 3, string.Format(task, 3, "升级冲刺", "PlayerLevel", 5, "2, 50"));
            lock (game.Server.State.Sync)
                game.Server.State.Root["Carnival"] = JsonNode.Parse(string.Format(@"{{ ""ID"": 1, ""Version"": 1, ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0,
                    ""Title"": ""开服狂欢"", ""StartTime"": {0}, ""EndTime"": {1}, ""Detail"": ""完成狂欢任务领取大奖"", ""Reward"": [2, 500], ""TaskGoal"": 2,
                    ""Days"": [ {{ ""Day"": 1, ""Name"": ""第一天"", ""StartTime"": {0}, ""Activities"": [{2}] }},
                               {{ ""Day"": 2, ""Name"": ""第二天"", ""StartTime"": {3}, ""Activities"": [{4}] }} ] }}",
                    now + start, now + end, day1, now + start + 86400 * 2, day2));
        }

        private static CarnivalDialog OpenCarnival(Game game)
        {
            Launcher.Press(Icons + "Carnival");
            // Two day rows are waited for, matching the two days AddCarnival writes.
            Assert.True(game.RunUntil(() => CarnivalDialog.instance != null && CarnivalDialog.instance.gameObject.activeInHierarchy
                && CarnivalDialog.instance.ListContent.getItemList().Length == 2));
            return CarnivalDialog.instance;
        }

        [Fact]
        public void Carnival_days_and_claiming_a_day_task()
        {
            using (var game = new Game())
            {
                // Began an hour ago and ends in six days, so day 1 is open and day 2 is not.
                AddCarnival(game, -3600, 6 * 86400);
                game.EnterGame();
                var dialog = OpenCarnival(game);
                var days = dialog.ListContent.getItemList().Cast<CarnivalItem>().ToArray();
                Assert.Equal("开服狂欢", dialog.txtTitle.text);
                Assert.Equal("第一天", days[0].labTitle[0].text);
                Assert.True(days[0].BtnThis.IsEnable);
                Assert.False(days[1].BtnThis.IsEnable);
                Assert.Equal("等级达人", dialog.ActivityToggles[0].txtName.text);
                Assert.Equal("充值达人", dialog.ActivityToggles[1].txtName.text);
                // Day 1 has two activities; the third toggle is hidden.
                Assert.False(dialog.ActivityToggles[2].goThis.activeSelf);
                // The main reward needs two day tasks done and none are yet.
                Assert.Equal("0/2", dialog.ActivityReward.txtProgress.text);
                AnnouncementTaskItem task = null;
                Assert.True(game.RunUntil(() => (task = UnityEngine.Object.FindObjectOfType<AnnouncementTaskItem>()) != null));
                Assert.Equal("1", task.name);
                Assert.Equal(1f, task.sprGetRewardTag.alpha);

                UICamera.Notify(task.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：等级达人", GetItemDialog.instance.labTitle.text);
                CloseGetItem(game);
                Assert.True(game.RunUntil(() => dialog.ActivityReward.txtProgress.text == "1/2"));
                // The level task pays 1,000 gold: 11,000.
                Assert.Equal(11000, Bag(game, "1"));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Player(10001)["CarnivalTasks"]["Reward"]["1|11|1"]);

                Press(dialog, "Infos/Reward/RewardButton");
                // The main reward is refused before the carnival ends, with a tip.
                Assert.Equal("活动结束时可以领取奖励", game.Text("UI/Load/TextTip/Text"));
                UICamera.Notify(dialog.ActivityToggles[1].gameObject, "OnClick", null);
                // The second toggle shows the pay-amount task: 0 of 6.
                Assert.True(game.RunUntil(() => task.name == "2"));
                Assert.Equal("0/6", task.labProgress.text);
            }
        }

        [Fact]
        public void Carnival_main_reward_is_claimed_once_it_has_ended()
        {
            using (var game = new Game())
            {
                // Began seven days ago and ended an hour ago. The reward record already holds one
                // day task, so progress starts at 1 of 2.
                AddCarnival(game, -7 * 86400, -3600);
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["CarnivalTasks"] = JsonNode.Parse(@"{ ""Stat"": {}, ""Reward"": { ""1|11|1"": true } }");
                game.EnterGame();
                var dialog = OpenCarnival(game);
                Assert.Equal("1/2", dialog.ActivityReward.txtProgress.text);
                // The claim button is live once the carnival has ended, even with 1 of 2 done.
                Assert.True(dialog.ActivityReward.RewardButton.IsEnable);

                Press(dialog, "Infos/Reward/RewardButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("开服狂欢奖励", GetItemDialog.instance.labTitle.text);
                // The main reward pays 500 gems: 500 → 1,000.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "1,000"));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Player(10001)["CarnivalTasks"]["Reward"]["Main"]);
                CloseGetItem(game);
                // Reopening and claiming again is refused with the already-claimed tip.
                Press(OpenCarnival(game), "Infos/Reward/RewardButton");
                Assert.Equal("奖励已领取", game.Text("UI/Load/TextTip/Text"));
            }
        }
        [Fact]
        public void Activity_shop_buy_an_item_and_refresh_the_goods()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    var shops = game.Server.State.Root["ActivityShops"].AsArray();
                    // Two slots show the first two of three goods. A refresh costs 20 gems and
                    // shows the next two.
                    shops.Add(JsonNode.Parse(@"{ ""ID"": 1, ""Version"": 1, ""Name"": ""材料商店"", ""Description"": """", ""Sort"": 1, ""CurrencyID"": 2,
                        ""CurrencyAmount"": 20, ""RefreshTime"": ""0|12"", ""Url"": """", ""Slot"": 2,
                        ""Items"": [[15, 1, 0, 1, 1, 500, 0], [16, 1, 0, 0, 2, 10, 0], [13, 5, 0, 0, 1, 1000, 0]] }"));
                    shops.Add(JsonNode.Parse(@"{ ""ID"": 2, ""Version"": 1, ""Name"": ""破解商店|100"", ""Description"": """", ""Sort"": 2, ""CurrencyID"": 2,
                        ""CurrencyAmount"": 50, ""RefreshTime"": ""0"", ""Url"": """", ""Slot"": 1, ""Items"": [[28, 1, 0, 1, 2, 100, 0]] }"));
                }
                game.EnterGame();
                ActivityShopInfo shop = null, crack = null;
                Assert.True(game.RunUntil(() => (shop = Client.ActivityShop[1]) != null && (crack = Client.ActivityShop[2]) != null));
                // Each shop is listed under its own shop type.
                Assert.Equal(new[] { shop }, Client.ActivityShop.GetShopList(ActivityShopType.Mat));
                Assert.Equal(new[] { crack }, Client.ActivityShop.GetShopList(ActivityShopType.Crack));
                bool loaded = false;
                shop.GetShopItem((ok, changed) => loaded = ok);
                crack.GetShopItem();
                Assert.True(game.RunUntil(() => loaded && crack.OnSaleItems != null));
                Assert.Equal(new[] { 15, 16 }, shop.OnSaleItems.Select(i => i.Item.Data.ID));
                // The crack shop's only item is shown as needing a cash payment.
                Assert.Equal(ActivityShopBuyState.NeedCashConsum, crack.OnSaleItems[0].GetBuyState());

                System.Collections.Generic.List<RewardItemInfo> got = null;
                // The callback gets the rewards list, so a non-null list marks the buy as done.
                shop.OnSaleItems[0].Buy((ok, rewards) => got = rewards);
                Assert.True(game.RunUntil(() => got != null));
                Assert.Equal(ActivityShopBuyState.SoldOut, shop.OnSaleItems[0].GetBuyState());
                // A purchase in the activity shop also completes task 3.
                Assert.Equal(TaskState.Completed, Client.Task[3].State);
                // Item 15 costs 500 gold: 10,000 − 500 = 9,500.
                Assert.Equal(9500, Bag(game, "1"));
                Assert.Equal(6, Bag(game, "15"));

                bool refreshed = false;
                shop.RefreshShopItem(ok => refreshed = ok);
                Assert.True(game.RunUntil(() => refreshed));
                // After the refresh the two slots hold 16 and 13, and the server's first slot
                // holds 16.
                Assert.Equal(new[] { 16, 13 }, shop.OnSaleItems.Select(i => i.Item.Data.ID));
                // The refresh costs 20 gems: 500 − 20 = 480.
                Assert.Equal(480, (int)Client.Me.Gem.Amount);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(480, Bag(game, "2"));
                    Assert.Equal(16, (int)game.Server.State.Player(10001)["ActivityShops"]["1"]["Items"][0][0]);
                }
            }
        }
        private static void UseFromBag(Game game, int itemID)
        {
            // The bag board is opened only when hidden, so a second use reuses the open board.
            if (!Launcher.IsShown("UI/Menu/PackageBoard"))
            {
                Launcher.Press("UI/Menu/BattleBottomBoard/Change");
                Launcher.Press("UI/Menu/BattleBottomBoard/Menu/Package");
            }
            // Waits until there is one row per bag item, so the loop below sees every row.
            Assert.True(game.RunUntil(() => game.Find("UI/Menu/PackageBoard/Scroll/List").transform.childCount == Client.Bag.GetItems(ItemClass.All).Count));
            // Rows are pressed in turn until the info panel shows the wanted item.
            foreach (Transform item in game.Find("UI/Menu/PackageBoard/Scroll/List").transform)
            {
                UICamera.Notify(item.gameObject, "OnClick", null);
                if (UIInfo.ShowItemInfo != null && UIInfo.ShowItemInfo.Data.ID == itemID)
                    break;
            }
            // Fails here if no row held the item.
            Assert.Equal(itemID, UIInfo.ShowItemInfo.Data.ID);
            UICamera.Notify(game.Find("UI/Menu/PackageBoard/Info/Get"), "OnClick", null);
        }

        [Fact]
        public void Reward_box_and_month_card_ticket_are_used_from_the_bag()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Player(10001)["Bag"]["41"] = 1;
                    game.Server.State.Player(10001)["Bag"]["42"] = 1;
                }
                game.EnterGame();
                UseFromBag(game, 41);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("黄金宝箱", GetItemDialog.instance.labTitle.text);
                // Box 41 gives 20 gems (500 → 520) and 5,000 gold (10,000 → 15,000).
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "520"));
                Assert.Equal(15000, Bag(game, "1"));
                Assert.Equal(0, Bag(game, "41"));
                CloseGetItem(game);

                Assert.Equal(0, Client.Me.MonthCard.RemainDays);
                UseFromBag(game, 42);
                // Ticket 42 adds three days to a card that had none; the server deadline lies past
                // two days from now.
                Assert.True(game.RunUntil(() => Client.Me.MonthCard.RemainDays == 3));
                Assert.Equal(0, Bag(game, "42"));
                lock (game.Server.State.Sync)
                    Assert.True((long)game.Server.State.Player(10001)["MonthCard"]["DeadLine"] > GameServer.ServerState.Now + 2 * 86400);
            }
        }
        [Fact]
        public void Gift_box_used_from_the_bag_shows_what_it_gave()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Player(10001)["Bag"]["43"] = 1;
                    game.Server.State.Player(10001)["Bag"]["13"] = 2;
                }
                game.EnterGame();
                UseFromBag(game, 43);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Notice));
                // The gift box asks to confirm before opening.
                Assert.Equal("是否打开新手礼盒？", UIInfo.NoticeText);
                PressNoticeOK(game);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal(new[] { 16, 13 }, UIInfo.ShowRewardItemInfoList.Select(r => r.Data.ID));
                // Item 13 goes from 2 to 7: the box gives 5.
                Assert.Equal(7, Bag(game, "13"));
                Assert.Equal(0, Bag(game, "43"));
            }
        }
        [Fact]
        public void Activity_list_and_a_link_activity_opens_its_page()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(@"{ ""ID"": 104, ""Index"": 1, ""Type"": 0, ""Version"": 1,
                        ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""下载有礼|扫码下载"", ""IconID"": 201, ""StartTime"": 0, ""EndTime"": 0,
                        ""Detail"": ""下载新版本领取奖励"", ""GotoBtnText"": ""去下载"", ""GotoViewName"": ""url"",
                        ""GotoViewArgs"": ""sc:|http://127.0.0.1/dl?p={0}&s={1}&a={2}"" }"));
                game.EnterGame();
                var dialog = OpenActivities(game, 2);
                var rows = dialog.scrollContent.getItemList().Cast<AnnouncementItem>().ToArray();
                // Rows follow Index, so this activity at Index 1 comes before the growth fund.
                Assert.Equal("下载有礼", rows[0].labTitle.text);
                Assert.Equal("扫码下载", rows[0].labTitleTip.text);
                Assert.Equal("成长基金", rows[1].labTitle.text);
                Assert.Equal("下载新版本领取奖励", dialog.labDetail.text);
                Assert.Equal("去下载", dialog.taskGoto.labBtn.text);
                // Showing an activity's detail marks it read.
                Assert.True(Client.Activity[104].IsRead);

                string opened = CoreTests.OpenedUrl(() => UICamera.Notify(dialog.taskGoto.gameObject, "OnClick", null));
                // The template's second and third placeholders take the server's UUID and the
                // activity ID 104.
                Assert.Equal("http://127.0.0.1/dl?p=MTAwMDE=&s=" + Client.Network.NowServer.UUID + "&a=104", opened);

                UICamera.Notify(rows[1].gameObject, "OnClick", null);
                Assert.Equal("购买成长基金，团队升级即可领取大量钻石", dialog.labDetail.text);
                // The growth fund hides the plain go-to button and shows its own buy button
                // instead.
                Assert.False(dialog.taskGoto.transform.parent.gameObject.activeSelf);
                Assert.True(dialog.detailGoto.gameObject.activeSelf);
            }
        }
        [Fact]
        public void Activity_tasks_open_when_the_activity_starts()
        {
            using (var game = new Game())
            {
                long now = GameServer.ServerState.Now;
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(string.Format(@"{{ ""ID"": 105, ""Index"": 5, ""Type"": 0,
                        ""Version"": 1, ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""限时登录"", ""IconID"": 201, ""StartTime"": {0},
                        ""EndTime"": {1}, ""Detail"": """", ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """", ""Task"": {{
                        ""5001"": {{ ""ID"": 5001, ""Name"": ""准时上线"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""PlayerLevel"",
                        ""TaskParam"": """", ""TaskGoal"": 1, ""Reward"": [[1, 100]], ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """" }} }} }}",
                        now + 3, now + 3600)));
                game.EnterGame();
                ActivityInfo activity = null;
                Assert.True(game.RunUntil(() => (activity = Client.Activity[105]) != null));
                var task = activity.GetTaskInfo(5001);
                Assert.Equal(ActivityState.Before, activity.GetState());
                Assert.False(task.CanGetReward);

                // The wait allows 10 seconds, enough for the 3-second start to pass and the task
                // to complete.
                Assert.True(game.RunUntil(() => task.State == TaskState.Completed, 10));
                Assert.Equal(ActivityState.Started, activity.GetState());
            }
        }

        [Fact]
        public void Activity_task_row_that_showed_a_task_not_open_takes_the_claim_of_a_completed_one()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    var activities = game.Server.State.Root["Activities"].AsArray();
                    // Activity 105 starts in an hour, so its task shows as not open.
                    activities.Add(JsonNode.Parse(string.Format(@"{{ ""ID"": 105, ""Index"": 0, ""Type"": 0,
                        ""Version"": 1, ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""限时登录"", ""IconID"": 201, ""StartTime"": {0},
                        ""EndTime"": 0, ""Detail"": """", ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """", ""Task"": {{
                        ""5001"": {{ ""ID"": 5001, ""Name"": ""准时上线"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""PlayerLevel"",
                        ""TaskParam"": """", ""TaskGoal"": 1, ""Reward"": [[1, 100]], ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """" }} }} }}",
                        GameServer.ServerState.Now + 3600)));
                    // Activity 108 has already started, so its task is complete from level alone.
                    activities.Add(JsonNode.Parse(@"{ ""ID"": 108, ""Index"": 1, ""Type"": 0,
                        ""Version"": 1, ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""登录有礼"", ""IconID"": 201, ""StartTime"": 0,
                        ""EndTime"": 0, ""Detail"": """", ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """", ""Task"": {
                        ""8001"": { ""ID"": 8001, ""Name"": ""登录"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""PlayerLevel"",
                        ""TaskParam"": """", ""TaskGoal"": 1, ""Reward"": [[1, 100]], ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """" } } }"));
                }
                game.EnterGame();
                // Three rows: 105, 108 and the growth fund.
                var dialog = OpenActivities(game, 3);
                AnnouncementTaskItem row = null;
                Assert.True(game.RunUntil(() => (row = dialog.GetComponentsInChildren<AnnouncementTaskItem>().FirstOrDefault(r => r.name == "5001")) != null));
                Assert.Equal("未开启", row.labProgress.text);
                // A task not yet open cannot be claimed.
                Assert.False(row.button.IsEnable);

                // Rows follow Index, so row 1 is activity 108.
                UICamera.Notify(dialog.scrollContent.getItemList()[1].gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => (row = dialog.GetComponentsInChildren<AnnouncementTaskItem>().FirstOrDefault(r => r.name == "8001")) != null));
                Assert.Equal(1f, row.sprGetRewardTag.alpha);
                // The claim tag and button change with the task the row now shows, not the one it
                // showed before.
                Assert.True(row.button.IsEnable);
            }
        }
    }
}
