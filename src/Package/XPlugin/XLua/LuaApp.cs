/*
 * Owns one lazily created Lua environment reached through the Ins singleton. Init creates the
 * LuaEnv, registers LoadModule for require, and runs a script that wraps coroutine.create and
 * coroutine.wrap and returns a counting function kept for GetCoroutinesCount. Every access through
 * Env initializes on demand, while GetCoroutinesCount and Destroy do nothing before Init.
 */
using System.IO;
using UnityEngine;
using XLua;
using XPlugin.Update;

namespace XPlugin.XLua
{
    // The game's one Lua state: Lua files are read from the installed patch folder when a patch holds them,
    // otherwise from the StreamingAssets folder.
    public class LuaApp
    {
        private static LuaApp ins;

        public static LuaApp Ins
        {
            get { return ins ?? (ins = new LuaApp()); }
        }

        private LuaEnv env;
        private LuaFunction coroutinesCount;

        // Counts the Lua coroutines made through coroutine.create/wrap that have not finished.
        private const string CoroutineCounter = @"
local create, status, resume = coroutine.create, coroutine.status, coroutine.resume
local live = setmetatable({}, {__mode = 'k'})
coroutine.create = function(f)
    local co = create(f)
    live[co] = true
    return co
end
coroutine.wrap = function(f)
    local co = coroutine.create(f)
    return function(...)
        local r = table.pack(resume(co, ...))
        if not r[1] then error(r[2], 2) end
        return table.unpack(r, 2, r.n)
    end
end
return function()
    local n = 0
    for co in pairs(live) do
        if status(co) ~= 'dead' then n = n + 1 end
    end
    return n
end";

        public void Init()
        {
            // Repeated calls keep the existing environment; after Destroy a new one is created.
            if (this.env != null)
                return;
            this.env = new LuaEnv();
            // The loader is registered before any script runs so require calls in later chunks can
            // find modules.
            this.env.AddLoader(LoadModule);
            // The chunk's first return value is the counting function; coroutines made before this
            // line are not tracked.
            this.coroutinesCount = (LuaFunction)this.env.DoString(CoroutineCounter, "LuaApp")[0];
        }

        private LuaEnv Env
        {
            get
            {
                Init();
                return this.env;
            }
        }

        public LuaTable GetState()
        {
            return Env.Global;
        }

        public T GetObj<T>(string name)
        {
            return Env.Global.Get<T>(name);
        }

        // Runs Lua source; returns its first result.
        public object DoString(string code, string chunkName = "chunk")
        {
            object[] ret = Env.DoString(code, chunkName);
            // A chunk that returns nothing yields null.
            return ret.Length > 0 ? ret[0] : null;
        }

        // Runs the Lua file at StreamingAssets/<path>.
        public object DoFile(string path)
        {
            // The "@" prefix marks the chunk name as a file name, so Lua errors cite the path.
            return DoString(File.ReadAllText(FullPath(path)), "@" + path);
        }

        public int GetCoroutinesCount()
        {
            if (this.env == null)
                return 0;
            // Tick runs before counting; the count is the number of tracked coroutines whose
            // status is not dead.
            this.env.Tick();
            return System.Convert.ToInt32(this.coroutinesCount.Call()[0]);
        }

        public void Destroy()
        {
            if (this.env == null)
                return;
            // The function is disposed before the environment it belongs to.
            this.coroutinesCount.Dispose();
            this.coroutinesCount = null;
            this.env.Dispose();
            this.env = null;
        }

        private static string FullPath(string path)
        {
            string patched = UpdateManager.Ins.PatchDir + path;
            return File.Exists(patched) ? patched : Application.streamingAssetsPath + "/" + path;
        }

        // require "a.b" reads StreamingAssets/LuaScript/a/b.lua
        private static byte[] LoadModule(ref string filepath)
        {
            // For example, require "ui.main" looks for LuaScript/ui/main.lua, first in the patch
            // folder.
            string path = "LuaScript/" + filepath.Replace('.', '/') + ".lua";
            if (!File.Exists(FullPath(path)))
                return null;
            // Rewriting filepath gives the loaded chunk this path as its name.
            filepath = path;
            return File.ReadAllBytes(FullPath(path));
        }
    }
}
