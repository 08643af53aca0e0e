/*
 * Drives the game client through the Game harness to check two login outcomes: a full launch,
 * login and server choice should end on the main menu with top-board currency shown, while a wrong
 * password should leave the login page up with an error tip and the client uninitialized.
 */
using GameClient;
using BronzeKnight.Host;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public class StartTests
    {
        [Fact]
        public void Launch_login_and_server_choice_reach_the_main_menu()
        {
            using (var game = new Game())
            {
                game.EnterGame();

                Assert.True(Client.Ins.Inited);
                Assert.Equal(MenuType.Main, MainNGUIController.Instance.CurrentMenuType);
                Assert.Equal("s1", Client.Network.NowServer.UUID);
                // The gold text is polled with RunUntil and the result asserted; the gem text
                // below is read only once this wait has passed.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "10,000"));
                Assert.Equal("500", game.Text("UI/Menu/TopBoard/Gem"));
            }
        }

        [Fact]
        public void Login_with_a_wrong_password_shows_the_error_tip()
        {
            using (var game = new Game())
            {
                game.Login("test", "wrong");

                // Both conditions must hold in the same check, so the tip has to appear while the
                // login page is still shown.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Game.LoginPage) && Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("用户名或密码错误", game.Text("UI/Load/TextTip/Text"));
                Assert.False(Client.IsInited);
            }
        }
    }
}
