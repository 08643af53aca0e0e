/*
 * Tests of the dialogs reached from the top bar, the bottom bar and the main menu. Each one seeds
 * the in-process server's JSON state under its Sync lock, enters the game, and presses buttons
 * through the UI. It then checks both the dialog's labels and what the server stored. Gold bars,
 * gem packs, stamina, alchemy, sign-in rewards, hero rating, sweeping and the player info paths
 * are covered. The expected amounts follow from one shared starting account: the gold results
 * (13,000 after selling 3,000 worth, 110,000 after an alchemy yield of 100,000) both imply 10,000
 * gold at the start, and the gem results imply 500 gems.
 */
using BronzeKnight.Host;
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
                // A crit rate of 0 keeps the alchemy yield fixed, so the gold total below can be
                // asserted exactly.
                EconomyTests.SetAlchemyCritRate(game, 0);
                game.EnterGame();
                Launcher.Press("UI/Menu/TopBoard/Gold/Add");
                GameObject gold = Shown(game, "GoldDialog");
                Press(gold, "ContinueButton");
                GameObject ask = Shown(game, "GoldContinueDialog");
                // The confirm dialog offers the whole batch of ten uses, costing 150 gems for
                // 100,000 gold.
                Assert.Equal("10", Text(ask, "UseCount"));
                Assert.Equal("x150", Text(ask, "GemCount"));
                Assert.Equal("x100000", Text(ask, "GoldCount"));

                Press(ask, "OKButton");
                // 10,000 starting gold plus 100,000 makes 110,000, and 500 gems minus 150 leaves
                // 350.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "110,000"));
                Assert.Equal("350", game.Text("UI/Menu/TopBoard/Gem"));
                Assert.False(ask.activeInHierarchy);
                // The alchemy list fills with one row per use, ten in all, and may take up to 10
                // to appear.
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

        [Fact]
        public void Stamina_dialog_buys_stamina_then_points_to_vip_when_no_buys_are_left()
        {
            using (var game = new Game())
            {
                // Sets stamina to 5 as of now, so the dialog's figures start from a known value
                // and the regen clock starts fresh.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Stamina"] = new System.Text.Json.Nodes.JsonObject { ["Value"] = 5, ["Time"] = GameServer.ServerState.Now };
                game.EnterGame();
                Launcher.Press("UI/Menu/TopBoard/Stamina/Add");
                GameObject dialog = Shown(game, "StaminaDialog");
                // A wait that never succeeds just lets 0.2 pass, so the dialog can fill its labels
                // before they are read.
                game.RunUntil(() => false, 0.2f);
                // The current value is wrapped in a green color tag and shown against the client's
                // max.
                Assert.Equal("[41B400]5/" + (int)Client.Me.Stamina.MaxValue + "[-]", Text(dialog, "CurrentStamina"));
                Assert.Equal("6分钟", Text(dialog, "GapTime"));
                // No buys are used of the one allowed today; a buy costs 50 gems for 120 stamina.
                Assert.Equal("0/1", Text(dialog, "BuyCount"));
                Assert.Equal("50", Text(dialog, "Cost/Label"));
                Assert.Equal("120点体力", Text(dialog, "StaCount"));
                Assert.Equal("购 买", Text(dialog, "BuyButton/Label"));
                Assert.False(dialog.transform.Find("Tip").gameObject.activeSelf);

                Press(dialog, "BuyButton");
                Assert.True(TipShows(game, "成功购买120体力"));
                Assert.False(dialog.activeInHierarchy);
                // 5 plus the 120 bought gives 125, and gems drop from 500 to 450.
                Assert.Equal(125, Client.Me.Stamina.NowValue);
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "450"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["BuyStamina"]);

                // On reopening, the one buy is spent: the cost is hidden, a tip shows, and the
                // button turns into a link to VIP.
                Launcher.Press("UI/Menu/TopBoard/Stamina/Add");
                dialog = Shown(game, "StaminaDialog");
                game.RunUntil(() => false, 0.2f);
                Assert.Equal("1/1", Text(dialog, "BuyCount"));
                Assert.Equal("体力已满", Text(dialog, "NextTime"));
                Assert.True(dialog.transform.Find("Tip").gameObject.activeSelf);
                Assert.False(dialog.transform.Find("Cost").gameObject.activeSelf);
                Assert.Equal("查看VIP", Text(dialog, "BuyButton/Label"));
            }
        }

        [Fact]
        public void Opening_the_store_with_gold_bars_offers_to_sell_them()
        {
            using (var game = new Game())
            {
                // Bag slot 12 holds 3 gold bars; having any makes the store open the sell dialog
                // first.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Bag"]["12"] = 3;
                game.EnterGame();
                Launcher.Press("UI/Menu/BattleBottomBoard/Store");
                GameObject dialog = Shown(game, "SellGoldItemDialog");
                // The total price is 3,000 for the three bars, 1,000 each, so gold becomes 13,000.
                Assert.Equal("3000", Text(dialog, "Price"));
                SellGoldItem row = dialog.GetComponentInChildren<SellGoldItem>();
                Assert.Equal("金条 x3", row.labName.text);

                Press(dialog, "SellButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "13,000"));
                Assert.True(game.RunUntil(() => !dialog.activeInHierarchy, 5));
                lock (game.Server.State.Sync)
                {
                    // After the sale the slot may be zero or gone from the bag; the cast yields
                    // null for a missing key, and ?? 0 covers that case.
                    Assert.Equal(0, (int?)game.Server.State.Players["10001"]["Bag"]["12"] ?? 0);
                    // Bag slot 1 holds the gold.
                    Assert.Equal(13000, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                }
            }
        }

        [Fact]
        public void Sign_in_row_of_a_later_day_shows_its_reward()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Launcher.Press("UI/Menu/MainMidTopBoard/SignIn");
                // The sign-in list is ready once it has one row per day of the current month.
                Assert.True(game.RunUntil(() => SignInDialog.instance != null && SignInDialog.instance.scrollContent.getItemList().Length == System.DateTime.DaysInMonth(System.DateTime.Today.Year, System.DateTime.Today.Month)));
                // Clicks the row at index 1, the second sign-in, which is a later reward the
                // player has not earned yet.
                UICamera.Notify(SignInDialog.instance.scrollContent.getItemList()[1].gameObject, "OnClick", null);

                GameObject dialog = Shown(game, "SignInItemDialog");
                Assert.Equal(DialogType.SignInItem, MainNGUIController.Instance.CurrentDialogType);
                Assert.Equal("钻石", Text(dialog, "Name"));
                Assert.Contains("500[-] 件", Text(dialog, "Amount"));
                Assert.Equal("本月第2次签到可领取此奖励", Text(dialog, "Tip"));
                // Opening the row shows its reward without signing in, so the count stays 0.
                Assert.Equal(0, Client.SignIn.SignInCount);
            }
        }

        [Fact]
        public void Several_reward_boxes_are_opened_at_once_after_choosing_how_many()
        {
            using (var game = new Game())
            {
                // Slot 41 holds 3 reward boxes.
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Bag"]["41"] = 3;
                game.EnterGame();
                Launcher.Press("UI/Menu/BattleBottomBoard/Change");
                Launcher.Press("UI/Menu/BattleBottomBoard/Menu/Package");
                Assert.True(game.RunUntil(() => game.Find("UI/Menu/PackageBoard/Scroll/List").transform.childCount == Client.Bag.GetItems(ItemClass.All).Count));
                // Clicks package rows one by one until the info panel shows item 41, then stops,
                // so the following Get acts on the boxes.
                foreach (Transform item in game.Find("UI/Menu/PackageBoard/Scroll/List").transform)
                {
                    UICamera.Notify(item.gameObject, "OnClick", null);
                    if (UIInfo.ShowItemInfo != null && UIInfo.ShowItemInfo.Data.ID == 41)
                        break;
                }
                UICamera.Notify(game.Find("UI/Menu/PackageBoard/Info/Get"), "OnClick", null);

                GameObject dialog = Shown(game, "UsePackageItemDialog");
                // The amount starts at 1 of 3 (in green color tags); Add raises it by one, and Max
                // jumps to all 3.
                Assert.Equal(UIData.StrColorGreen + 1 + UIData.StrColorEnd + "/3", Text(dialog, "UseAmount"));
                Press(dialog, "Add");
                Assert.Equal(UIData.StrColorGreen + 2 + UIData.StrColorEnd + "/3", Text(dialog, "UseAmount"));
                Press(dialog, "Max");
                Assert.Equal(UIData.StrColorGreen + 3 + UIData.StrColorEnd + "/3", Text(dialog, "UseAmount"));
                Press(dialog, "UseButton");

                // Opening all three boxes at once brings gems from 500 to 560 and gold from 10,000
                // to 25,000, and empties slot 41.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "560"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(25000, (int)game.Server.State.Players["10001"]["Bag"]["1"]);
                    Assert.Equal(0, (int)game.Server.State.Players["10001"]["Bag"]["41"]);
                }
            }
        }

        [Fact]
        public void Rating_advance_ends_in_the_rating_up_dialog()
        {
            using (var game = new Game())
            {
                // Six empty equipment slots for hero 1001.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Hero"]["1001"]["Equip"] = new System.Text.Json.Nodes.JsonArray(0, 0, 0, 0, 0, 0);
                game.EnterGame();
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/1001")));
                Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/1001");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/CharacterBoard") && game.Text("UI/Menu/CharacterBoard/State/Lv") != ""));
                Launcher.Press("UI/Menu/CharacterBoard/State/RatingUp");
                // A notice has to be confirmed before the advance goes ahead.
                Press(Shown(game, "NoticeDialog"), "OKButton");

                GameObject dialog = Shown(game, "RatingUpDialog");
                Assert.Equal(DialogType.RatingUp, MainNGUIController.Instance.CurrentDialogType);
                // The advance ends in its own dialog and not in the board's effect.
                Assert.False(Launcher.IsShown("UI/Menu/CharacterBoard/RatingUpEffect"));
                // The frame sprite names end in the rating, showing the advance from 1 to 2, which
                // the server also stores.
                Assert.Equal(UIData.HeroFrameName + 1, dialog.transform.Find("Pos/RatingBefore").GetComponent<UISprite>().spriteName);
                Assert.Equal(UIData.HeroFrameName + 2, dialog.transform.Find("Pos/RatingAfter").GetComponent<UISprite>().spriteName);
                Assert.True(int.Parse(Text(dialog, "Pos/BattleAfter")) > int.Parse(Text(dialog, "Pos/BattleBefore")));
                lock (game.Server.State.Sync)
                    Assert.Equal(2, (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Rating"]);
            }
        }

        [Fact]
        public void Sweep_results_show_at_once_with_the_quick_button()
        {
            using (var game = new Game())
            {
                const string sweep = "UI/Dialog/Panel1/SweepDialog";
                // A clear rank of 3 on level 101 allows sweeping it.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Campaign"]["Info"] = System.Text.Json.Nodes.JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                EnterMainMenu(game);
                OpenFirstLevel(game);
                Assert.True(Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog"));
                Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/SweepButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Sweep && Launcher.IsShown(sweep + "/QuickButton")));
                // Part2 of the results is hidden until the sweep is shown through.
                Assert.False(Launcher.IsShown(sweep + "/Part2"));

                float pressed = Time.time;
                Launcher.Press(sweep + "/QuickButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(sweep + "/Part2")));
                // The quick button shows every part within 0.2 of the press instead of revealing
                // them one by one.
                Assert.True(Time.time - pressed < 0.2f);
                Assert.Equal("第一战", game.Text(sweep + "/Part0/List/SweepItem(Clone)/Title"));
            }
        }

        [Fact]
        public void Main_menu_player_icon_and_gem_plus_open_their_dialogs_and_the_player_info_the_guild()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/MainMidTopBoard/PlayerInfo")));
                Assert.Equal("Lv.1", game.Text("UI/Menu/MainMidTopBoard/PlayerInfo/Level"));
                Assert.Equal(Client.Me.Nickname, game.Text("UI/Menu/MainMidTopBoard/PlayerInfo/Name"));
                Launcher.Press("UI/Menu/MainMidTopBoard/PlayerInfo");
                Shown(game, "PlayerInfoDialog");
                Assert.Equal(DialogType.PlayerInfo, MainNGUIController.Instance.CurrentDialogType);
                // After each dialog is closed, the test waits for DialogType.None before opening
                // the next one.
                Game.Back("PlayerInfoDialog");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.None));

                Launcher.Press("UI/Menu/TopBoard/Gem/Add");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.Diamond));
                // The gem plus opens the diamond dialog in its plain mode and not on its VIP info.
                Assert.False(UIInfo.IsShowVIPInfo);
                Game.Back("DiamondDialog");

                // with no guild, the player's info offers to find one
                Press(OpenPlayerInfo(game), "NoGuild");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.GuildEnter));
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);
            }
        }
    }
}
