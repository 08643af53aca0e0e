namespace XPlugin.XLua
{
    // A Lua script assembly: the folder StreamingAssets/<name>, whose entry script Init.lua loads its scripts.
    public static class LuaAssembly
    {
        public static object Load(string name)
        {
            return LuaApp.Ins.DoFile(name + "/Init.lua");
        }
    }
}
