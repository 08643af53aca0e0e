/*
 * Lets C# code call one Lua function through typed methods on DelegateBridge. Each method holds
 * the Lua environment's lock while it pushes an error handler, the function held by luaReference
 * and the arguments onto the Lua stack. It then runs the function in protected mode and routes a
 * nonzero status to luaEnv.ThrowExceptionFromError. Methods with a return type read the single Lua
 * result from the slot just above the handler. They convert it as a Lua truth value or through the
 * translator's GetObject. Every method ends by setting the stack back to the height it had on
 * entry, so nothing is left behind.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        
        /// <summary>
        /// Calls the Lua function with four arguments and reads its result as a truth value. Worked
        /// stack trace from an empty stack (top 0): the handler lands at 1 (errFunc), the function
        /// at 2, the arguments at 3 to 6. After the call the single result sits at 2, which is
        /// errFunc + 1. Setting the top to 0 then removes both the result and the handler.
        /// </summary>
        public bool __Gen_Delegate_Imp147(object p0, object p1, object p2, object p3)
        {
            // Everything inside works on the one shared raw state, and the stack indices below are
            // worked out from errFunc. Another thread pushing onto the same stack between these
            // steps would shift those slots, so the whole sequence stays inside the lock.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // errFunc is the stack slot of the error handler that load_error_func placed from
                // errorFuncRef. Every later index in this method is counted from it: errFunc - 1
                // is the height before this call, and errFunc + 1 is where the function and then
                // its result sit.
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                // The function goes on immediately after the handler, so it occupies errFunc + 1;
                // lua_pcall expects the function below its arguments.
                LuaAPI.lua_getref(L, luaReference);
                // PushAny picks the Lua representation from the runtime type of each object
                // argument. Arguments are pushed in parameter order, so p0 becomes the Lua
                // function's first parameter.
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                // Four arguments and one expected result; errFunc is passed as the message
                // handler. On return the function and its arguments are replaced by exactly one
                // value, padded with nil if the Lua function returned nothing, or trimmed if it
                // returned more.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                // Only the ThrowExceptionFromError call below is governed by this test, whatever
                // the indentation of the following line suggests. Its argument, errFunc - 1, is
                // the stack height from before the call.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // lua_toboolean follows Lua truth rules: nil and false give false, and every
                    // other value gives true. That includes the number 0 and the empty string, so
                    // a Lua function returning 0 makes this method return true.
                    bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                // Cutting back to errFunc - 1 drops the result and the handler together. The value
                // has already been copied into a C# local, so it is no longer needed on the stack.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same stack pattern with one argument: the handler is at errFunc, the function at errFunc
        /// + 1 and p0 at errFunc + 2. The one result replaces the function at errFunc + 1.
        /// </summary>
        public System.IO.FileInfo __Gen_Delegate_Imp148(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                // One argument in, one result out; a Lua function that returns several values has
                // everything after the first dropped here.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // GetObject is asked for the target type explicitly, and its result is then
                    // cast to that type. The conversion works on the slot holding the call's first
                    // result.
                    System.IO.FileInfo __gen_ret = (System.IO.FileInfo)translator.GetObject(L, errFunc + 1, typeof(System.IO.FileInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result converted to a UnityEngine.Object, read from the same errFunc + 1
        /// slot.
        /// </summary>
        public UnityEngine.Object __Gen_Delegate_Imp149(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The cast follows the type that GetObject was asked for, so the requested
                    // type and the cast must be changed together.
                    UnityEngine.Object __gen_ret = (UnityEngine.Object)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Object));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two-argument variant. Worked trace with three values already on the stack: errFunc is 4,
        /// the function is at 5, and p0 and p1 are at 6 and 7. The result lands at 5, and setting
        /// the top to 3 restores the caller's stack exactly.
        /// </summary>
        public UnityEngine.Object __Gen_Delegate_Imp150(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                // The argument count 2 must match the number of pushes above. A larger count would
                // make lua_pcall take the function slot as an argument, and a smaller one would
                // leave p1 unused.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    UnityEngine.Object __gen_ret = (UnityEngine.Object)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Object));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a UnityEngine.WWW built from the Lua function's single result.
        /// </summary>
        public UnityEngine.WWW __Gen_Delegate_Imp151(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The result slot is errFunc + 1 regardless of how many arguments were pushed,
                    // because lua_pcall removes the function and arguments before placing results.
                    UnityEngine.WWW __gen_ret = (UnityEngine.WWW)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.WWW));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function for its effect only; no result is read back.
        /// </summary>
        public void __Gen_Delegate_Imp152(object p0, object p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // lua_pushnumber stores p2 as a Lua number, which is a double, so the float is
                // widened first. For example, 0.1f arrives in Lua as about 0.100000001490116, not
                // 0.1.
                LuaAPI.lua_pushnumber(L, p2);
                
                // Zero requested results means lua_pcall discards whatever the Lua function
                // returns. After the call only the handler remains above the original top.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Even with no result, this step is still needed to pop the handler that
                // load_error_func pushed. Otherwise each call would leave one extra value on the
                // stack.
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Five parameters pushed with three different methods. Objects go through the translator,
        /// the float as a Lua number and the ints as Lua integers, in the order of the parameter
        /// list.
        /// </summary>
        public void __Gen_Delegate_Imp153(object p0, object p1, float p2, int p3, int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                // xlua_pushinteger keeps p3 as an integer value. It does not route it through the
                // translator as PushAny would for a boxed int.
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                
                // The argument count of 5 counts the two translator pushes, the number push and
                // the two integer pushes.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// The typed parameter is pushed with translator.Push rather than PushAny, so the static
        /// Patch type of p0 selects the push. The result is read as a Lua truth value.
        /// </summary>
        public bool __Gen_Delegate_Imp154(XPlugin.Update.Patch p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                // Push is the overload chosen for the declared parameter type, in contrast with
                // the object parameters elsewhere that use PushAny.
                translator.Push(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // As with the other truth-value reads, only nil and false map to false here.
                    bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes one Patch to the Lua function and converts its single result to a JObject through
        /// GetObject.
        /// </summary>
        public XPlugin.Data.Json.JObject __Gen_Delegate_Imp155(XPlugin.Update.Patch p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The requested type is given both to GetObject and in the cast, so the
                    // conversion targets JObject directly.
                    XPlugin.Data.Json.JObject __gen_ret = (XPlugin.Data.Json.JObject)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result as a Dictionary of string to Patch; the closed generic type is
        /// what GetObject is asked to produce.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch> __Gen_Delegate_Imp156(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // typeof here names the full constructed dictionary type, so the conversion is
                    // asked for that exact key and value pairing.
                    System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch> __gen_ret = (System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Mixed argument kinds in one call: the typed Patch via Push, the int as an integer, the
        /// float as a number and the object via PushAny. Lua receives them in exactly this order.
        /// </summary>
        public void __Gen_Delegate_Imp157(XPlugin.Update.Patch p0, int p1, float p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                translator.PushAny(L, p3);
                
                // Four arguments, and results are discarded because the method returns nothing.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Two-argument call for effect only, with a typed Patch first and an untyped object
        /// second.
        /// </summary>
        public void __Gen_Delegate_Imp158(XPlugin.Update.Patch p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                
                // The handler is still passed even though no result is wanted, so errors raised in
                // Lua take the same path as in the value-returning methods.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Same shape as the other void calls, except that the typed Patch is the last argument
        /// rather than the first.
        /// </summary>
        public void __Gen_Delegate_Imp159(object p0, object p1, XPlugin.Update.Patch p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Push for the declared Patch type; moving this line would change which Lua
                // parameter receives the Patch.
                translator.Push(L, p2);
                
                // Three pushes above, so the argument count is 3.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Two untyped arguments in, a string-to-Patch dictionary out.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch> __Gen_Delegate_Imp160(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Reads the one result from the slot that held the function before the call.
                    System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch> __gen_ret = (System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A call with no arguments that returns an UpdateManager. Only the function sits above the
        /// handler when lua_pcall runs.
        /// </summary>
        public XPlugin.Update.UpdateManager __Gen_Delegate_Imp161()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                // With zero arguments the function itself is at errFunc + 1 and is replaced there
                // by the one result.
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    XPlugin.Update.UpdateManager __gen_ret = (XPlugin.Update.UpdateManager)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Update.UpdateManager));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Five arguments for effect only; the int in second position is pushed as a Lua integer
        /// between the translator pushes.
        /// </summary>
        public void __Gen_Delegate_Imp162(object p0, int p1, object p2, object p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                
                // The argument count 5 must match the five pushes, and the order of pushes is the
                // order Lua sees.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Passes a dictionary enumerator value with translator.Push under its declared struct
        /// type, plus two Lua integers.
        /// </summary>
        public void __Gen_Delegate_Imp163(object p0, System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch>.Enumerator p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // Push is used for the enumerator because its declared type is known here.
                translator.Push(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                
                // Four arguments and no results are kept.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Two untyped arguments in, and the Lua result converted to a
        /// System.Collections.IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp164(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Whatever the Lua function returned first is handed to GetObject with the
                    // IEnumerator type and then cast.
                    System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// This method and each one down to the end of the class is a no-argument call. Each
        /// returns the Lua result converted to one GameClient type, and they differ only in that
        /// type.
        /// </summary>
        public GameClient.ModLua __Gen_Delegate_Imp165()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                // Zero arguments, one result; the stack steps match the other no-argument methods.
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // The one result at errFunc + 1 is converted to ModLua.
                    GameClient.ModLua __gen_ret = (GameClient.ModLua)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModLua));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModConfig.
        /// </summary>
        public GameClient.ModConfig __Gen_Delegate_Imp166()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // Converted from the slot directly above the handler.
                    GameClient.ModConfig __gen_ret = (GameClient.ModConfig)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModConfig));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModUpdate.
        /// </summary>
        public GameClient.ModUpdate __Gen_Delegate_Imp167()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                // A nonzero status from the protected call is passed on below together with the
                // pre-call height.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModUpdate __gen_ret = (GameClient.ModUpdate)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModUpdate));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModNotice.
        /// </summary>
        public GameClient.ModNotice __Gen_Delegate_Imp168()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModNotice __gen_ret = (GameClient.ModNotice)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModNotice));
                // Restores the height the stack had before load_error_func ran.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModSystem.
        /// </summary>
        public GameClient.ModSystem __Gen_Delegate_Imp169()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModSystem __gen_ret = (GameClient.ModSystem)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModSystem));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModNotification.
        /// </summary>
        public GameClient.ModNotification __Gen_Delegate_Imp170()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModNotification __gen_ret = (GameClient.ModNotification)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModNotification));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModTimer.
        /// </summary>
        public GameClient.ModTimer __Gen_Delegate_Imp171()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModTimer __gen_ret = (GameClient.ModTimer)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModTimer));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModWords.
        /// </summary>
        public GameClient.ModWords __Gen_Delegate_Imp172()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModWords __gen_ret = (GameClient.ModWords)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModWords));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModEventManager.
        /// </summary>
        public GameClient.ModEventManager __Gen_Delegate_Imp173()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModEventManager __gen_ret = (GameClient.ModEventManager)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModEventManager));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModFuncManager.
        /// </summary>
        public GameClient.ModFuncManager __Gen_Delegate_Imp174()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModFuncManager __gen_ret = (GameClient.ModFuncManager)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModFuncManager));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModAnalytics.
        /// </summary>
        public GameClient.ModAnalytics __Gen_Delegate_Imp175()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModAnalytics __gen_ret = (GameClient.ModAnalytics)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModAnalytics));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModNetwork.
        /// </summary>
        public GameClient.ModNetwork __Gen_Delegate_Imp176()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModNetwork __gen_ret = (GameClient.ModNetwork)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModNetwork));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModScript.
        /// </summary>
        public GameClient.ModScript __Gen_Delegate_Imp177()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModScript __gen_ret = (GameClient.ModScript)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModScript));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModIcon.
        /// </summary>
        public GameClient.ModIcon __Gen_Delegate_Imp178()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModIcon __gen_ret = (GameClient.ModIcon)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModIcon));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModPlayer.
        /// </summary>
        public GameClient.ModPlayer __Gen_Delegate_Imp179()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModPlayer __gen_ret = (GameClient.ModPlayer)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModPlayer));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a MeInfo.
        /// </summary>
        public GameClient.MeInfo __Gen_Delegate_Imp180()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.MeInfo __gen_ret = (GameClient.MeInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.MeInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModBuff.
        /// </summary>
        public GameClient.ModBuff __Gen_Delegate_Imp181()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModBuff __gen_ret = (GameClient.ModBuff)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModBuff));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModVIP.
        /// </summary>
        public GameClient.ModVIP __Gen_Delegate_Imp182()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModVIP __gen_ret = (GameClient.ModVIP)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModVIP));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModItem.
        /// </summary>
        public GameClient.ModItem __Gen_Delegate_Imp183()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    GameClient.ModItem __gen_ret = (GameClient.ModItem)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModItem));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as a ModBag.
        /// </summary>
        public GameClient.ModBag __Gen_Delegate_Imp184()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                    // As in every value-returning method here, the value is converted before the
                    // stack is cut back, because it lives in the slot that the next step removes.
                    GameClient.ModBag __gen_ret = (GameClient.ModBag)translator.GetObject(L, errFunc + 1, typeof(GameClient.ModBag));
                // After this the stack is exactly as the caller left it, and the lock is released
                // when the block exits.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
    }
}
