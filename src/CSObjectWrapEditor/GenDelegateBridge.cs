/*
 * Each method calls one Lua function, held in the registry under luaReference, with typed C#
 * arguments, and turns its optional single result back into a C# value. Every method follows the
 * same sequence while holding luaEnv.luaEnvLock. It pushes the error handler found through
 * errorFuncRef, then the function, then the arguments in declaration order, using a pusher chosen
 * by each parameter's static type. It then runs lua_pcall with the argument and result counts. A
 * nonzero status is turned into an exception by ThrowExceptionFromError. Otherwise any result is
 * read from slot oldTop + 1 and the stack is cut back to oldTop - 1, its height before the call.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with an object and a SkillInfo and expects one result, which is
        /// converted to a Vector3. The steps below are repeated almost unchanged by every other
        /// method, so a change to the stack handling here must be made in each of them alike.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp712(object p0, Game.SkillInfo p1)
        {
            // The lock is held from the first push to the final lua_settop. Other code that takes
            // the same lock therefore cannot move the shared stack in between, and the oldTop
            // arithmetic relies on that.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                // load_error_func pushes the error handler, and oldTop is that handler's stack
                // index. The lua_pcall below names this slot as its message handler, and every
                // later index is counted from it.
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                // The target function must sit directly above the handler, at oldTop + 1, with the
                // arguments after it; lua_pcall expects exactly this layout.
                LuaAPI.lua_getref(L, luaReference);
                // Parameters typed as object go through PushAny, which chooses a conversion from
                // the runtime value. A parameter with a concrete static type such as SkillInfo
                // uses the Push overload for that type.
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // The arguments are 2 and the results 1. If oldTop is 5, the function is at 6 and
                // the arguments at 7 and 8. After the call these three slots are replaced by one
                // result at 6, padded with nil if Lua returns nothing.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if (__gen_error != 0) 
                {
                    // On failure the result slot holds no value to convert, so the method throws
                    // before reading. The stack level passed in is the same oldTop - 1 the success
                    // path restores.
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                UnityEngine.Vector3 __gen_ret;
                // The result is read only after the status check and before the stack is cut. Once
                // lua_settop runs, slot oldTop + 1 no longer exists.
                translator.Get(L, oldTop + 1, out __gen_ret);
                // Cutting to oldTop - 1 removes the result and the error handler together. In the
                // example above, with the handler at 5 and the result at 6, the top returns to 4.
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// This variant passes a Vector3 as the third argument and expects a Quaternion back.
        /// </summary>
        public UnityEngine.Quaternion __Gen_Delegate_Imp713(object p0, Game.SkillInfo p1, UnityEngine.Vector3 p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // Vector3 has its own pusher on the translator, so the value does not go through
                // the general object path.
                translator.PushUnityEngineVector3(L, p2);
                
                // Three arguments give a stack of handler, function and three values. With oldTop
                // 5 the arguments sit at 7, 8 and 9, and the single result lands at 6.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                UnityEngine.Quaternion __gen_ret;
                // Quaternion is a struct, so it is filled through the Get out overload rather than
                // cast from GetObject.
                translator.Get(L, oldTop + 1, out __gen_ret);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes an object and a SkillInfo and discards any Lua return values.
        /// </summary>
        public void __Gen_Delegate_Imp714(object p0, Game.SkillInfo p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // A result count of 0 means nothing is left above the handler after a successful
                // call, so there is no value to read.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // After the call only the handler remains at oldTop, and lua_settop(oldTop - 1)
                // removes it.
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Returns a SkillBase built from the Lua result. A bool is passed as the third argument.
        /// </summary>
        public Game.SkillBase __Gen_Delegate_Imp715(object p0, Game.SkillInfo p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // A C# bool becomes a Lua boolean. Lua code therefore sees true or false, not 0 or
                // 1.
                LuaAPI.lua_pushboolean(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // Reference types come back through GetObject with the target type and an explicit
                // cast. If the returned object is of another type, the cast throws
                // InvalidCastException, while a null reference passes through as null.
                Game.SkillBase __gen_ret = (Game.SkillBase)translator.GetObject(L, oldTop + 1, typeof(Game.SkillBase));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Four arguments and no result. The two object parameters each go through PushAny and the
        /// SkillAffectIndex through Push.
        /// </summary>
        public void __Gen_Delegate_Imp716(object p0, Game.SkillAffectIndex p1, object p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                
                // Four arguments are passed and results are discarded, so the handler is the only
                // slot left to clear.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Nine arguments are passed in declaration order, the widest call in this set. Lua
        /// receives them positionally, so reordering any push changes what each Lua parameter
        /// holds.
        /// </summary>
        public void __Gen_Delegate_Imp717(Game.SkillInfo p0, object p1, UnityEngine.Vector3 p2, UnityEngine.Quaternion p3, object p4, object p5, object p6, bool p7, bool p8)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Vector3 and Quaternion each use their own typed pusher. The four object
                // parameters use PushAny.
                translator.PushUnityEngineVector3(L, p2);
                translator.PushUnityEngineQuaternion(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                translator.PushAny(L, p6);
                LuaAPI.lua_pushboolean(L, p7);
                LuaAPI.lua_pushboolean(L, p8);
                
                // The stack grows by ten slots above the handler: the function plus nine values.
                // With oldTop 5 that reaches index 15, and with zero results only the handler at 5
                // remains afterward.
                int __gen_error = LuaAPI.lua_pcall(L, 9, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes a SkillInfo, an object and a CharacterUnion and discards any return values. Here
        /// the SkillInfo comes first, unlike the methods above.
        /// </summary>
        public void __Gen_Delegate_Imp718(Game.SkillInfo p0, object p1, Game.CharacterUnion p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                
                // The argument count 3 must equal the number of pushes after lua_getref. If it
                // were lower, lua_pcall would treat an argument as the function.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// An object, a SkillInfo and a second object are passed with no result expected.
        /// </summary>
        public void __Gen_Delegate_Imp719(object p0, Game.SkillInfo p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                
                // Three arguments and zero results; on success the stack above oldTop is empty.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes an object and a LayerMask and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp720(object p0, UnityEngine.LayerMask p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The LayerMask goes through the Push overload for its static type rather than
                // PushAny.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes a LayerMask and returns an int taken from the Lua result.
        /// </summary>
        public int __Gen_Delegate_Imp721(UnityEngine.LayerMask p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // xlua_tointeger reads slot oldTop + 1 as an integer, and the value is stored
                // before lua_settop removes the slot.
                int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Takes no arguments and returns a LayerMask, so only the function is pushed above the
        /// handler.
        /// </summary>
        public UnityEngine.LayerMask __Gen_Delegate_Imp722()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                
                // Zero arguments and one result: the function at oldTop + 1 is replaced by its
                // first return value in that same slot.
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                UnityEngine.LayerMask __gen_ret;
                // LayerMask is read through the Get out overload, the same path used for the
                // Vector3 and Quaternion results.
                translator.Get(L, oldTop + 1, out __gen_ret);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes one object and returns a RotateItem.
        /// </summary>
        public UI.RotateItem __Gen_Delegate_Imp723(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The result is fetched as RotateItem and cast. A result of another type causes
                // the cast to throw before the stack is cut, so the cleanup line is skipped on
                // that path.
                UI.RotateItem __gen_ret = (UI.RotateItem)translator.GetObject(L, oldTop + 1, typeof(UI.RotateItem));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes one object and expects a List of RotateItem from Lua.
        /// </summary>
        public System.Collections.Generic.List<UI.RotateItem> __Gen_Delegate_Imp724(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The requested type is the closed generic List type, so GetObject is asked for
                // that exact list type and the result is cast to it.
                System.Collections.Generic.List<UI.RotateItem> __gen_ret = (System.Collections.Generic.List<UI.RotateItem>)translator.GetObject(L, oldTop + 1, typeof(System.Collections.Generic.List<UI.RotateItem>));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes an object and an int and returns a RotateItem.
        /// </summary>
        public UI.RotateItem __Gen_Delegate_Imp725(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The int is pushed as a Lua integer with xlua_pushinteger rather than through the
                // translator.
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                UI.RotateItem __gen_ret = (UI.RotateItem)translator.GetObject(L, oldTop + 1, typeof(UI.RotateItem));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes a bool first, then an object, and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp726(bool p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushboolean(L, p0);
                translator.PushAny(L, p1);
                
                // Two arguments and zero results; the bool is at oldTop + 2 and the object at
                // oldTop + 3 during the call.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes one object and returns an ActivityShopInfo.
        /// </summary>
        public GameClient.ActivityShopInfo __Gen_Delegate_Imp727(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The cast target matches the method's return type, and a null result is returned
                // as null.
                GameClient.ActivityShopInfo __gen_ret = (GameClient.ActivityShopInfo)translator.GetObject(L, oldTop + 1, typeof(GameClient.ActivityShopInfo));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Six arguments: two objects, an int, two Vector3 values and a final object, with nothing
        /// returned.
        /// </summary>
        public void __Gen_Delegate_Imp728(object p0, object p1, int p2, UnityEngine.Vector3 p3, UnityEngine.Vector3 p4, object p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushUnityEngineVector3(L, p3);
                // The two Vector3 values are pushed in order, p3 before p4. Lua therefore receives
                // them as its fourth and fifth parameters.
                translator.PushUnityEngineVector3(L, p4);
                translator.PushAny(L, p5);
                
                // Six arguments and no results. With oldTop 5 the arguments occupy 7 to 12 during
                // the call.
                int __gen_error = LuaAPI.lua_pcall(L, 6, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes two bools and discards any return values. This method uses only LuaAPI calls.
        /// </summary>
        public void __Gen_Delegate_Imp729(bool p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // No translator is fetched here because both arguments are booleans pushed
                // directly and no result needs converting.
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushboolean(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes one object and returns an ActivityInfo.
        /// </summary>
        public GameClient.ActivityInfo __Gen_Delegate_Imp730(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The result is read before lua_settop, while slot oldTop + 1 still holds it.
                GameClient.ActivityInfo __gen_ret = (GameClient.ActivityInfo)translator.GetObject(L, oldTop + 1, typeof(GameClient.ActivityInfo));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes an object, a Vector3, a bool and another object; no result.
        /// </summary>
        public void __Gen_Delegate_Imp731(object p0, UnityEngine.Vector3 p1, bool p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                translator.PushAny(L, p3);
                
                // The argument count 4 matches the four pushes after the function.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes a single GiftPackageState through the matching Push overload and discards any
        /// return values.
        /// </summary>
        public void __Gen_Delegate_Imp732(GameClient.GiftPackageState p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                // One argument and zero results; after success only the handler remains above the
                // caller's stack.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes one object and returns an int array.
        /// </summary>
        public int[] __Gen_Delegate_Imp733(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The array is requested with typeof(int[]) and cast to int[].
                int[] __gen_ret = (int[])translator.GetObject(L, oldTop + 1, typeof(int[]));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes one object and returns a List of ArtifactSkillData.
        /// </summary>
        public System.Collections.Generic.List<GameClient.ArtifactSkillData> __Gen_Delegate_Imp734(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The result is fetched with the closed List type and cast to the method's return
                // type.
                System.Collections.Generic.List<GameClient.ArtifactSkillData> __gen_ret = (System.Collections.Generic.List<GameClient.ArtifactSkillData>)translator.GetObject(L, oldTop + 1, typeof(System.Collections.Generic.List<GameClient.ArtifactSkillData>));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes a single ArtifactIntensifyState and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp735(GameClient.ArtifactIntensifyState p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                // One argument is passed and the result count is 0, so there is nothing to read
                // after success.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes one object and returns a single ArtifactSkillData.
        /// </summary>
        public GameClient.ArtifactSkillData __Gen_Delegate_Imp736(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The cast uses the same type that is passed to GetObject.
                GameClient.ArtifactSkillData __gen_ret = (GameClient.ArtifactSkillData)translator.GetObject(L, oldTop + 1, typeof(GameClient.ArtifactSkillData));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes an object, an EntranceType, a float, a bool and another object, with no result.
        /// </summary>
        public void __Gen_Delegate_Imp737(object p0, UI.EntranceType p1, float p2, bool p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // A float is pushed with lua_pushnumber, so it reaches Lua as a Lua number widened
                // from float. The value 0.1f, for instance, arrives as the double nearest that
                // float, not as 0.1.
                LuaAPI.lua_pushnumber(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                translator.PushAny(L, p4);
                
                // Five arguments and no results; the stack above oldTop is cleared on success.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes an object and an EntranceType and returns a Vector3.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp738(object p0, UI.EntranceType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                UnityEngine.Vector3 __gen_ret;
                // The Vector3 is filled through Get from slot oldTop + 1, as in the first method.
                translator.Get(L, oldTop + 1, out __gen_ret);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes an object and four floats, pushed in order p1 to p4, and discards any return
        /// values.
        /// </summary>
        public void __Gen_Delegate_Imp739(object p0, float p1, float p2, float p3, float p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                LuaAPI.lua_pushnumber(L, p3);
                LuaAPI.lua_pushnumber(L, p4);
                
                // Five arguments: with oldTop 5 the floats occupy slots 8 to 11 during the call.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes an object and a MenuType and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp740(object p0, UI.MenuType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // Two arguments and zero results.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes a single GuildOperationState through its typed Push overload, with no result.
        /// </summary>
        public void __Gen_Delegate_Imp741(GameClient.GuildOperationState p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                // One argument and no result; only the handler at oldTop remains to be removed.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes a bool, a RewardCodeState and an object, in that order, with nothing returned.
        /// </summary>
        public void __Gen_Delegate_Imp742(bool p0, GameClient.RewardCodeState p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushboolean(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                
                // Three arguments match the three pushes: the boolean, the typed value and the
                // object.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes a bool and two objects and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp743(bool p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushboolean(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                // Three arguments and zero results.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes an object and two ints and returns a RenderTexture.
        /// </summary>
        public UnityEngine.RenderTexture __Gen_Delegate_Imp744(object p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Both ints are pushed as Lua integers, p1 before p2. Lua therefore receives them
                // as its second and third parameters.
                LuaAPI.xlua_pushinteger(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The RenderTexture is fetched with GetObject and cast, so a null result comes
                // back as null.
                UnityEngine.RenderTexture __gen_ret = (UnityEngine.RenderTexture)translator.GetObject(L, oldTop + 1, typeof(UnityEngine.RenderTexture));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes a ComboSkillIntensifyState and an object and discards any return values.
        /// </summary>
        public void __Gen_Delegate_Imp745(GameClient.ComboSkillIntensifyState p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                
                // Two arguments and zero results.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Same arguments as the method above, but expects one result that is read as a string.
        /// </summary>
        public string __Gen_Delegate_Imp746(GameClient.ComboSkillIntensifyState p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // lua_tostring copies the value at oldTop + 1 into a C# string. This has to happen
                // before lua_settop removes that slot.
                string __gen_ret = LuaAPI.lua_tostring(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        /// <summary>
        /// Passes a bool and three objects, with no result.
        /// </summary>
        public void __Gen_Delegate_Imp747(bool p0, object p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushboolean(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                // Four arguments: the boolean first, then the three objects through PushAny.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        /// <summary>
        /// Passes one object and returns a ChatItem.
        /// </summary>
        public UI.ChatItem __Gen_Delegate_Imp748(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if (__gen_error != 0) 
                {
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                // The ChatItem result is cast from GetObject before the stack is reset to oldTop -
                // 1.
                UI.ChatItem __gen_ret = (UI.ChatItem)translator.GetObject(L, oldTop + 1, typeof(UI.ChatItem));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
    }
}
