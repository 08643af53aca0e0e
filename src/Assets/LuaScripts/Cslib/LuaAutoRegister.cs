/*
 * Lets C# code call a Lua function held by this bridge as if it were a typed delegate, with one
 * method per signature. Each method takes the environment lock and pushes an error handler, then
 * the referenced function. It converts the C# arguments onto the Lua stack and runs a protected
 * call with a fixed argument and result count. A nonzero status goes to the environment's error
 * path. Otherwise the single result, if there is one, is read from the slot just above the handler
 * and converted to the declared return type. Every method then resets the stack to its height
 * before the handler was pushed.
 */
namespace XLua {
    public partial class DelegateBridge : DelegateBridgeBase {
		/// <summary>
		/// Calls the referenced Lua function with three arguments and keeps no result, since the
		/// protected call asks for zero results. The enum goes through the translator's typed Push
		/// overload. The two object arguments use PushAny, which picks a Lua form from each value's
		/// runtime type.
		/// </summary>
		public void __Gen_Delegate_Imp749(GameClient.QuickWordsType p0, object p1, object p2)
		{
			// All bridge methods share one raw Lua state and one translator. The push, call, read
			// and reset steps must therefore run under this lock, because two interleaved calls
			// would overwrite each other's stack slots.
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				// Pushes the error handler and returns its absolute stack index, and everything
				// after is addressed relative to it. With two values already on the stack, the
				// handler lands at 3, the function at 4 and the arguments at 5 onward.
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				// The function must be pushed before its arguments, because lua_pcall expects the
				// callee to sit directly below the arguments it is told about.
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.Push(L, p0);
				translator.PushAny(L, p1);
				translator.PushAny(L, p2);
				
				// The 3 must equal the number of values pushed after the function. A wrong count
				// would make Lua treat an argument as the callee, or leave pushed values behind.
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
				// A nonzero status means the Lua side raised an error. errFunc - 1 is the stack
				// height from before the handler was pushed, and it is handed to the error path as
				// the level to clear back to.
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// Drops the handler and anything the call left. With zero results requested, this
				// returns the stack to exactly the height it had on entry.
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// Same four-argument, no-result pattern. Lua receives the values in the order object,
		/// enum, object, object, with only the enum going through the typed Push overload.
		/// </summary>
		public void __Gen_Delegate_Imp750(object p0, GameClient.QuickWordsType p1, object p2, object p3)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				translator.Push(L, p1);
				translator.PushAny(L, p2);
				translator.PushAny(L, p3);
				
				// Four values follow the function, so the count is 4, and adding or removing a
				// push means changing this number too.
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// Each float is passed to lua_pushnumber, whose parameter is a double, so the values are
		/// widened without loss and Lua sees plain numbers.
		/// </summary>
		public void __Gen_Delegate_Imp751(object p0, float p1, float p2, float p3)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				LuaDLL.Lua.lua_pushnumber(L, p1);
				LuaDLL.Lua.lua_pushnumber(L, p2);
				LuaDLL.Lua.lua_pushnumber(L, p3);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// Returns the Lua function's single result as a string. The int is pushed with
		/// xlua_pushinteger so that it arrives in Lua as an integer, not a float.
		/// </summary>
		public string __Gen_Delegate_Imp752(int p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				LuaDLL.Lua.xlua_pushinteger(L, p0);
				
				// Requesting exactly one result makes Lua pad with nil or drop extras, so the slot
				// read below always exists.
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// The function sat at errFunc + 1, and pcall replaces the function and its
				// arguments with the results, starting in that same slot. The value must be read
				// here, before settop discards it.
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Float variant of the string-returning call. lua_pushnumber widens the argument to
		/// double.
		/// </summary>
		public string __Gen_Delegate_Imp753(float p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				LuaDLL.Lua.lua_pushnumber(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// The long goes through lua_pushint64 rather than lua_pushnumber. A double cannot hold
		/// every long exactly; for example, 2^53 + 1 would round to 2^53.
		/// </summary>
		public string __Gen_Delegate_Imp754(long p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				LuaDLL.Lua.lua_pushint64(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Both Vector2 arguments use the translator's dedicated Vector2 pusher. The single result
		/// is read back as a number.
		/// </summary>
		public float __Gen_Delegate_Imp755(UnityEngine.Vector2 p0, UnityEngine.Vector2 p1)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				// Arguments arrive in Lua in the same order as the C# parameters, p0 first.
				translator.PushUnityEngineVector2(L, p0);
				translator.PushUnityEngineVector2(L, p1);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// lua_tonumber yields a double, and the cast narrows it to float. For example, 0.1
				// becomes the nearest float, about 0.100000001.
				float __gen_ret = (float)LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Pushes a float and then an int, and converts the one Lua result to a Vector2 array.
		/// </summary>
		public UnityEngine.Vector2[] __Gen_Delegate_Imp756(float p0, int p1)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				LuaDLL.Lua.lua_pushnumber(L, p0);
				LuaDLL.Lua.xlua_pushinteger(L, p1);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// GetObject receives the target array type so it knows which conversion to apply.
				// The C# cast throws InvalidCastException if an object of another type comes back.
				UnityEngine.Vector2[] __gen_ret = (UnityEngine.Vector2[])translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Vector2[]));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// One object argument in and an AnimationCurve out, using the same read at errFunc + 1
		/// followed by a reset.
		/// </summary>
		public UnityEngine.AnimationCurve __Gen_Delegate_Imp757(object p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// The result is read before the stack is reset; reading after settop would address
				// a slot that no longer holds it.
				UnityEngine.AnimationCurve __gen_ret = (UnityEngine.AnimationCurve)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.AnimationCurve));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Four arguments and no result. The nullable int is passed to the Push overload chosen at
		/// compile time from its static type, not to PushAny.
		/// </summary>
		public void __Gen_Delegate_Imp758(object p0, object p1, System.Nullable<int> p2, object p3)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				translator.PushAny(L, p1);
				// Keeping this Push call in third place preserves the parameter order the Lua
				// function receives.
				translator.Push(L, p2);
				translator.PushAny(L, p3);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// UIAtlas is fetched with GetObject plus a cast, like the other class-typed results here.
		/// </summary>
		public UIAtlas __Gen_Delegate_Imp759(object p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				UIAtlas __gen_ret = (UIAtlas)translator.GetObject(L, errFunc + 1, typeof(UIAtlas));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Takes no arguments, so only the function sits above the handler and pcall is told 0
		/// arguments. The Color is read through a Get overload with an out parameter rather than
		/// GetObject and a cast.
		/// </summary>
		public UnityEngine.Color __Gen_Delegate_Imp760()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// The local is declared without an initializer; as an out argument, C# requires
				// Get to assign it before returning.
				UnityEngine.Color __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Same zero-argument shape as the Color method, but reading a Color32. The Get overload
		/// used is selected from the out variable's type.
		/// </summary>
		public UnityEngine.Color32 __Gen_Delegate_Imp761()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				UnityEngine.Color32 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// lua_pushboolean hands Lua a true or false value, not a number.
		/// </summary>
		public string __Gen_Delegate_Imp762(bool p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				LuaDLL.Lua.lua_pushboolean(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Spreads the string array into separate Lua arguments, one per element after the object,
		/// instead of passing it as a single table.
		/// </summary>
		public string __Gen_Delegate_Imp763(object p0, string[] p1)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				// A null array contributes no arguments. Otherwise, each element is pushed with
				// lua_pushstring in index order.
				if(p1 != null) { for(int __gen_i = 0; __gen_i < p1.Length; ++__gen_i) {LuaDLL.Lua.lua_pushstring(L, p1[__gen_i]);} }
				
				// The count is computed to match what was pushed. For p1 = {"a", "b"} it is 1 + 2
				// = 3, and for a null or empty array it is 1, just the object.
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1 + (p1 == null ? 0 : p1.Length), 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// The object uses PushAny and the Color32 uses the typed Push overload, in that order.
		/// </summary>
		public string __Gen_Delegate_Imp764(object p0, UnityEngine.Color32 p1)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.PushAny(L, p0);
				// Replacing this with PushAny would pick the conversion at runtime instead of
				// through the Color32-specific overload.
				translator.Push(L, p1);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Lua receives the Color32 first and then the bool, and returns one value that is read as
		/// a string.
		/// </summary>
		public string __Gen_Delegate_Imp765(UnityEngine.Color32 p0, bool p1)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.Push(L, p0);
				LuaDLL.Lua.lua_pushboolean(L, p1);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument call for a class result. GetObject converts the Lua value with the target
		/// type as a guide, and the cast throws if another type comes back.
		/// </summary>
		public GameClient.GuildAcrossPlayerInfo __Gen_Delegate_Imp766()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// The target type passed to GetObject and the cast type must agree; changing only
				// one of them would either misguide the conversion or throw.
				GameClient.GuildAcrossPlayerInfo __gen_ret = (GameClient.GuildAcrossPlayerInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.GuildAcrossPlayerInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Same zero-argument GetObject pattern, producing a PayOrderInfo.
		/// </summary>
		public GameClient.PayOrderInfo __Gen_Delegate_Imp767()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.PayOrderInfo __gen_ret = (GameClient.PayOrderInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.PayOrderInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Same zero-argument GetObject pattern, producing a HeroInfo.
		/// </summary>
		public GameClient.HeroInfo __Gen_Delegate_Imp768()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.HeroInfo __gen_ret = (GameClient.HeroInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.HeroInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Same zero-argument GetObject pattern, producing a SkillInfo.
		/// </summary>
		public GameClient.SkillInfo __Gen_Delegate_Imp769()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.SkillInfo __gen_ret = (GameClient.SkillInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.SkillInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// With object as the target, the cast cannot fail. The caller receives whatever GetObject
		/// makes of the Lua value and must check its runtime type itself.
		/// </summary>
		public object __Gen_Delegate_Imp770()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// typeof(object) gives GetObject no narrower target, so the Lua value's own kind
				// decides the C# type returned.
				object __gen_ret = (object)translator.GetObject(L, errFunc + 1, typeof(object));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for HeroRankState.
		/// </summary>
		public GameClient.HeroRankState __Gen_Delegate_Imp771()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.HeroRankState __gen_ret = (GameClient.HeroRankState)translator.GetObject(L, errFunc + 1, typeof(GameClient.HeroRankState));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for HeroRatingState.
		/// </summary>
		public GameClient.HeroRatingState __Gen_Delegate_Imp772()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.HeroRatingState __gen_ret = (GameClient.HeroRatingState)translator.GetObject(L, errFunc + 1, typeof(GameClient.HeroRatingState));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for PlayerLevelState.
		/// </summary>
		public GameClient.PlayerLevelState __Gen_Delegate_Imp773()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.PlayerLevelState __gen_ret = (GameClient.PlayerLevelState)translator.GetObject(L, errFunc + 1, typeof(GameClient.PlayerLevelState));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Reads an ItemClass through the out-parameter Get overload. The next method passes the
		/// same type the other way, from C# into Lua.
		/// </summary>
		public GameClient.ItemClass __Gen_Delegate_Imp774()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// Get writes into __gen_ret, so the value is already converted when the stack is
				// reset on the next line.
				GameClient.ItemClass __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Pushes one ItemClass through the typed Push overload and requests no results.
		/// </summary>
		public void __Gen_Delegate_Imp775(GameClient.ItemClass p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.Push(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 0, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for BagItemInfo.
		/// </summary>
		public GameClient.BagItemInfo __Gen_Delegate_Imp776()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.BagItemInfo __gen_ret = (GameClient.BagItemInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.BagItemInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Reads a FightPrepareClass through the out-parameter Get overload, pairing with the
		/// push-only method that follows.
		/// </summary>
		public UI.FightPrepareClass __Gen_Delegate_Imp777()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				UI.FightPrepareClass __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Passes one FightPrepareClass into Lua and requests no results.
		/// </summary>
		public void __Gen_Delegate_Imp778(UI.FightPrepareClass p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.Push(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 0, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for ArenaEnemy.
		/// </summary>
		public GameClient.ArenaEnemy __Gen_Delegate_Imp779()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.ArenaEnemy __gen_ret = (GameClient.ArenaEnemy)translator.GetObject(L, errFunc + 1, typeof(GameClient.ArenaEnemy));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for RuneStoneInfo.
		/// </summary>
		public GameClient.RuneStoneInfo __Gen_Delegate_Imp780()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.RuneStoneInfo __gen_ret = (GameClient.RuneStoneInfo)translator.GetObject(L, errFunc + 1, typeof(GameClient.RuneStoneInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for ItemData.
		/// </summary>
		public GameClient.ItemData __Gen_Delegate_Imp781()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.ItemData __gen_ret = (GameClient.ItemData)translator.GetObject(L, errFunc + 1, typeof(GameClient.ItemData));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// The Lua function's result is turned into a System.Action by GetDelegate, not by
		/// GetObject, so the caller gets something it can invoke.
		/// </summary>
		public System.Action __Gen_Delegate_Imp782()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// GetDelegate reads the value at errFunc + 1 before settop removes it from the
				// stack.
				System.Action __gen_ret = translator.GetDelegate<System.Action>(L, errFunc + 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Reads a CampaignType through the out-parameter Get overload; the next method sends one
		/// back into Lua.
		/// </summary>
		public GameClient.CampaignType __Gen_Delegate_Imp783()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// Declaring and filling the variable on one line keeps the read ahead of the stack
				// reset.
				GameClient.CampaignType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Pushes one CampaignType through the typed Push overload and requests no results.
		/// </summary>
		public void __Gen_Delegate_Imp784(GameClient.CampaignType p0)
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				LuaDLL.Lua.lua_getref(L, luaReference);
				translator.Push(L, p0);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 1, 0, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for SweepResult.
		/// </summary>
		public GameClient.SweepResult __Gen_Delegate_Imp785()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.SweepResult __gen_ret = (GameClient.SweepResult)translator.GetObject(L, errFunc + 1, typeof(GameClient.SweepResult));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// Zero-argument GetObject pattern for SignInData.
		/// </summary>
		public GameClient.SignInData __Gen_Delegate_Imp786()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				GameClient.SignInData __gen_ret = (GameClient.SignInData)translator.GetObject(L, errFunc + 1, typeof(GameClient.SignInData));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}

		/// <summary>
		/// ShopType is read through the out-parameter Get overload, like the other Get-based
		/// returns.
		/// </summary>
		public GameClient.ShopType __Gen_Delegate_Imp787()
		{
			lock(luaEnv.luaEnvLock)
			{
				System.IntPtr L = luaEnv.rawL;
				int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
				ObjectTranslator translator = luaEnv.translator;
				
				LuaDLL.Lua.lua_getref(L, luaReference);
				
				int __gen_error = LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
				if(__gen_error != 0)
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				// If the Lua function returns nothing, the single requested result is nil, and
				// that nil is what Get converts here.
				GameClient.ShopType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
				return __gen_ret;
			}
		}
	}
}
