/*
 * Drives the game client's Lua scripting layer and several UI screens end to end, using the
 * in-process Game host and its server state. Most tests pass a callback to the Game constructor
 * that writes Lua sources into the save folder's patch/LuaScript directory. They then enter the
 * game, press UI paths through Launcher, and read the script's module table back with
 * LuaApp.Ins.DoString("return require ..."). Lua's require caches modules, so that call yields the
 * table the script registered rather than a fresh copy. Every read or write of game.Server.State
 * is wrapped in a lock on its Sync object, and waits go through game.RunUntil, whose result is
 * asserted.
 */
using System.IO;
using System.Text.Json.Nodes;
using UI;
using UnityEngine;
using BronzeKnight.Host;
using GameClient;
using XLua;
using XPlugin.XLua;
using Xunit;

namespace BronzeKnight.Tests
{
    public class LuaTests
    {
        /// <summary>
        /// Lua chunk returning a list of {type, member, replacement} entries; the patch test writes
        /// it as Patches.lua so the CurrentVersion property getter (get_CurrentVersion) answers
        /// 'lua-9.9' instead of the C# value.
        /// </summary>
        private const string VersionPatch =
            "return {\n" +
            "    { CS.GameClient.ModUpdate, 'get_CurrentVersion', function(self) return 'lua-9.9' end },\n" +
            "}\n";

        // A patch update that ships one script: the entry LuaScript/Init.lua loading it, and the script.
        private static void InstallScript(string save, string name, string source)
        {
            // Init.lua is the entry that loads the module, so the installed script only runs
            // because Init.lua requires it; CreateDirectory is harmless when the folder already
            // exists.
            string dir = Path.Combine(save, "patch", "LuaScript");
            Directory.CreateDirectory(dir);
            // The module name is placed between single quotes without escaping, so callers pass
            // plain identifiers such as "MenuCounter".
            File.WriteAllText(Path.Combine(dir, "Init.lua"), "require '" + name + "'\n");
            File.WriteAllText(Path.Combine(dir, name + ".lua"), source);
        }

        /// <summary>
        /// The installed script adds one to its stored 'Entered' value on each UI_EnterMenu event
        /// and keeps the event's first argument as Menu. With nothing stored, (nil or 0) + 1 starts
        /// the count at 1, and each new count is written back through SetValue.
        /// </summary>
        private static void InstallMenuCounter(string save)
        {
            InstallScript(save, "MenuCounter",
                "local Client = CS.GameClient.Client\n" +
                "local MenuCounter = { Class = 'MenuCounter' }\n" +
                "function MenuCounter:OnEvent(eventType, args)\n" +
                "    self.Entered = (Client.Script:GetValue(self, 'Entered') or 0) + 1\n" +
                "    self.Menu = args[0]\n" +
                "    Client.Script:SetValue(self, 'Entered', self.Entered)\n" +
                "end\n" +
                "Client.Script:RegisterTrigger(CS.GameClient.EventEnum.UI_EnterMenu, MenuCounter)\n" +
                "return MenuCounter\n");
        }

        /// <summary>
        /// Returns the cached module table, so its fields show what OnEvent has recorded so far.
        /// </summary>
        private static LuaTable MenuCounter()
        {
            return (LuaTable)LuaApp.Ins.DoString("return require 'MenuCounter'");
        }

        [Fact]
        public void Lua_script_registered_as_trigger_receives_the_menu_event()
        {
            using (var game = new Game(InstallMenuCounter))
            {
                game.EnterGame();
                // Entering the game already raises one UI_EnterMenu, so the count is 1 before any
                // press. Lua integers come back as long, hence the 1L and 2L literals.
                Assert.Equal(1L, MenuCounter().Get<long>("Entered"));

                Launcher.Press("UI/Menu/BattleBottomBoard/Character");

                Assert.Equal(2L, MenuCounter().Get<long>("Entered"));
                Assert.Equal(MenuType.Character, MenuCounter().Get<MenuType>("Menu"));
            }
        }

