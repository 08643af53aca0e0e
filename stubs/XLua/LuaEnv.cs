// Replacement for xLua's runtime: LuaEnv, one Lua 5.4 state (KeraLua's native Lua) with the CS, typeof, xlua and print globals.
using System;
using System.Collections.Generic;
using System.Text;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        public IntPtr rawL;
        public ObjectTranslator translator;
        public readonly object luaEnvLock = new object();
        internal int errorFuncRef = -1;
        internal int gettableRef;
        internal int settableRef;

        KeraLua.Lua state;
        LuaTable _G;
        readonly Queue<KeyValuePair<int, bool>> refQueue = new Queue<KeyValuePair<int, bool>>();
        internal readonly List<CustomLoader> customLoaders = new List<CustomLoader>();

        public delegate byte[] CustomLoader(ref string filepath);

        // What the runtime sets up in every state; the C# side comes in as the table c.
        const string InitScript = @"
local c, ERR = ...
local error, rawget, rawset, setmetatable, tostring, select = error, rawget, rawset, setmetatable, tostring, select
local function check(s, ...)
    if s == ERR then error((...), 2) end
    return s, ...
end
local obj_mt = {
    __index = function(o, k) return check(c.index(o, k)) end,
    __newindex = function(o, k, v) return check(c.newindex(o, k, v)) end,
    __call = function(...) return check(c.call(...)) end,
    __eq = function(a, b) return check(c.eq(a, b)) end,
    __tostring = function(o) return check(c.tostring(o)) end,
    __gc = c.gc,
}
local cls_mt = {
    __index = function(o, k) return check(c.sindex(o, k)) end,
    __newindex = function(o, k, v) return check(c.snewindex(o, k, v)) end,
    __call = function(...) return check(c.new(...)) end,
    __tostring = function(o) return check(c.tostring(o)) end,
}
local ns_mt = {}
function ns_mt.__index(t, k)
    local fqn = rawget(t, '.fqn')
    fqn = fqn and (fqn .. '.' .. k) or k
    local cls = check(c.import_type(fqn))
    if cls == nil then cls = setmetatable({['.fqn'] = fqn}, ns_mt) end
    rawset(t, k, cls)
    return cls
end
CS = setmetatable({}, ns_mt)
typeof = function(cls) return check(c.typeof(cls)) end
xlua = {
    hotfix = function(cls, name, fn) return check(c.hotfix(cls, name, fn)) end,
    access = function(...) return check(c.access(...)) end,
    private_accessible = function(cls) return check(c.private_accessible(cls)) end,
    import_type = function(name) return check(c.import_type(name)) end,
}
print = function(...)
    local n, parts = select('#', ...), {}
    for i = 1, n do parts[i] = tostring((select(i, ...))) end
    c.log(table.concat(parts, '\t'))
