// The host's part: what Unity does at launch. Starts the game from the root view and plays the start as a
// player does: log in with the account given (--user, --password), take the chosen server, enter the game.
using System;
using GameClient;
using UI;
using UnityEngine;

namespace BronzeKnight.Host
{
    public static class Program
    {
        public const string LoginPage = "UI/Load/Login";
        public const string StartPage = "UI/Load/StartGame";

        /// <summary>
        /// Each stage waits in seconds of real time; the first that times out logs its reason and
        /// returns 1, and reaching the main menu returns 0.
        /// </summary>
        public static int Main(string[] args)
        {
            string user = Arg(args, "--user", "test");
            string password = Arg(args, "--password", "123456");
            Launcher.Boot();
            // The start page alone also ends this wait; the login step below is then skipped.
            if (!Launcher.RunUntil(() => Launcher.IsShown(LoginPage) || Launcher.IsShown(StartPage), 30))
                return Fail("no login page");
            if (Launcher.IsShown(LoginPage))
            {
                Launcher.Type(LoginPage + "/UserName", user);
                Launcher.Type(LoginPage + "/Password", password);
                Launcher.Press(LoginPage + "/LoginButton");
            }
            // Waiting for NowServer too means the log line below never reads a null server.
            if (!Launcher.RunUntil(() => Launcher.IsShown(StartPage) && Client.Network.NowServer != null, 30))
                return Fail("not logged in");
            Debug.Log("[Host] server: " + Client.Network.NowServer.ID + "区 " + Client.Network.NowServer.Name);
            Launcher.Press(StartPage + "/StartButton");
            // Both the client's init flag and the main menu type must hold, so a menu shown before
            // init finishes does not end the wait.
            if (!Launcher.RunUntil(() => Client.IsInited && MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 60))
                return Fail("no main menu");
            Debug.Log("[Host] main menu shown: " + Client.Me.Nickname + " Lv" + (int)Client.Me.Level + ", gold " + Client.Me.Gold.Amount + ", gems " + Client.Me.Gem.Amount);
            return 0;
        }

        private static string Arg(string[] args, string name, string def)
        {
            int i = Array.IndexOf(args, name);
            // Takes the word after the flag; a flag that is missing or given last yields the
            // default, e.g. --user alone gives "test".
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : def;
        }

        private static int Fail(string what)
        {
            Debug.LogError("[Host] " + what);
            return 1;
        }
    }
}
