using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    /// <summary>
    /// The buttons inside the economy screens, pressed as a player presses them.
    /// </summary>
    public partial class EconomyTests
    {
        /// <summary>
        /// Opens the top-up dialog from the gem's add button, which starts on the diamond tab. The
        /// package tab must hide the diamond panel and flip both toggles, and the first of its
        /// three rows opens the buy dialog for the named package. The diamond tab is then pressed
        /// back.
        /// </summary>
        [Fact]
        public void Top_up_tabs_switch_to_the_gift_packages_and_a_package_shows_its_contents()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press("UI/Menu/TopBoard/Gem/Add");
                DiamondDialog dialog = null;
                // The condition sets dialog, so after the wait it holds the instance that was
                // found active and showing the title that the diamond tab also shows later.
                Assert.True(game.RunUntil(() => (dialog = DiamondDialog.instance) != null && dialog.gameObject.activeInHierarchy && dialog.labTitle.text == "充值"));

                Press(dialog, "Tabs/Package");
                // The title change and the three gift rows arrive over later frames, so both are
                // waited for in one condition before the toggles are read.
                Assert.True(game.RunUntil(() => dialog.labTitle.text == "礼包" && dialog.giftShow.scrollContent.getItemList().Length == 3));
                Assert.False(dialog.goDiamond.activeSelf);
                Assert.True(dialog.togPackage.value);
                Assert.False(dialog.togDiamond.value);
                // Sends OnClick straight to the first row's object, standing in for a tap on it.
                UICamera.Notify(dialog.giftShow.scrollContent.getItemList()[0].gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GiftBuy));
                Assert.Equal("新手礼包", Object.FindObjectOfType<GiftBuyDialog>().txtName.text);
                // Closes the buy dialog through its Back or Close child, which leaves the top-up
                // dialog underneath for the next press.
                Game.Back("GiftBuyDialog");

                // The tab switch takes effect within the press, so the title, panel and toggle are
                // asserted without a wait. Only the diamond rows fill later, and they are waited
                // for last.
                Press(dialog, "Tabs/Diamond");
                Assert.Equal("充值", dialog.labTitle.text);
                Assert.True(dialog.goDiamond.activeSelf);
                Assert.True(dialog.togDiamond.value);
                Assert.True(game.RunUntil(() => dialog.showDiamond.scrollContent.getItemList().Length > 0));
            }
        }

        [Fact]
        public void Notice_arrows_page_through_the_notices()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    for (int id = 901; id <= 903; id++)
                        game.Server.State.Root["Activities"].AsArray().Add(new JsonObject
                        {
                            ["ID"] = id, ["Version"] = 1, ["Type"] = (int)ActivityType.Notice, ["Index"] = id, ["Title"] = "公告" + id, ["IconID"] = 1,
                            ["ShowTimeBegin"] = 0, ["ShowTimeEnd"] = 0, ["StartTime"] = 0, ["EndTime"] = 0,
                            ["PicURL"] = game.Server.Url + "/pic/notice" + id + ".png"
                        });
                }
                game.EnterGame();
                // the notices pop up on the main menu
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.NoticeList, 5));
                var dialog = NoticeListDialog.instance;
                // Only the active rows count. shown maps the first three of them to the indices
                // whose content panel is open, so one index is expected at a time.
                var items = dialog.GetComponentsInChildren<NoticeListItem>().Where(i => i.gameObject.activeSelf).ToArray();
                System.Func<int[]> shown = () => Enumerable.Range(0, 3).Where(i => items[i].goContent.activeSelf).ToArray();
                // The first notice opens by itself, so shown() must be exactly [0].
                Assert.True(game.RunUntil(() => shown().SequenceEqual(new[] { 0 })));

                Press(dialog, "Select/Right");
                Assert.Equal(new[] { 1 }, shown());
                Press(dialog, "Select/Left");
                Assert.Equal(new[] { 0 }, shown());
                // Left from the first notice wraps to the last: [0] becomes [2], the third row.
                // Notice 903 is then marked read on the client.
                Press(dialog, "Select/Left");
                Assert.Equal(new[] { 2 }, shown());
                Assert.True(Client.Activity[903].IsRead);
            }
        }

        /// <summary>
        /// Right from the store's starting shop lands on the arena shop, which shows its own coin
        /// in place of gold. Two presses left then land one shop to the left of the start.
        /// </summary>
        [Fact]
        public void Store_arrows_go_to_the_other_shops()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenStore(game);
                var store = StoreBoard.instance;

                Press(store, "RightButton");
                Assert.Equal("竞技场商店", store.labTitle.text);
                Assert.Equal(ShopType.Arena, UIInfo.ShowShopType);
                Assert.True(store.StoreCoin.gameObject.activeSelf);
                Assert.False(store.goldCoin.activeSelf);
                var arena = Client.Shop.GetShop(ShopType.Arena);
                // The arena's sale list arrives over later frames, so the test waits until it is
                // non-empty and the scroll has one row per item.
                Assert.True(game.RunUntil(() => arena.OnSaleItems != null && arena.OnSaleItems.Count > 0
                    && store.scrollContent.getItemList().Length == arena.OnSaleItems.Count));

                Press(store, "LeftButton");
                Press(store, "LeftButton");
                Assert.Equal("矿场商店", store.labTitle.text);
            }
        }

        /// <summary>
        /// Seeds activity 107 with one GiftPackage task that has a goal of 1 and a reward of 5000
        /// of item 1 and 2 of item 13. Buying fails while the SDK reports unpaid and succeeds once
        /// it reports paid.
        /// </summary>
        [Fact]
        public void Activity_gift_package_shows_its_contents_and_is_given_only_when_paid()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(@"{ ""ID"": 107, ""Index"": 0, ""Type"": 0, ""Version"": 1,
                        ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""冲级礼包"", ""IconID"": 201, ""StartTime"": 0, ""EndTime"": 0, ""Detail"": """",
                        ""GotoBtnText"": """", ""GotoViewName"": """", ""GotoViewArgs"": """", ""Task"": { ""7001"": { ""ID"": 7001, ""Name"": ""冲级礼包"",
                        ""Description"": """", ""Icon"": 201, ""TaskType"": ""GiftPackage"", ""TaskParam"": ""6"", ""TaskGoal"": 1,
                        ""Reward"": [[1, 5000], [13, 2]], ""GotoBtnText"": ""6元购买"", ""GotoViewName"": """", ""GotoViewArgs"": """" } } }"));
                game.EnterGame();
                var page = OpenActivities(game, 2);
                ActivityPackageItem row = null;
                // row is captured from the first package row once the list has filled, and the
                // same object is read again at the end.
                Assert.True(game.RunUntil(() => (row = page.lopGiftPackages.getItemList().OfType<ActivityPackageItem>().FirstOrDefault()) != null));
                Assert.Equal("冲级礼包", row.txtName.text);
                // Shows 0 bought against the task's goal of 1.
                Assert.Equal("限购 0/1", row.txtLimitTimes.text);

                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.ActivityPackageInfo));
                var info = Object.FindObjectOfType<ActivityPackageInfoDialog>();
                Assert.Equal("冲级礼包", info.txtName.text);
                Assert.Equal("6元购买", info.txtBtnText.text);
                Assert.True(game.RunUntil(() => info.loopListGo.getItemList().Length == 2));

                Press(info, "BuyButton");
                // While unpaid, the buy ends in the failure tip and gives nothing.
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "购买活动礼包失败"));
                // The paid flag is static, so finally turns it off even when the assertion inside
                // throws, which keeps it from carrying into later tests.
                com.cyvezo.SDKManager.SetPaidForTests(true);
                try
                {
                    Press(info, "BuyButton");
                    Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                }
                finally
                {
                    com.cyvezo.SDKManager.SetPaidForTests(false);
                }
                Assert.Equal("成功购买", GetItemDialog.instance.labTitle.text);
                // Worked through: the reward pairs [1,5000] and [13,2] turn 10000 of item 1 into
                // 15000 and 10 of item 13 into 12.
                Assert.Equal(15000, Bag(game, "1"));
                Assert.Equal(12, Bag(game, "13"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Player(10001)["ActivityTasks"]["107"]["Stat"]["7001_GiftPackage"]);
                CloseGetItem(game);
                // The same row object updates in place to 1 of 1 once the item dialog is closed.
                Assert.True(game.RunUntil(() => row.txtLimitTimes.text == "限购 1/1"));
            }
        }

        /// <summary>
        /// Seeds activity 105 of type 5 with one task that rewards 50 of item 2, opens its dialog
        /// from the icon bar and claims the reward there.
        /// </summary>
        [Fact]
        public void Scan_code_reward_is_claimed_from_its_dialog()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(@"{ ""ID"": 105, ""Index"": 5, ""Type"": 5, ""Version"": 1,
                        ""ShowTimeBegin"": 0, ""ShowTimeEnd"": 0, ""Title"": ""扫码下载"", ""IconID"": 201, ""StartTime"": 0, ""EndTime"": 0,
                        ""Detail"": ""扫码下载完整版"", ""DownloadURL"": ""https://bk.example/apk"", ""Task"": { ""5001"": { ""ID"": 5001,
                        ""Name"": ""扫码下载"", ""Description"": """", ""Icon"": 201, ""TaskType"": ""NotOpen"", ""TaskParam"": """", ""TaskGoal"": 1, ""Reward"": [[2, 50]] } } }"));
                game.EnterGame();
                Launcher.Press(Icons + "ScanCode");
                ScanCodeDialog dialog = null;
                Assert.True(game.RunUntil(() => (dialog = Object.FindObjectOfType<ScanCodeDialog>()) != null && dialog.gameObject.activeInHierarchy));

                Press(dialog, "GetReward");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem));
                Assert.Equal("完成任务：扫码下载", GetItemDialog.instance.labTitle.text);
                // Worked through: the reward's 50 gems on top of the starting 500 make the top
                // board read 550.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "550"));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Player(10001)["ActivityTasks"]["105"]["Reward"]["5001"]);
            }
        }
    }
}