end
table.insert(package.searchers, 2, function(name) return check(c.loader(name)) end)
local function errfunc(msg) return debug.traceback(tostring(msg), 2) end
local function gettable(t, k) return t[k] end
local function settable(t, k, v) t[k] = v end
return obj_mt, cls_mt, errfunc, setmetatable({}, {__mode = 'v'}), {}, {}, gettable, settable
";

        public LuaEnv()
        {
            state = new KeraLua.Lua(true);
            state.Encoding = Encoding.UTF8;
            rawL = state.Handle;
            translator = new ObjectTranslator(this);
            IntPtr L = rawL;
            lock (luaEnvLock)
            {
                if (LuaAPI.luaL_loadbuffer(L, Encoding.UTF8.GetBytes(InitScript), "xlua_init") != 0)
                    throw new LuaException(LuaAPI.lua_tostring(L, -1));
                translator.PushCallbacks(L);
                if (LuaAPI.lua_pcall(L, 2, 8, 0) != 0)
                    throw new LuaException(LuaAPI.lua_tostring(L, -1));
                settableRef = LuaAPI.luaL_ref(L);
                gettableRef = LuaAPI.luaL_ref(L);
                translator.clsTableRef = LuaAPI.luaL_ref(L);
                translator.fn2refRef = LuaAPI.luaL_ref(L);
                translator.cacheRef = LuaAPI.luaL_ref(L);
                errorFuncRef = LuaAPI.luaL_ref(L);
                translator.clsMetaRef = LuaAPI.luaL_ref(L);
                translator.objMetaRef = LuaAPI.luaL_ref(L);
                LuaAPI.xlua_rawgeti(L, LuaAPI.LUA_REGISTRYINDEX, (long)KeraLua.LuaRegistryIndex.Globals);
                _G = new LuaTable(LuaAPI.luaL_ref(L), this);
            }
        }

        public LuaTable Global
        {
            get { return _G; }
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return DoString(Encoding.UTF8.GetBytes(chunk), chunkName, env);
        }

        // Runs a chunk (in env when given) and returns its results.
        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            lock (luaEnvLock)
            {
                Tick();
                IntPtr L = rawL;
                int oldTop = LuaAPI.lua_gettop(L);
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                if (LuaAPI.luaL_loadbuffer(L, chunk, chunkName) != 0)
                    ThrowExceptionFromError(oldTop);
                if (env != null)
                {
                    env.push(L);
                    LuaAPI.lua_setupvalue(L, -2, 1);
                }
                if (LuaAPI.lua_pcall(L, 0, LuaAPI.LUA_MULTRET, errFunc) != 0)
                    ThrowExceptionFromError(oldTop);
                int n = LuaAPI.lua_gettop(L) - errFunc;
                object[] ret = new object[n];
                for (int i = 0; i < n; i++)
                    ret[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
                LuaAPI.lua_settop(L, oldTop);
                return ret;
            }
        }

        public LuaTable NewTable()
        {
            lock (luaEnvLock)
            {
                LuaAPI.lua_newtable(rawL);
                return new LuaTable(LuaAPI.luaL_ref(rawL), this);
            }
        }

        public void AddLoader(CustomLoader loader)
        {
            customLoaders.Add(loader);
        }

        // Reads the error at the top of the stack, restores the stack to oldTop and throws it.
        public void ThrowExceptionFromError(int oldTop)
        {
            IntPtr L = rawL;
            object err = translator.GetObject(L, -1, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            Exception e = err as Exception;
            if (e != null)
                throw e;
            throw new LuaException(err == null ? "unknown exception" : err.ToString());
        }

        internal void equeueGCAction(int reference, bool isDelegate)
        {
            lock (refQueue)
                refQueue.Enqueue(new KeyValuePair<int, bool>(reference, isDelegate));
        }

        // Releases the Lua values whose C# handles were collected.
        public void Tick()
        {
            lock (luaEnvLock)
            {
                if (rawL == IntPtr.Zero)
                    return;
                while (true)
                {
                    KeyValuePair<int, bool> item;
                    lock (refQueue)
                    {
                        if (refQueue.Count == 0)
                            break;
                        item = refQueue.Dequeue();
                    }
                    translator.ReleaseLuaBase(rawL, item.Key, item.Value);
                }
            }
        }

        public void GC()
        {
            lock (luaEnvLock)
            {
                Tick();
                // Runs a full Lua collection after releasing the queued references. xLua's own GC
                // only calls Tick and leaves the full collection to FullGc.
                LuaAPI.lua_gc(rawL, LuaGCOptions.LUA_GCCOLLECT, 0);
            }
        }

        public void Dispose()
        {
            lock (luaEnvLock)
            {
                if (rawL == IntPtr.Zero)
                    return;
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                if (!translator.AllDelegateBridgeReleased())
                    throw new InvalidOperationException("try to dispose a LuaEnv with C# callback!");
                translator.Release();
                state.Close();
                state = null;
                rawL = IntPtr.Zero;
            }
        }
    }
}
