/*
 * Declares delegate types marked with xLua's HotfixDelegate attribute, and each type differs from
 * the others only in its parameter and return types. The imported namespace supplies cbool,
 * cfloat, cint and clong. Most delegates here pair one of these with its plain counterpart: they
 * convert in either direction, map the type to itself, compare it with its own kind, a plain value
 * or an object, or return a string or int. The numeric suffixes only tell the types apart.
 */
using XPlugin.Security.AntiCheatValue;

namespace XLua {
	/// <summary>
	/// Takes one object and returns nothing, which is the smallest shape in the set.
	/// </summary>
	[HotfixDelegate]
	public delegate void __Gen_Hotfix_Delegate0(object p0);

	[HotfixDelegate]
	public delegate void __Gen_Hotfix_Delegate1(object p0, UnityEngine.Rect p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate10(object p0);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate11(object p0, object p1);

	/// <summary>
	/// This is the only delegate here with no parameters.
	/// </summary>
	[HotfixDelegate]
	public delegate XPlugin.Common.ErrorCode __Gen_Hotfix_Delegate12();

	[HotfixDelegate]
	public delegate long __Gen_Hotfix_Delegate100(int p0);

	[HotfixDelegate]
	public delegate long __Gen_Hotfix_Delegate101(long p0);

	/// <summary>
	/// The cbool group: 102 and 103 convert between cbool and bool, 104 to 106 compare it with
	/// cbool, bool and object, and 107 and 108 return a string and an int.
	/// </summary>
	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate102(cbool p0);

	[HotfixDelegate]
	public delegate cbool __Gen_Hotfix_Delegate103(bool p0);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate104(cbool p0, cbool p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate105(cbool p0, bool p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate106(cbool p0, object p1);

	[HotfixDelegate]
	public delegate string __Gen_Hotfix_Delegate107(cbool p0);

	[HotfixDelegate]
	public delegate int __Gen_Hotfix_Delegate108(cbool p0);

	/// <summary>
	/// The cfloat group follows the same pattern, adds a self-mapping form in 111, and has a string
	/// form in 116 that takes an extra object.
	/// </summary>
	[HotfixDelegate]
	public delegate float __Gen_Hotfix_Delegate109(cfloat p0);

	[HotfixDelegate]
	public delegate cfloat __Gen_Hotfix_Delegate110(float p0);

	[HotfixDelegate]
	public delegate cfloat __Gen_Hotfix_Delegate111(cfloat p0);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate112(cfloat p0, cfloat p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate113(cfloat p0, float p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate114(cfloat p0, object p1);

	[HotfixDelegate]
	public delegate string __Gen_Hotfix_Delegate115(cfloat p0);

	[HotfixDelegate]
	public delegate string __Gen_Hotfix_Delegate116(cfloat p0, object p1);

	[HotfixDelegate]
	public delegate int __Gen_Hotfix_Delegate117(cfloat p0);

	/// <summary>
	/// The cint group: 118 and 119 convert, 120 maps cint to cint, 121 to 123 compare, and 124
	/// returns a string.
	/// </summary>
	[HotfixDelegate]
	public delegate int __Gen_Hotfix_Delegate118(cint p0);

	[HotfixDelegate]
	public delegate cint __Gen_Hotfix_Delegate119(int p0);

	[HotfixDelegate]
	public delegate cint __Gen_Hotfix_Delegate120(cint p0);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate121(cint p0, cint p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate122(cint p0, int p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate123(cint p0, object p1);

	[HotfixDelegate]
	public delegate string __Gen_Hotfix_Delegate124(cint p0);

	/// <summary>
	/// The clong group ends with 129, so unlike the other groups it has no object comparison or
	/// string form here.
	/// </summary>
	[HotfixDelegate]
	public delegate long __Gen_Hotfix_Delegate125(clong p0);

	[HotfixDelegate]
	public delegate clong __Gen_Hotfix_Delegate126(long p0);

	[HotfixDelegate]
	public delegate clong __Gen_Hotfix_Delegate127(clong p0);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate128(clong p0, clong p1);

	[HotfixDelegate]
	public delegate bool __Gen_Hotfix_Delegate129(clong p0, long p1);
}
