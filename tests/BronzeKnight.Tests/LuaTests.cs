using System.IO;
using System.Text.Json.Nodes;
using UI;
using GameClient;
using XLua;
using XPlugin.XLua;
using Xunit;

namespace BronzeKnight.Tests
{
    public class LuaTests
    {
        private const string VersionPatch =
            "return {\n" +
            "    { CS.GameClient.ModUpdate, 'get_CurrentVersion', function(self) return 'lua-9.9' end },\n" +
            "}\n";

        // A patch update that ships one script: the entry LuaScript/Init.lua loading it, and the script.
        private static void InstallScript(string save, string name, string source)
        {
            string dir = Path.Combine(save, "patch", "LuaScript");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Init.lua"), "require '" + name + "'\n");
            File.WriteAllText(Path.Combine(dir, name + ".lua"), source);
        }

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
                Assert.Equal(1L, MenuCounter().Get<long>("Entered"));

                MenuRootController.instance.ShowMenu(MenuType.Character);

                Assert.Equal(2L, MenuCounter().Get<long>("Entered"));
                Assert.Equal(MenuType.Character, MenuCounter().Get<MenuType>("Menu"));
            }
        }

        [Fact]
        public void Script_values_are_kept_on_the_server()
        {
            using (var game = new Game(InstallMenuCounter))
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["ScriptValue"] = JsonNode.Parse("{\"MenuCounter\":{\"Entered\":5}}");

                game.EnterGame();

                Assert.Equal(6L, MenuCounter().Get<long>("Entered"));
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
                game.RunUntil(() => false, 0.1f);

                LuaTable watcher = (LuaTable)LuaApp.Ins.DoString("return require 'Watcher'");
                Assert.Same(Client.Script.gameObject, watcher.Get<LuaComponent>("Com").gameObject);
                Assert.True(watcher.Get<long>("Frames") > 0);
                Assert.Same(game.Find("UI/Menu/TopBoard").GetComponent<TopBoard>(), watcher.Get<TopBoard>("Board"));
            }
        }

        [Fact]
        public void Hotfix_set_is_loaded_at_start()
        {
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
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gold") == "10,000"));
                int stamina = Client.Me.Stamina.NowValue;
                int gem = (int)Client.Me.Gem.Amount - Client.Alchemy.GetGemCost(1);
                int gold = (int)Client.Me.Gold.Amount + Client.Alchemy.GetGoldReward(1);

                Client.Alchemy.UseAlchemy(1);

                Assert.True(game.RunUntil(() => game.Text("UI/Menu/TopBoard/Gem") == gem.ToString("#,0")));
                Assert.Equal(gold.ToString("#,0"), game.Text("UI/Menu/TopBoard/Gold"));
                Assert.True(game.Find("UI/Menu/TopBoard/Gold").GetComponent<TweenScale>().enabled);
                Assert.Equal(stamina + "/" + Client.Me.Stamina.MaxValue, game.Text("UI/Menu/TopBoard/Stamina"));
            }
        }
    
        [Fact]
        public void Net_dialog_waits_while_the_server_list_loads()
        {
            using (var game = new Game())
            {
                game.Login("test", "123456");
                Assert.True(game.RunUntil(() => BronzeKnight.Host.Launcher.IsShown(Game.StartPage) && Client.Network.NowServer != null));
                float alpha = ClientGUI.Ins.BlackAlpha;

                BronzeKnight.Host.Launcher.Press(Game.StartPage + "/Server");

                Assert.True(ClientGUI.Ins.ShowGUI);
                Assert.Equal(0.2f, ClientGUI.Ins.BlackAlpha);
                Assert.True(game.RunUntil(() => !ClientGUI.Ins.ShowGUI));
                Assert.Equal(alpha, ClientGUI.Ins.BlackAlpha);
            }
        }
    }
}
