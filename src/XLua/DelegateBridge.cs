/*
 * Lets C# code call a Lua function as though it were an ordinary typed method. Each method takes
 * the environment lock, pushes an error handler and the function held in luaReference, pushes its
 * arguments in declared order, runs lua_pcall and converts at most one result back to its C#
 * return type. The handler's stack index, errFunc, anchors the stack layout. The function and
 * later its result sit at errFunc + 1, and lua_settop(errFunc - 1) returns the stack to the height
 * it had on entry. Objects and structs cross through ObjectTranslator, while numbers, booleans and
 * strings use LuaDLL push and read calls directly.
 */
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        /// <summary>
        /// Calls the Lua function with one object argument and returns its single result as
        /// IEnumerable&lt;TaskInfo&gt;. The steps inside are the template every other method below
        /// repeats, with only the pushes, the argument and result counts, and the result read
        /// changing.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GameClient.TaskInfo> __Gen_Delegate_Imp573(object p0)
        {
            // Keeps the lock for the whole call because the pushes, the pcall, the result read and
            // the final settop all work on one shared Lua stack. A call interleaved from another
            // thread would shift the slots that errFunc is used to locate.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // errFunc is treated as the slot of the handler just pushed, and every later index
                // is relative to it. For example, if the stack held 3 values on entry, errFunc is
                // 4, the function lands at 5 and p0 at 6, and after the call the one result sits
                // at 5.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                // The function must be pushed before any argument, because lua_pcall expects the
                // callee directly below the nargs values it is told about.
                LuaDLL.Lua.lua_getref(L, luaReference);
                    // p0 is typed only as object, so PushAny chooses how to represent it in Lua
                    // from the value it is given.
                    translator.PushAny(L, p0);
                
                // Asks for exactly one result. Lua pads a missing result with nil and drops extra
                // ones, so after a zero status the slot errFunc + 1 holds the single result.
                // Passing errFunc as the handler index makes the pushed handler run if the Lua
                // function raises an error.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                // A nonzero status means the Lua call failed. The error path receives errFunc - 1,
                // the stack height from before this method pushed anything, rather than the
                // handler's own slot.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject is told the target type, and the cast then requires the returned
                // object to be assignable to IEnumerable<TaskInfo>. A non-null object of another
                // type makes the cast throw InvalidCastException.
                System.Collections.Generic.IEnumerable<GameClient.TaskInfo> __gen_ret = (System.Collections.Generic.IEnumerable<GameClient.TaskInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerable<GameClient.TaskInfo>));
                // This must run after the result is read, since it pops both the result and the
                // handler. In the example above it cuts the stack back to 3, its height on entry,
                // so repeated calls do not grow the stack.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same call path with no arguments: only the function is pushed, and its single result is
        /// converted to NormalTaskStat.
        /// </summary>
        public GameClient.NormalTaskStat __Gen_Delegate_Imp574()
        {
             lock (luaEnv.luaEnvLock) 
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    
                // With zero arguments the function sits alone at errFunc + 1, and pcall replaces
                // it there with the one requested result.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result slot is still errFunc + 1 even with no arguments, because pcall
                // removes the function and leaves results starting where the function was.
                GameClient.NormalTaskStat __gen_ret = (GameClient.NormalTaskStat)translator.GetObject(L, errFunc + 1, typeof(GameClient.NormalTaskStat));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call returning a TaskChecker. It matches the previous method except for
        /// the type passed to GetObject and used in the cast.
        /// </summary>
        public GameClient.TaskChecker __Gen_Delegate_Imp575()
        {
             lock (luaEnv.luaEnvLock) 
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.TaskChecker __gen_ret = (GameClient.TaskChecker)translator.GetObject(L, errFunc + 1, typeof(GameClient.TaskChecker));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Mixes object and int arguments. The objects go through the translator, while p2 is
        /// pushed directly as a Lua integer, and Lua receives the values in declared order p0, p1,
        /// p2, p3.
        /// </summary>
        public GameClient.TaskChecker __Gen_Delegate_Imp576(object p0, object p1, int p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    LuaDLL.Lua.xlua_pushinteger(L, p2);
                    translator.PushAny(L, p3);
                
                // The 4 here must equal the number of pushes above. If a push is added or removed
                // without changing it, pcall would pick the wrong slot as the function.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                GameClient.TaskChecker __gen_ret = (GameClient.TaskChecker)translator.GetObject(L, errFunc + 1, typeof(GameClient.TaskChecker));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function with one object and returns its result as an Assembly.
        /// </summary>
        public System.Reflection.Assembly __Gen_Delegate_Imp577(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // An Assembly is a reference type, so it is read through GetObject plus a cast,
                // not through a value-type reader such as Get.
                System.Reflection.Assembly __gen_ret = (System.Reflection.Assembly)translator.GetObject(L, errFunc + 1, typeof(System.Reflection.Assembly));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a dictionary from CareerData to lists of HeroInfo built or looked up by the Lua
        /// function for p0.
        /// </summary>
        public System.Collections.Generic.Dictionary<GameClient.CareerData, System.Collections.Generic.List<GameClient.HeroInfo>> __Gen_Delegate_Imp578(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The full constructed generic type is used both for GetObject and for the cast.
                // The Lua result must therefore be an object assignable to that exact
                // Dictionary<CareerData, List<HeroInfo>> type.
                System.Collections.Generic.Dictionary<GameClient.CareerData, System.Collections.Generic.List<GameClient.HeroInfo>> __gen_ret = (System.Collections.Generic.Dictionary<GameClient.CareerData, System.Collections.Generic.List<GameClient.HeroInfo>>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<GameClient.CareerData, System.Collections.Generic.List<GameClient.HeroInfo>>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes a long and an int to Lua and reads back a string.
        /// </summary>
        public string __Gen_Delegate_Imp579(long p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // No translator is fetched, because both arguments and the result are primitives
                // handled by LuaDLL calls directly.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);

                LuaDLL.Lua.lua_getref(L, luaReference);
                    // The long goes through the dedicated 64-bit push, while p1 uses the integer
                    // push applied to int values throughout this class.
                    LuaDLL.Lua.lua_pushint64(L, p0);
                    LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_tostring yields a managed string, so the value is already held in C# when
                // settop below pops the Lua copy.
                string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends a char to Lua as a number and reads back an int.
        /// </summary>
        public int __Gen_Delegate_Imp580(char p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);

                LuaDLL.Lua.lua_getref(L, luaReference);
                    // The char converts implicitly to its UTF-16 code unit, so 'A' reaches Lua as
                    // the integer 65, not as a one-character string.
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The single result is read as an int before the stack is reset. A Lua function
                // that wants to return a character has to return its numeric code.
                int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function for its effects only, passing an object and a Vector3.
        /// </summary>
        public void __Gen_Delegate_Imp581(object p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    // The typed Vector3 push takes the struct as it is. PushAny would need the
                    // value converted to object first.
                    translator.PushUnityEngineVector3(L, p1);
                
                // With nresults 0 the call leaves nothing above the handler, so the settop below
                // only has to remove the handler.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes an object, a RUVMinfo value and another object, and expects no result.
        /// </summary>
        public void __Gen_Delegate_Imp582(object p0, Game.RimUVMoveCtrl.RUVMinfo p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    // p1 has the static type RUVMinfo, so this uses the translator's Push overload
                    // chosen for that type instead of PushAny.
                    translator.Push(L, p1);
                    translator.PushAny(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Returns a RUVMinfo value produced by the Lua function from two object arguments.
        /// </summary>
        public Game.RimUVMoveCtrl.RUVMinfo __Gen_Delegate_Imp583(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Value-type results are filled through Get with an out parameter instead of
                // GetObject plus a cast. The declaration and the call share one statement.
                Game.RimUVMoveCtrl.RUVMinfo __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns whatever enumerator the Lua function produces from two objects and a Vector3.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp584(object p0, object p1, UnityEngine.Vector3 p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    translator.PushUnityEngineVector3(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The Lua result has to be an object implementing System.Collections.IEnumerator,
                // or the cast throws for a non-null value of another type.
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Seven arguments and a float result. The numeric argument is pushed as a Lua number, the
        /// two flags as Lua booleans, and the objects through PushAny.
        /// </summary>
        public float __Gen_Delegate_Imp585(object p0, object p1, float p2, object p3, bool p4, bool p5, object p6)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    // A float widens to double exactly, so p2 reaches Lua with no rounding.
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                    translator.PushAny(L, p3);
                    // C# bools become real Lua booleans, so the Lua side sees true or false, not 1
                    // or 0.
                    LuaDLL.Lua.lua_pushboolean(L, p4);
                    LuaDLL.Lua.lua_pushboolean(L, p5);
                    translator.PushAny(L, p6);
                
                // The 7 matches the seven pushes above, p0 through p6 in order.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 7, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_tonumber returns a double that is narrowed to float. Extra precision is
                // rounded away, and a magnitude beyond float range becomes infinity, for example
                // 1e300 becomes float.PositiveInfinity.
                float __gen_ret = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same seven parameters as the previous method, but pcall is asked for no results, so any
        /// value the Lua function returns is discarded.
        /// </summary>
        public void __Gen_Delegate_Imp586(object p0, object p1, float p2, object p3, bool p4, bool p5, object p6)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                    translator.PushAny(L, p3);
                    LuaDLL.Lua.lua_pushboolean(L, p4);
                    LuaDLL.Lua.lua_pushboolean(L, p5);
                    translator.PushAny(L, p6);
                
                // Zero results means no read step; the settop below only removes the handler.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 7, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Returns a Vector3 that the Lua function computes from one object.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp587(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The Vector3 result is filled in through the value-type Get path rather than
                // through GetObject.
                UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a List&lt;HeroDamageStatis&gt; produced by the Lua function for p0.
        /// </summary>
        public System.Collections.Generic.List<Game.HeroDamageStatis> __Gen_Delegate_Imp588(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The cast requires an object assignable to List<HeroDamageStatis>; a non-null
                // object of another type throws InvalidCastException.
                System.Collections.Generic.List<Game.HeroDamageStatis> __gen_ret = (System.Collections.Generic.List<Game.HeroDamageStatis>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<Game.HeroDamageStatis>));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Eight arguments and no result. The three consecutive bools are pushed in order, so their
        /// positions in Lua are p4, p5 and p6.
        /// </summary>
        public void __Gen_Delegate_Imp589(object p0, object p1, object p2, float p3, bool p4, bool p5, bool p6, object p7)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    translator.PushAny(L, p2);
                    LuaDLL.Lua.lua_pushnumber(L, p3);
                    LuaDLL.Lua.lua_pushboolean(L, p4);
                    LuaDLL.Lua.lua_pushboolean(L, p5);
                    LuaDLL.Lua.lua_pushboolean(L, p6);
                    translator.PushAny(L, p7);
                
                // The 8 matches the eight pushes p0 through p7.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 8, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes an object and a Vector3 and returns a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp590(object p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushUnityEngineVector3(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_toboolean follows Lua truth rules: only nil and false give false. A Lua 0 or
                // an empty string therefore returns true here.
                bool __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Five arguments with two numbers, and a float result.
        /// </summary>
        public float __Gen_Delegate_Imp591(object p0, float p1, float p2, object p3, bool p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    LuaDLL.Lua.lua_pushnumber(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                    translator.PushAny(L, p3);
                    LuaDLL.Lua.lua_pushboolean(L, p4);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 5, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The double result is narrowed to float before the stack is reset.
                float __gen_ret = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Four arguments, with a bool placed before the number, and a float result.
        /// </summary>
        public float __Gen_Delegate_Imp592(object p0, object p1, bool p2, float p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    LuaDLL.Lua.lua_pushboolean(L, p2);
                    LuaDLL.Lua.lua_pushnumber(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read at errFunc + 1 regardless of the argument count, because
                // pcall leaves it where the function was.
                float __gen_ret = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes an object and two floats and reads back a Lua truth value.
        /// </summary>
        public bool __Gen_Delegate_Imp593(object p0, float p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    LuaDLL.Lua.lua_pushnumber(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Any result other than nil or false counts as true.
                bool __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and a float in, and a float out.
        /// </summary>
        public float __Gen_Delegate_Imp594(object p0, object p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The double result is narrowed to float as in the other float-returning methods.
                float __gen_ret = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Seven arguments and no result. Unlike the earlier seven-argument methods, p3 here is a
        /// bool, so three booleans follow the number.
        /// </summary>
        public void __Gen_Delegate_Imp595(object p0, object p1, float p2, bool p3, bool p4, bool p5, object p6)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                    LuaDLL.Lua.lua_pushboolean(L, p3);
                    LuaDLL.Lua.lua_pushboolean(L, p4);
                    LuaDLL.Lua.lua_pushboolean(L, p5);
                    translator.PushAny(L, p6);
                
                // The 7 matches the pushes above, and the 0 means any Lua return value is
                // discarded.
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 7, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Calls the Lua function with no arguments and reads its result as an int.
        /// </summary>
        public int __Gen_Delegate_Imp596()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // No translator is needed, since nothing but the function is pushed and the result
                // is read with xlua_tointeger.
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);

                LuaDLL.Lua.lua_getref(L, luaReference);
                    
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes a single Vector3 to the Lua function and ignores any return.
        /// </summary>
        public void __Gen_Delegate_Imp597(UnityEngine.Vector3 p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    // Uses the typed Vector3 push, so the struct is not converted to object.
                    translator.PushUnityEngineVector3(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes an int and a Vector3 in that order and expects no result.
        /// </summary>
        public void __Gen_Delegate_Imp598(int p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                    translator.PushUnityEngineVector3(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Two objects, an int and a float, and no result. Each primitive uses its matching LuaDLL
        /// push.
        /// </summary>
        public void __Gen_Delegate_Imp599(object p0, object p1, int p2, float p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    LuaDLL.Lua.xlua_pushinteger(L, p2);
                    LuaDLL.Lua.lua_pushnumber(L, p3);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Two ints and no result. No translator is needed because only integer pushes occur.
        /// </summary>
        public void __Gen_Delegate_Imp600(int p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                    LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes an object and an int and returns a CharacterCom.
        /// </summary>
        public Game.CharacterCom __Gen_Delegate_Imp601(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject with the CharacterCom type is followed by a cast, so the result must
                // be assignable to that type.
                Game.CharacterCom __gen_ret = (Game.CharacterCom)translator.GetObject(L, errFunc + 1, typeof(Game.CharacterCom));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Builds a Vector3 on the Lua side from two ints. The translator is fetched only for
        /// reading the struct result.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp602(int p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                    LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result comes back through the value-type Get path into a local Vector3.
                UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends a Vector3 to Lua and gets a Vector3 back, both through the translator's
        /// struct-aware calls.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp603(UnityEngine.Vector3 p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaDLL.Lua.lua_getref(L, luaReference);
                    translator.PushUnityEngineVector3(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Reads the result into a separate local, so the returned vector is a new value,
                // not p0.
                UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes a bool, an int and a float, and expects no result; no translator is needed for
        /// these primitives.
        /// </summary>
        public void __Gen_Delegate_Imp604(bool p0, int p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.lua_pushboolean(L, p0);
                    LuaDLL.Lua.xlua_pushinteger(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Looks up a Hero through the Lua function from one int.
        /// </summary>
        public Game.Hero __Gen_Delegate_Imp605(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result must be assignable to Game.Hero, or the cast throws for a non-null
                // value of another type.
                Game.Hero __gen_ret = (Game.Hero)translator.GetObject(L, errFunc + 1, typeof(Game.Hero));
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two ints and a float in, nothing out, pushed in declared order.
        /// </summary>
        public void __Gen_Delegate_Imp606(int p0, int p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                    LuaDLL.Lua.xlua_pushinteger(L, p1);
                    LuaDLL.Lua.lua_pushnumber(L, p2);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// An int and a float in, nothing out. The settop below drops only the handler because no
        /// results were requested.
        /// </summary>
        public void __Gen_Delegate_Imp607(int p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                
                LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushinteger(L, p0);
                    LuaDLL.Lua.lua_pushnumber(L, p1);
                
                int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
    }
}
