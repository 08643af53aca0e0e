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
        /// <summary>
        /// the page paths as the host program names them, so the tests wait on and press the very
        /// objects the host shows
        /// </summary>
        public const string LoginPage = BronzeKnight.Host.Program.LoginPage;
        public const string StartPage = BronzeKnight.Host.Program.StartPage;

        public readonly ServerHandle Server;

        public Game() : this(null)
        {
        }

        /// <param name="install">called with the save folder before launch, to put there what an earlier run left</param>
        /// <param name="serve">called with the server's state before launch, to set what the stand-in serves at launch</param>
        public Game(Action<string> install, Action<GameServer.ServerState> serve = null)
        {
            // the session's clock, the stand-in's that the game takes at login: today at 10:30, so that what comes at an hour
            // of the day (the world boss's noon opening and its tip, the day line at 5) comes only where a test moves the clock
            GameServer.ServerState.ClockShift = (long)(DateTime.Today.AddHours(10.5) - DateTime.Now).TotalSeconds;
            // port 0 lets the system pick a free port, so no two sessions clash on one; Server.Url
            // carries the port it got
            Server = ServerHost.Start("http://127.0.0.1:0");
            // what serve sets goes in under the state's lock, as every test touches the state, and
            // before the game has asked for anything
            if (serve != null)
                lock (Server.State.Sync)
                    serve(Server.State);
            // set before Boot, so the booted game finds this session's server and save folder
            Environment.SetEnvironmentVariable("BK_SERVER", Server.Url);
            // a new folder name every session (32 hex digits, no dashes), so no save of an earlier
            // test is ever found
            string persistent = Path.Combine(Path.GetTempPath(), "bk-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("BK_PERSISTENT_PATH", persistent);
            // as a fresh install: no player cache (kept beside the game's data) left from an earlier session
            string cache = Path.Combine(Application.dataPath, "cache");
            if (Directory.Exists(cache))
                Directory.Delete(cache, true);
            // install writes once the folder is named and before Boot, so the game finds it at
            // launch as if an earlier run had left it
            if (install != null)
                install(persistent);
            Engine.Reset();
            // as a new process starts: no message, notice or new-function tips left from an earlier session, and the login
            // manager is found anew (its static keeps the first session's object otherwise)
            UIInfo.ShowMsgTipList.Clear();
            UIInfo.ShowNoticeTipData.Clear();
            UIInfo.ShowNewFuncList.Clear();
            // nor the town's scroll position an earlier session left (a building tapped then may be off screen now)
            BackGroundMovement.cachedPosition = -1f;
            // nor the map's chapter kind and level an earlier session chose
            UIInfo.ShowChapterType = CampaignType.Normal;
            UIInfo.BattleLevel = null;
            // if the private static "ins" is renamed, GetField gives null and this line throws, so
            // every session fails at construction
            typeof(LoginManager).GetField("ins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Launcher.Boot();
            // (the start page, when the login needs no page: review mode's quick login, a channel SDK's login)
            Assert(Launcher.RunUntil(() => Launcher.IsShown(LoginPage) || Launcher.IsShown(StartPage), 30), "login page");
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
            StartGame();
        }

        /// <summary>
        /// From the start page (logged in) to the main menu.
        /// </summary>
        public void StartGame()
        {
            // the press waits until a server is set as well, not only until the page shows
            Assert(Launcher.RunUntil(() => Launcher.IsShown(StartPage) && Client.Network.NowServer != null, 30), "start page");
            Launcher.Press(StartPage + "/StartButton");
            // the longest wait of the session, from the press through loading to the main menu
            Assert(Launcher.RunUntil(() => Client.IsInited && MainNGUIController.Instance.CurrentMenuType == MenuType.Main, 60), "main menu");
            // the main menu's first popup comes a moment later (the notice list, or the tip that there is none),
            // before a player could tap anything; the tip fades before the player goes on (its fading is skipped)
            if (Launcher.RunUntil(() => Launcher.IsShown("UI/Load/TextTip") || MainNGUIController.Instance.CurrentDialogType != DialogType.None, 1)
                && MainNGUIController.Instance.CurrentDialogType == DialogType.None)
                Launcher.Find("UI/Load/TextTip").SetActive(false);
        }

        public static Transform Building(string name)
        {
            return BackGroundMovement.instance.transform.Find("Near/" + name);
        }

        /// <summary>
        /// A finger down and up on a building of the menu background.
        /// </summary>
        public static void Tap(string building)
        {
            // once the menu's background scene stands and the loading has ended, as the player sees it
            Assert(Launcher.RunUntil(() => BackGroundMovement.instance != null && LoadRootController.instance.CurrentType() == LoadType.None, 10), "menu background");
            Camera camera = MenuBackGroundCamera.instance.GetComponent<Camera>();
            // the building's point is taken through the background's own camera, the one that
            // draws the town
            Engine.SetMousePosition(camera.WorldToScreenPoint(Building(building).position));
            // down and up fall on separate frames, so the game sees a press and then a release
            // rather than neither
            Engine.SetMouseButton(0, true);
            Launcher.Frame();
            Engine.SetMouseButton(0, false);
            Launcher.Frame();
        }

        /// <summary>
        /// A press on the way back of the shown board or dialog of that name: its Back, or a dialog's Close (the panel a
        /// dialog stands on depends on how many are open).
        /// </summary>
        public static void Back(string view)
        {
            GameObject go = GameObject.Find(view);
            Assert(go != null, "view " + view);
            // Back is looked for first; a view without one is taken as a dialog with Close
            Transform back = go.transform.Find("Back") ?? go.transform.Find("Close");
            Assert(back != null, "way back of " + view);
            // the click goes to the button itself, not to a screen point, so a panel lying over it
            // cannot take it
            UICamera.Notify(back.gameObject, "OnClick", null);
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
            // GameObject.Find sees only active objects; the launcher's lookup is tried first
            GameObject go = Launcher.Find(path) ?? GameObject.Find(path);
            Assert(go != null, "object " + path);
            return go;
        }

        private static void Assert(bool ok, string what)
        {
            // a plain exception rather than an xunit one, so the constructor and the static
            // helpers fail alike; the message names the step never reached
            if (!ok)
                throw new Exception("not reached: " + what);
        }

        public void Dispose()
        {
            // the replies still on their way arrive (their waiting window closes)
            Launcher.RunUntil(() => !ClientGUI.Ins.ShowGUI, 5);
            // as a logout does: modules drop what they keep in static tables
            if (Client.IsInited)
                Client.Ins.Reset();
            // as the process's end does: the Lua state goes
            XPlugin.XLua.LuaApp.Ins.Destroy();
            Engine.Reset();
            // the server stops last, once the game has nothing left to send to it or wait on
            Server.Stop();
        }
    }
}
