/*
 * Lets C# code call one Lua function, held by reference, with one method per argument and return
 * shape. Every method takes the environment lock, pushes an error handler and then the referenced
 * function, pushes its arguments left to right, and makes a protected call. A nonzero status goes
 * to the environment's error path. On success, the single result, if there is one, is converted
 * back to a C# type. Each method then sets the Lua stack back to the height it had on entry, and
 * none of the methods call one another; they share only luaEnv, errorFuncRef and luaReference.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the referenced Lua function with p0 and returns its one result as MapData. Take an
        /// entry stack top of 5: the handler lands at 6 (errFunc), the function at 7 and p0 at 8.
        /// After a successful pcall, the one result replaces the function and argument at 7, which
        /// is errFunc + 1. settop(5) then removes the result and the handler.
        /// </summary>
        public GameClient.MapData __Gen_Delegate_Imp332(object p0)
        {
            // Every bridge method works on the same raw Lua state and its single stack. The lock
            // stops another thread from pushing between these steps, which would shift every index
            // computed from errFunc.
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                // The returned index of the pushed handler anchors the rest of the method: errFunc
                // - 1 is the stack height on entry and errFunc + 1 is where the first result will
                // sit.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                // The function must be pushed before its arguments, because lua_pcall takes the
                // function from just below the topmost nargs values.
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // One argument and one expected result; errFunc names the stack slot holding the
                // message handler that Lua runs if the function raises an error.
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    // A nonzero status from lua_pcall means the Lua side failed; the value passed
                    // is errFunc - 1, the stack height this method started from.
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // GetObject fetches the value at errFunc + 1 for the MapData type and the cast
                // fixes the static type; if the object obtained is not a MapData, the cast throws
                // InvalidCastException.
                GameClient.MapData result = (GameClient.MapData)translator.GetObject(L, errFunc + 1, typeof(GameClient.MapData));
                // The result must be read before this line, since setting the top to the entry
                // height pops both the result and the handler; skipping it would leave two slots
                // behind after every call.
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same one-argument, one-result path as the MapData method, with the value at errFunc + 1
        /// converted to HeroInfo; the HeroInfo method further down also passes an int.
        /// </summary>
        public GameClient.HeroInfo __Gen_Delegate_Imp333(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // Read while the result is still at errFunc + 1, before settop discards it.
                GameClient.HeroInfo result = (GameClient.HeroInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.HeroInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// The only method here that passes no arguments. The function sits alone at errFunc + 1
        /// and its result takes that same slot, returned as a List of FakeMeleePlayer.
        /// </summary>
        public List<GameClient.FakeMeleePlayer> __Gen_Delegate_Imp334()
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                // Zero arguments are pushed after lua_getref, so the count given here is 0; with
                // entry top 5 the stack before the call is handler 6 and function 7.
                int error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // The returned list is whatever GetObject produced for the requested List type,
                // cast to that type.
                List<GameClient.FakeMeleePlayer> result = (List<GameClient.FakeMeleePlayer>)translator.GetObject(L, errFunc + 1, typeof(List<GameClient.FakeMeleePlayer>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same list result as the no-argument method, but p0 is pushed first, so the stack holds
        /// the function and one argument and pcall is told 1.
        /// </summary>
        public List<GameClient.FakeMeleePlayer> __Gen_Delegate_Imp335(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                // PushAny chooses how to push p0 from its runtime object, since the parameter is
                // declared as object.
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<GameClient.FakeMeleePlayer> result = (List<GameClient.FakeMeleePlayer>)translator.GetObject(L, errFunc + 1, typeof(List<GameClient.FakeMeleePlayer>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Passes three values and requests no result. With nresults 0, lua_pcall removes the
        /// function and arguments on success, leaving only the handler above the entry height.
        /// </summary>
        public void __Gen_Delegate_Imp336(object p0, float p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // lua_pushnumber takes a double, so p1 is widened; 0.1f, for example, arrives in
                // Lua as 0.100000001490116... rather than 0.1.
                LuaAPI.lua_pushnumber(L, p1);
                translator.PushAny(L, p2);
                // The count 3 matches the three pushes above, in the order p0, p1, p2; adding a
                // parameter means changing both the pushes and this count.
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // With no results requested, this pops only the error handler.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// One object argument; the single result is fetched through GetObject and cast to
        /// MeleeData.
        /// </summary>
        public GameClient.MeleeData __Gen_Delegate_Imp337(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.MeleeData result = (GameClient.MeleeData)translator.GetObject(L, errFunc + 1, typeof(GameClient.MeleeData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Both object arguments go through PushAny in declaration order, so the Lua function sees
        /// p0 as its first parameter and p1 as its second; the result is cast to FakeMeleePlayer.
        /// </summary>
        public GameClient.FakeMeleePlayer __Gen_Delegate_Imp338(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // The 2 must equal the number of values pushed after the function; a mismatch
                // would make Lua treat a value as the function or leave an argument out.
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.FakeMeleePlayer result = (GameClient.FakeMeleePlayer)translator.GetObject(L, errFunc + 1, typeof(GameClient.FakeMeleePlayer));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is fetched as a List of MeleeInfo.
        /// </summary>
        public List<GameClient.MeleeInfo> __Gen_Delegate_Imp339(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<GameClient.MeleeInfo> result = (List<GameClient.MeleeInfo>)translator.GetObject(L, errFunc + 1, typeof(List<GameClient.MeleeInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// p1 is pushed with xlua_pushinteger, so Lua receives an integer rather than a wrapped
        /// object. With entry top 5, p0 is at 8 and p1 at 9 before the call, and the MeleeInfo
        /// result is at 7 afterward.
        /// </summary>
        public GameClient.MeleeInfo __Gen_Delegate_Imp340(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments and one result, matching the two pushes above.
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.MeleeInfo result = (GameClient.MeleeInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.MeleeInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is fetched as a List of SkillInfo.
        /// </summary>
        public List<GameClient.SkillInfo> __Gen_Delegate_Imp341(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<GameClient.SkillInfo> result = (List<GameClient.SkillInfo>)translator.GetObject(L, errFunc + 1, typeof(List<GameClient.SkillInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is cast to MeleeBonus.
        /// </summary>
        public GameClient.MeleeBonus __Gen_Delegate_Imp342(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.MeleeBonus result = (GameClient.MeleeBonus)translator.GetObject(L, errFunc + 1, typeof(GameClient.MeleeBonus));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is fetched through GetObject with the List of int type
        /// and cast to it.
        /// </summary>
        public List<int> __Gen_Delegate_Imp343(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<int> result = (List<int>)translator.GetObject(L, errFunc + 1, typeof(List<int>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is cast to MeleeReward.
        /// </summary>
        public GameClient.MeleeReward __Gen_Delegate_Imp344(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.MeleeReward result = (GameClient.MeleeReward)translator.GetObject(L, errFunc + 1, typeof(GameClient.MeleeReward));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is cast to MineData.
        /// </summary>
        public GameClient.MineData __Gen_Delegate_Imp345(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.MineData result = (GameClient.MineData)translator.GetObject(L, errFunc + 1, typeof(GameClient.MineData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Reads the result with translator.Get and an out parameter of type MineOperationType
        /// instead of GetObject and a cast, so the typed Get overload does the conversion.
        /// </summary>
        public GameClient.MineOperationType __Gen_Delegate_Imp346(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.MineOperationType result;
                // Get writes straight into result, so this method has no C# cast, unlike the
                // GetObject-based methods.
                translator.Get(L, errFunc + 1, out result);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is fetched as a List of MineData.
        /// </summary>
        public List<GameClient.MineData> __Gen_Delegate_Imp347(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<GameClient.MineData> result = (List<GameClient.MineData>)translator.GetObject(L, errFunc + 1, typeof(List<GameClient.MineData>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Pushes an object and two ints in that order and returns a List of int. It has the same
        /// argument shape as the int-returning method further down.
        /// </summary>
        public List<int> __Gen_Delegate_Imp348(object p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // With entry top 5: handler 6, function 7, p0 8, p1 9, p2 10. After the call the
                // single result sits at 7, errFunc + 1.
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<int> result = (List<int>)translator.GetObject(L, errFunc + 1, typeof(List<int>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// p1, a Game.CharacterUnion, is pushed with translator.Push rather than PushAny, so the
        /// overload is picked from its declared type; the result is cast to ArtifactInfo.
        /// </summary>
        public GameClient.ArtifactInfo __Gen_Delegate_Imp349(object p0, Game.CharacterUnion p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The count 2 covers p0 and p1.
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.ArtifactInfo result = (GameClient.ArtifactInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ArtifactInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Four arguments of mixed kinds and no result: objects through PushAny, the int through
        /// xlua_pushinteger and the bool through lua_pushboolean.
        /// </summary>
        public void __Gen_Delegate_Imp350(object p0, int p1, object p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // p3 arrives in Lua as a plain true or false, not as a wrapped object.
                LuaAPI.lua_pushboolean(L, p3);
                // 4 arguments and 0 results; on success only the handler stays above the entry
                // height until settop.
                int error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// One object argument; the result is cast to GameReward.
        /// </summary>
        public GameClient.GameReward __Gen_Delegate_Imp351(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.GameReward result = (GameClient.GameReward)translator.GetObject(L, errFunc + 1, typeof(GameClient.GameReward));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object plus int, like the MeleeInfo method, but the result is cast to HeroInfo; the
        /// earlier HeroInfo method passes only the object.
        /// </summary>
        public GameClient.HeroInfo __Gen_Delegate_Imp352(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // Fetched at errFunc + 1 before the stack is trimmed.
                GameClient.HeroInfo result = (GameClient.HeroInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.HeroInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Returns a plain int read straight off the stack with xlua_tointeger, with no translator
        /// step; the arguments are an object and two ints.
        /// </summary>
        public int __Gen_Delegate_Imp353(object p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // The integer is copied into a C# local before settop pops its slot.
                int result = LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two objects then an int, with an int result read by xlua_tointeger.
        /// </summary>
        public int __Gen_Delegate_Imp354(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, pushed p0, p1, p2, and one result.
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                int result = LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; the result is fetched as a List of nullable int.
        /// </summary>
        public List<int?> __Gen_Delegate_Imp355(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<int?> result = (List<int?>)translator.GetObject(L, errFunc + 1, typeof(List<int?>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// p0 is a nullable int pushed with the Push overload for int?. The result is read with
        /// lua_toboolean, which uses Lua truthiness: nil and false give false, and any other value,
        /// including 0, gives true.
        /// </summary>
        public bool __Gen_Delegate_Imp356(int? p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // A Lua function that returns nothing still gets one slot here, because pcall pads
                // the requested single result with nil, so this reads false.
                bool result = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// The TrialType argument goes through the typed Push overload and the object through
        /// PushAny; the result is cast to SystemFunc.
        /// </summary>
        public GameClient.SystemFunc __Gen_Delegate_Imp357(object p0, GameClient.TrialType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.SystemFunc result = (GameClient.SystemFunc)translator.GetObject(L, errFunc + 1, typeof(GameClient.SystemFunc));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object plus int; the result is cast to TrialChapter.
        /// </summary>
        public GameClient.TrialChapter __Gen_Delegate_Imp358(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.TrialChapter result = (GameClient.TrialChapter)translator.GetObject(L, errFunc + 1, typeof(GameClient.TrialChapter));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same argument pair as the SystemFunc method, an object and a TrialType; the result is
        /// fetched as a List of TrialChapter.
        /// </summary>
        public List<GameClient.TrialChapter> __Gen_Delegate_Imp359(object p0, GameClient.TrialType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                List<GameClient.TrialChapter> result = (List<GameClient.TrialChapter>)translator.GetObject(L, errFunc + 1, typeof(List<GameClient.TrialChapter>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object plus int; the result is cast to TrialInfo. The TrialInfo method further down
        /// passes only the object.
        /// </summary>
        public GameClient.TrialInfo __Gen_Delegate_Imp360(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.TrialInfo result = (GameClient.TrialInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.TrialInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object plus int; the result is cast to TeamInfo.
        /// </summary>
        public GameClient.TeamInfo __Gen_Delegate_Imp361(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.TeamInfo result = (GameClient.TeamInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.TeamInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Single object argument; the result is cast to TrialInfo.
        /// </summary>
        public GameClient.TrialInfo __Gen_Delegate_Imp362(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.TrialInfo result = (GameClient.TrialInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.TrialInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Single object argument; the result is cast to TrialData.
        /// </summary>
        public GameClient.TrialData __Gen_Delegate_Imp363(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.TrialData result = (GameClient.TrialData)translator.GetObject(L, errFunc + 1, typeof(GameClient.TrialData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two object arguments and a long result read with lua_toint64. A value such as 3000000000
        /// fits here but not in the int that xlua_tointeger returns.
        /// </summary>
        public long __Gen_Delegate_Imp364(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // Read at errFunc + 1 before the stack is trimmed.
                long result = LuaAPI.lua_toint64(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object argument; like the MineOperationType method, the result goes through
        /// translator.Get with an out parameter, here typed GuildAcrossFightStage.
        /// </summary>
        public GameClient.GuildAcrossFightStage __Gen_Delegate_Imp365(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.GuildAcrossFightStage result;
                // The typed Get overload converts the value at errFunc + 1; there is no cast after
                // it.
                translator.Get(L, errFunc + 1, out result);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same shape as the GuildAcrossFightStage method, with the result converted to
        /// GuildAcrossPromotionStage.
        /// </summary>
        public GameClient.GuildAcrossPromotionStage __Gen_Delegate_Imp366(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                GameClient.GuildAcrossPromotionStage result;
                translator.Get(L, errFunc + 1, out result);
                // Pops the result and the handler, back to the stack height at entry.
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }
    }
}
