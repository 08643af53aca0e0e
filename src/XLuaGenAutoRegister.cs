#pragma warning disable 219
using System;
using System.Collections.Generic;

using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        // SkillPointBuyState __Gen_Delegate_Imp437(Object p0)
        public GameClient.SkillPointBuyState __Gen_Delegate_Imp437(object p0)
        {
            // The Lua state in luaEnv.rawL is shared by this whole environment, and a Lua state
            // cannot be driven from two threads at once, so the entire push, call, read and pop
            // sequence runs under one lock. If the call throws, the lock statement still releases
            // the lock as the exception leaves.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // load_error_func pushes the registered error handler and returns its stack index,
                // so errFunc - 1 is the height the stack had on entry. Example: with 3 values
                // already on the stack, the handler lands at 4, the Lua function at 5 and p0 at 6.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                // The function has to sit directly above the handler, because lua_pcall replaces
                // the function and its arguments with the results, which therefore start at
                // errFunc + 1.
                LuaAPI.lua_getref(L, luaReference);
				// p0 is typed only as object, so PushAny picks the conversion from its runtime
				// type.
				translator.PushAny(L, p0);
                
                // One argument and one result. Lua adjusts the returned values to exactly the
                // requested count, so a function that returns nothing still leaves nil in the
                // result slot. A runtime error is routed through the handler at errFunc before the
                // status comes back.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                // A nonzero status means the Lua function raised an error. The entry height
                // errFunc - 1 is passed along with it, and nothing below runs, so no result is
                // read from a failed call.
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.SkillPointBuyState __gen_ret;
                // The result is filled through the out overload of translator.Get rather than
                // through GetObject and a cast. In the example above, it sits at index 5.
                translator.Get(L, errFunc + 1, out __gen_ret);
                // The result must be read before this pop. Setting the top to errFunc - 1 drops
                // both the result and the handler, which returns the example stack to its 3 entry
                // values.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // TalentData __Gen_Delegate_Imp438(Object p0, System.Int32 p1)
        public GameClient.TalentData __Gen_Delegate_Imp438(object p0, int p1)
        {
            // Same sequence as the method above, but with two Lua arguments.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The int goes straight in as a Lua integer through xlua_pushinteger, not through
                // PushAny, which would take it as object.
                LuaAPI.xlua_pushinteger(L, p1);
                
                // 2 arguments and 1 result. On success the stack holds the entry values, then the
                // handler, then the single result; the arguments are consumed.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject takes the target type and returns object, so the explicit cast to
                // TalentData is needed to give the typed return.
                GameClient.TalentData __gen_ret = (GameClient.TalentData)translator.GetObject(L, errFunc + 1, typeof(GameClient.TalentData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // IEnumerable`1 __Gen_Delegate_Imp439(Object p0)
        public System.Collections.Generic.IEnumerable<GameClient.TalentData> __Gen_Delegate_Imp439(object p0)
        {
            // Same one-argument sequence, but the result is requested as an interface type.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The Lua return value must be something the translator can convert to
                // IEnumerable<TalentData>. The cast only narrows the object that GetObject
                // returns.
                System.Collections.Generic.IEnumerable<GameClient.TalentData> __gen_ret = (System.Collections.Generic.IEnumerable<GameClient.TalentData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerable<GameClient.TalentData>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // TalentData __Gen_Delegate_Imp440()
        public GameClient.TalentData __Gen_Delegate_Imp440()
        {
            // This method takes no parameters, so the handler is followed only by the function.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
                
                // 0 arguments are passed. The function still sits at errFunc + 1, so its single
                // result replaces it in that same slot.
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read from errFunc + 1 exactly as in the methods with arguments,
                // because the result position depends only on where the function was pushed.
                GameClient.TalentData __gen_ret = (GameClient.TalentData)translator.GetObject(L, errFunc + 1, typeof(GameClient.TalentData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // Void __Gen_Delegate_Imp441(Object p0, Object p1, Object p2, ref cfloat p3, ref cfloat p4)
        public void __Gen_Delegate_Imp441(object p0, object p1, object p2, ref XPlugin.Security.AntiCheatValue.cfloat p3, ref XPlugin.Security.AntiCheatValue.cfloat p4)
        {
            // The two ref parameters act as both arguments and results: their current values go to
            // Lua, and the function's two return values are written back into them.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				// The three object arguments come first, so they become the first three Lua
				// arguments.
				translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // p3 and p4 are pushed by value through the typed Push overload for cfloat, after
                // the object arguments, so they are the fourth and fifth Lua arguments.
                translator.Push(L, p3);
                translator.Push(L, p4);
                
                
                // 5 arguments and 2 results. Lua must return the new p3 first and the new p4
                // second, and a function that returns fewer values has the gap padded with nil
                // because nresults is fixed at 2.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 2, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Results occupy consecutive slots from errFunc + 1. With the handler at 4, p3 is
                // read from index 5 and p4 from index 6.
                translator.Get(L, errFunc + 1, out p3);
                translator.Get(L, errFunc + 2, out p4);
                // One pop removes both results and the handler. If lua_pcall failed, the throw
                // happens before the two Get calls, so p3 and p4 keep the values the caller passed
                // in.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        // TalentLevelData __Gen_Delegate_Imp442(Object p0)
        public GameClient.TalentLevelData __Gen_Delegate_Imp442(object p0)
        {
            // One object argument and one class-typed result, the same shape as the TalentData
            // method with a single parameter.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Only the requested type differs from the TalentData reads above. GetObject
                // converts the value and the cast narrows it.
                GameClient.TalentLevelData __gen_ret = (GameClient.TalentLevelData)translator.GetObject(L, errFunc + 1, typeof(GameClient.TalentLevelData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // TalentUpgradeState __Gen_Delegate_Imp443(Object p0)
        public GameClient.TalentUpgradeState __Gen_Delegate_Imp443(object p0)
        {
            // Same shape as the SkillPointBuyState method at the top.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.TalentUpgradeState __gen_ret;
                // As there, TalentUpgradeState is filled through the out overload of Get instead
                // of GetObject and a cast.
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // SpriteData __Gen_Delegate_Imp444(Object p0, System.Int32 p1)
        public GameClient.SpriteData __Gen_Delegate_Imp444(object p0, int p1)
        {
            // Object plus int arguments, with the result read as SpriteData.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // p1 takes the second argument slot as a Lua integer.
                LuaAPI.xlua_pushinteger(L, p1);
                
                // The argument count of 2 must match the two values pushed after the function.
                // Otherwise lua_pcall would treat the function as a different stack slot.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.SpriteData __gen_ret = (GameClient.SpriteData)translator.GetObject(L, errFunc + 1, typeof(GameClient.SpriteData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // SpriteData __Gen_Delegate_Imp445(Object p0, System.Nullable`1[System.Int32] p1)
        public GameClient.SpriteData __Gen_Delegate_Imp445(object p0, System.Nullable<int> p1)
        {
            // Same as the previous SpriteData method, except that the second parameter is
            // nullable.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // xlua_pushinteger takes a plain int, so a Nullable<int> cannot use it. The
                // translator's typed Push handles p1 instead.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read and cast as in the int-taking SpriteData method.
                GameClient.SpriteData __gen_ret = (GameClient.SpriteData)translator.GetObject(L, errFunc + 1, typeof(GameClient.SpriteData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // Void __Gen_Delegate_Imp446(Object p0, System.Int32 p1, System.Int32 p2, System.Int64 p3)
        public void __Gen_Delegate_Imp446(object p0, int p1, int p2, long p3)
        {
            // Four arguments and no result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // Both ints go through xlua_pushinteger as the second and third Lua arguments.
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // p3 is a long, which xlua_pushinteger's int parameter cannot carry, so it goes
                // through lua_pushint64 with its full 64-bit value.
                LuaAPI.lua_pushint64(L, p3);
                
                // nresults is 0 for this void method. After success only the handler remains above
                // the entry height, and nothing is read.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // This pop removes the handler pushed at entry. Without it, every call would leave
                // one extra slot on the shared stack.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        // BagItemInfo __Gen_Delegate_Imp447(Object p0)
        public GameClient.BagItemInfo __Gen_Delegate_Imp447(object p0)
        {
            // One object argument, with the result read as BagItemInfo.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The value at errFunc + 1 is converted to BagItemInfo and cast from object.
                GameClient.BagItemInfo __gen_ret = (GameClient.BagItemInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.BagItemInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // ItemFuseState __Gen_Delegate_Imp448(Object p0)
        public GameClient.ItemFuseState __Gen_Delegate_Imp448(object p0)
        {
            // Same shape as the other methods whose result is filled through Get's out overload.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ItemFuseState __gen_ret;
                // ItemFuseState is read through the out overload of Get, like SkillPointBuyState.
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // Boolean __Gen_Delegate_Imp449(Object p0, System.Int32 p1, Object p2, Object p3)
        public bool __Gen_Delegate_Imp449(object p0, int p1, object p2, object p3)
        {
            // Four arguments, one boolean result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // Argument order on the stack follows parameter order. PushAny handles the objects
                // and xlua_pushinteger handles the int, so Lua sees p0, p1, p2, p3.
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                // 4 arguments must match the four pushes above, and 1 result is expected.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_toboolean applies Lua truth rules: nil and false give false, and any other
                // value, including the number 0, gives true. A function that returns nothing is
                // therefore read as false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // ItemIcon __Gen_Delegate_Imp450(Object p0)
        public GameClient.ItemIcon __Gen_Delegate_Imp450(object p0)
        {
            // One object argument, with the result read as ItemIcon.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is converted to ItemIcon by GetObject and narrowed by the cast.
                GameClient.ItemIcon __gen_ret = (GameClient.ItemIcon)translator.GetObject(L, errFunc + 1, typeof(GameClient.ItemIcon));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // System.String __Gen_Delegate_Imp451(ItemType p0)
        public string __Gen_Delegate_Imp451(GameClient.ItemType p0)
        {
            // The only argument is an ItemType, and the result is a string.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
                // p0 goes through the typed Push overload for ItemType, not PushAny, because its
                // static type is known here.
                translator.Push(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_tostring copies the result slot into a managed string, which must happen
                // before the pop below discards that slot.
                string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // BagItemInfo __Gen_Delegate_Imp452(Object p0, System.Int32 p1)
        public GameClient.BagItemInfo __Gen_Delegate_Imp452(object p0, int p1)
        {
            // Object plus int arguments, with the result read as BagItemInfo.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The int is pushed directly as the second Lua argument.
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.BagItemInfo __gen_ret = (GameClient.BagItemInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.BagItemInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // BagItemInfo __Gen_Delegate_Imp453(Object p0, ItemType p1)
        public GameClient.BagItemInfo __Gen_Delegate_Imp453(object p0, GameClient.ItemType p1)
        {
            // Same as the previous method, but the second parameter is an ItemType instead of an
            // int.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The ItemType goes through typed Push, as in the string-returning method.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.BagItemInfo __gen_ret = (GameClient.BagItemInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.BagItemInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // List`1 __Gen_Delegate_Imp454(Object p0, ItemClass p1)
        public System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Delegate_Imp454(object p0, GameClient.ItemClass p1)
        {
            // Object plus ItemClass arguments, with a list result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The ItemClass goes through typed Push into the second argument slot.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The Lua result must convert to List<BagItemInfo>. GetObject is given that exact
                // type, and the cast narrows its object return.
                System.Collections.Generic.List<GameClient.BagItemInfo> __gen_ret = (System.Collections.Generic.List<GameClient.BagItemInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.BagItemInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // List`1 __Gen_Delegate_Imp455(Object p0, ItemType p1)
        public System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Delegate_Imp455(object p0, GameClient.ItemType p1)
        {
            // Same as the previous method, with an ItemType as the second parameter.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The ItemType is pushed second, after the object.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The list is read exactly as in the ItemClass version.
                System.Collections.Generic.List<GameClient.BagItemInfo> __gen_ret = (System.Collections.Generic.List<GameClient.BagItemInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.BagItemInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // List`1 __Gen_Delegate_Imp456(Object p0)
        public System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Delegate_Imp456(object p0)
        {
            // One object argument, with a list result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // With a single argument, the result still lands at errFunc + 1. The argument
                // count changes where nothing is read.
                System.Collections.Generic.List<GameClient.BagItemInfo> __gen_ret = (System.Collections.Generic.List<GameClient.BagItemInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.BagItemInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // IEnumerable`1 __Gen_Delegate_Imp457(Object p0)
        public System.Collections.Generic.IEnumerable<GameClient.BagItemInfo> __Gen_Delegate_Imp457(object p0)
        {
            // One object argument, with the result requested as an interface type.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The Lua value must be convertible to IEnumerable<BagItemInfo>, and the cast only
                // narrows the object that GetObject returns.
                System.Collections.Generic.IEnumerable<GameClient.BagItemInfo> __gen_ret = (System.Collections.Generic.IEnumerable<GameClient.BagItemInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerable<GameClient.BagItemInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // ItemData __Gen_Delegate_Imp458(Object p0, System.Int32 p1)
        public GameClient.ItemData __Gen_Delegate_Imp458(object p0, int p1)
        {
            // Object plus int arguments, with the result read as ItemData.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The int goes in as a Lua integer, second after the object.
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ItemData __gen_ret = (GameClient.ItemData)translator.GetObject(L, errFunc + 1, typeof(GameClient.ItemData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // ItemData __Gen_Delegate_Imp459(Object p0, ItemType p1)
        public GameClient.ItemData __Gen_Delegate_Imp459(object p0, GameClient.ItemType p1)
        {
            // Object plus ItemType arguments, with the result read as ItemData.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The ItemType uses typed Push in the second slot.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ItemData __gen_ret = (GameClient.ItemData)translator.GetObject(L, errFunc + 1, typeof(GameClient.ItemData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // List`1 __Gen_Delegate_Imp460(Object p0, ItemClass p1)
        public System.Collections.Generic.List<GameClient.ItemData> __Gen_Delegate_Imp460(object p0, GameClient.ItemClass p1)
        {
            // Object plus ItemClass arguments, with a List<ItemData> result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The ItemClass goes through typed Push, as in the BagItemInfo list method.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject converts to List<ItemData>, and the cast narrows the object return.
                System.Collections.Generic.List<GameClient.ItemData> __gen_ret = (System.Collections.Generic.List<GameClient.ItemData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.ItemData>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // List`1 __Gen_Delegate_Imp461(Object p0, ItemType p1)
        public System.Collections.Generic.List<GameClient.ItemData> __Gen_Delegate_Imp461(object p0, GameClient.ItemType p1)
        {
            // Object plus ItemType arguments, with a List<ItemData> result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The ItemType is pushed second through typed Push.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.ItemData> __gen_ret = (System.Collections.Generic.List<GameClient.ItemData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.ItemData>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // IEnumerable`1 __Gen_Delegate_Imp462(Object p0)
        public System.Collections.Generic.IEnumerable<GameClient.ItemData> __Gen_Delegate_Imp462(object p0)
        {
            // One object argument, with the result as IEnumerable<ItemData>.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read by interface type, with the cast narrowing GetObject's object
                // return.
                System.Collections.Generic.IEnumerable<GameClient.ItemData> __gen_ret = (System.Collections.Generic.IEnumerable<GameClient.ItemData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerable<GameClient.ItemData>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // ItemData __Gen_Delegate_Imp463(ItemType p0, Object p1)
        public GameClient.ItemData __Gen_Delegate_Imp463(GameClient.ItemType p0, object p1)
        {
            // The parameter order here is the reverse of the object-then-ItemType methods above.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
                // The ItemType comes first, so Lua receives the enum as its first argument and the
                // object as its second.
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ItemData __gen_ret = (GameClient.ItemData)translator.GetObject(L, errFunc + 1, typeof(GameClient.ItemData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // ArtifactData __Gen_Delegate_Imp464(Object p0)
        public GameClient.ArtifactData __Gen_Delegate_Imp464(object p0)
        {
            // One object argument, with the result read as ArtifactData.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The value at errFunc + 1 is converted to ArtifactData and cast.
                GameClient.ArtifactData __gen_ret = (GameClient.ArtifactData)translator.GetObject(L, errFunc + 1, typeof(GameClient.ArtifactData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // HeroJudgeState __Gen_Delegate_Imp465(Object p0, System.Int32 p1)
        public GameClient.HeroJudgeState __Gen_Delegate_Imp465(object p0, int p1)
        {
            // Object plus int arguments, with the result filled through Get's out overload.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.HeroJudgeState __gen_ret;
                // HeroJudgeState is read through Get's out overload, like the other state results
                // in this file.
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // Void __Gen_Delegate_Imp466(Object p0, Object p1, System.Int32 p2, Object p3)
        public void __Gen_Delegate_Imp466(object p0, object p1, int p2, object p3)
        {
            // Four arguments and no result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // The int sits between the object arguments, so it is pushed third, in parameter
                // order.
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                
                // 4 arguments and 0 results, so nothing is read after a successful call.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The pop is still needed to remove the handler.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        // Boolean __Gen_Delegate_Imp467(Object p0, System.Int32 p1, Object p2, System.Int64 p3)
        public bool __Gen_Delegate_Imp467(object p0, int p1, object p2, long p3)
        {
            // Four arguments, one boolean result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // The long is pushed with lua_pushint64, the int with xlua_pushinteger, and the
                // objects with PushAny, all in parameter order.
                LuaAPI.lua_pushint64(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // This uses Lua truth rules again, so only nil or false give false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // TaskInfo __Gen_Delegate_Imp468(Object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3)
        public GameClient.TaskInfo __Gen_Delegate_Imp468(object p0, int p1, int p2, int p3)
        {
            // One object argument and three int arguments, with the result read as TaskInfo.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The three ints follow p0 as the second through fourth Lua arguments, matching
                // the argument count of 4 passed to lua_pcall.
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is converted to TaskInfo by GetObject and narrowed by the cast.
                GameClient.TaskInfo __gen_ret = (GameClient.TaskInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.TaskInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // CarnivalDayActivity __Gen_Delegate_Imp469(Object p0)
        public GameClient.CarnivalDayActivity __Gen_Delegate_Imp469(object p0)
        {
            // One object argument, with the result read as CarnivalDayActivity.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The value at errFunc + 1 is converted and cast to CarnivalDayActivity.
                GameClient.CarnivalDayActivity __gen_ret = (GameClient.CarnivalDayActivity)translator.GetObject(L, errFunc + 1, typeof(GameClient.CarnivalDayActivity));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        // Void __Gen_Delegate_Imp470(Object p0, TaskState p1)
        public void __Gen_Delegate_Imp470(object p0, GameClient.TaskState p1)
        {
            // Object plus TaskState arguments, with no result.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                
                LuaAPI.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
                // The TaskState goes through typed Push as the second Lua argument.
                translator.Push(L, p1);
                
                // 2 arguments and 0 results.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if(__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Even though no result is read, this pop removes the handler pushed at entry, so
                // the shared stack returns to its entry height after each call.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
    }
    
}
