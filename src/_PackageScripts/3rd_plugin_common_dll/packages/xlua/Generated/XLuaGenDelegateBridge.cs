/*
 * Each method lets C# call one Lua function, held by reference in this bridge, as if it were a
 * typed delegate. It pushes the C# arguments onto the shared Lua stack, runs the function in
 * protected mode, converts at most one result back to the C# return type and puts the stack back
 * to its entry height. All methods use the same Lua state (luaEnv.rawL), error handler reference
 * and object translator, and each holds luaEnv.luaEnvLock for the whole call, so stack indices
 * computed at the start stay valid. Lua errors become C# exceptions through
 * luaEnv.ThrowExceptionFromError. The methods differ only in parameter and return types, and so in
 * which push and read helpers they call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using XPlugin.Security;
using Mono.Data.Sqlite;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with an arbitrary object and an unsigned 64-bit value. It
        /// requests zero results from lua_pcall, so Lua itself discards anything the function
        /// returns.
        /// </summary>
        public void __Gen_Delegate_Imp75(object p0, ulong p1)
        {
            // The lock makes the push, call and stack reset one unit on the shared Lua state.
            // Another thread using rawL in between would shift the absolute indices derived from
            // errFunc. The lock statement releases the lock even when an exception leaves the
            // block.
            lock (luaEnv.luaEnvLock)
            {
                
                
                
                // The raw state is read once and every later call in this method addresses it.
                System.IntPtr L = luaEnv.rawL;
                // Pushes the error handler and returns its stack index, which is later passed to
                // lua_pcall as the message handler. The code treats errFunc - 1 as the stack
                // height on entry. Example: with 3 values already on the stack, the handler lands
                // at 4, the function at 5 and the two arguments at 6 and 7.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                // The translator is needed here only so that PushAny can convert the object
                // argument.
                ObjectTranslator translator = luaEnv.translator;
                // Pushes the target function found through luaReference. It must sit directly
                // above the handler and below the arguments, because lua_pcall finds the function
                // nargs slots under the top.
                LuaDLL.Lua.lua_getref(L, luaReference);
                // Object parameters go through PushAny. Typed values use the Lua API push that
                // matches their C# type, so p1 keeps its unsigned type by going through
                // lua_pushuint64 instead of a signed push.
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushuint64(L, p1);
                
                // The 2 must equal the number of values pushed after the function. A wrong count
                // would make Lua call an argument, or the handler, as the function. When lua_pcall
                // returns, the function and its arguments have been replaced by the requested
                // results.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                // A non-zero status means the Lua code raised an error. That error is turned into
                // a C# exception, and the call is given errFunc - 1, the entry stack height.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                
                
                // Drops the handler and everything above the entry height, so the Lua stack is
                // left as it was found. Without this step the stack would grow by at least one
                // slot on each call.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                
                
            }
        }

        /// <summary>
        /// Passes one int to the Lua function and returns its single result as an int.
        /// </summary>
        public int __Gen_Delegate_Imp76(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                int __gen_ret = 0;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                // Asking for exactly one result guarantees a value at errFunc + 1. If the Lua
                // function returns nothing, that slot holds nil; if it returns several values, Lua
                // drops the extras.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // After the call, the first result sits in the slot the function used, errFunc +
                // 1. It must be read before lua_settop, which would otherwise discard it.
                __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                // The value is returned only after the stack is restored, so the caller never sees
                // leftover Lua stack entries.
                return __gen_ret;
            }
        }

        /// <summary>
        /// Works like the int-returning call, but narrows the Lua integer to a char.
        /// </summary>
        public char __Gen_Delegate_Imp77(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                char __gen_ret = default(char);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // In the default unchecked context the cast keeps the low 16 bits. A result of 65
                // gives 'A', and 65601 (65536 + 65) also gives 'A'.
                __gen_ret = (char)LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a bool and returns the single result converted to JValue by the object
        /// translator.
        /// </summary>
        public XPlugin.Data.Json.JValue __Gen_Delegate_Imp78(bool p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Data.Json.JValue __gen_ret = default(XPlugin.Data.Json.JValue);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                // Unlike the primitive-only variants, this one fetches the translator because the
                // return value has to go through GetObject.
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushboolean(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // GetObject is asked for a JValue and its result is cast. A null passes through
                // the cast unchanged, but a non-null object of another type would raise
                // InvalidCastException.
                __gen_ret = (XPlugin.Data.Json.JValue)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JValue));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The int variant of the JValue-returning call. The argument is pushed with
        /// xlua_pushinteger and the result is converted the same way as in the bool variant.
        /// </summary>
        public XPlugin.Data.Json.JValue __Gen_Delegate_Imp79(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Data.Json.JValue __gen_ret = default(XPlugin.Data.Json.JValue);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (XPlugin.Data.Json.JValue)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JValue));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The long variant. lua_pushint64 receives the full 64-bit argument, and the result is
        /// read back as a JValue.
        /// </summary>
        public XPlugin.Data.Json.JValue __Gen_Delegate_Imp80(long p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Data.Json.JValue __gen_ret = default(XPlugin.Data.Json.JValue);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushint64(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (XPlugin.Data.Json.JValue)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JValue));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The float variant. lua_pushnumber receives the float widened to double, so Lua sees its
        /// exact binary value: 0.1f arrives as about 0.100000001490116, not 0.1.
        /// </summary>
        public XPlugin.Data.Json.JValue __Gen_Delegate_Imp81(float p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Data.Json.JValue __gen_ret = default(XPlugin.Data.Json.JValue);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushnumber(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (XPlugin.Data.Json.JValue)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JValue));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The double variant. The argument reaches Lua through lua_pushnumber without any widening
        /// step.
        /// </summary>
        public XPlugin.Data.Json.JValue __Gen_Delegate_Imp82(double p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Data.Json.JValue __gen_ret = default(XPlugin.Data.Json.JValue);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushnumber(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (XPlugin.Data.Json.JValue)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JValue));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The object variant. PushAny chooses how the argument is represented on the Lua side, and
        /// the result is converted to JValue.
        /// </summary>
        public XPlugin.Data.Json.JValue __Gen_Delegate_Imp83(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Data.Json.JValue __gen_ret = default(XPlugin.Data.Json.JValue);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (XPlugin.Data.Json.JValue)translator.GetObject(L, errFunc + 1, typeof(XPlugin.Data.Json.JValue));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Calls the Lua function with an object, two ints and a bool, and expects no results.
        /// </summary>
        public void __Gen_Delegate_Imp84(object p0, int p1, int p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                
                
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                
                // The four arguments were pushed in the order p0 to p3. They occupy errFunc + 2
                // through errFunc + 5, and Lua receives them as its first to fourth parameters.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                
                
            }
        }

        /// <summary>
        /// Passes a single int and ignores any results. No translator is fetched, because nothing
        /// in the call needs object conversion.
        /// </summary>
        public void __Gen_Delegate_Imp85(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                
                
            }
        }

        /// <summary>
        /// Passes an int and returns the Lua result as a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp86(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                bool __gen_ret = default(bool);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // lua_toboolean follows Lua truthiness: only nil and false read as false. A Lua
                // result of 0 or an empty string therefore returns true, and a function that
                // returns nothing gives false because the slot holds nil.
                __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an object and returns the result as a UnityEngine.Texture, converted through
        /// GetObject and a cast.
        /// </summary>
        public UnityEngine.Texture __Gen_Delegate_Imp87(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                UnityEngine.Texture __gen_ret = default(UnityEngine.Texture);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (UnityEngine.Texture)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Texture));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an object and returns a Vector2 built from the Lua result.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp88(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                // Left unassigned because translator.Get writes it through an out parameter, and
                // C# requires that assignment before Get returns.
                UnityEngine.Vector2 __gen_ret;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // Uses the typed Get overload for Vector2, which the compiler picks from the out
                // variable's type, instead of GetObject and a cast.
                translator.Get(L, errFunc + 1, out __gen_ret);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an object and a Vector2 and expects no results.
        /// </summary>
        public void __Gen_Delegate_Imp89(object p0, UnityEngine.Vector2 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The Vector2 goes through a push helper specific to that type rather than through
                // PushAny.
                translator.PushUnityEngineVector2(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                
                
            }
        }

        /// <summary>
        /// Passes three objects and a bool and expects no results. The bool is pushed last, so it
        /// becomes the Lua function's fourth parameter.
        /// </summary>
        public void __Gen_Delegate_Imp90(object p0, object p1, object p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                
                
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                
                
            }
        }

        /// <summary>
        /// Passes three objects and returns one boolean, read with Lua truthiness from errFunc + 1.
        /// </summary>
        public bool __Gen_Delegate_Imp91(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                bool __gen_ret = default(bool);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an object and returns the Lua result as a SqliteConnection. The method only
        /// converts what Lua returns and does not open or close the connection.
        /// </summary>
        public Mono.Data.Sqlite.SqliteConnection __Gen_Delegate_Imp92(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                Mono.Data.Sqlite.SqliteConnection __gen_ret = default(Mono.Data.Sqlite.SqliteConnection);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (Mono.Data.Sqlite.SqliteConnection)translator.GetObject(L, errFunc + 1, typeof(Mono.Data.Sqlite.SqliteConnection));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes two objects and returns a SqliteDataReader. The reader goes to the caller as it
        /// is; nothing here reads from it or closes it.
        /// </summary>
        public Mono.Data.Sqlite.SqliteDataReader __Gen_Delegate_Imp93(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                Mono.Data.Sqlite.SqliteDataReader __gen_ret = default(Mono.Data.Sqlite.SqliteDataReader);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (Mono.Data.Sqlite.SqliteDataReader)translator.GetObject(L, errFunc + 1, typeof(Mono.Data.Sqlite.SqliteDataReader));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The four-object variant returning a SqliteDataReader. The nargs value of 4 matches the
        /// four PushAny calls that come before it.
        /// </summary>
        public Mono.Data.Sqlite.SqliteDataReader __Gen_Delegate_Imp94(object p0, object p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                Mono.Data.Sqlite.SqliteDataReader __gen_ret = default(Mono.Data.Sqlite.SqliteDataReader);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (Mono.Data.Sqlite.SqliteDataReader)translator.GetObject(L, errFunc + 1, typeof(Mono.Data.Sqlite.SqliteDataReader));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The six-object variant. Example layout with errFunc = 4: the function sits at 5 and p0
        /// to p5 at 6 to 11. After lua_pcall, the single result is at 5.
        /// </summary>
        public Mono.Data.Sqlite.SqliteDataReader __Gen_Delegate_Imp95(object p0, object p1, object p2, object p3, object p4, object p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                Mono.Data.Sqlite.SqliteDataReader __gen_ret = default(Mono.Data.Sqlite.SqliteDataReader);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                
                // The count 6 and the result count 1 must stay in step with the pushes above and
                // the read below if a parameter is ever added or removed.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (Mono.Data.Sqlite.SqliteDataReader)translator.GetObject(L, errFunc + 1, typeof(Mono.Data.Sqlite.SqliteDataReader));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// The three-object variant returning a SqliteDataReader, converted the same way as the
        /// other reader-returning calls.
        /// </summary>
        public Mono.Data.Sqlite.SqliteDataReader __Gen_Delegate_Imp96(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                Mono.Data.Sqlite.SqliteDataReader __gen_ret = default(Mono.Data.Sqlite.SqliteDataReader);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = (Mono.Data.Sqlite.SqliteDataReader)translator.GetObject(L, errFunc + 1, typeof(Mono.Data.Sqlite.SqliteDataReader));
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes three objects and returns the Lua result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp97(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                string __gen_ret = default(string);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // The result becomes a managed string while it is still on the stack. After
                // lua_settop the Lua value may be collected, so this read has to come before the
                // reset.
                __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes three objects and returns the Lua result as a byte array.
        /// </summary>
        public byte[] __Gen_Delegate_Imp98(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                byte[] __gen_ret = default(byte[]);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // The result is read with lua_tobytes into a byte array rather than with
                // lua_tostring into a string.
                __gen_ret = LuaDLL.Lua.lua_tobytes(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Calls the Lua function with no arguments. Since nargs is 0, the function is on top of
        /// the stack when lua_pcall runs, and one string result is read back.
        /// </summary>
        public string __Gen_Delegate_Imp99()
        {
            lock (luaEnv.luaEnvLock)
            {
                
                string __gen_ret = default(string);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an int and returns a long read with lua_toint64, so the result is not confined to
        /// the int range of the argument.
        /// </summary>
        public long __Gen_Delegate_Imp100(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                long __gen_ret = 0;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toint64(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a long and returns a long, using the 64-bit push and read helpers on both sides.
        /// </summary>
        public long __Gen_Delegate_Imp101(long p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                long __gen_ret = 0;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushint64(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toint64(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an AntiCheatValue.cbool and returns the Lua result as a plain bool.
        /// </summary>
        public bool __Gen_Delegate_Imp102(XPlugin.Security.AntiCheatValue.cbool p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                bool __gen_ret = default(bool);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                // The compiler resolves Push to the overload for the cbool parameter type, so this
                // value does not go through PushAny.
                translator.Push(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a plain bool and returns a cbool. As in the Vector2 case, the result is read with
        /// the typed Get overload into an out variable.
        /// </summary>
        public XPlugin.Security.AntiCheatValue.cbool __Gen_Delegate_Imp103(bool p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Security.AntiCheatValue.cbool __gen_ret;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushboolean(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                translator.Get(L, errFunc + 1, out __gen_ret);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes two cbool values in parameter order and returns a bool read with Lua truthiness.
        /// </summary>
        public bool __Gen_Delegate_Imp104(XPlugin.Security.AntiCheatValue.cbool p0, XPlugin.Security.AntiCheatValue.cbool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                bool __gen_ret = default(bool);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a cbool and a plain bool. The cbool goes through translator.Push and the plain
        /// bool through lua_pushboolean; the method returns a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp105(XPlugin.Security.AntiCheatValue.cbool p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                bool __gen_ret = default(bool);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.Push(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a cbool and an object, pushed by Push and PushAny respectively, and returns a
        /// bool.
        /// </summary>
        public bool __Gen_Delegate_Imp106(XPlugin.Security.AntiCheatValue.cbool p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                bool __gen_ret = default(bool);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a cbool and returns the Lua result as a string, read before the stack reset.
        /// </summary>
        public string __Gen_Delegate_Imp107(XPlugin.Security.AntiCheatValue.cbool p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                string __gen_ret = default(string);
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a cbool and returns the Lua result as an int, read with xlua_tointeger.
        /// </summary>
        public int __Gen_Delegate_Imp108(XPlugin.Security.AntiCheatValue.cbool p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                int __gen_ret = 0;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes an AntiCheatValue.cfloat and returns the Lua result as a float.
        /// </summary>
        public float __Gen_Delegate_Imp109(XPlugin.Security.AntiCheatValue.cfloat p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                float __gen_ret = 0;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // lua_tonumber yields a double, and the cast rounds it to the nearest float. A Lua
                // result of 0.1 becomes 0.1f, and 1e40, which is beyond float range, becomes
                // infinity.
                __gen_ret = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        /// <summary>
        /// Passes a float, widened to double for lua_pushnumber, and returns a cfloat.
        /// </summary>
        public XPlugin.Security.AntiCheatValue.cfloat __Gen_Delegate_Imp110(float p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                
                XPlugin.Security.AntiCheatValue.cfloat __gen_ret;
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                LuaDLL.Lua.lua_pushnumber(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                // The result comes back through the typed Get overload for cfloat, which writes it
                // through the out parameter.
                translator.Get(L, errFunc + 1, out __gen_ret);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
            }
        }

        
        
        
    }
}
