/*
 * Checks the client's start and account paths against the test server: the patch update at launch,
 * registering, the review-mode quick login, the channel SDK login with its logout, and skill
 * points coming back with time. Game's constructor takes two hooks: the second changes the server
 * state before launch, and the first is used here to rewrite the client's config file. Tests that
 * leave files behind undo them, the patch file by deleting it and the config by writing back its
 * saved text in finally. Server data are read and written under State.Sync, as in the other parts
 * of CoreTests.
 */
using System.IO;
using System.Text.Json.Nodes;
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
        public void Update_on_a_fresh_install_downloads_the_served_patch_applies_it_and_goes_on_to_the_login_page()
        {
            // A Lua patch whose one table entry replaces ModUpdate's CurrentVersion getter with
            // one returning 'lua-9.9', which the home page's version label then shows.
            const string patch = "return {\n    { CS.GameClient.ModUpdate, 'get_CurrentVersion', function(self) return 'lua-9.9' end },\n}\n";
            // The state hook adds the patch, with Version 1, to the served update's Patches before
            // the client launches.
            using (var game = new Game(null, state => state.Root["Update"]["Patches"].AsArray().Add(
                new JsonObject { ["Name"] = "LuaScript/Patches.lua", ["Version"] = 1, ["Text"] = patch })))
            {
                // the login page is shown (the launch waited for it) with the patched version
                Assert.Contains("版本：lua-9.9 ", game.Text("UI/Load/Home/Version"));
                // The patch is written under persistentDataPath/patch with its Name as the
                // relative path, and its text must match the served text exactly.
                string file = Path.Combine(Application.persistentDataPath, "patch", "LuaScript", "Patches.lua");
                Assert.Equal(patch, File.ReadAllText(file));
                // PatchVersionCode takes the served Version, 1.
                Assert.Equal(1, XPlugin.Update.UpdateManager.Ins.PatchVersionCode);
                // the hotfix goes with the patch before the Lua state does
                File.Delete(file);
                Client.ModLua.ResetData();
            }
        }

        [Fact]
        public void Registering_a_new_account_takes_an_id_no_seeded_player_has()
        {
            using (var game = new Game())
            {
                // Registering from the login page goes to the start page once a server is picked;
                // StartButton then enters the game.
                Launcher.Type(Game.LoginPage + "/UserName", "newknight");
                Launcher.Type(Game.LoginPage + "/Password", "654321");
                Launcher.Press(Game.LoginPage + "/RegisterButton");
                // Waits for both the start page and Client.Network.NowServer, so StartButton has a
                // server to enter.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                Launcher.Press(Game.StartPage + "/StartButton");
                Assert.True(game.RunUntil(() => Client.IsInited && MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 60));

                // The new account gets id 10005 at team level 1, while seeded player 10002 keeps
                // its nickname.
                Assert.Equal("10005", Client.Me.PlayerID);
                Assert.Equal(1, (int)Client.Me.Level);
                lock (game.Server.State.Sync)
                    Assert.Equal("骑士甲", game.Server.State.Players["10002"]["Player"]["Nickname"].ToString());
            }
        }

        [Fact]
        public void Review_mode_logs_in_a_new_guest_by_quick_login_and_reaches_the_main_menu()
        {
            // The state hook turns IsInReview on in the update data, which leads the client
            // straight to the start page with a quick-login account.
            using (var game = new Game(null, state => state.Root["Update"]["IsInReview"] = true))
            {
                // no login page: the start page comes with the quick login's account
                Assert.False(Launcher.IsShown(Game.LoginPage));
                game.StartGame();
                // The quick login makes a new guest, given id 10005.
                Assert.Equal("10005", Client.Me.PlayerID);
                // the client keeps the guest account the quick login made, for its next quick login
                lock (game.Server.State.Sync)
                    Assert.Equal(game.Server.State.FindAccount("user_id", "10005")["username"].ToString(), LoginManager.Ins.CachedUserName);
            }
        }

        [Fact]
        public void Channel_SDK_login_reaches_the_main_menu_and_after_a_logout_its_login_page_logs_in_again()
        {
            // the channel SDK's login turned on in the Config the client reads at launch
            string config = Path.Combine(Application.streamingAssetsPath, ModConfig.FileName);
            // The config's text is saved before the test rewrites it, so finally can write it back
            // whether the test passes or fails.
            string text = File.ReadAllText(config);
            try
            {
                // The first hook swaps IsThirdLogin from false to true in the config file, before
                // the client reads it at launch.
                using (var game = new Game(_ => File.WriteAllText(config, text.Replace("\"IsThirdLogin\": false", "\"IsThirdLogin\": true"))))
                {
                    // no login page: the SDK answered with its account, the server's account of that openid
                    Assert.False(Launcher.IsShown(Game.LoginPage));
                    game.StartGame();
                    int user = LoginManager.Ins.UserID;
                    lock (game.Server.State.Sync)
                        Assert.Equal(SystemInfo.deviceUniqueIdentifier, game.Server.State.FindAccount("user_id", user.ToString())["openid"].ToString());

                    // Logout is reached through player info and options, then confirmed on the
                    // notice.
                    Press(OpenOption(game), "Logout");
                    Assert.True(game.RunUntil(() => Launcher.IsShown(Notice) && game.Text(Notice + "/Text") == "是否确定注销登录？"));
                    Launcher.Press(Notice + "/OK");
                    Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/SDKLoginPage"), 30));
                    // The SDK login page's button logs in again, and UserID matches the first
                    // login, so the same server account is used.
                    Launcher.Press("UI/Load/SDKLoginPage/LoginButton");
                    game.StartGame();
                    Assert.Equal(user, LoginManager.Ins.UserID);
                }
            }
            finally
            {
                // Restores the config even when an assert above throws, so later tests launch with
                // the SDK login off.
                File.WriteAllText(config, text);
            }
        }

        [Fact]
        public void Skill_points_come_back_with_time_and_the_server_takes_them_for_an_upgrade()
        {
            const string board = "UI/Menu/CharacterBoard";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    var player = game.Server.State.Players["10001"];
                    player["Hero"]["1001"]["Level"] = 2;
                    // none left ten minutes ago: a point comes back every 5 minutes
                    player["SkillPoint"] = new JsonObject { ["Value"] = 0, ["Time"] = GameServer.ServerState.Now - 610 };
                }
                game.EnterGame();
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/1001")));
                Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/1001");
                Assert.True(game.RunUntil(() => Launcher.IsShown(board) && game.Text(board + "/State/Lv") != ""));
                // 610 seconds at one point every 5 minutes gives 2 whole points, shown as 2/10.
                Assert.Equal("2/10", game.Text(board + "/Skill/SkillPoint"));

                HeroTests.PressTab(game, "Skill", "Skill");
                Launcher.Press(board + "/Skill/Skill0/Add");
                // One Add spends one point on the client at once: 2/10 becomes 1/10.
                Assert.Equal("1/10", game.Text(board + "/Skill/SkillPoint"));
                // leaving the hero screen sends the upgrades (CharacterBoard.OnDisable)
                WsClient.Ins.AddAllWait();
                // The server works out the same 2 points from Value 0 and its Time, takes one for
                // the upgrade, and keeps Value 1.
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (int)game.Server.State.Players["10001"]["Hero"]["1001"]["Skill"][0] == 2; }, 5));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["SkillPoint"]["Value"]);
                Assert.Equal("Lv.2", game.Text(board + "/Skill/Skill0/Lv"));
            }
        }
    }
}
