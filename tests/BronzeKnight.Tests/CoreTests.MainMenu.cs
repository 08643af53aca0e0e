/*
 * Checks the main menu's ways in against a client started by Game: the top board's icons, the
 * top-right fold-out list, the bottom board's two button groups, and the Back buttons of the
 * boards they open. Each test builds a Game in a using block, seeds server state under State.Sync
 * where it needs to, then calls EnterGame, presses UI paths through Launcher and polls
 * MainNGUIController for the current dialog or menu type. PressOpens and BackToMain hold the
 * shared press-then-wait steps. The dialog overload also closes what it opened, so the next press
 * starts from the main menu again.
 */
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
    /// The main menu's ways in: the icons of the top board, the top-right menu, the bottom buttons, and the way back.
    /// </summary>
    public partial class CoreTests
    {
        /// <summary>
        /// Prefixes joined with a child name to reach a button in the UI tree; for example Icons +
        /// "Task" gives "UI/Menu/MainMidTopBoard/Task".
        /// </summary>
        private const string Icons = "UI/Menu/MainMidTopBoard/";
        private const string TopRight = "UI/Menu/TopRightBoard/";
        private const string Bottom = "UI/Menu/BattleBottomBoard/";

        /// <summary>
        /// Presses a main-menu button and waits for the dialog it opens.
        /// </summary>
        private static void PressOpens(Game game, string path, DialogType dialog)
        {
            Launcher.Press(path);
            // RunUntil polls the condition while the game runs and gives up at the limit of 5; the
            // message names both the path and the dialog, so a failure shows which press went
            // wrong.
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == dialog, 5), path + " opens " + dialog);
            // Closes the dialog by its object name, the enum name plus "Dialog" (DialogType.Social
            // gives "SocialDialog"), which leaves the main menu under the caller's next press.
            Game.Back(dialog + "Dialog");
        }

        /// <summary>
        /// The menu overload leaves the menu open: callers leave it themselves, through BackToMain
        /// or through the board's own Back, because boards differ in where that button sits.
        /// </summary>
        private static void PressOpens(Game game, string path, MenuType menu)
        {
            Launcher.Press(path);
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == menu, 5), path + " opens " + menu);
        }

        /// <summary>
        /// The board's Back pressed: on the main menu again.
        /// </summary>
        private static void BackToMain(Game game, string board)
        {
            // Every board used here keeps its Back at UI/Menu/<board>/Back, so only the board's
            // name is passed in.
            Launcher.Press("UI/Menu/" + board + "/Back");
            Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 5));
        }

        [Fact]
        public void Main_menu_icons_open_their_dialogs_and_close_ranks_over_the_hidden_ones()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // no carnival, limited hero or scan code running: their icons hide, the next ones take their places
                Assert.False(Launcher.IsShown(Icons + "Carnival"));
                Assert.False(Launcher.IsShown(Icons + "LimitHero"));
                Assert.False(Launcher.IsShown(Icons + "ScanCode"));
                // gameObjectPos holds the board's icon slots in order; keeping those with
                // activeSelf gives the icons laid out on screen, whose names and x positions are
                // checked next.
                var shown = game.Find("UI/Menu/MainMidTopBoard").GetComponent<MainMidTopBoard>().gameObjectPos.Where(icon => icon.gameObject.activeSelf);
                Assert.Equal(new[] { "SignIn", "Task", "FirstRecharge", "Turntable", "VIP", "Announcement", "NoticeList", "Social", "Invite" }, shown.Select(icon => icon.name));
                // The shown icons sit 110 apart from -660, so nine icons end at -660 + 8 × 110 =
                // 220: the three hidden icons leave no gaps between them.
                Assert.Equal(new[] { -660f, -550f, -440f, -330f, -220f, -110f, 0f, 110f, 220f }, shown.Select(icon => icon.transform.localPosition.x));

                // Task is shown but its function is not open, so the press only raises the text
                // tip and no dialog.
                Launcher.Press(Icons + "Task");
                Assert.True(TipShows(game, "该功能尚未开启"));
                // With no notice seeded, NoticeList also answers with a tip instead of opening its
                // list.
                Launcher.Press(Icons + "NoticeList");
                Assert.True(TipShows(game, "当前无公告"));
                // Each of these four opens its dialog, which PressOpens closes before the next
                // press.
                PressOpens(game, Icons + "FirstRecharge", DialogType.FirstRecharge);
                PressOpens(game, Icons + "Announcement", DialogType.Announcement);
                PressOpens(game, Icons + "Social", DialogType.Social);
                PressOpens(game, Icons + "Invite", DialogType.InviteCode);
            }
        }

        [Fact]
        public void Activity_icons_show_while_their_activities_run_and_open_them()
        {
            using (var game = new Game())
            {
                // Times are built on the server's clock so each activity is already running: begun
                // a minute ago and, for Carnival, ending a day later.
                long now = GameServer.ServerState.Now;
                // Server state is only changed under its Sync lock; seeding it before EnterGame
                // means the client finds these entries when it enters.
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Root["Carnival"] = JsonNode.Parse("{\"ID\": 1, \"Version\": 1, \"ShowTimeBegin\": 0, \"ShowTimeEnd\": 0, \"Title\": \"开服狂欢\", \"StartTime\": " + (now - 60)
                        + ", \"EndTime\": " + (now + 86400) + ", \"Detail\": \"\", \"Reward\": [2, 500], \"TaskGoal\": 1, \"Days\": [{\"Day\": 1, \"Name\": \"第一天\", \"StartTime\": " + (now - 60)
                        + ", \"Activities\": []}]}");
                    // LimitHero's show time began 100 seconds ago and its EndTime is 0; its
                    // picture URL is served by the test server itself, built from game.Server.Url.
                    game.Server.State.Root["LimitHero"] = JsonNode.Parse("{\"ID\": 1, \"Version\": 1, \"ShowTimeBegin\": " + (now - 100) + ", \"ShowTimeEnd\": 0, \"StartTime\": " + (now - 100)
                        + ", \"EndTime\": 0, \"OnceCost\": 100, \"TenCost\": 900, \"RankReward\": [], \"Rewards\": [], \"Pool\": [[11003, 5]], \"CallScore\": 10, \"PictureURL\": \""
                        + game.Server.Url + "/pic/notice.png\"}");
                    // The scan-code icon comes from an entry of Type 5 added to the Activities
                    // array, not from a root key like the two above.
                    game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(
                        "{\"ID\": 105, \"Index\": 5, \"Type\": 5, \"Version\": 1, \"ShowTimeBegin\": 0, \"ShowTimeEnd\": 0, \"Title\": \"扫码下载\", \"IconID\": 201, " +
                        "\"StartTime\": 0, \"EndTime\": 0, \"Detail\": \"扫码下载完整版\", \"DownloadURL\": \"https://bk.example/apk\", \"Task\": {\"5001\": {\"ID\": 5001, " +
                        "\"Name\": \"扫码下载\", \"Description\": \"\", \"Icon\": 201, \"TaskType\": \"NotOpen\", \"TaskParam\": \"\", \"TaskGoal\": 1, \"Reward\": [[2, 50]]}}}"));
                }
                // Entered only after seeding, so the three icons that the first test finds hidden
                // now show.
                game.EnterGame();
                Assert.True(Launcher.IsShown(Icons + "Carnival"));
                Assert.True(Launcher.IsShown(Icons + "LimitHero"));
                Assert.True(Launcher.IsShown(Icons + "ScanCode"));

                PressOpens(game, Icons + "ScanCode", DialogType.ScanCode);
                PressOpens(game, Icons + "Carnival", DialogType.Carnival);
                // The dialog's title label holds the seeded Title, so the dialog was filled from
                // this entry.
                Assert.Equal("开服狂欢", CarnivalDialog.instance.txtTitle.text);
                // LimitHero opens a menu, not a dialog, so the menu overload is used and the board
                // stays open for the check below.
                PressOpens(game, Icons + "LimitHero", MenuType.LimitHero);
                // Waits until the board is shown and its GemCount label is filled in, not just
                // shown.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/LimitHeroBoard") && game.Text("UI/Menu/LimitHeroBoard/GemCount") != ""));
            }
        }

        [Fact]
        public void Activity_icons_hidden_on_entering_show_on_the_way_back_once_their_activities_begin()
        {
            using (var game = new Game())
            {
                // Every activity here begins an hour after now, so none of their icons shows at
                // EnterGame.
                long later = GameServer.ServerState.Now + 3600;
                lock (game.Server.State.Sync)
                {
                    // Turntable is already in the seeded state; only its start and end are moved
                    // an hour and a day later.
                    game.Server.State.Root["Turntable"]["StartTime"] = later;
                    game.Server.State.Root["Turntable"]["EndTime"] = later + 86400;
                    game.Server.State.Root["Carnival"] = JsonNode.Parse("{\"ID\": 1, \"Version\": 1, \"ShowTimeBegin\": " + later + ", \"ShowTimeEnd\": 0, \"Title\": \"开服狂欢\", \"StartTime\": " + later
                        + ", \"EndTime\": " + (later + 86400) + ", \"Detail\": \"\", \"Reward\": [2, 500], \"TaskGoal\": 1, \"Days\": [{\"Day\": 1, \"Name\": \"第一天\", \"StartTime\": " + later
                        + ", \"Activities\": []}]}");
                    game.Server.State.Root["LimitHero"] = JsonNode.Parse("{\"ID\": 1, \"Version\": 1, \"ShowTimeBegin\": " + later + ", \"ShowTimeEnd\": 0, \"StartTime\": " + later
                        + ", \"EndTime\": 0, \"OnceCost\": 100, \"TenCost\": 900, \"RankReward\": [], \"Rewards\": [], \"Pool\": [[11003, 5]], \"CallScore\": 10, \"PictureURL\": \""
                        + game.Server.Url + "/pic/notice.png\"}");
                    game.Server.State.Root["Activities"].AsArray().Add(JsonNode.Parse(
                        "{\"ID\": 105, \"Index\": 5, \"Type\": 5, \"Version\": 1, \"ShowTimeBegin\": " + later + ", \"ShowTimeEnd\": 0, \"Title\": \"扫码下载\", \"IconID\": 201, " +
                        "\"StartTime\": 0, \"EndTime\": 0, \"Detail\": \"扫码下载完整版\", \"DownloadURL\": \"https://bk.example/apk\", \"Task\": {\"5001\": {\"ID\": 5001, " +
                        "\"Name\": \"扫码下载\", \"Description\": \"\", \"Icon\": 201, \"TaskType\": \"NotOpen\", \"TaskParam\": \"\", \"TaskGoal\": 1, \"Reward\": [[2, 50]]}}}"));
                }
                game.EnterGame();
                string[] icons = { "Turntable", "Carnival", "LimitHero", "ScanCode" };
                // DoesNotContain with a predicate fails as soon as any of the four icons is shown.
                Assert.DoesNotContain(icons, icon => Launcher.IsShown(Icons + icon));

                // an hour and more later they have begun: back on the main menu, their icons show
                Client.System.TimeOffset += 7200;
                // Opening and closing a dialog brings the player back to the main menu, where the
                // icons are laid out again; with the client's clock 7200 seconds ahead, past the
                // 3600 to each start, all four now show.
                PressOpens(game, Icons + "Announcement", DialogType.Announcement);
                Assert.All(icons, icon => Assert.True(Launcher.IsShown(Icons + icon), icon));
            }
        }

        [Fact]
        public void Top_right_menu_opens_tasks_friends_chat_and_artifacts_and_folds_away()
        {
            using (var game = new Game())
            {
                // Player 10001 gets one artifact, so the Artifact entry opens onto a board with
                // something in it.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Artifacts"] = JsonNode.Parse("[{\"ID\":1,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":9101,\"Skill\":[1,2,3]}]");
                game.EnterGame();
                // open on the main menu, with the time and the network beside it
                BoxCollider task = game.Find(TopRight + "List/Task").GetComponent<BoxCollider>();
                // The list is open on the main menu: Task's collider is on and its sprite fully
                // opaque; RunUntil waits because these values may be reached only after some
                // frames.
                Assert.True(game.RunUntil(() => task.enabled && task.GetComponent<UISprite>().alpha == 1f, 5));
                Assert.Matches(@"^\d{1,2}:\d\d", game.Text(TopRight + "SystemInfo/Time"));
                Assert.True(Launcher.IsShown(TopRight + "SystemInfo/Wifi"));
                // The power bar shows full, 1 on its 0-to-1 scale.
                Assert.Equal(1f, game.Find(TopRight + "SystemInfo/Power").GetComponent<UIProgressBar>().value);

                // the button folds it away (with a click) and opens it again
                Launcher.Press(TopRight + "Button");
                // oneShots holds the clips played on the Shot audio source; its last entry shows
                // the press played the normal button sound.
                Assert.Equal("Audio_Normal_Button", game.Find("Client/Audio/Shot").GetComponent<AudioSource>().oneShots.Last().name);
                // Folded means Task's collider is off and its sprite fully transparent, while the
                // fold button's red point stays visible.
                Assert.True(game.RunUntil(() => !task.enabled, 5));
                Assert.Equal(0f, task.GetComponent<UISprite>().alpha);
                Assert.Equal(1f, game.Find(TopRight + "Button/RedPoint").GetComponent<UISprite>().alpha);
                Launcher.Press(TopRight + "Button");
                Assert.True(game.RunUntil(() => task.enabled, 5));

                // Each list entry is pressed in turn: dialog entries close themselves inside
                // PressOpens, while the boards go back through BackToMain before the next entry.
                PressOpens(game, TopRight + "List/Task", DialogType.Task);
                PressOpens(game, TopRight + "List/DailyTask", DialogType.DailyTask);
                PressOpens(game, TopRight + "List/Friend", MenuType.Friend);
                Assert.True(Launcher.IsShown("UI/Menu/FriendBoard"));
                BackToMain(game, "FriendBoard");
                PressOpens(game, TopRight + "List/Chat", MenuType.Chat);
                Assert.True(Launcher.IsShown("UI/Menu/ChatBoard"));
                BackToMain(game, "ChatBoard");
                PressOpens(game, TopRight + "List/Artifact", MenuType.Artifact);
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/ArtifactBoard")));

                // on the hero list it starts folded; open, the dark cover behind it folds it when tapped
                BackToMain(game, "ArtifactBoard");
                // The hero list is reached from the bottom board; there the top-right list starts
                // folded, so Task's collider goes off.
                PressOpens(game, Bottom + "Hero", MenuType.HeroList);
                Assert.True(game.RunUntil(() => !task.enabled, 5));
                // Opening the list on this screen also shows DarkBG, a cover that folds the list
                // again when pressed and hides itself.
                Launcher.Press(TopRight + "Button");
                Assert.True(Launcher.IsShown(TopRight + "DarkBG"));
                Launcher.Press(TopRight + "DarkBG");
                Assert.False(Launcher.IsShown(TopRight + "DarkBG"));
                Assert.True(game.RunUntil(() => !task.enabled, 5));
            }
        }

        [Fact]
        public void Change_button_swaps_the_battle_buttons_for_the_menu_buttons_each_opening_its_screen()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // The bottom board starts with the Battle group shown and the Menu group hidden.
                Assert.True(Launcher.IsShown(Bottom + "Battle/Arena"));
                Assert.False(Launcher.IsShown(Bottom + "Menu"));
                // Trials is a placeholder: the press only raises the not-open tip.
                Launcher.Press(Bottom + "Battle/Trials");
                Assert.True(TipShows(game, "该功能尚未开启"));
                PressOpens(game, Bottom + "Battle/Arena", MenuType.Arena);
                Assert.True(Launcher.IsShown("UI/Menu/ArenaBoard"));
                BackToMain(game, "ArenaBoard");
                PressOpens(game, Bottom + "Battle/Adventure", MenuType.Adventure);
                BackToMain(game, "AdventureBoard");

                // Change swaps the groups: Battle hides and the Menu group's buttons show.
                Launcher.Press(Bottom + "Change");
                Assert.False(Launcher.IsShown(Bottom + "Battle"));
                Assert.True(Launcher.IsShown(Bottom + "Menu/Package"));
                PressOpens(game, Bottom + "Menu/Package", MenuType.Package);
                Assert.True(Launcher.IsShown("UI/Menu/PackageBoard"));
                BackToMain(game, "PackageBoard");
                // Store opens the NormalStore menu, whose board object is StoreBoard, and
                // UIInfo.ShowShopType is then Normal.
                PressOpens(game, Bottom + "Menu/Store", MenuType.NormalStore);
                Assert.Equal(ShopType.Normal, UIInfo.ShowShopType);
                BackToMain(game, "StoreBoard");
                PressOpens(game, Bottom + "Menu/Guild", MenuType.GuildEnter);
                BackToMain(game, "GuildEnterBoard");
                // The hero list is left by pressing its board's Back and waiting for the main
                // menu, the same steps as BackToMain.
                PressOpens(game, Bottom + "Menu/HeroList", MenuType.HeroList);
                Launcher.Press("UI/Menu/HeroListBoard/Back");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 5));
            }
        }

        [Fact]
        public void Back_from_the_hero_screen_sends_the_queued_skill_levels_and_shows_the_hero_list()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // Hero 1001 at level 5 and 2 skill points, with the points' time set to now,
                    // so the Add press below has a point to spend.
                    game.Server.State.Players["10001"]["Hero"]["1001"]["Level"] = 5;
                    game.Server.State.Players["10001"]["SkillPoint"] = new JsonObject { ["Value"] = 2, ["Time"] = GameServer.ServerState.Now };
                }
                game.EnterGame();
                PressOpens(game, Bottom + "Hero", MenuType.HeroList);
                // Waits for the hero list to build hero 1001's entry before pressing it.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/1001")));
                PressOpens(game, "UI/Menu/HeroListBoard/Scroll/List/1001", MenuType.Character);
                // Skill0 starts at level 1, so the Add press must show Lv.2.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/CharacterBoard/Skill/Skill0/Lv") == "Lv.1"));
                // HeroTests.PressTab switches the character board to its Skill tab, where the Add
                // buttons are.
                HeroTests.PressTab(game, "Skill", "Skill");

                // a skill level is kept back while the player stays on the hero screen
                Launcher.Press("UI/Menu/CharacterBoard/Skill/Skill0/Add");
                Assert.Equal("Lv.2", game.Text("UI/Menu/CharacterBoard/Skill/Skill0/Lv"));
                // A condition that never holds just lets the game run; afterwards the server still
                // has level 1, so the upgrade is held on the client.
                game.RunUntil(() => false, 0.5f);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Skill"][0]);

                Launcher.Press("UI/Menu/CharacterBoard/Back");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard") && !Launcher.IsShown("UI/Menu/CharacterBoard"), 5));
                Assert.Equal(MenuType.HeroList, MainNGUIController.Instance.CurrentMenuType);
                // Leaving the character board for the hero list sends the held level, and the
                // server then stores skill 0 at level 2.
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Skill"][0] == 2; }), "level sent");
            }
        }
    }
}
