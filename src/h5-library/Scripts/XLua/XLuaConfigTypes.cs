/*
 * Declares interfaces that expose type lists and a black list for xLua configuration, flags for
 * generation and hotfix mode, enums mirroring Lua C API codes, and two delegates that take a stack
 * index.
 */
using System;
using System.Collections.Generic;

namespace XLua {
	public interface GCOptimizeConfig {
		List<Type> TypeList { get; }
		Dictionary<Type, List<string>> AdditionalProperties { get; }
	}

	public interface GenConfig {
		List<Type> LuaCallCSharp { get; }
		List<Type> CSharpCallLua { get; }
		List<List<string>> BlackList { get; }
	}

	public interface ReflectionConfig {
		List<Type> ReflectionUse { get; }
	}

	public enum GenFlag {
		No = 0,
		GCOptimize = 1,
	}

	public enum HotfixFlag {
		Stateless = 0,
		Stateful = 1,
	}

	public enum LuaGCOptions {
		/// <summary>
		/// The values match the Lua C API lua_gc option codes, so a member can be passed directly
		/// as that int argument.
		/// </summary>
		LUA_GCSTOP = 0,
		LUA_GCRESTART = 1,
		LUA_GCCOLLECT = 2,
		LUA_GCCOUNT = 3,
		LUA_GCCOUNTB = 4,
		LUA_GCSTEP = 5,
		LUA_GCSETPAUSE = 6,
		LUA_GCSETSTEPMUL = 7,
	}

	public enum LuaThreadStatus {
		/// <summary>
		/// Values 0 to 5 match Lua thread status codes, and -1 sits outside that range.
		/// </summary>
		LUA_RESUME_ERROR = -1,
		LUA_OK = 0,
		LUA_YIELD = 1,
		LUA_ERRRUN = 2,
		LUA_ERRSYNTAX = 3,
		LUA_ERRMEM = 4,
		LUA_ERRERR = 5,
	}

	public enum LuaTypes {
		/// <summary>
		/// The members are declared out of numeric order, but each value is explicit and matches
		/// the Lua type tags; for example, LUA_TBOOLEAN is 1 and LUA_TLIGHTUSERDATA is 2.
		/// </summary>
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TBOOLEAN = 1,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
		LUA_TLIGHTUSERDATA = 2,
	}

	public delegate object ObjectCast(IntPtr L, int idx, object target);

	public delegate bool ObjectCheck(IntPtr L, int idx);
}
