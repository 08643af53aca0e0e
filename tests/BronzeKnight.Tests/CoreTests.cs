/*
 * Holds CoreTests' shared helpers and the tests of the client's core paths: dialogs and tips,
 * player info and options, login, the server list and account switching, stamina, the daily and
 * midnight resets, server pushes, reconnecting and losing the server, activities and their
 * pictures, the guild, the cheat guard and paid orders. Each test starts a fresh Game, seeds
 * server state under State.Sync, enters the main menu with EnterGame or EnterMainMenu, and drives
 * the UI through Launcher paths or UICamera.Notify clicks on objects that Shown finds. Waits go
 * through game.RunUntil with a condition and a limit. Several tests move the client's clock
 * through Client.System.TimeOffset to reach day lines or start times.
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
        /// <summary>
        /// Path of the shared notice popup used by confirms and error messages.
        /// </summary>
        private const string Notice = "UI/Tip/Notice";

        /// <summary>
        /// Waits for a GameObject with this name that is active in the hierarchy and returns it; go
        /// is assigned inside the condition, so the object found on the last poll is the one
        /// returned.
        /// </summary>
        private static GameObject Shown(Game game, string name)
        {
            GameObject go = null;
            Assert.True(game.RunUntil(() => (go = GameObject.Find(name)) != null && go.activeInHierarchy, 5), name + " shown");
            return go;
        }

        /// <summary>
        /// Clicks a child of go found by its path relative to go, sending OnClick through
        /// UICamera.Notify.
        /// </summary>
        private static void Press(GameObject go, string child)
        {
            UICamera.Notify(go.transform.Find(child).gameObject, "OnClick", null);
        }

        /// <summary>
        /// Reads the UILabel text of a child found by its path relative to go.
        /// </summary>
        private static string Text(GameObject go, string child)
        {
            return go.transform.Find(child).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// True once the shared text tip is shown with exactly this text within the limit, 10 by
        /// default; a short limit lets a caller assert that a tip does not come.
        /// </summary>
        private static bool TipShows(Game game, string text, float seconds = 10)
        {
            return game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip") && game.Text("UI/Load/TextTip/Text") == text, seconds);
        }

        /// <summary>
        /// The player's icon on the main menu opens the player's info.
        /// </summary>
        private static GameObject OpenPlayerInfo(Game game)
        {
            Launcher.Press("UI/Menu/MainMidTopBoard/PlayerInfo");
            return Shown(game, "PlayerInfoDialog");
        }

        /// <summary>
        /// Goes through player info: its Option button opens the options dialog, which is returned
        /// shown.
        /// </summary>
        private static GameObject OpenOption(Game game)
        {
            Press(OpenPlayerInfo(game), "Option");
            return Shown(game, "OptionDialog");
        }

        [Fact]
        public void Dialog_stack_goes_back_a_step_then_back_to_the_main_menu()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                GameObject info = OpenPlayerInfo(game);
                Assert.Equal("测试玩家", Text(info, "Icon/Name"));
                Assert.Equal("10001", Text(info, "ID"));

                // Option opens over player info, and becomes the current dialog.
                Press(info, "Option");
                GameObject option = Shown(game, "OptionDialog");
                Assert.Equal(DialogType.Option, MainNGUIController.Instance.CurrentDialogType);

                // Closing options uncovers player info, which is current again: the stack goes
                // back one step.
                Press(option, "Close");
                Assert.True(game.RunUntil(() => !option.activeInHierarchy && info.activeInHierarchy, 5));
                Assert.Equal(DialogType.PlayerInfo, MainNGUIController.Instance.CurrentDialogType);

                // BackToMain closes the rest of the stack: no dialog, the main menu, and the top
                // board shown.
                Press(info, "BackToMain");
                Assert.True(game.RunUntil(() => !info.activeInHierarchy, 5));
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);
                Assert.True(Launcher.IsShown("UI/Menu/TopBoard"));
            }
        }

        [Fact]
        public void Notice_dialog_shows_its_text_and_runs_OK()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                bool ok = false;
                // The OK callback closes the dialog itself, so the test sees both that it ran and
                // that the dialog went away.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "确认操作？", () =>
                {
                    ok = true;
                    DialogRootController.instance.CloseDialog();
                }, null, 1, "好的");
                GameObject notice = Shown(game, "NoticeDialog");
                Assert.Equal("确认操作？", Text(notice, "Text"));
                // The OK label carries the given text wrapped in NGUI's bold tags.
                Assert.Equal("[b]好的[/b]", Text(notice, "OKButton/Label"));
                // Only an OK callback was given, and the NO button is hidden.
                Assert.False(notice.transform.Find("NOButton").gameObject.activeSelf);

                Press(notice, "OKButton");
                // The callback has run by the time the click returns, before any frame passes.
                Assert.True(ok);
                Assert.True(game.RunUntil(() => !notice.activeInHierarchy, 5));
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        [Fact]
        public void Redeem_code_gives_its_items()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Press(OpenOption(game), "CDKey");
                GameObject dialog = Shown(game, "CDKeyInputDialog");
                // Setting UIInput.value fills the box as typing would.
                dialog.transform.Find("Input").GetComponent<UIInput>().value = "BK2026";
                Press(dialog, "OK");

                // The reward shows in the GetItem dialog with two items listed.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GetItem, 10));
                Assert.Equal("成功兑换", UIInfo.GetItemDialogTitle);
                Assert.Equal(2, UIInfo.ShowRewardItemInfoList.Count);
                // Gems go from the seeded 500 to 600, and gold reaches 15000.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "600"));
                Assert.Equal(15000, (int)Client.Me.Gold.Amount);
                // Bag item 2 is the gem count the top board shows, 600 on the server too, and
                // RewardCodes records the used code.
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(600, (int)player["Bag"]["2"]);
                    Assert.Equal("Welcome", player["RewardCodes"]["BK2026"].ToString());
                }
            }
        }

        [Fact]
        public void Redeem_code_refusals_show_their_tips()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Press(OpenOption(game), "CDKey");
                GameObject dialog = Shown(game, "CDKeyInputDialog");
                UIInput input = dialog.transform.Find("Input").GetComponent<UIInput>();

                // An empty box is answered with a tip.
                Press(dialog, "OK");
                Assert.True(TipShows(game, "请输入兑换码"));

                // NOSUCH and BKOVER are codes the seeded server refuses, each with its own tip.
                input.value = "NOSUCH";
                Press(dialog, "OK");
                Assert.True(TipShows(game, "兑换码不存在或已过期"));

                input.value = "BKOVER";
                Press(dialog, "OK");
                Assert.True(TipShows(game, "兑换码已用完"));

                // UseRewardCode redeems BK2026 through the client directly, so BKGIFT is then
                // refused with the tip checked next.
                Client.System.UseRewardCode("BK2026");
                input.value = "BKGIFT";
                Press(dialog, "OK");
                Assert.True(TipShows(game, "您已使用过此类型兑换码，不能再次使用"));
                // Every refusal leaves the input dialog open for another try.
                Assert.Equal(DialogType.CDKeyInput, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        [Fact]
        public void Rename_costs_gems_after_confirming()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Press(OpenPlayerInfo(game), "ChangeName");
                GameObject dialog = Shown(game, "ChangeNameDialog");
                UIInput input = dialog.transform.Find("Input").GetComponent<UIInput>();
                // The box starts with the current nickname.
                Assert.Equal("测试玩家", input.value);

                // The typed name has a space; client and server both end up with the name without
                // it.
                input.value = "新 骑士";
                Press(dialog, "Confirm");
                // Confirming first asks on the notice dialog; OK then spends the gems, 500 down to
                // 400.
                GameObject notice = Shown(game, "NoticeDialog");
                Assert.Equal("改名需花费100钻石。\n是否继续？", Text(notice, "Text"));
                Press(notice, "OKButton");

                Assert.True(TipShows(game, "更改昵称成功！"));
                Assert.Equal("新骑士", Client.Me.Nickname);
                // After the rename, player info is the current dialog again.
                Assert.Equal(DialogType.PlayerInfo, MainNGUIController.Instance.CurrentDialogType);
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "400"));
                lock (game.Server.State.Sync)
                    Assert.Equal("新骑士", game.Server.State.Players["10001"]["Player"]["Nickname"].ToString());
            }
        }

        [Fact]
        public void Rename_refuses_a_too_long_or_unchanged_name()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Press(OpenPlayerInfo(game), "ChangeName");
                GameObject dialog = Shown(game, "ChangeNameDialog");
                UIInput input = dialog.transform.Find("Input").GetComponent<UIInput>();

                // Nine characters get the length tip, the unchanged name another tip, and the
                // dialog stays open for both.
                input.value = "一二三四五六七八九";
                Press(dialog, "Confirm");
                Assert.True(TipShows(game, "团队名字长度不能超过8个字符哦"));

                input.value = "测试玩家";
                Press(dialog, "Confirm");
                Assert.True(TipShows(game, "团队名字未更改!"));
                Assert.Equal(DialogType.ChangeName, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        [Fact]
        public void Change_avatar_to_a_hero_head()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Press(OpenPlayerInfo(game), "ChangeAvatar");
                GameObject list = Shown(game, "HeadIconDialog").transform.Find("List").gameObject;
                // The dialog's items match UIInfo.ShowSpriteData one for one, checked by count and
                // by item 1's sprite; the wait needs at least two so item 1 exists.
                var avatars = UIInfo.ShowSpriteData;
                Assert.True(game.RunUntil(() => list.transform.childCount == avatars.Count && avatars.Count > 1, 5));
                Transform second = list.transform.GetChild(1);
                Assert.Equal(avatars[1].SpriteName, second.Find("Icon").GetComponent<UISprite>().spriteName);
                Assert.False(second.Find("Selected").gameObject.activeSelf);

                // Clicking an unselected item sets that avatar on client and server and goes back
                // to player info.
                UICamera.Notify(second.gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => Client.Me.AvatarID == avatars[1].ID, 10));
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.PlayerInfo, 5));
                lock (game.Server.State.Sync)
                    Assert.Equal(avatars[1].ID, (int)game.Server.State.Players["10001"]["Player"]["AvatarID"]);
            }
        }

        [Fact]
        public void Server_list_picks_another_server()
        {
            using (var game = new Game())
            {
                // Login leaves the client on the start page with server s1 picked.
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                Assert.Equal("1区 青铜骑士", game.Text(Game.StartPage + "/Server/Name"));

                Launcher.Press(Game.StartPage + "/Server");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/ServerList")));
                // This account has no last server, so that label is empty.
                Assert.Equal(string.Empty, game.Text("UI/Load/ServerList/Last/Name"));
                // Pressing the one section fills the list with its servers, Item0 being server 2
                // with its state label.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/ServerList/Sections/ServerSectionItem")));
                Assert.Equal("001--002区", game.Text("UI/Load/ServerList/Sections/ServerSectionItem/Name"));
                Launcher.Press("UI/Load/ServerList/Sections/ServerSectionItem");
                Assert.Equal("2区--白银骑士", game.Text("UI/Load/ServerList/List/Item0/Name"));
                Assert.Equal("（流畅）", game.Text("UI/Load/ServerList/List/Item0/State"));
                // The section covers two servers, so Item2's label is empty.
                Assert.Equal(string.Empty, game.Text("UI/Load/ServerList/List/Item2/Name"));

                // Picking Item0 closes the list and makes s2 current; the start page shows its
                // name without the dashes.
                Launcher.Press("UI/Load/ServerList/List/Item0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && !Launcher.IsShown("UI/Load/ServerList")));
                Assert.Equal("2区 白银骑士", game.Text(Game.StartPage + "/Server/Name"));
                Assert.Equal("s2", Client.Network.NowServer.UUID);
            }
        }

        [Fact]
        public void Switch_account_and_logout_go_back_to_the_login_page()
        {
            using (var game = new Game())
            {
                // nothing of what the logout resets or destroys runs after it (the top bar read the cleared player; the
                // modules not yet loaded on the start page)
                var errors = new System.Collections.Generic.List<string>();
                // Keeps only exceptions logged while the switches and logout run; other log types
                // are ignored.
                Application.LogCallback onLog = (text, stack, type) =>
                {
                    if (type == LogType.Exception)
                        errors.Add(text);
                };
                Application.logMessageReceived += onLog;
                // on the start page, before entering the game
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                // ChangeID on the start page asks first; OK goes back to the login page and resets
                // UserID to 0.
                Launcher.Press(Game.StartPage + "/ChangeID");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice) && game.Text(Notice + "/Text") == "是否需要切换账号？"));
                Launcher.Press(Notice + "/OK");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.LoginPage), 30));
                Assert.Equal(0, LoginManager.Ins.UserID);

                // and from the game
                EnterMainMenu(game);
                Press(OpenOption(game), "ChangeID");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("是否需要切换账号？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OK");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.LoginPage), 30));
                // The log hook is removed before asserting, so a failing assert leaves no handler
                // for later tests.
                Application.logMessageReceived -= onLog;
                Assert.Empty(errors);
                // After the switch the client is no longer inited and the top board is gone.
                Assert.False(Client.Ins.Inited);
                Assert.Equal(0, LoginManager.Ins.UserID);
                Assert.False(Launcher.IsShown("UI/Menu/TopBoard"));

                // and in again
                game.EnterGame();
                // Entering again shows the seeded 500 gems.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "500"));

                // logging out (the button says so) takes the player there too
                GameObject option = OpenOption(game);
                // The button's label is checked before pressing it, then the logout asks on the
                // notice like the switch.
                Assert.Equal("注销登录", Text(option, "Logout/Label"));
                Press(option, "Logout");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice) && game.Text(Notice + "/Text") == "是否确定注销登录？"));
                Launcher.Press(Notice + "/OK");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.LoginPage), 30));
                Assert.False(Client.Ins.Inited);
            }
        }

        [Fact]
        public void Buying_stamina_with_gems()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Stamina 5 with its time now: the buy of 120 later makes it 125.
                    game.Server.State.Player(10001)["Stamina"] = new System.Text.Json.Nodes.JsonObject { ["Value"] = 5, ["Time"] = GameServer.ServerState.Now };
                    game.Server.State.Players["10001"]["Campaign"]["Info"] = System.Text.Json.Nodes.JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                    // the buy of the day before (the last login a day and more ago): this login starts a new day
                    game.Server.State.Players["10001"]["Today"]["BuyStamina"] = 1;
                    game.Server.State.Players["10001"]["Today"]["LoginTime"] = GameServer.ServerState.Now - 86400 - 3600;
                }
                EnterMainMenu(game);
                // sweeping a level without the stamina for it
                Press(OpenFirstLevel(game), "SweepButton");
                GameObject notice = Shown(game, "NoticeDialog");
                // The dialog says 0 of 1 buys though the server's count is 1: the last login is
                // over a day old, so this login starts the day's count again.
                Assert.Equal("当前体力不足，是否花费50钻石购买120体力？\n（今日购买0/1次）", Text(notice, "Text"));

                Press(notice, "OKButton");
                Assert.True(TipShows(game, "购买体力成功"));
                // 5 + 120 = 125 stamina on the client, 500 - 50 = 450 gems, and the server's count
                // is 1 again, now for this day.
                Assert.Equal(125, Client.Me.Stamina.NowValue);
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "450"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["BuyStamina"]);
            }
        }

        [Fact]
        public void Daily_reset_at_the_day_line_clears_todays_counts()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                int overDays = 0;
                // Counts System_OverDay events, so the test sees exactly one fire at the day line.
                Client.EventMgr.AddListener(EventEnum.System_OverDay, (e, args) => overDays++);
                // the day's one buy of stamina, then the stamina dialog open again
                Launcher.Press("UI/Menu/TopBoard/Stamina/Add");
                Press(Shown(game, "StaminaDialog"), "BuyButton");
                Assert.True(TipShows(game, "成功购买120体力"));
                Launcher.Press("UI/Menu/TopBoard/Stamina/Add");
                GameObject dialog = Shown(game, "StaminaDialog");
                // After the day's one buy the dialog shows 1/1.
                Assert.True(game.RunUntil(() => Text(dialog, "BuyCount") == "1/1", 5));
                // Running with no day line crossed raises no event.
                game.RunUntil(() => false, 3);
                Assert.Equal(0, overDays);

                // the clock passes the next 5 o'clock (Misc DaytimeLine)
                System.DateTime now = Client.System.NowTime;
                // The next 5 o'clock after now: today's if still ahead, else tomorrow's; at 03:00
                // it is 2 hours ahead, at 06:00 it moves to tomorrow, 23 hours ahead.
                System.DateTime line = now.Date.AddHours(5);
                if (now >= line)
                    line = line.AddDays(1);
                // Moves the client's clock 60 seconds past the line.
                Client.System.TimeOffset += (long)(line - now).TotalSeconds + 60;
                Assert.True(game.RunUntil(() => overDays == 1, 10));
                // The open dialog refreshes to 0/1 and its button back to the buy label.
                Assert.True(game.RunUntil(() => Text(dialog, "BuyCount") == "0/1", 5));
                Assert.Equal("购 买", Text(dialog, "BuyButton/Label"));
                // More running after the line still leaves one event, so the reset fires once.
                game.RunUntil(() => false, 3);
                Assert.Equal(1, overDays);

                // the server's day changes at the same line (its Today is of the day before now): the next buy is the new day's first
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Today"]["LoginTime"] = GameServer.ServerState.Now - 86400 - 3600;
                // With the server's LoginTime a day and an hour back, its count starts at 0; this
                // buy makes it 1 and takes 50 more gems, 450 to 400.
                Press(dialog, "BuyButton");
                Assert.True(game.RunUntil(() => !dialog.activeInHierarchy && game.Text("UI/Menu/TopBoard/Gem") == "400"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["BuyStamina"]);
            }
        }

        /// <summary>
        /// Holds Escape for one frame and releases it on the next, so a check of the key on each
        /// frame sees one press.
        /// </summary>
        private static void PressBackKey(Game game)
        {
            Engine.SetKey(KeyCode.Escape, true);
            Launcher.Frame();
            Engine.SetKey(KeyCode.Escape, false);
            Launcher.Frame();
        }

        [Fact]
        public void Back_key_on_the_main_menu_asks_to_quit()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // the menu background scene ends the loading bar
                Assert.True(game.RunUntil(() => LoadRootController.instance.CurrentType() == LoadType.None, 10));
                Assert.False(Launcher.IsShown("UI/Load/LoadingBar"));
                // With player info open, Escape does not raise the quit notice.
                OpenPlayerInfo(game);
                PressBackKey(game);
                Assert.False(Launcher.IsShown(Notice));

                // With no dialog left, Escape raises the quit notice, and nothing quits until OK.
                Game.Back("PlayerInfoDialog");
                PressBackKey(game);
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice), 5));
                Assert.Equal("是否确认退出游戏？", game.Text(Notice + "/Text"));
                Assert.False(Engine.QuitRequested);

                Launcher.Press(Notice + "/OK");
                // OK on the notice sets QuitRequested.
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void Music_and_sound_toggles_switch_and_are_kept()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                GameObject option = OpenOption(game);
                Assert.Equal("音乐：开", Text(option, "Music/Label"));
                // the shown buttons stack down from the top
                Assert.Equal(-100f, option.transform.Find("Sound").localPosition.y);
                Assert.Equal(-300f, option.transform.Find("ChangeID").localPosition.y);

                Press(option, "Music");
                Assert.Equal("音乐：关", Text(option, "Music/Label"));
                Assert.False(AudioController.Instance.IsMusicOn);
                // The choice is stored in PlayerPrefs as 0, so it lasts past this session.
                Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn"));
                // the app goes to the background and back with the sound on: the music stays off
                Engine.ApplicationPause(true);
                Engine.ApplicationPause(false);
                Assert.False(AudioController.Instance.musicBG.isPlaying);

                // Sound has its own toggle; turning it off leaves the music off as it was.
                Press(option, "Sound");
                Assert.Equal("音效：关", Text(option, "Sound/Label"));
                Assert.False(AudioController.Instance.IsAudioOn);
                Assert.True(AudioController.Instance.IsMusicOn == false);
            }
        }

        [Fact]
        public void Home_page_shows_the_version_and_after_login_the_account()
        {
            using (var game = new Game())
            {
                const string version = "UI/Load/Home/Version";
                // Before login the label ends with the version and build info.
                Assert.EndsWith("版本：1.0.0 (bronzeknight,linux,2017.4.0f1)", game.Text(version));

                game.Login("test", "123456");

                // After login it starts with the account id and the login source.
                Assert.True(game.RunUntil(() => game.Text(version).StartsWith("账号：10001 (local)\n")));
            }
        }
        /// <summary>
        /// The main menu with its background scene ready for taps (loading bar gone).
        /// </summary>
        private static void EnterMainMenu(Game game)
        {
            game.EnterGame();
            Assert.True(game.RunUntil(() => BackGroundMovement.instance != null && LoadRootController.instance.CurrentType() == LoadType.None, 10));
        }

        /// <summary>
        /// The adventure building, then the first level of its map: the level's info.
        /// </summary>
        private static GameObject OpenFirstLevel(Game game)
        {
            Game.Tap("Adventure");
            // Waits for level 0's title, so the press lands on a filled level entry.
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/AdventureBoard") && game.Text("UI/Menu/AdventureBoard/Right/Levels/Level0/Title") != ""));
            Launcher.Press("UI/Menu/AdventureBoard/Right/Levels/Level0");
            return Shown(game, "GameLevelInfoDialog");
        }

        [Fact]
        public void Tapping_a_building_opens_its_menu_or_tells_it_is_locked()
        {
            using (var game = new Game())
            {
                EnterMainMenu(game);
                // A locked building's name sprite is grey (200, 200, 200); an open one's is yellow
                // (255, 238, 105).
                Assert.Equal((Color)new Color32(200, 200, 200, 255), Game.Building("GuildPVP/Name").GetComponent<SpriteRenderer>().color);
                Assert.Equal((Color)new Color32(255, 238, 105, 255), Game.Building("Adventure/Name").GetComponent<SpriteRenderer>().color);

                // Expedition is locked: the tap only raises the tip and the main menu stays.
                Game.Tap("Expedition");
                Assert.True(TipShows(game, "该功能尚未开启"));
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);

                Game.Tap("Adventure");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Adventure, 5));
                Assert.True(Launcher.IsShown("UI/Menu/AdventureBoard"));
            }
        }

        [Fact]
        public void Bottom_buttons_open_their_menus_and_placeholders_tell_not_yet()
        {
            using (var game = new Game())
            {
                EnterMainMenu(game);
                const string bottom = "UI/Menu/BattleBottomBoard/";
                Launcher.Press(bottom + "Chest");
                Assert.True(TipShows(game, "该功能尚未开启"));
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);
                // the tip fades; the Other tab tells the same
                Launcher.Find("UI/Load/TextTip").SetActive(false);
                Launcher.Press(bottom + "Other");
                Assert.True(TipShows(game, "该功能尚未开启"));

                Launcher.Press(bottom + "Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard"), 5));
                Assert.Equal(MenuType.HeroList, MainNGUIController.Instance.CurrentMenuType);
                // The hero list opens showing all classes.
                Assert.Equal(UIInfo.ShowHeroClass, HeroClassType.All);

                Launcher.Press("UI/Menu/HeroListBoard/Back");
                // Back on the main menu, the bottom board's Adventure button shows again and opens
                // its menu.
                Assert.True(game.RunUntil(() => Launcher.IsShown(bottom + "Adventure"), 5));
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);
                Launcher.Press(bottom + "Adventure");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Adventure, 5));
            }
        }

        [Fact]
        public void Red_dot_on_the_mail_building_shows_a_new_mail_until_it_is_read()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Mail"] = new System.Text.Json.Nodes.JsonArray();
                EnterMainMenu(game);
                SpriteRenderer dot = Game.Building("Mail/Name/RedPoint").GetComponent<SpriteRenderer>();
                Assert.True(game.RunUntil(() => dot.color == Color.clear, 5));

                lock (game.Server.State.Sync)
                {
                    // Adds an unread mail on the server; the push below then tells the client its
                    // ID, as sending one would.
                    game.Server.State.Player(10001)["Mail"].AsArray().Add(new System.Text.Json.Nodes.JsonObject
                    {
                        ["ID"] = 7, ["Title"] = "维护补偿", ["Sender"] = "系统", ["IconID"] = 2, ["SendTime"] = GameServer.ServerState.Now,
                        ["ValidTime"] = GameServer.ServerState.Now + 86400, ["AutoDestroy"] = false, ["IsRead"] = false, ["Content"] = "感谢耐心等待。"
                    });
                }
                game.Server.Push(10001, "Mail.OnNewMail", new System.Text.Json.Nodes.JsonArray(7));
                Assert.True(TipShows(game, "收到新的邮件，请注意查收"));
                // The dot turns white, visible, on the push.
                Assert.Equal(Color.white, dot.color);

                Game.Tap("Mail");
                Assert.True(game.RunUntil(() => MailListDialog.instance != null && MailListDialog.instance.scrollContent.GetComponentsInChildren<MailListItem>().Length == 1, 5));
                UICamera.Notify(MailListDialog.instance.scrollContent.GetComponentInChildren<MailListItem>().gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MailDialog.instance != null && MailDialog.instance.labBody.text == "感谢耐心等待。", 5));
                // Opening the mail does not yet clear the dot.
                Assert.Equal(Color.white, dot.color);

                // After the mail dialog's Button and the list's back, the dot is clear and the
                // server marks the mail read.
                Press(MailDialog.instance.gameObject, "Button");
                Game.Back("MailListDialog");
                Assert.True(game.RunUntil(() => dot.gameObject.activeInHierarchy && dot.color == Color.clear, 5));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Players["10001"]["Mail"][0]["IsRead"]);
            }
        }
        /// <summary>
        /// Waits for type to be the current dialog, then closes it by its object name, type plus
        /// "Dialog".
        /// </summary>
        private static void CloseDialogShown(Game game, DialogType type)
        {
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == type, 5), type + " shown");
            Game.Back(type + "Dialog");
        }

        [Fact]
        public void Main_menu_pops_notices_first_recharge_and_sign_in_once_a_session()
        {
            using (var game = new Game())
            {
                // A Type 1 activity with a picture served by the test server, which the notice
                // list pops up with.
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse(
                        "{\"ID\": 103, \"Index\": 3, \"Type\": 1, \"Version\": 1, \"ShowTimeBegin\": 0, \"ShowTimeEnd\": 0, \"Title\": \"维护公告\", \"IconID\": 201, " +
                        "\"StartTime\": 0, \"EndTime\": 0, \"Detail\": \"今晚维护\", \"PicURL\": \"" + game.Server.Url + "/pic/notice.png\"}"));
                game.EnterGame();
                // The notice list pops first after entering.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.NoticeList, 5));
                ActivityInfo notice = Client.Activity.GetActivityList(ActivityType.Notice)[0];
                UITexture picture = NoticeListDialog.instance.GetComponentInChildren<NoticeListItem>().rawPicture;
                // Waits until the picture is loaded and set on the list item's texture, and the
                // texture is shown.
                Assert.True(game.RunUntil(() => notice.NoticePic.Pic != null && picture.mainTexture == notice.NoticePic.Pic && picture.gameObject.activeInHierarchy, 5));

                // The rest come one by one, FirstRecharge, Announcement, SignIn, each current
                // before it is closed.
                Game.Back("NoticeListDialog");
                CloseDialogShown(game, DialogType.FirstRecharge);
                CloseDialogShown(game, DialogType.Announcement);
                CloseDialogShown(game, DialogType.SignIn);

                // once a session: back on the main menu again, nothing more pops up
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard"), 5));
                Launcher.Press("UI/Menu/HeroListBoard/Back");
                // Running a while gives any further popup time to appear before checking that none
                // did.
                game.RunUntil(() => false, 1);
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        [Fact]
        public void A_friend_request_shows_a_message_tip()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // player 10004 asks player 10001 to be friends
                var other = new GameServer.Session(null) { UserID = 10004 };
                // A session for player 10004 with no connection calls the server's Friend.Request
                // action directly, under the lock like any state change.
                lock (game.Server.State.Sync)
                {
                    other.Player = game.Server.State.Player(10004);
                    GameServer.GameActions.Create(game.Server.State)["Friend.Request"](other, new System.Text.Json.Nodes.JsonArray("10001"));
                }
                // The request reaches 10001 as the first message tip, naming 10004's nickname.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Tip/MsgTip/Item0"), 5));
                Assert.Equal("“骑士丙”向你发送了好友请求", game.Text("UI/Tip/MsgTip/Item0/Text"));
                // the tip fades out by itself
                Assert.True(game.RunUntil(() => !Launcher.IsShown("UI/Tip/MsgTip"), 10));
            }
        }
        [Fact]
        public void Loading_page_shows_a_loading_activity_picture_and_the_bar_closes_it()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse(
                        "{\"ID\": 104, \"Index\": 4, \"Type\": 3, \"Version\": 1, \"ShowTimeBegin\": 0, \"ShowTimeEnd\": 0, \"Title\": \"加载图\", \"IconID\": 201, " +
                        "\"StartTime\": 0, \"EndTime\": 0, \"LoadingPicURL\": \"" + game.Server.Url + "/pic/loading.png\"}"));
                // the first login learns the activity; the next one fetches its picture
                EnterMainMenu(game);
                LoginManager.Ins.Logout();
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.LoginPage), 30));
                game.EnterGame();
                ActivityInfo loading = Client.Activity.GetActivityList(ActivityType.Loading)[0];
                Assert.True(game.RunUntil(() => loading.LoadingPic.Pic != null, 5));
                // The fetched picture is also stored as a file under LoadingPic.Dir.
                Assert.NotEmpty(System.IO.Directory.GetFiles(loading.LoadingPic.Dir));
                Assert.True(game.RunUntil(() => LoadRootController.instance.CurrentType() == LoadType.None, 10));

                // the next loading (back from a battle to the menu background)
                LoadRootController.instance.ShowLoad(LoadType.LoadingBar, true);
                // Loading the menu background scene again shows the bar with the same texture
                // object as the activity's picture, and the bar closes once the scene is in.
                MainNGUIController.Instance.LoadSceneAsync(UI.SceneName.MenuBGScene);
                Assert.Same(loading.LoadingPic.Pic, game.Find("UI/Load/LoadingBar/Picture").GetComponent<UITexture>().mainTexture);
                Assert.True(game.RunUntil(() => !Launcher.IsShown("UI/Load/LoadingBar"), 5));
                Assert.Equal(LoadType.None, LoadRootController.instance.CurrentType());
            }
        }
        [Fact]
        public void Scan_code_activity_pops_up_with_the_download_address_as_a_QR_code()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse(
                        "{\"ID\": 105, \"Index\": 5, \"Type\": 5, \"Version\": 1, \"ShowTimeBegin\": 0, \"ShowTimeEnd\": 0, \"Title\": \"扫码下载\", \"IconID\": 201, " +
                        "\"StartTime\": 0, \"EndTime\": 0, \"Detail\": \"扫码下载完整版\", \"DownloadURL\": \"https://bk.example/apk\", \"Task\": {\"5001\": {\"ID\": 5001, " +
                        "\"Name\": \"扫码下载\", \"Description\": \"\", \"Icon\": 201, \"TaskType\": \"NotOpen\", \"TaskParam\": \"\", \"TaskGoal\": 1, \"Reward\": [[2, 50]]}}}"));
                game.EnterGame();
                // the first return to the main menu after the notices brings it up
                OpenPlayerInfo(game);
                Game.Back("PlayerInfoDialog");
                GameObject dialog = Shown(game, "ScanCodeDialog");
                Assert.Equal("扫码下载完整版", Text(dialog, "Tip"));
                // Code is shown once the QR texture is made.
                Assert.True(game.RunUntil(() => dialog.transform.Find("Code").gameObject.activeSelf, 5));

                var texture = (Texture2D)dialog.transform.Find("Code/QR").GetComponent<UITexture>().mainTexture;
                // The expected code: the download URL with from set to the player's id, at error
                // correction level L, as an n-by-n module matrix.
                var matrix = QRCoder.QRCodeGenerator.GenerateQrCode("https://bk.example/apk?from=10001", QRCoder.QRCodeGenerator.ECCLevel.L).ModuleMatrix;
                // Each module is size pixels square; for a 29-module code on a 290-wide texture,
                // size is 10, and the height must be 29 × 10 too.
                int n = matrix.Count, size = texture.width / n;
                Assert.Equal(n * size, texture.height);
                Color[] pixels = texture.GetPixels();
                for (int row = 0; row < n; row++)
                    for (int col = 0; col < n; col++)
                        Assert.Equal(matrix[row][col] ? Color.black : Color.white, pixels[((n - 1 - row) * size + size / 2) * texture.width + col * size + size / 2]);
            }
        }
        [Fact]
        public void Push_switch_turns_the_daily_reminder_off_and_on()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // The reminder's id for NotificationManager is the enum value of Twelve_Clock.
                int noon = (int)NotificationType.Twelve_Clock;
                Assert.True(XPlugin.Notification.NotificationManager.CheckNotification(noon));
                GameObject option = OpenOption(game);
                Assert.Equal("开", Text(option, "PushNoon/Switch"));

                Press(option, "PushNoon");
                Assert.Equal("关", Text(option, "PushNoon/Switch"));
                Assert.False(XPlugin.Notification.NotificationManager.CheckNotification(noon));
                // Off is stored under the key Twelve_Clock as 0; the default 1 would be read if
                // nothing had been stored.
                Assert.Equal(0, PlayerPrefs.GetInt("Twelve_Clock", 1));

                Press(option, "PushNoon");
                Assert.Equal("开", Text(option, "PushNoon/Switch"));
                Assert.True(XPlugin.Notification.NotificationManager.CheckNotification(noon));
            }
        }
        [Fact]
        public void Mercenary_building_opens_the_board_and_stamina_is_traded_for_energy()
        {
            using (var game = new Game())
            {
                // stamina never used: full at the team level's maximum, 90 at level 15, on the server as on screen
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Player"]["Level"] = 15;
                EnterMainMenu(game);
                Game.Tap("Mercenary");
                GameObject board = Shown(game, "MercenaryBoard");
                Assert.Equal(MenuType.Mercenary, MainNGUIController.Instance.CurrentMenuType);
                // Energy starts at 0, with Rest shown and no EndWorkButton.
                Assert.Equal("0", Text(board, "Energy"));
                Assert.True(board.transform.Find("Rest").gameObject.activeSelf);
                Assert.False(board.transform.Find("EndWorkButton").gameObject.activeSelf);

                // not enough energy to send anyone: trade stamina for it
                Press(board, "StartButton");
                GameObject notice = Shown(game, "NoticeDialog");
                // StartButton without enough energy asks on the notice, naming
                // Client.Mercenary.MinEnergy.
                Assert.Equal("精力值不足" + Client.Mercenary.MinEnergy + "点，是否使用体力兑换精力值？", Text(notice, "Text"));
                Press(notice, "OKButton");
                GameObject dialog = Shown(game, "EnergyDialog");
                Assert.Equal("（1点体力可兑换1点精力）", Text(dialog, "Tip"));
                // Max takes all 90 stamina for 90 energy, one for one.
                Press(dialog, "Max");
                Assert.Equal("90/90", Text(dialog, "Stamina"));
                Assert.Equal("90", Text(dialog, "Energy"));
                Press(dialog, "OK");

                Assert.True(TipShows(game, "成功兑换精力"));
                // On both sides energy is 90, bag item 19 on the server, and stamina is 0.
                Assert.Equal(90, (int)Client.Me.Energy.Amount);
                Assert.Equal(0, Client.Me.Stamina.NowValue);
                Assert.True(game.RunUntil(() => Text(board, "Energy") == "90", 5));
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    Assert.Equal(90, (int)player["Bag"]["19"]);
                    Assert.Equal(0, (int)player["Stamina"]["Value"]);
                }
            }
        }
        [Fact]
        public void Update_page_shows_the_update_step_and_its_progress()
        {
            using (var game = new Game())
            {
                // at launch the update check passed; the page showed its last step, full, before the login page
                Assert.False(Launcher.IsShown("UI/Load/UpdateProgress"));
                // The hidden page still holds the last step's text and a full bar.
                Assert.Equal("正在进入游戏...", game.Text("UI/Load/UpdateProgress/Text"));
                Assert.Equal(1f, game.Find("UI/Load/UpdateProgress/Bar").GetComponent<UIProgressBar>().value);
            }
        }
        [Fact]
        public void A_dropped_connection_reconnects_and_what_was_asked_meanwhile_goes_through()
        {
            using (var game = new Game())
            {
                EnterMainMenu(game);
                // The buy is asked right after the drop; the client reconnects and still sends it,
                // so the tip shows success and gems fall from 500 to 450.
                game.Server.DropConnections();
                Client.Me.Stamina.BuyStamina((ok) => DialogRootController.instance.ShowTipDialog(ok ? "购买体力成功" : "购买体力失败"));

                Assert.True(TipShows(game, "购买体力成功"));
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "450"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["BuyStamina"]);
            }
        }
        [Fact]
        public void Losing_the_server_shows_the_network_error_after_the_retries()
        {
            using (var game = new Game())
            {
                EnterMainMenu(game);
                game.Server.Stop();
                // No notice at once: the client retries first, and the notice comes within 20.
                Assert.False(Launcher.IsShown(Notice));
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice), 20));
                Assert.Equal("网络连接失败，请检查网络设置！", game.Text(Notice + "/Text"));
                // The notice's OK reads as a retry button.
                Assert.Equal("[b]重试[/b]", game.Text(Notice + "/OK/Label"));
            }
        }
        [Fact]
        public void World_boss_warning_comes_when_the_boss_opens()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                const string warning = "世界BOSS来袭，快去抵抗魔族入侵吧！";
                // The boss field's open time is an offset from the week start.
                long opens = Client.System.WeekStart + Client.WorldBoss.GetCurrentField().OpenTime;
                // No warning within 1 before the clock is moved.
                Assert.False(TipShows(game, warning, 1));

                // the clock reaches the boss's opening time
                Client.System.TimeOffset += opens - Client.System.NowTimeStamp + 1;
                // The offset grew by the time left until opening plus 1, putting the client one
                // second past it; 300 seconds ahead means 301 added.
                Assert.True(TipShows(game, warning));
            }
        }
        [Fact]
        public void Team_level_up_from_a_won_battle_unlocks_a_new_function_with_its_tip()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Player"]["Exp"] = 45;
                EnterMainMenu(game);
                // Ranking is locked at team level 1; the Ranking icon's tip names level 2 and the
                // menu stays.
                SystemFunc ranking = Client.Leaderboard.GetFunc();
                Assert.False(ranking.Unlocked);
                Launcher.Press("UI/Menu/MainMidTopBoard/Ranking");
                Assert.True(TipShows(game, "团队等级达到2级开启"));
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);

                // a won campaign battle brings the team past level 2's exp
                BattleTests.PlayLevel(game, 101);
                // The limit of 60 covers the whole battle played by BattleTests.PlayLevel.
                Assert.True(game.RunUntil(() => NewFuncTipDialog.instance != null && NewFuncTipDialog.instance.gameObject.activeInHierarchy, 60), "new function tip");
                Assert.Equal("排行榜已解锁！", NewFuncTipDialog.instance.labName.text);
                Assert.Equal(2, (int)Client.Me.Level);
                Assert.True(ranking.Unlocked);
                lock (game.Server.State.Sync)
                    Assert.Equal(2, (int)game.Server.State.Players["10001"]["Player"]["Level"]);

                Press(NewFuncTipDialog.instance.gameObject, "Close");
                Assert.True(game.RunUntil(() => !NewFuncTipDialog.instance.gameObject.activeInHierarchy, 5));
                // Closing the tip empties UIInfo.ShowNewFuncList.
                Assert.Empty(UIInfo.ShowNewFuncList);
                // under it the team level-up popup
                GameObject teamUp = Shown(game, "TeamUpDialog");
                Assert.Equal("1", Text(teamUp, "TeamLevelBefore"));
                Assert.Equal("2", Text(teamUp, "TeamLevelAfter"));
                // Max stamina rises from 62 to 64 with the level.
                Assert.Equal("62", Text(teamUp, "MaxStaminaBefore"));
                Assert.Equal("64", Text(teamUp, "MaxStaminaAfter"));
            }
        }
        [Fact]
        public void Kicked_out_of_the_guild_while_in_its_menu_goes_back_to_the_main_menu()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Makes 10001 a member of guild 1001 both in the guild's list and in the
                    // player's record.
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)GuildDuty.Member;
                    game.Server.State.Players["10001"]["Player"]["Guild"] = new System.Text.Json.Nodes.JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" };
                }
                EnterMainMenu(game);
                Game.Tap("Guild");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Guild, 10));

                // the guild master (player 10002) kicks player 10001
                var master = new GameServer.Session(null) { UserID = 10002 };
                lock (game.Server.State.Sync)
                {
                    master.Player = game.Server.State.Player(10002);
                    // The master's session calls the Guild.KickoutMember action directly, under
                    // the lock.
                    GameServer.GameActions.Create(game.Server.State)["Guild.KickoutMember"](master, new System.Text.Json.Nodes.JsonArray("10001"));
                }
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice), 5));
                Assert.Matches("^您被.*骑士甲.*踢出了公会.*铁血军团", game.Text(Notice + "/Text"));
                // The client drops its guild on the push.
                Assert.Null(Client.Me.Guild);

                Launcher.Press(Notice + "/OK");
                // OK on the notice leaves the guild menu for the main menu.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 5));
                Assert.True(Launcher.IsShown("UI/Menu/TopBoard"));
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"]);
            }
        }
        [Fact]
        public void Cheat_on_a_protected_value_bans_the_player_and_quits_the_game()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // a memory editor changes the stored bits of the team level
                var field = typeof(LevelModel).GetField("Level");
                // GetValue hands back the field's value as an object; its private enc is changed
                // there with one bit flipped, and the object is set back into the field, so the
                // change reaches Client.Me.Level.
                object level = field.GetValue(Client.Me.Level);
                var enc = typeof(XPlugin.Security.AntiCheatValue.cint).GetField("enc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                enc.SetValue(level, (int)enc.GetValue(level) ^ 0x40);
                field.SetValue(Client.Me.Level, level);
                // Nothing has quit yet: the change is found on a read, not when it is made.
                Assert.False(Engine.QuitRequested);

                // the next read of it finds the value broken
                Assert.True(Client.Me.Level.Level.Value >= 0);
                // The read above finds the stored value broken: the client asks to quit and the
                // server marks the player banned.
                Assert.True(game.RunUntil(() => Engine.QuitRequested, 5));
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Players["10001"]["Banned"]);
            }
        }
        [Fact]
        public void Locked_VIP_function_tells_its_VIP_level_and_opens_that_VIP_page()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Campaign"]["Info"] = System.Text.Json.Nodes.JsonNode.Parse("{\"101\": {\"ClearRank\": 3}}");
                EnterMainMenu(game);
                GameObject info = OpenFirstLevel(game);

                // sweeping many times at once opens at VIP 2
                Press(info, "MultiSweepButton");
                GameObject notice = Shown(game, "NoticeDialog");
                // The notice names VIP 2; OK opens the diamond page's privilege view at VIP level
                // 2.
                Assert.Equal("VIP2开启\n是否查看VIP特权？", Text(notice, "Text"));
                Press(notice, "OKButton");
                Assert.True(game.RunUntil(() => DiamondDialog.instance != null && DiamondDialog.instance.gameObject.activeInHierarchy && DiamondDialog.instance.labTitle.text == "特权", 5));
                Assert.True(game.RunUntil(() => DiamondDialog.instance.widVIP.GetComponent<VIPInfoShow>().labNowVIPLv.text == "2", 5));
                lock (game.Server.State.Sync)
                    Assert.Equal(10, (int)game.Server.State.Players["10001"]["Bag"]["13"]);
            }
        }
        [Fact]
        public void Guild_and_private_chat_messages_show_as_message_tips_outside_the_chat()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                System.Text.Json.Nodes.JsonNode from;
                lock (game.Server.State.Sync)
                    from = game.Server.State.Players["10002"]["Player"].DeepClone();
                // Each push gets its own DeepClone, since a JsonNode can belong to one parent
                // only.
                game.Server.Push(10001, "Chat.OnGuildMsg", new System.Text.Json.Nodes.JsonArray(new System.Text.Json.Nodes.JsonObject
                {
                    ["Player"] = from.DeepClone(), ["Msg"] = "今晚八点公会BOSS，大家记得准时上线参加！", ["Time"] = GameServer.ServerState.Now
                }));
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Tip/MsgTip/Item0"), 5));
                // a long message is cut after 20 characters
                Assert.Equal("[c][00FF00]骑士甲[-][/c]在公会中说：“今晚八点公会BOSS，大家记得准时上线参...”", game.Text("UI/Tip/MsgTip/Item0/Text"));

                game.Server.Push(10001, "Chat.OnPrivateMsg", new System.Text.Json.Nodes.JsonArray(new System.Text.Json.Nodes.JsonObject
                {
                    ["Player"] = from.DeepClone(), ["Msg"] = "加个好友吧", ["Time"] = GameServer.ServerState.Now
                }));
                // The private message is the second tip row, Item1, with the guild tip still at
                // Item0.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Tip/MsgTip/Item1") && game.Text("UI/Tip/MsgTip/Item1/Text") == "[c][00FF00]骑士甲[-][/c]对您说：“加个好友吧”", 5));
            }
        }
        [Fact]
        public void A_seeded_system_broadcast_scrolls_over_the_main_menu_until_its_end_time()
        {
            const string Tip = "UI/Tip/BroadcastTip";
            string msg = null;
            long ends = 0;
            // the seeded message runs one more hour from the session's clock
            using (var game = new Game(null, state =>
            {
                msg = state.Root["Broadcast"][0]["Msg"].ToString();
                // Sets the seeded message's end an hour from now, keeping the text and the end for
                // the asserts.
                state.Root["Broadcast"][0]["EndTime"] = ends = GameServer.ServerState.Now + 3600;
            }))
            {
                game.EnterGame();
                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip) && game.Text(Tip + "/Row0") == msg, 5));
                // it comes in from the right and goes out to the left, then the tip fades
                float from = game.Find(Tip + "/Row0").transform.localPosition.x;
                // Moving more than 300 to the left shows it scrolling.
                Assert.True(game.RunUntil(() => game.Find(Tip + "/Row0").transform.localPosition.x < from - 300, 5));
                Assert.True(game.RunUntil(() => !Launcher.IsShown(Tip), 10));

                // past its end time (and its interval): it comes no more
                Client.System.TimeOffset += ends - Client.System.NowTimeStamp + 1;
                // A window of 3 on unscaled time: RunUntil ends early only if the tip comes back.
                float until = Time.unscaledTime + 3;
                game.RunUntil(() => Launcher.IsShown(Tip) || Time.unscaledTime > until, 5);
                Assert.False(Launcher.IsShown(Tip));
            }
        }
        [Fact]
        public void An_order_paid_while_away_is_delivered_when_the_main_menu_shows()
        {
            using (var game = new Game())
            {
                // paid at the store after the game had closed: not yet rewarded
                lock (game.Server.State.Sync)
                    game.Server.State.Player(10001)["Orders"] = System.Text.Json.Nodes.JsonNode.Parse("{\"bk-away-1\": {\"ID\": 1, \"Paid\": true}}");
                game.EnterGame();
                // The paid, unrewarded order opens the diamond page and is delivered: gems reach
                // 620 from 500 and PaidGem is 60.
                Assert.True(game.RunUntil(() => DiamondDialog.instance != null && DiamondDialog.instance.gameObject.activeInHierarchy, 10), "diamond page");
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "620", 5));
                Assert.Equal(60, Client.Me.VIPLevel.PaidGem);
                lock (game.Server.State.Sync)
                    Assert.True((bool)game.Server.State.Players["10001"]["Orders"]["bk-away-1"]["Rewarded"]);
            }
        }
        [Fact]
        public void After_midnight_the_activities_are_fetched_again()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                Assert.True(game.RunUntil(() => LoadRootController.instance.CurrentType() == LoadType.None, 10));
                // Activity 106 is not known before it is seeded.
                Assert.Null(Client.Activity[106]);
                // a notice starts on the server the next day
                lock (game.Server.State.Sync)
                    game.Server.State.Root["Activities"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse(
                        "{\"ID\": 106, \"Index\": 6, \"Type\": 1, \"Version\": 1, \"ShowTimeBegin\": 0, \"ShowTimeEnd\": 0, \"Title\": \"新活动\", \"IconID\": 201, " +
                        "\"StartTime\": 0, \"EndTime\": 0, \"Detail\": \"今天开始\"}"));
                // Adding it on the server alone does not reach the client within the run.
                game.RunUntil(() => false, 1);
                Assert.Null(Client.Activity[106]);

                // the clock passes midnight and the delay (Misc QueryActivityDelay, 60 s)
                long nextDay = DateTimeExt.GetDayStart(Client.System.NowTimeStamp) + 86400L;
                // NowTimeStamp - TimeOffset is the clock without offset, so the new offset puts
                // the client at midnight plus the delay plus 1; for a real time of 1000, midnight
                // at 2000 and a delay of 60, the offset is 1061.
                Client.System.TimeOffset = nextDay + Client.System.QueryActivityDelay + 1 - (Client.System.NowTimeStamp - Client.System.TimeOffset);
                Assert.True(game.RunUntil(() => Client.Activity[106] != null, 10));
                Assert.Equal("新活动", Client.Activity[106].Title);
            }
        }
        [Fact]
        public void Guild_boss_summoned_by_the_master_tells_the_members_and_takes_those_at_the_boss_in()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)GuildDuty.Member;
                    game.Server.State.Players["10001"]["Player"]["Guild"] = new System.Text.Json.Nodes.JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" };
                    game.Server.State.Players["10001"]["GuildBoss"] = new System.Text.Json.Nodes.JsonObject { ["Team"] = new System.Text.Json.Nodes.JsonArray(1001, 1002) };
                }
                EnterMainMenu(game);
                Game.Tap("Guild");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GuildBoard/GuildBoss"), 10));
                Launcher.Press("UI/Menu/GuildBoard/GuildBoss");
                const string board = "UI/Menu/GuildBossBoard";
                // Before the summon, TimeTitle shows its not-summoned text.
                Assert.True(game.RunUntil(() => Launcher.IsShown(board) && game.Text(board + "/TimeTitle") == "Boss未召唤", 10));

                // the guild master (player 10002) summons the boss
                var master = new GameServer.Session(null) { UserID = 10002 };
                lock (game.Server.State.Sync)
                {
                    master.Player = game.Server.State.Player(10002);
                    // The master's session calls GuildBoss.BuyBossField directly, under the lock.
                    GameServer.GameActions.Create(game.Server.State)["GuildBoss.BuyBossField"](master, new System.Text.Json.Nodes.JsonArray(1101));
                }
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Tip/MsgTip/Item0"), 5));
                Assert.Equal("[c][00FF00]骑士甲[-][/c]开启了公会BOSS", game.Text("UI/Tip/MsgTip/Item0/Text"));
                Assert.True(game.RunUntil(() => game.Text(board + "/TimeTitle") == "剩余时间：", 5));
                // The member's board learns the boss and BossInfo.IsEnter turns true.
                Assert.True(game.RunUntil(() => GuildBossBoard.BossInfo != null && GuildBossBoard.BossInfo.IsEnter, 5));
            }
        }
    
        [Fact]
        public void Server_unreached_at_start_shows_the_retry_page_and_its_OK_retries()
        {
            using (var game = new Game())
            {
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                // Stopped once the start page is reached, so it is the game entry that fails.
                game.Server.Stop();
                Launcher.Press(Game.StartPage + "/StartButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/RetryTip"), 20));
                Assert.Equal("获取服务器配置失败！", game.Text("UI/Load/RetryTip/Text"));
                Assert.False(Client.IsInited);

                // the server is back: OK closes the page and enters the game
                game.Server.Restart();
                // OK hides the retry page at once and tries again against the restarted server.
                Launcher.Press("UI/Load/RetryTip/OK");
                Assert.False(Launcher.IsShown("UI/Load/RetryTip"));
                Assert.True(game.RunUntil(() => Client.IsInited && MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 60));
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "500"));
            }
        }

        [Fact]
        public void Game_server_refusing_the_login_shows_the_retry_page_and_its_OK_retries()
        {
            using (var game = new Game())
            {
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                // the game server has lost the account's session
                System.Collections.Generic.Dictionary<string, int> tokens;
                lock (game.Server.State.Sync)
                {
                    // A copy of the tokens is kept and the server's cleared, so the start's token
                    // is unknown to the game server.
                    tokens = new System.Collections.Generic.Dictionary<string, int>(game.Server.State.Tokens);
                    game.Server.State.Tokens.Clear();
                }
                Launcher.Press(Game.StartPage + "/StartButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/RetryTip"), 20));
                Assert.Equal("登陆游戏服务器失败！", game.Text("UI/Load/RetryTip/Text"));
                Assert.False(Client.IsInited);

                // the session is back: OK retries and enters the game
                lock (game.Server.State.Sync)
                {
                    // Restores each token, so the retry's login is accepted.
                    foreach (var token in tokens)
                        game.Server.State.Tokens[token.Key] = token.Value;
                }
                Launcher.Press("UI/Load/RetryTip/OK");
                Assert.True(game.RunUntil(() => Client.IsInited && MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 60));
            }
        }

        /// <summary>
        /// The address the press opens in the browser.
        /// </summary>
        internal static string OpenedUrl(System.Action press)
        {
            // Catches the URL from the log line starting "OpenURL: " while press runs;
            // Substring(9) drops that 9-character prefix. The handler is removed in finally even
            // if press throws, and null is returned if no such line came.
            string opened = null;
            Application.LogCallback log = (text, stack, type) =>
            {
                if (text.StartsWith("OpenURL: "))
                    opened = text.Substring(9);
            };
            Application.logMessageReceived += log;
            try
            {
                press();
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            return opened;
        }

        [Fact]
        public void Reset_password_link_on_the_login_page_opens_the_reset_page()
        {
            using (var game = new Game())
            {
                string opened = OpenedUrl(() => Launcher.Press(Game.LoginPage + "/ResetPassword"));
                // The reset page is the server's address plus /resetpwd.
                Assert.Equal(game.Server.Url + "/resetpwd", opened);
            }
        }

        [Fact]
        public void Back_on_the_server_list_goes_to_the_login_page()
        {
            using (var game = new Game())
            {
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                Launcher.Press(Game.StartPage + "/Server");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/ServerList")));

                // Back on the list goes to the login page and hides both the list and the start
                // page.
                Launcher.Press("UI/Load/ServerList/Back");
                Assert.True(Launcher.IsShown(Game.LoginPage));
                Assert.False(Launcher.IsShown("UI/Load/ServerList"));
                Assert.False(Launcher.IsShown(Game.StartPage));

                // and in again from there
                game.EnterGame();
                // EnterGame from there lands on s1 again.
                Assert.Equal("s1", Client.Network.NowServer.UUID);
            }
        }

        [Fact]
        public void Notice_page_after_login_shows_the_notices_and_Close_leaves_the_start_page()
        {
            using (var game = new Game())
            {
                // The first notice's content gets a link in NGUI url tags.
                lock (game.Server.State.Sync)
                    game.Server.State.Notices[0]["content"] = "祝您游戏愉快！[url=https://bk.example/news]官网[/url]";
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/GameNotice")));
                // The label shows the notice's title in bold above the content, and no picture.
                Assert.Equal("[b]欢迎来到青铜骑士[/b]\n祝您游戏愉快！[url=https://bk.example/news]官网[/url]", game.Text("UI/Load/GameNotice/Content"));
                Assert.False(Launcher.IsShown("UI/Load/GameNotice/Pic"));
                // a link in the text opens its page
                Assert.Equal("https://bk.example/news", OpenedUrl(() => Launcher.Press("UI/Load/GameNotice/Content")));

                Launcher.Press("UI/Load/GameNotice/Close");
                Assert.False(Launcher.IsShown("UI/Load/GameNotice"));
                Assert.True(Launcher.IsShown(Game.StartPage));
                // Closing the notice leaves the start page with the load root in StartGame.
                Assert.Equal(LoadType.StartGame, LoadRootController.instance.CurrentType());
            }
        }
    }
}
