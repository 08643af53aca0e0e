using System.IO;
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
    }
}