        [Fact]
        public void Lua_script_removing_its_trigger_gets_no_more_events()
        {
            // The script removes its own registration from inside OnEvent, so only the first event
            // is counted.
            using (var game = new Game(save => InstallScript(save, "Once",
                "local Script = CS.GameClient.Client.Script\n" +
                "local Once = { Class = 'Once', Count = 0 }\n" +
                "function Once:OnEvent(eventType, args)\n" +
                "    self.Count = self.Count + 1\n" +
                "    Script:RemoveTrigger(eventType, self)\n" +
                "end\n" +
                "Script:RegisterTrigger(CS.GameClient.EventEnum.UI_EnterMenu, Once)\n" +
                "return Once\n")))
            {
                game.EnterGame();

                Launcher.Press("UI/Menu/BattleBottomBoard/Character");

                // The enter-game event sets Count to 1 and unregisters the script, so the later
                // Character press leaves it at 1.
                Assert.Equal(1L, ((LuaTable)LuaApp.Ins.DoString("return require 'Once'")).Get<long>("Count"));
            }
        }

        [Fact]
        public void Lua_script_removing_its_triggers_of_two_events_gets_neither_again()
        {
            // The same table is registered for two event types, and each call removes only the
            // registration for the event it received.
            using (var game = new Game(save => InstallScript(save, "OnceEach",
                "local Script = CS.GameClient.Client.Script\n" +
                "local OnceEach = { Class = 'OnceEach', Count = 0 }\n" +
                "function OnceEach:OnEvent(eventType, args)\n" +
                "    self.Count = self.Count + 1\n" +
                "    Script:RemoveTrigger(eventType, self)\n" +
                "end\n" +
                "Script:RegisterTrigger(CS.GameClient.EventEnum.UI_EnterMenu, OnceEach)\n" +
                "Script:RegisterTrigger(CS.GameClient.EventEnum.UI_EnterDialog, OnceEach)\n" +
                "return OnceEach\n")))
            {
                // Trace: entering the game raises UI_EnterMenu (Count 1, menu registration gone).
                // The first SignIn dialog raises UI_EnterDialog (Count 2, dialog registration
                // gone). Reopening the dialog then reaches nothing, so Count stays 2.
                game.EnterGame();

                Launcher.Press("UI/Menu/MainMidTopBoard/SignIn");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.SignIn));
                Game.Back("SignInDialog");
                Launcher.Press("UI/Menu/MainMidTopBoard/SignIn");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.SignIn));

                Assert.Equal(2L, ((LuaTable)LuaApp.Ins.DoString("return require 'OnceEach'")).Get<long>("Count"));
            }
        }

        [Fact]
        public void Script_values_are_kept_on_the_server()
        {
            using (var game = new Game(InstallMenuCounter))
            {
                // The server is seeded with Entered = 5 under ScriptValue.MenuCounter before
                // login, matching the script's Class field.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["ScriptValue"] = JsonNode.Parse("{\"MenuCounter\":{\"Entered\":5}}");

                game.EnterGame();

                // The seeded 5 plus the enter-game event gives 6, so the stored value reaches the
                // script through GetValue.
                Assert.Equal(6L, MenuCounter().Get<long>("Entered"));
                // Polls the server state, with 5 passed as RunUntil's limit, until SetValue's 6
                // has been stored there.
                Assert.True(game.RunUntil(() =>
                {
                    lock (game.Server.State.Sync)
                        return (int?)game.Server.State.Players["10001"]["ScriptValue"]["MenuCounter"]["Entered"] == 6;
                }, 5));
            }
        }

        [Fact]
        public void Lua_component_added_by_a_script_runs_with_the_frames()
        {
            // AddLuaComponent hooks the table into the frame loop. Start resolves the TopBoard
            // type once, and Update counts frames and keeps the first TopBoard that
            // FindObjectOfType returns.
            using (var game = new Game(save => InstallScript(save, "Watcher",
                "local ScriptApp = CS.GameClient.ScriptApp\n" +
                "local Watcher = { Frames = 0 }\n" +
                "function Watcher:Start()\n" +
                "    self.BoardType = ScriptApp.TypeOf('UI.TopBoard')\n" +
                "end\n" +
                "function Watcher:Update()\n" +
                "    self.Frames = self.Frames + 1\n" +
                "    self.Board = self.Board or CS.UnityEngine.Object.FindObjectOfType(self.BoardType)\n" +
                "end\n" +
                "Watcher.Com = ScriptApp.AddLuaComponent(Watcher)\n" +
                "return Watcher\n")))
            {
                game.EnterGame();
                // A predicate that is never true makes RunUntil simply run frames for the given
                // time; its result is ignored on purpose.
                game.RunUntil(() => false, 0.1f);

                LuaTable watcher = (LuaTable)LuaApp.Ins.DoString("return require 'Watcher'");
                // The component must sit on the same GameObject as Client.Script.
                Assert.Same(Client.Script.gameObject, watcher.Get<LuaComponent>("Com").gameObject);
                Assert.True(watcher.Get<long>("Frames") > 0);
                Assert.Same(game.Find("UI/Menu/TopBoard").GetComponent<TopBoard>(), watcher.Get<TopBoard>("Board"));
            }
        }

        [Fact]
        public void Hotfix_set_is_loaded_at_start()
        {
            // No patch is installed here, so the values checked come from the hotfix set that is
            // loaded on its own at start, and the version label shows Config.Version with ".0"
            // appended.
            using (var game = new Game())
            {
                game.EnterGame();

                Assert.Equal(10L, LuaApp.Ins.GetObj<long>("LuaVersion"));
                Assert.NotNull(LuaApp.Ins.GetObj<LuaFunction>("ReleaseHotfix"));
                Assert.Contains("版本：" + Client.Config.Version + ".0 ", game.Text("UI/Load/Home/Version"));
            }
        }

        [Fact]
        public void Installed_lua_patch_replaces_a_method_and_is_dropped_on_reset()
        {
            // Captured from the install callback so the test can delete the same file later.
            string patchFile = null;
            using (var game = new Game(save =>
            {
                patchFile = Path.Combine(save, "patch", "LuaScript", "Patches.lua");
                Directory.CreateDirectory(Path.GetDirectoryName(patchFile));
                File.WriteAllText(patchFile, VersionPatch);
            }))
            {
                game.EnterGame();

                Assert.Equal("lua-9.9", Client.Update.CurrentVersion);
                Assert.Contains("版本：lua-9.9 ", game.Text("UI/Load/Home/Version"));

                // Deleting the file first means ResetData finds no patch to load again, so the
                // getter falls back to the C# version string.
                File.Delete(patchFile);
                Client.ModLua.ResetData();

                Assert.Equal(Client.Config.Version + ".0", Client.Update.CurrentVersion);
            }
        }
    
        [Fact]
        public void Top_bar_follows_the_players_gold_gem_and_stamina()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // A zero crit rate keeps the alchemy reward at its base amount, so the expected
                // gold can be computed ahead.
                EconomyTests.SetAlchemyCritRate(game, 0);
                // Waiting for the seeded 10,000 gold confirms the top bar shows the starting
                // values before the expected totals are taken.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "10,000"));
                // Expected values are taken before UseAlchemy(1) runs: gems fall by GetGemCost(1),
                // gold rises by GetGoldReward(1), and stamina should not change.
                int stamina = Client.Me.Stamina.NowValue;
                int gem = (int)Client.Me.Gem.Amount - Client.Alchemy.GetGemCost(1);
                int gold = (int)Client.Me.Gold.Amount + Client.Alchemy.GetGoldReward(1);

                Client.Alchemy.UseAlchemy(1);

                // "#,0" adds group separators to match the label, e.g. 10000 becomes "10,000".
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == gem.ToString("#,0")));
                Assert.Equal(gold.ToString("#,0"), game.Text("UI/Menu/TopBoard/Gold"));
                // A gold change leaves the label's TweenScale enabled.
                Assert.True(game.Find("UI/Menu/TopBoard/Gold").GetComponent<TweenScale>().enabled);
                Assert.Equal(stamina + "/" + Client.Me.Stamina.MaxValue, game.Text("UI/Menu/TopBoard/Stamina"));
            }
        }
    
        [Fact]
        public void Top_bar_shows_stamina_above_the_maximum_in_green()
        {
            using (var game = new Game())
            {
                // Stamina is seeded at 100 before login, above the maximum checked below.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Stamina"] = new JsonObject { ["Value"] = 100, ["Time"] = 0L };
                game.EnterGame();

                int max = (int)Client.Me.Stamina.MaxValue;
                Assert.True(max < 100);
                // A value above the maximum is wrapped in the green colour tags, while the maximum
                // itself stays plain.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Stamina") == UIData.StrColorGreen + "100" + UIData.StrColorEnd + "/" + max));
            }
        }

        [Fact]
        public void Net_dialog_waits_while_the_server_list_loads()
        {
            using (var game = new Game())
            {
                // The wait below makes sure the start page's own requests have finished, so the
                // window seen after the press belongs to the server list alone.
                game.Login("test", "123456");
                // the start page's own requests are answered (their waiting window closed) before the player presses
                Assert.True(game.RunUntil(() => BronzeKnight.Host.Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null && !ClientGUI.Ins.ShowGUI));
                // The alpha is recorded so the test can check it is restored after the window
                // closes.
                float alpha = ClientGUI.Ins.BlackAlpha;

                BronzeKnight.Host.Launcher.Press(Game.StartPage + "/Server");

                // The window is up at 0.2 alpha immediately after the press, before any frame
                // runs.
                Assert.True(ClientGUI.Ins.ShowGUI);
                Assert.Equal(0.2f, ClientGUI.Ins.BlackAlpha);
                Assert.True(game.RunUntil(() => !ClientGUI.Ins.ShowGUI));
                Assert.Equal(alpha, ClientGUI.Ins.BlackAlpha);
            }
        }
    
        private static GameObject Shown(string name)
        {
            // GameObject.Find only returns active objects, so this gives null while a dialog is
            // hidden; tests use that null as "not shown".
            return GameObject.Find(name);
        }

        private static string NoticeText()
        {
            return Shown("NoticeDialog").transform.Find("Text").GetComponent<UILabel>().text;
        }

        private static void PressNoticeOK()
        {
            // Sends OnClick straight to the OK button through NGUI's UICamera instead of pressing
            // a UI path.
            UICamera.Notify(Shown("NoticeDialog").transform.Find("OKButton").gameObject, "OnClick", null);
        }

        /// <summary>
        /// The talents are written to the server before EnterGame so the client loads them at
        /// login; id defaults to "1001". The function then opens that hero's character board on the
        /// Talent tab.
        /// </summary>
        private static void OpenTalents(Game game, JsonArray talents, string id = "1001")
        {
            lock (game.Server.State.Sync)
                game.Server.State.Players["10001"]["Hero"][id]["Talent"] = talents;
            game.EnterGame();
            HeroTests.OpenHeroList(game);
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/" + id)));
            Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/" + id);
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/CharacterBoard")));
            HeroTests.PressTab(game, "Talent", "TalentPage");
        }

        [Fact]
        public void Talent_reset_gives_the_soul_stones_back_for_gems()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync) // a purple mage at rank 3: his plain soul stones (12) come back, as the client counts them; his first rank is 2
                {
                    // DeepClone gives the new hero its own copy; a JsonNode that already has a
                    // parent cannot be added under a second key.
                    var mage = game.Server.State.Players["10001"]["Hero"]["1003"] = game.Server.State.Players["10001"]["Hero"]["1001"].DeepClone();
                    mage["ID"] = 1003;
                    mage["Rank"] = 3;
                    mage["Rating"] = 7;
                    game.Server.State.Players["10001"]["Bag"]["1100307"] = 4;
                }
                // Two talents raised, so a reset has something to undo.
                OpenTalents(game, new JsonArray(1, 1, 0), "1003");

                Launcher.Press("UI/Menu/CharacterBoard/TalentPage/Reset");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                // The prompt shows the cost of 50 gems, which matches the later gem total of 450.
                Assert.Equal("是否花费50钻石重置天赋加点？", NoticeText());
                PressNoticeOK();

                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null && NoticeText().StartsWith("天赋重置成功")));
                Assert.Equal("天赋重置成功，获得了 10 个灵魂石", NoticeText());
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "450"));
                var hero = GameClient.Client.Hero[1003];
                // The purple soul stones stay at the seeded 4; only the rank drops from 3 to 2.
                Assert.Equal("x4", game.Text("UI/Menu/CharacterBoard/TalentPage/NowAmount"));
                Assert.Equal(2, (int)hero.MyInfo.Rank);
                lock (game.Server.State.Sync)
                {
                    // The server must agree with the client: talents zeroed, rank 2, and both soul
                    // stone counts equal to the bag entries.
                    Assert.Equal("[0,0,0]", game.Server.State.Players["10001"]["Hero"]["1003"]["Talent"].ToJsonString());
                    Assert.Equal(2, (int)game.Server.State.Players["10001"]["Hero"]["1003"]["Rank"]);
                    Assert.Equal(hero.SoulStone.NowAmount, (int)game.Server.State.Players["10001"]["Bag"]["11003"]);
                    Assert.Equal(22, hero.SoulStone.NowAmount);
                    Assert.Equal(hero.SoulStonePurple.NowAmount, (int)game.Server.State.Players["10001"]["Bag"]["1100307"]);
                }
            }
        }

        [Fact]
        public void Talent_reset_with_no_talent_raised_shows_the_tip()
        {
            using (var game = new Game())
            {
                // With every talent at 0, confirming the prompt leads to a text tip instead of a
                // reset.
                OpenTalents(game, new JsonArray(0, 0, 0));

                Launcher.Press("UI/Menu/CharacterBoard/TalentPage/Reset");
                Assert.True(game.RunUntil(() => Shown("NoticeDialog") != null));
                PressNoticeOK();

                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                Assert.Equal("天赋未升级，不用重置", game.Text("UI/Load/TextTip/Text"));
            }
        }
    
        [Fact]
        public void Battle_script_holds_the_enemies_and_breaks_the_first_ones_armor_when_the_wave_meets()
        {
            // On the first GameScene_StartWave the script holds every enemy, takes enemy 0 as seen
            // from hero 1001, and sets its armor to 0.
            using (var game = new Game(save => InstallScript(save, "Tutorial",
                "local GLI = CS.Game.GameLuaInterface\n" +
                "local Tutorial = { Class = 'Tutorial' }\n" +
                "function Tutorial:OnEvent(eventType, args)\n" +
                "    GLI.HoldAllEnemies()\n" +
                "    self.Target = GLI.GetEnemyByID(GLI.GetHeroById(1001), 0)\n" +
                "    GLI.SetArmor(self.Target, 0)\n" +
                "end\n" +
                "CS.GameClient.Client.Script:RegisterTrigger(CS.GameClient.EventEnum.GameScene_StartWave, Tutorial)\n" +
                "return Tutorial\n")))
            {
                game.EnterGame();
                HeroTests.OpenFightPrepare(game);
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");

                // global:: is needed because Game in this namespace names the test host, while the
                // battle types live in the Game namespace.
                global::Game.CharacterCom target = null;
                // The assignment inside the predicate keeps the Target as soon as the script has
                // set it, for the checks below.
                Assert.True(game.RunUntil(() => (target = ((LuaTable)LuaApp.Ins.DoString("return require 'Tutorial'")).Get<global::Game.CharacterCom>("Target")) != null));
                Assert.Contains(global::Game.Enemy.enemies, e => e.gameObject == target.gameObject);
                Assert.Equal(0f, (float)target.characterHealth.PhysicsArmor);
                // Every enemy must be in the hold state, not just the target.
                Assert.All(global::Game.Enemy.enemies, e => Assert.True(e.characterState.isHoldState));
            }
        }
    
        [Fact]
        public void Battle_damage_statistics_rank_the_heroes_by_damage_dealt()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                HeroTests.OpenFightPrepare(game);
                Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");

                // Waits up to 40 for the battle to finish, checking ins for null first.
                Assert.True(game.RunUntil(() => global::Game.GameManager.ins != null && global::Game.GameManager.ins.gameIsOver, 40));

                var damages = global::Game.UIInterface.MineDamageStatis;
                Assert.NotEmpty(damages);
                Assert.All(damages, d => Assert.Contains(d.Hero, Client.Me.GetMyHeros()));
                Assert.True(damages[0].Damage > 0f);
                // Each entry must deal at least as much damage as the next, so the list is sorted
                // in descending order.
                for (int i = 1; i < damages.Count; i++)
                    Assert.True(damages[i - 1].Damage >= damages[i].Damage);
                Assert.NotEmpty(global::Game.UIInterface.EnemyDamageStatis);
            }
        }
    
        [Fact]
        public void Melee_revive_with_gems_brings_the_dead_heroes_back()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // One dead hero and 19 paid revives are seeded for today before login.
                    var today = game.Server.State.Players["10001"]["Today"];
                    today["Melee_DeadHeros"] = new JsonArray(1001);
                    today["Melee_PayRevive"] = 19;
                }
                game.EnterGame();
                Assert.True(Client.Melee.IsAnyHeroDead);
                // With 19 paid revives the cost is 40 gems; after one revive the count becomes 20
                // and the cost 80.
                Assert.Equal(40, Client.Melee.ReviveGemCost);

                Client.Melee.Revive();

                // The top bar showing 460 confirms the 40 gems were spent, and the server's dead
                // list must then be empty.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == "460"));
                Assert.False(Client.Melee.IsAnyHeroDead);
                Assert.Equal(80, Client.Melee.ReviveGemCost);
                lock (game.Server.State.Sync)
                {
                    var today = game.Server.State.Players["10001"]["Today"];
                    Assert.Equal(0, today["Melee_DeadHeros"].AsArray().Count);
                    Assert.Equal(20, (int)today["Melee_PayRevive"]);
                }
            }
        }
    }
}
