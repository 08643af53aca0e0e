/*
 * Runs the Lua hotfix entry script once, guarded by the hotfixed flag; ResetData releases the
 * hotfix, destroys the Lua runtime and loads it again.
 */
using XPlugin.Data.Json;
using XPlugin.XLua;

namespace GameClient
{
    public class ModLua : ClientModule
    {
        private bool hotfixed;

        public void DoHotFix()
        {
            if (!this.hotfixed)
            {
                LuaApp.Ins.Init();
                LuaApp.Ins.GetState().Set("LuaVersion", 10);
                LuaApp.Ins.DoFile("LuaScript/Main.lua");

                this.hotfixed = true;
            }
        }

        public override void ResetData()
        {
            LuaApp.Ins.GetObj<XLua.LuaFunction>("ReleaseHotfix").Call();
            // The flag must be cleared before DoHotFix, or the reload would be skipped.
            this.hotfixed = false;
            LuaApp.Ins.Destroy();
            this.DoHotFix();
        }
    }
}
