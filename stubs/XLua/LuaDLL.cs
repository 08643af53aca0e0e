// Replacement for xLua's runtime: LuaDLL.Lua, the Lua C API the generated glue calls, written over KeraLua's plain Lua 5.4 API.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace XLua.LuaDLL
{
    public static class Lua
    {
        public const int LUA_REGISTRYINDEX = -1001000;
        public const int LUA_MULTRET = -1;

        static KeraLua.Lua S(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        public static int lua_upvalueindex(int i)
        {
            return LUA_REGISTRYINDEX - i;
        }

        public static int lua_gettop(IntPtr L)
        {
            return S(L).GetTop();
        }

        public static void lua_settop(IntPtr L, int top)
        {
            S(L).SetTop(top);
        }

        public static void lua_pop(IntPtr L, int n)
        {
            S(L).Pop(n);
        }

        public static void lua_pushvalue(IntPtr L, int idx)
        {
            S(L).PushCopy(idx);
        }

        public static void lua_remove(IntPtr L, int idx)
        {
            S(L).Remove(idx);
        }

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            return (LuaTypes)(int)S(L).Type(idx);
        }

        public static void lua_pushnil(IntPtr L)
        {
            S(L).PushNil();
        }

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            S(L).PushBoolean(b);
        }

        public static void xlua_pushinteger(IntPtr L, int n)
        {
            S(L).PushInteger(n);
        }

        public static void lua_pushint64(IntPtr L, long n)
        {
            S(L).PushInteger(n);
        }

        public static void lua_pushuint64(IntPtr L, ulong n)
        {
            S(L).PushInteger(unchecked((long)n));
        }

        public static void lua_pushnumber(IntPtr L, double n)
        {
            S(L).PushNumber(n);
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null)
                S(L).PushNil();
            else
                S(L).PushBuffer(Encoding.UTF8.GetBytes(s));
        }

        public static void xlua_pushlstring(IntPtr L, byte[] bytes)
        {
            S(L).PushBuffer(bytes);
        }

        public static void lua_pushlightuserdata(IntPtr L, IntPtr p)
        {
            S(L).PushLightUserData(p);
        }

        public static bool lua_isinteger(IntPtr L, int idx)
        {
            return S(L).IsInteger(idx);
        }

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return S(L).ToBoolean(idx);
        }

        public static long lua_toint64(IntPtr L, int idx)
        {
            KeraLua.Lua l = S(L);
            return l.IsInteger(idx) ? l.ToInteger(idx) : (long)l.ToNumber(idx);
        }

        public static ulong lua_touint64(IntPtr L, int idx)
        {
            return unchecked((ulong)lua_toint64(L, idx));
        }

        public static int xlua_tointeger(IntPtr L, int idx)
        {
            return unchecked((int)lua_toint64(L, idx));
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return S(L).ToNumber(idx);
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            KeraLua.Lua l = S(L);
            LuaTypes t = (LuaTypes)(int)l.Type(idx);
            if (t != LuaTypes.LUA_TSTRING && t != LuaTypes.LUA_TNUMBER)
                return null;
            return l.ToBuffer(idx, false);
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            byte[] bytes = lua_tobytes(L, idx);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public static IntPtr lua_touserdata(IntPtr L, int idx)
        {
            return S(L).ToUserData(idx);
        }

        public static IntPtr lua_newuserdata(IntPtr L, int size)
        {
            return S(L).NewUserData(size);
        }

        public static int xlua_touserdata_id(IntPtr L, int idx)
        {
            return Marshal.ReadInt32(S(L).ToUserData(idx));
        }

        public static void lua_newtable(IntPtr L)
        {
            S(L).NewTable();
        }

        public static void lua_rawget(IntPtr L, int idx)
        {
            S(L).RawGet(idx);
        }

        public static void lua_rawset(IntPtr L, int idx)
        {
            S(L).RawSet(idx);
        }

        public static void xlua_rawgeti(IntPtr L, int idx, long n)
        {
            S(L).RawGetInteger(idx, n);
        }

        public static void xlua_rawseti(IntPtr L, int idx, long n)
        {
            S(L).RawSetInteger(idx, n);
        }

        public static bool lua_rawequal(IntPtr L, int idx1, int idx2)
        {
            return S(L).RawEqual(idx1, idx2);
        }

        public static int xlua_objlen(IntPtr L, int idx)
        {
            return (int)S(L).RawLen(idx);
        }

        public static int lua_next(IntPtr L, int idx)
        {
            return S(L).Next(idx) ? 1 : 0;
        }

        public static int lua_getmetatable(IntPtr L, int idx)
        {
            return S(L).GetMetaTable(idx) ? 1 : 0;
        }

        public static int lua_setmetatable(IntPtr L, int idx)
        {
            S(L).SetMetaTable(idx);
            return 1;
        }

        public static void lua_setupvalue(IntPtr L, int funcIndex, int n)
        {
            // Lua's lua_setupvalue returns the upvalue's name, or NULL when there is no such
            // upvalue; this stub drops that result, so a missing upvalue goes unnoticed.
            S(L).SetUpValue(funcIndex, n);
        }

        public static void lua_pushcclosure(IntPtr L, KeraLua.LuaFunction fn, int n)
        {
            S(L).PushCClosure(fn, n);
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return (int)S(L).PCall(nArgs, nResults, errfunc);
        }

        public static int luaL_loadbuffer(IntPtr L, byte[] buff, string name)
        {
            return (int)S(L).LoadBuffer(buff, name);
        }

        public static int luaL_ref(IntPtr L)
        {
            return S(L).Ref(KeraLua.LuaRegistry.Index);
        }

        public static void lua_getref(IntPtr L, int reference)
        {
            S(L).RawGetInteger(LUA_REGISTRYINDEX, reference);
        }

        public static void lua_unref(IntPtr L, int reference)
        {
            S(L).Unref(KeraLua.LuaRegistry.Index, reference);
        }

        // Pushes the error handler held by reference and returns its stack index.
        public static int load_error_func(IntPtr L, int reference)
        {
            lua_getref(L, reference);
            return lua_gettop(L);
        }

        public static int lua_gc(IntPtr L, LuaGCOptions what, int data)
        {
            return S(L).GarbageCollector((KeraLua.LuaGC)(int)what, data);
        }
    }
}
