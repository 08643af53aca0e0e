/*
 * Calls the Lua function kept in luaReference with an object, a Unity Color and a float, ignoring
 * its results and raising any Lua error as a C# exception.
 */
using LuaAPI = XLua.LuaDLL.Lua;

#pragma warning disable 414

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        public void __Gen_Delegate_Imp902(object p0, UnityEngine.Color p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
		        // The handler sits below the function, so errFunc - 1 is the stack top from before
		        // the call.
		        var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineColor(L, p1);
                LuaAPI.lua_pushnumber(L, p2);

                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Pops the handler, leaving the stack as it was found.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
    }
}
