/*
 * Bridges C# delegate calls into a Lua function that this bridge holds by reference, one method
 * per delegate signature. Each method takes luaEnv.luaEnvLock and pushes an error handler and then
 * the target function. It marshals its arguments onto the shared Lua stack and runs lua_pcall. It
 * then converts any results back to C# and resets the stack to where it began. The order is fixed:
 * handler, function, arguments. errFunc is the anchor for every later index: the error handler is
 * at errFunc, the first result lands at errFunc + 1, and errFunc - 1 is the stack height to
 * restore.
 */
using System;
using XLua;
using System.Collections.Generic;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Takes two objects and returns the Lua function's first result, converted to
        /// GameClient.ComboSkillInfo. The steps here are shared by every other method in this
        /// class, so they are explained once.
        /// </summary>
        public GameClient.ComboSkillInfo __Gen_Delegate_Imp538(object p0, object p1)
        {
            // All use of the raw Lua state happens under luaEnv.luaEnvLock. The stack is shared,
            // so two threads interleaving pushes and pops would mix up each other's arguments and
            // results.
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                // load_error_func pushes the handler referenced by errorFuncRef and returns its
                // stack index, and all later indices are relative to it. If the stack already held
                // 4 values, errFunc is 5, the function lands at 6, and after the call the first
                // result sits at 6.
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                // The function referenced by luaReference must be pushed after the handler and
                // before any argument, because lua_pcall calls the value sitting just below its
                // arguments.
                Lua.lua_getref(L, luaReference);
                // PushAny chooses the Lua representation from the object's runtime type, so p0 and
                // p1 need no fixed C# type.
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                // Passes two arguments and asks for one result. lua_pcall pops the function and
                // its arguments and leaves exactly that many results, padding with nil or dropping
                // extras. errFunc names the handler Lua runs when the function raises an error.
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                // A nonzero status means the Lua call failed. It is handed to
                // ThrowExceptionFromError together with errFunc - 1, the stack height before this
                // method pushed anything.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The single result occupies errFunc + 1, the slot the function held before the
                // call. GetObject converts it toward ComboSkillInfo, and the cast checks the
                // outcome at runtime.
                GameClient.ComboSkillInfo __gen_ret = (GameClient.ComboSkillInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ComboSkillInfo));
                // Setting the top to errFunc - 1 pops the result and the error handler together
                // and leaves the stack as it was on entry. The result therefore has to be read
                // before this line.
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes one object and converts the single Lua result to GameClient.PlayerLevelState
        /// through GetObject and a cast.
        /// </summary>
        public GameClient.PlayerLevelState __Gen_Delegate_Imp539(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.PlayerLevelState __gen_ret = (GameClient.PlayerLevelState)translator.GetObject(L, errFunc + 1, typeof(GameClient.PlayerLevelState));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a List&lt;GameClient.BuffInfo&gt;. GetObject converts whatever Lua returned
        /// toward that list type, and the cast fails at runtime if it yields something else.
        /// </summary>
        public System.Collections.Generic.List<GameClient.BuffInfo> __Gen_Delegate_Imp540(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.BuffInfo> __gen_ret = (System.Collections.Generic.List<GameClient.BuffInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.BuffInfo>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two-argument form of the BuffInfo list call. The count given to lua_pcall (2) must match
        /// the values pushed after the function, or Lua would see a shifted argument list.
        /// </summary>
        public System.Collections.Generic.List<GameClient.BuffInfo> __Gen_Delegate_Imp541(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.BuffInfo> __gen_ret = (System.Collections.Generic.List<GameClient.BuffInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.BuffInfo>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns nothing, so lua_pcall asks for zero results. After a successful call only the
        /// error handler remains above the starting height.
        /// </summary>
        public void __Gen_Delegate_Imp542(object p0, GameClient.BuffType p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The enum goes through the typed Push overload rather than PushAny, so it is
                // marshalled as a GameClient.BuffType value. Lua receives the arguments in push
                // order: p0, p1, p2.
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = Lua.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // This reset is still needed with no results. It pops the error handler from
                // load_error_func, which would otherwise stay on the stack after every call.
                Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes one object and converts the first Lua result to GameClient.PlayerLevelData with
        /// GetObject and a cast.
        /// </summary>
        public GameClient.PlayerLevelData __Gen_Delegate_Imp543(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.PlayerLevelData __gen_ret = (GameClient.PlayerLevelData)translator.GetObject(L, errFunc + 1, typeof(GameClient.PlayerLevelData));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads GameClient.StaminaBuyState with translator.Get into an out variable instead of
        /// GetObject plus a cast. The value is taken from errFunc + 1 before the stack is reset.
        /// </summary>
        public GameClient.StaminaBuyState __Gen_Delegate_Imp544(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.StaminaBuyState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes one object and returns GameClient.VIPLevelData by converting the first result with
        /// GetObject.
        /// </summary>
        public GameClient.VIPLevelData __Gen_Delegate_Imp545(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.VIPLevelData __gen_ret = (GameClient.VIPLevelData)translator.GetObject(L, errFunc + 1, typeof(GameClient.VIPLevelData));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes p0 by its runtime type and p1 as a GameClient.QuickWordsType value. It then
        /// converts the single result to List&lt;GameClient.QuickWordsData&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.QuickWordsData> __Gen_Delegate_Imp546(object p0, GameClient.QuickWordsType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.QuickWordsData> __gen_ret = (System.Collections.Generic.List<GameClient.QuickWordsData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.QuickWordsData>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns an array of GameClient.EventEnum. GetObject converts the Lua value to the array
        /// type, and the cast checks it.
        /// </summary>
        public GameClient.EventEnum[] __Gen_Delegate_Imp547(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.EventEnum[] __gen_ret = (GameClient.EventEnum[])translator.GetObject(L, errFunc + 1, typeof(GameClient.EventEnum[]));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Spreads the array p2 into separate Lua arguments after p0 and p1. The Lua function
        /// therefore sees a flat argument list rather than one table.
        /// </summary>
        public void __Gen_Delegate_Imp548(object p0, GameClient.EventEnum p1, object[] p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // A null array pushes nothing, and an empty array loops zero times. In both cases
                // the Lua function receives just two arguments.
                if (p2 != null)
                {for (int __gen_i = 0; __gen_i < p2.Length; ++__gen_i)
                    {
                    translator.PushAny(L, p2[__gen_i]);
                }
                }
                
                // The argument count must equal the values pushed after the function. With three
                // items in p2 it is 2 + 3 = 5, and with null it is 2 + 0 = 2.
                int __gen_error = Lua.lua_pcall(L, 2 + (p2 == null ? 0 : p2.Length), 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes three untyped arguments and returns an untyped result. GetObject with
        /// typeof(object) hands back whatever C# value the translator builds from the Lua result,
        /// with no cast.
        /// </summary>
        public object __Gen_Delegate_Imp549(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                object __gen_ret = translator.GetObject(L, errFunc + 1, typeof(object));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a System.Type converted from the Lua result. The cast fails at runtime if the
        /// translator yields anything other than a Type.
        /// </summary>
        public System.Type __Gen_Delegate_Imp550(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Type __gen_ret = (System.Type)translator.GetObject(L, errFunc + 1, typeof(System.Type));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes the object and a GameClient.ShopType through the typed Push, then converts the
        /// result to GameClient.SystemFunc.
        /// </summary>
        public GameClient.SystemFunc __Gen_Delegate_Imp551(object p0, GameClient.ShopType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.SystemFunc __gen_ret = (GameClient.SystemFunc)translator.GetObject(L, errFunc + 1, typeof(GameClient.SystemFunc));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The int argument is pushed with xlua_pushinteger directly rather than through the
        /// translator, so it arrives in Lua as an integer.
        /// </summary>
        public GameClient.ShopInfo __Gen_Delegate_Imp552(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ShopInfo __gen_ret = (GameClient.ShopInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ShopInfo));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same shape as the previous method, but the second argument is a GameClient.ShopType
        /// pushed through the translator instead of an int.
        /// </summary>
        public GameClient.ShopInfo __Gen_Delegate_Imp553(object p0, GameClient.ShopType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ShopInfo __gen_ret = (GameClient.ShopInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ShopInfo));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The bool is pushed with lua_pushboolean, so Lua receives a plain true or false. It then
        /// converts the result to List&lt;GameClient.ShopInfo&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.ShopInfo> __Gen_Delegate_Imp554(object p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.ShopInfo> __gen_ret = (System.Collections.Generic.List<GameClient.ShopInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.ShopInfo>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes an object and an int and returns GameClient.ShopItemData. The int goes in through
        /// xlua_pushinteger and the result comes back through GetObject and a cast.
        /// </summary>
        public GameClient.ShopItemData __Gen_Delegate_Imp555(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ShopItemData __gen_ret = (GameClient.ShopItemData)translator.GetObject(L, errFunc + 1, typeof(GameClient.ShopItemData));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads GameClient.ShopRefreshState with translator.Get into an out variable, like the
        /// other state-returning methods here.
        /// </summary>
        public GameClient.ShopRefreshState __Gen_Delegate_Imp556(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ShopRefreshState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same translator.Get pattern, here for GameClient.ShopItemBuyState.
        /// </summary>
        public GameClient.ShopItemBuyState __Gen_Delegate_Imp557(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ShopItemBuyState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// As in the EventEnum-and-array method, each item of p1 becomes its own Lua argument. Here
        /// only p0 precedes them, so the count is 1 plus the array length: 1 for null, 4 for three
        /// items.
        /// </summary>
        public System.Collections.Generic.Dictionary<string,object> __Gen_Delegate_Imp558(object p0, object[] p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                if (p1 != null)
                {for (int __gen_i = 0; __gen_i < p1.Length; ++__gen_i)
                    {
                    translator.PushAny(L, p1[__gen_i]);
                }
                }
                
                int __gen_error = Lua.lua_pcall(L, 1 + (p1 == null ? 0 : p1.Length), 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject converts the one result to Dictionary<string,object>, and the cast
                // checks it at runtime.
                System.Collections.Generic.Dictionary<string,object> __gen_ret = (System.Collections.Generic.Dictionary<string,object>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string,object>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes five arguments in fixed order: two objects by runtime type, two
        /// GameClient.EventEnum values through the typed Push, then one more object. No result is
        /// requested.
        /// </summary>
        public void __Gen_Delegate_Imp559(object p0, object p1, GameClient.EventEnum p2, GameClient.EventEnum p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                translator.Push(L, p3);
                translator.PushAny(L, p4);
                
                int __gen_error = Lua.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes two objects and returns GameClient.SystemFunc. It differs from the earlier
        /// SystemFunc method only in that the second argument is an untyped object instead of a
        /// ShopType.
        /// </summary>
        public GameClient.SystemFunc __Gen_Delegate_Imp560(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.SystemFunc __gen_ret = (GameClient.SystemFunc)translator.GetObject(L, errFunc + 1, typeof(GameClient.SystemFunc));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads System.DateTime with translator.Get into an out variable rather than through
        /// GetObject and a cast.
        /// </summary>
        public System.DateTime __Gen_Delegate_Imp561(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.DateTime __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a System.Collections.IEnumerator converted from the Lua result. The int middle
        /// argument goes in directly as a Lua integer.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp562(object p0, int p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Maps two Lua return values onto a return value and an out parameter. lua_pcall asks for
        /// 2 results, so the first lands at errFunc + 1 and the second at errFunc + 2.
        /// </summary>
        public string __Gen_Delegate_Imp563(object p0, object p1, out bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The out bool follows Lua truthiness of the second result: nil and false give
                // false, and any other value gives true. If Lua returns a single value, lua_pcall
                // pads the second with nil, so p2 comes out false.
                p2 = LuaAPI.lua_toboolean(L, errFunc + 2);
                // The string is read before the reset below, because lua_settop discards both
                // results along with the error handler.
                string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes one object and returns GameClient.RandomNickName through GetObject and a cast.
        /// </summary>
        public GameClient.RandomNickName __Gen_Delegate_Imp564(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.RandomNickName __gen_ret = (GameClient.RandomNickName)translator.GetObject(L, errFunc + 1, typeof(GameClient.RandomNickName));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes one object and converts the single result to List&lt;GameClient.ItemInfo&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.ItemInfo> __Gen_Delegate_Imp565(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.ItemInfo> __gen_ret = (System.Collections.Generic.List<GameClient.ItemInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.ItemInfo>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads GameClient.ExchangeState with translator.Get into an out variable.
        /// </summary>
        public GameClient.ExchangeState __Gen_Delegate_Imp566(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ExchangeState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads GameClient.GiftPackageState with the same out-variable translator.Get.
        /// </summary>
        public GameClient.GiftPackageState __Gen_Delegate_Imp567(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.GiftPackageState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads GameClient.GrowthFundState with the same out-variable translator.Get.
        /// </summary>
        public GameClient.GrowthFundState __Gen_Delegate_Imp568(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.GrowthFundState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Works only with integers, so it never fetches the ObjectTranslator. Both arguments go in
        /// with xlua_pushinteger.
        /// </summary>
        public int __Gen_Delegate_Imp569(int p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                Lua.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // xlua_tointeger reads the first result as an integer before the stack is reset.
                int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes no arguments, so only the function sits above the error handler and lua_pcall is
        /// told 0 arguments. The result still lands at errFunc + 1.
        /// </summary>
        public GameClient.DailyTaskStat __Gen_Delegate_Imp570()
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                
                int __gen_error = Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.DailyTaskStat __gen_ret = (GameClient.DailyTaskStat)translator.GetObject(L, errFunc + 1, typeof(GameClient.DailyTaskStat));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes an object and an int and returns GameClient.TaskData. The int goes in as a Lua
        /// integer.
        /// </summary>
        public GameClient.TaskData __Gen_Delegate_Imp571(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.TaskData __gen_ret = (GameClient.TaskData)translator.GetObject(L, errFunc + 1, typeof(GameClient.TaskData));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes a GameClient.TaskMode through the typed Push and converts the single result to
        /// List&lt;GameClient.TaskInfo&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.TaskInfo> __Gen_Delegate_Imp572(object p0, GameClient.TaskMode p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<GameClient.TaskInfo> __gen_ret = (System.Collections.Generic.List<GameClient.TaskInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.TaskInfo>));
                Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
    }
}
