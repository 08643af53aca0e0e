/*
 * Lets C# code call one Lua function, referenced by luaReference, through strongly typed methods.
 * Every method follows the same sequence under luaEnv.luaEnvLock. It pushes the error handler
 * named by errorFuncRef, then the Lua function, then each argument with a push call chosen by its
 * C# type. It runs lua_pcall with errFunc as the message handler, converts the single result (if
 * there is one) back to the C# return type, and cuts the stack back to its height on entry. A Lua
 * error becomes a C# exception through luaEnv.ThrowExceptionFromError. The methods share nothing
 * but the Lua state, its translator and the two references.
 */
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with p0 and returns its one result as a Dictionary keyed by
        /// string, using GetObject with the requested type and then a cast. The steps below are the
        /// layout every other method here repeats; only the argument pushes, the argument and
        /// result counts, and the result conversion change.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, XPlugin.Security.AntiCheatValue.clong> __Gen_Delegate_Imp471(object p0)
        {
            // Holding luaEnvLock serializes this call with other code that takes the same lock.
            // The pushes, the call and the stack reset must not interleave with another thread's,
            // or indices such as errFunc + 1 would point at someone else's slot. The lock
            // statement releases it even when an exception is thrown below.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                // load_error_func pushes the error handler and returns its stack index. Worked
                // example: with 3 values already on the stack the handler lands at 4, so errFunc
                // is 4, the Lua function goes to 5 and p0 to 6.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                // The function has to be pushed before its arguments, because lua_pcall expects
                // the callee directly below its nargs arguments.
                LuaDLL.Lua.lua_getref(L, luaReference);
                // PushAny chooses the Lua representation from p0's runtime type, since its static
                // type is only object.
                translator.PushAny(L, p0);
                
                // Pops the function and its one argument. With nresults set to 1, Lua adjusts the
                // returns to exactly one value at errFunc + 1, filling in nil if the function
                // returned nothing. A nonzero status means the handler at errFunc has already run
                // on the error.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                // On failure the pre-call top, errFunc - 1, is passed along so the stack can be
                // unwound to its entry height before the exception leaves this method.
                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				// The result sits at errFunc + 1, the slot the function held before the call; in
				// the example that is index 5. It must be read before lua_settop discards it.
				System.Collections.Generic.Dictionary<string, XPlugin.Security.AntiCheatValue.clong> __gen_ret = (System.Collections.Generic.Dictionary<string, XPlugin.Security.AntiCheatValue.clong>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<string, XPlugin.Security.AntiCheatValue.clong>));
                // Setting the top to errFunc - 1 drops both the result and the error handler,
                // returning the stack to 3 in the example; skipping it would leave two extra slots
                // per call.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns ActivityState through the typed translator.Get overload, which fills an out
        /// variable, instead of casting the object that GetObject returns. The same pattern is used
        /// below for the other value-type results.
        /// </summary>
        public GameClient.ActivityState __Gen_Delegate_Imp472(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.ActivityState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes two arguments, so nargs is 2. p0 goes through PushAny and the ActivityTimeType p1
        /// through the typed Push overload. The string result comes from lua_tostring, which in Lua
        /// turns a number into its text and yields no string for types such as tables or nil.
        /// </summary>
        public string __Gen_Delegate_Imp473(object p0, GameClient.ActivityTimeType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				// Taken before lua_settop, because dropping the slot would leave no Lua value to
				// read the text from.
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object argument and one result, read from errFunc + 1 as a LuaComponent through
        /// GetObject and a cast.
        /// </summary>
        public XPlugin.XLua.LuaComponent __Gen_Delegate_Imp474(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				XPlugin.XLua.LuaComponent __gen_ret = (XPlugin.XLua.LuaComponent)translator.GetObject(L, errFunc + 1, typeof(XPlugin.XLua.LuaComponent));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same one-argument, one-result layout; the Lua value at errFunc + 1 is requested as
        /// List&lt;TaskInfo&gt; and cast to it.
        /// </summary>
        public System.Collections.Generic.List<GameClient.TaskInfo> __Gen_Delegate_Imp475(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<GameClient.TaskInfo> __gen_ret = (System.Collections.Generic.List<GameClient.TaskInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.TaskInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// p1 is pushed with xlua_pushinteger after p0, so Lua sees the object first and the
        /// integer second; nargs is 2 and the TaskInfo result is read through GetObject and a cast.
        /// </summary>
        public GameClient.TaskInfo __Gen_Delegate_Imp476(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.TaskInfo __gen_ret = (GameClient.TaskInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.TaskInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No return value. Seven arguments go in parameter order: three objects through PushAny,
        /// then four integers. Lua receives them in that same order.
        /// </summary>
        public void __Gen_Delegate_Imp477(object p0, object p1, object p2, int p3, int p4, int p5, int p6)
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
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                LuaDLL.Lua.xlua_pushinteger(L, p4);
                LuaDLL.Lua.xlua_pushinteger(L, p5);
                LuaDLL.Lua.xlua_pushinteger(L, p6);
                
                // nresults is 0, so after the call nothing remains above errFunc except the
                // handler itself.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 7, 0, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				
                // Still needed although there is no result: it pops the error handler pushed by
                // load_error_func.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// No return value, with one object and four integers. Worked example: with an empty stack
        /// on entry, errFunc is 1, the function is at 2 and the arguments fill 3 through 7. After
        /// lua_pcall with 5 arguments and 0 results the top is 1, and lua_settop(L, 0) empties it
        /// again.
        /// </summary>
        public void __Gen_Delegate_Imp478(object p0, int p1, int p2, int p3, int p4)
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
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                LuaDLL.Lua.xlua_pushinteger(L, p4);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 0, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// The ActivityType p1 goes through the typed Push overload rather than PushAny, since its
        /// static type is known. The result is requested as SystemFunc and cast.
        /// </summary>
        public GameClient.SystemFunc __Gen_Delegate_Imp479(object p0, GameClient.ActivityType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.SystemFunc __gen_ret = (GameClient.SystemFunc)translator.GetObject(L, errFunc + 1, typeof(GameClient.SystemFunc));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object and an integer in, one ActivityInfo out through GetObject and a cast, with the
        /// same two-argument stack layout as the TaskInfo lookup above.
        /// </summary>
        public GameClient.ActivityInfo __Gen_Delegate_Imp480(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.ActivityInfo __gen_ret = (GameClient.ActivityInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ActivityInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes an object and an ActivityType and converts the single result at errFunc + 1 into
        /// List&lt;ActivityInfo&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.ActivityInfo> __Gen_Delegate_Imp481(object p0, GameClient.ActivityType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<GameClient.ActivityInfo> __gen_ret = (System.Collections.Generic.List<GameClient.ActivityInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.ActivityInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same argument pushes as the list variant just above, but the one result is requested as
        /// a single ActivityInfo.
        /// </summary>
        public GameClient.ActivityInfo __Gen_Delegate_Imp482(object p0, GameClient.ActivityType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.ActivityInfo __gen_ret = (GameClient.ActivityInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ActivityInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No return value; pushes an object and an ActivityType and calls with 2 arguments and 0
        /// results. The final lua_settop then removes just the error handler.
        /// </summary>
        public void __Gen_Delegate_Imp483(object p0, GameClient.ActivityType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// An object and an integer in. AlchemyUseState is read from errFunc + 1 through the typed
        /// Get overload with an out variable, like the other value-type results.
        /// </summary>
        public GameClient.AlchemyUseState __Gen_Delegate_Imp484(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.AlchemyUseState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the single result is requested as a list of lists of ItemData and cast to
        /// that nested type.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<GameClient.ItemData>> __Gen_Delegate_Imp485(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<System.Collections.Generic.List<GameClient.ItemData>> __gen_ret = (System.Collections.Generic.List<System.Collections.Generic.List<GameClient.ItemData>>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<System.Collections.Generic.List<GameClient.ItemData>>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object and an integer in, pushed in that order; one AltarInfo result through
        /// GetObject and a cast.
        /// </summary>
        public GameClient.AltarInfo __Gen_Delegate_Imp486(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.AltarInfo __gen_ret = (GameClient.AltarInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.AltarInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the result is requested as SortedList&lt;int, AltarInfo&gt;, so the
        /// conversion targets that exact collection type.
        /// </summary>
        public System.Collections.Generic.SortedList<int, GameClient.AltarInfo> __Gen_Delegate_Imp487(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.SortedList<int, GameClient.AltarInfo> __gen_ret = (System.Collections.Generic.SortedList<int, GameClient.AltarInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.SortedList<int, GameClient.AltarInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The result is requested against the interface type IEnumerable&lt;AltarItemData&gt;, and
        /// the returned object is cast to that interface.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GameClient.AltarItemData> __Gen_Delegate_Imp488(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.IEnumerable<GameClient.AltarItemData> __gen_ret = (System.Collections.Generic.IEnumerable<GameClient.AltarItemData>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerable<GameClient.AltarItemData>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// TimeSpan is a value type, so it is filled through translator.Get into an out variable
        /// instead of a cast from GetObject.
        /// </summary>
        public System.TimeSpan __Gen_Delegate_Imp489(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The declaration and the Get call share one line. __gen_ret is definitely
                // assigned by the out parameter before it is returned.
                System.TimeSpan __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the GiftPackageBuyState result is read as a value type through the typed
        /// Get overload.
        /// </summary>
        public GameClient.GiftPackageBuyState __Gen_Delegate_Imp490(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.GiftPackageBuyState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object and an integer in; one GiftPackage out through GetObject and a cast.
        /// </summary>
        public GameClient.GiftPackage __Gen_Delegate_Imp491(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.GiftPackage __gen_ret = (GameClient.GiftPackage)translator.GetObject(L, errFunc + 1, typeof(GameClient.GiftPackage));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The bool p1 is pushed as a Lua boolean with lua_pushboolean. The result is requested as
        /// List&lt;GiftPackage&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.GiftPackage> __Gen_Delegate_Imp492(object p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<GameClient.GiftPackage> __gen_ret = (System.Collections.Generic.List<GameClient.GiftPackage>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.GiftPackage>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The result is requested against the interface type IPayPlugin and cast to it.
        /// </summary>
        public GameClient.IPayPlugin __Gen_Delegate_Imp493(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.IPayPlugin __gen_ret = (GameClient.IPayPlugin)translator.GetObject(L, errFunc + 1, typeof(GameClient.IPayPlugin));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object and an integer in, with nargs 2; one PayOrderInfo out through GetObject and a
        /// cast.
        /// </summary>
        public GameClient.PayOrderInfo __Gen_Delegate_Imp494(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.PayOrderInfo __gen_ret = (GameClient.PayOrderInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.PayOrderInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the result at errFunc + 1 is converted to List&lt;PayOrderInfo&gt;.
        /// </summary>
        public System.Collections.Generic.List<GameClient.PayOrderInfo> __Gen_Delegate_Imp495(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<GameClient.PayOrderInfo> __gen_ret = (System.Collections.Generic.List<GameClient.PayOrderInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.PayOrderInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Like the list variant just above, but with an OrderType second argument pushed through
        /// the typed Push overload, so nargs becomes 2.
        /// </summary>
        public System.Collections.Generic.List<GameClient.PayOrderInfo> __Gen_Delegate_Imp496(object p0, GameClient.OrderType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<GameClient.PayOrderInfo> __gen_ret = (System.Collections.Generic.List<GameClient.PayOrderInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.PayOrderInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three arguments in parameter order: object, OrderType, integer, so nargs is 3. The
        /// callee sits at errFunc + 1 before the call and the single PayOrderInfo result takes that
        /// slot afterwards.
        /// </summary>
        public GameClient.PayOrderInfo __Gen_Delegate_Imp497(object p0, GameClient.OrderType p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.PayOrderInfo __gen_ret = (GameClient.PayOrderInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.PayOrderInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The float p1 is pushed with lua_pushnumber, which widens it to a Lua number. The result
        /// is a GiftPackage read through GetObject and a cast.
        /// </summary>
        public GameClient.GiftPackage __Gen_Delegate_Imp498(object p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushnumber(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.GiftPackage __gen_ret = (GameClient.GiftPackage)translator.GetObject(L, errFunc + 1, typeof(GameClient.GiftPackage));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; one PayOrderInfo out, read from errFunc + 1 before the stack is reset.
        /// </summary>
        public GameClient.PayOrderInfo __Gen_Delegate_Imp499(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.PayOrderInfo __gen_ret = (GameClient.PayOrderInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.PayOrderInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the PayState result is read as a value type through translator.Get into
        /// an out variable.
        /// </summary>
        public GameClient.PayState __Gen_Delegate_Imp500(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.PayState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No return value. Worked example: with 2 values on the stack on entry, errFunc is 3 and
        /// the function is at 4. The arguments fill 5 through 10: three objects, an integer, a
        /// float widened by lua_pushnumber, and a last object. After the call the top is 3, and
        /// lua_settop(L, 2) restores it.
        /// </summary>
        public void __Gen_Delegate_Imp501(object p0, object p1, object p2, int p3, float p4, object p5)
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
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                LuaDLL.Lua.lua_pushnumber(L, p4);
                translator.PushAny(L, p5);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 6, 0, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// The nested InviteType p1 goes through the typed Push overload. The single result is
        /// requested as List&lt;ItemInfo&gt; and cast.
        /// </summary>
        public System.Collections.Generic.List<GameClient.ItemInfo> __Gen_Delegate_Imp502(object p0, GameClient.ModInvite.InviteType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				System.Collections.Generic.List<GameClient.ItemInfo> __gen_ret = (System.Collections.Generic.List<GameClient.ItemInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GameClient.ItemInfo>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the single ItemInfo result is converted through GetObject and a cast, and
        /// then the stack is cut back to errFunc - 1 as in every method here.
        /// </summary>
        public GameClient.ItemInfo __Gen_Delegate_Imp503(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);

                if (__gen_error != 0) 
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.ItemInfo __gen_ret = (GameClient.ItemInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.ItemInfo));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
    }
}
