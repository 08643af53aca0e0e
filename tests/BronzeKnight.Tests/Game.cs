using System;
using System.IO;
using BronzeKnight.Host;
using GameClient;
using GameServer;
using UI;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BronzeKnight.Tests
{
    /// <summary>
    /// One game session: the server stand-in on a free loopback port and the game booted as the host boots it,
    /// with its own save folder.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public const string LoginPage = BronzeKnight.Host.Program.LoginPage;
        public const string StartPage = BronzeKnight.Host.Program.StartPage;

        public readonly ServerHandle Server;

        public Game()
        {
            Server = ServerHost.Start("http://127.0.0.1:0");
            Environment.SetEnvironmentVariable("BK_SERVER", Server.Url);
            Environment.SetEnvironmentVariable("BK_PERSISTENT_PATH", Path.Combine(Path.GetTempPath(), "bk-test-" + Guid.NewGuid().ToString("N")));
            Engine.Reset();
            Launcher.Boot();
            Assert(Launcher.RunUntil(() => Launcher.IsShown(LoginPage), 30), "login page");
        }

        public void Login(string user, string password)
        {
            Launcher.Type(LoginPage + "/UserName", user);
            Launcher.Type(LoginPage + "/Password", password);
            Launcher.Press(LoginPage + "/LoginButton");
        }

        /// <summary>
        /// From launch to the main menu, as a player goes.
        /// </summary>
        public void EnterGame(string user = "test", string password = "123456")
        {
            Login(user, password);
            Assert(Launcher.RunUntil(() => Launcher.IsShown(StartPage) && Client.Network.NowServer != null, 30), "start page");
            Launcher.Press(StartPage + "/StartButton");
            Assert(Launcher.RunUntil(() => Client.IsInited && MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 60), "main menu");
        }

        public bool RunUntil(Func<bool> done, float seconds = 30)
        {
            return Launcher.RunUntil(done, seconds);
        }

        public string Text(string path)
        {
            return Find(path).GetComponent<UILabel>().text;
        }

        public GameObject Find(string path)
        {
            GameObject go = Launcher.Find(path) ?? GameObject.Find(path);
            Assert(go != null, "object " + path);
            return go;
        }

        private static void Assert(bool ok, string what)
        {
            if (!ok)
                throw new Exception("not reached: " + what);
        }

        public void Dispose()
        {
            if (Client.IsInited)
                Client.Ins.Reset();
            Engine.Reset();
            Server.Stop();
        }
    }
}
