/*
 * Declares delegate types in the XLua namespace, each tagged with XLua.HotfixDelegateAttribute so
 * that xLua can use it as a call signature when a Lua function replaces a C# member through
 * hotfix. None of the types holds state or calls another. Each delegate is picked by its parameter
 * and return types, so a patched member needs a delegate whose shape matches its own. In most
 * signatures the leading object p0 carries the instance whose member is replaced, and the
 * remaining parameters follow that member's own arguments in order. Delegates are listed in string
 * order of their names, which is why Delegate35 sits between Delegate349 and Delegate350.
 */
using System;
using System.Collections.Generic;

namespace XLua
{
    /// <summary>
    /// The single object parameter is the instance slot, so this shape fits a member that takes no
    /// arguments of its own and yields a List of SkillInfo. A Lua replacement must return a value
    /// that xLua can convert to that list type.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.SkillInfo> __Gen_Hotfix_Delegate341(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.MeleeBonus __Gen_Hotfix_Delegate342(object p0);
    /// <summary>
    /// This has the same result type as Delegate348 further down, but it has no int parameters.
    /// Because a delegate is chosen by its whole signature, the result type alone never picks one,
    /// so the two are not interchangeable.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<int> __Gen_Hotfix_Delegate343(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.MeleeReward __Gen_Hotfix_Delegate344(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.MineData __Gen_Hotfix_Delegate345(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.MineOperationType __Gen_Hotfix_Delegate346(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.MineData> __Gen_Hotfix_Delegate347(object p0);
    /// <summary>
    /// This takes the instance plus two ints and returns a List of int. The ints reach the Lua
    /// function in declaration order, p1 before p2, so a replacement must read them in that order.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<int> __Gen_Hotfix_Delegate348(object p0, int p1, int p2);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ArtifactInfo __Gen_Hotfix_Delegate349(object p0, Game.CharacterUnion p1);
    /// <summary>
    /// The name sorts after Delegate349 and before Delegate350. Comparing character by character,
    /// '4' is less than '5', and "35" is a prefix of "350", so the shorter name comes first. The
    /// number therefore says nothing about position in this file.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JType __Gen_Hotfix_Delegate35(object p0);
    /// <summary>
    /// The result is void, so the replaced member hands nothing back to its caller. Any effect has
    /// to happen through the instance in p0 or the object argument p2.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate350(object p0, int p1, object p2, bool p3);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GameReward __Gen_Hotfix_Delegate351(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroInfo __Gen_Hotfix_Delegate352(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate353(object p0, int p1, int p2);
    [XLua.HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate354(object p0, object p1, int p2);
    /// <summary>
    /// The list elements are Nullable of int, so entries may be null. This separates it from the
    /// List of int delegates above, and a replacement has to build a list of the nullable type.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<System.Nullable<int>> __Gen_Hotfix_Delegate355(object p0);
    /// <summary>
    /// The first parameter is a Nullable of int rather than an object, so no instance slot is
    /// present. The shape fits a member called without a receiver. A null p0 means no value, which
    /// is distinct from zero.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate356(System.Nullable<int> p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SystemFunc __Gen_Hotfix_Delegate357(object p0, GameClient.TrialType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TrialChapter __Gen_Hotfix_Delegate358(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.TrialChapter> __Gen_Hotfix_Delegate359(object p0, GameClient.TrialType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate36(object p0, XPlugin.Data.Json.JType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TrialInfo __Gen_Hotfix_Delegate360(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TeamInfo __Gen_Hotfix_Delegate361(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TrialInfo __Gen_Hotfix_Delegate362(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TrialData __Gen_Hotfix_Delegate363(object p0);
    /// <summary>
    /// This takes the instance and one object argument and returns a long. Because the argument is
    /// typed object, any single reference argument fits this slot.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate long __Gen_Hotfix_Delegate364(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildAcrossFightStage __Gen_Hotfix_Delegate365(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildAcrossPromotionStage __Gen_Hotfix_Delegate366(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildAcrossFightData __Gen_Hotfix_Delegate367(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildAcrossFightTimeState __Gen_Hotfix_Delegate368(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildAcrossFightState __Gen_Hotfix_Delegate369(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate object __Gen_Hotfix_Delegate37(object p0);
    /// <summary>
    /// The middle parameter keeps the exact GuildAcrossPromotionStage type, while the neighbours on
    /// either side are plain object. The delegate only matches a member whose second argument is
    /// exactly that type.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate370(object p0, GameClient.GuildAcrossPromotionStage p1, object p2);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildInfo __Gen_Hotfix_Delegate371(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildLevelData __Gen_Hotfix_Delegate372(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildPlayer __Gen_Hotfix_Delegate373(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildDuty __Gen_Hotfix_Delegate374(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate375(object p0, GameClient.GuildDuty p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildPlayer __Gen_Hotfix_Delegate376(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.GuildPlayer> __Gen_Hotfix_Delegate377(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate378(object p0, int p1, GameClient.GuildJoinPolicy p2, int p3, object p4);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate379(object p0, int p1, object p2, object p3);
    [XLua.HotfixDelegateAttribute]
    public delegate long __Gen_Hotfix_Delegate38(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildLogType __Gen_Hotfix_Delegate380(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate381(object p0, GameClient.GuildDuty p1, object p2);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.GuildAcrossFightReward> __Gen_Hotfix_Delegate382(object p0, GameClient.GuildAcrossFightRewardStage p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate383(object p0, object p1, int p2, object p3, object p4);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.SpriteData> __Gen_Hotfix_Delegate384(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildAcrossFightData __Gen_Hotfix_Delegate385(object p0, int p1);
    /// <summary>
    /// The only parameter is an object array, with no separate instance slot in front of it. A
    /// matching member takes one array argument and is called without a receiver; the array arrives
    /// as a single value, not spread across parameters.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GuildOperationState __Gen_Hotfix_Delegate386(object[] p0);
    /// <summary>
    /// This is a float-to-ExtraBuff shape with no instance slot. Delegate388 and Delegate389 below
    /// complete a trio typed on ExtraBuff, and the PrimaryAttr trio at Delegate404 to Delegate406
    /// repeats the same pattern.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ExtraBuff __Gen_Hotfix_Delegate387(float p0);
    /// <summary>
    /// Two ExtraBuff values go in and one ExtraBuff comes out, with no receiver. For example, a Lua
    /// replacement called with buffs a and b must return a single ExtraBuff built from them.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ExtraBuff __Gen_Hotfix_Delegate388(GameClient.ExtraBuff p0, GameClient.ExtraBuff p1);
    /// <summary>
    /// The first parameter is typed ExtraBuff instead of object, so this slot is an ordinary
    /// argument and not an instance. The result is void.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate389(GameClient.ExtraBuff p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate39(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroUnlockState __Gen_Hotfix_Delegate390(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SoulStone __Gen_Hotfix_Delegate391(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ComboSkillData> __Gen_Hotfix_Delegate392(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SoulStone __Gen_Hotfix_Delegate393(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ResetTalentState __Gen_Hotfix_Delegate394(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate395(object p0, int p1, int p2, int p3, int p4, int p5);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroData __Gen_Hotfix_Delegate396(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.HeroData> __Gen_Hotfix_Delegate397(object p0, int p1, bool p2);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.CareerData __Gen_Hotfix_Delegate398(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.CareerData> __Gen_Hotfix_Delegate399(object p0);
    /// <summary>
    /// The name sorts after Delegate399 and before Delegate40, because '3' is less than '4' and "4"
    /// is a prefix of "40".
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate4(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate40(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SantaData __Gen_Hotfix_Delegate400(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.HeroData> __Gen_Hotfix_Delegate401(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.HeroData> __Gen_Hotfix_Delegate402(object p0, bool p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.HeroInfoItem> __Gen_Hotfix_Delegate403(object p0);
    /// <summary>
    /// This is the PrimaryAttr counterpart of Delegate387: one float in, one PrimaryAttr out, with
    /// no instance slot.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PrimaryAttr __Gen_Hotfix_Delegate404(float p0);
    /// <summary>
    /// This is the PrimaryAttr counterpart of Delegate388: two values of the same type in and one
    /// out.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PrimaryAttr __Gen_Hotfix_Delegate405(GameClient.PrimaryAttr p0, GameClient.PrimaryAttr p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate406(GameClient.PrimaryAttr p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRankData __Gen_Hotfix_Delegate407(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRankUpgradeState __Gen_Hotfix_Delegate408(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRankState __Gen_Hotfix_Delegate409(object p0);
    /// <summary>
    /// The result is a Nullable of bool, so a replacement can return null as a third outcome that a
    /// plain bool cannot express.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Nullable<bool> __Gen_Hotfix_Delegate41(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRatingData __Gen_Hotfix_Delegate410(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRatingUpgradeState __Gen_Hotfix_Delegate411(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRatingState __Gen_Hotfix_Delegate412(object p0);
    /// <summary>
    /// There is no object slot, so the int p0 is the member's own argument and no instance is
    /// passed.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroRatingData __Gen_Hotfix_Delegate413(int p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.RuneStone __Gen_Hotfix_Delegate414(object p0, int p1);
    /// <summary>
    /// The result is a SortedList keyed by int, which keeps its entries in ascending key order and
    /// holds each key only once. A replacement must build a list whose keys do not repeat.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.SortedList<int, GameClient.RuneStoneLevelData> __Gen_Hotfix_Delegate415(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.RuneStoneEquipState __Gen_Hotfix_Delegate416(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ExtraBuff __Gen_Hotfix_Delegate417(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.RuneStoneIntensifier __Gen_Hotfix_Delegate418(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate419(object p0, object p1, int p2, int p3);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Nullable<int> __Gen_Hotfix_Delegate42(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.RuneStoneIntensifyState __Gen_Hotfix_Delegate420(object p0);
    /// <summary>
    /// This matches Delegate420 above but adds one object argument. Members returning
    /// RuneStoneIntensifyState with and without that argument therefore need different delegates.
    /// Delegate425 and Delegate426 pair up the same way.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.RuneStoneIntensifyState __Gen_Hotfix_Delegate421(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillInfo __Gen_Hotfix_Delegate422(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.HeroData> __Gen_Hotfix_Delegate423(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillIntensifier __Gen_Hotfix_Delegate424(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillIntensifyState __Gen_Hotfix_Delegate425(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillIntensifyState __Gen_Hotfix_Delegate426(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillLevelData __Gen_Hotfix_Delegate427(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SkillData __Gen_Hotfix_Delegate428(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillData __Gen_Hotfix_Delegate429(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Nullable<long> __Gen_Hotfix_Delegate43(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillData __Gen_Hotfix_Delegate430(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ComboSkillData> __Gen_Hotfix_Delegate431(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.SortedList<int, GameClient.ComboSkillLevelData> __Gen_Hotfix_Delegate432(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.SkillData> __Gen_Hotfix_Delegate433(object p0);
    /// <summary>
    /// The result is a Nullable of float taken from two int arguments. Returning null is distinct
    /// from returning 0f, so a caller can tell "no value" apart from zero.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Nullable<float> __Gen_Hotfix_Delegate434(object p0, int p1, int p2);
    /// <summary>
    /// This delegate has no parameters at all, so it fits a member called with neither a receiver
    /// nor arguments. Delegate440 and Delegate515 share this empty parameter list.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SkillData __Gen_Hotfix_Delegate435();
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SkillUpgradeState __Gen_Hotfix_Delegate436(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SkillPointBuyState __Gen_Hotfix_Delegate437(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TalentData __Gen_Hotfix_Delegate438(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.TalentData> __Gen_Hotfix_Delegate439(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Nullable<float> __Gen_Hotfix_Delegate44(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TalentData __Gen_Hotfix_Delegate440();
    /// <summary>
    /// Parameters p3 and p4 are passed by ref. Values assigned to them by the callee land in the
    /// caller's own variables when the call returns. With xLua, a Lua function receives the current
    /// ref values and supplies updated ones as return values in declaration order.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate441(object p0, object p1, object p2, ref XPlugin.Security.AntiCheatValue.cfloat p3, ref XPlugin.Security.AntiCheatValue.cfloat p4);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TalentLevelData __Gen_Hotfix_Delegate442(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TalentUpgradeState __Gen_Hotfix_Delegate443(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SpriteData __Gen_Hotfix_Delegate444(object p0, int p1);
    /// <summary>
    /// This differs from Delegate444 only in taking a Nullable of int instead of int. They are
    /// separate types because int and int? never match each other.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SpriteData __Gen_Hotfix_Delegate445(object p0, System.Nullable<int> p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate446(object p0, int p1, int p2, long p3);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.BagItemInfo __Gen_Hotfix_Delegate447(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ItemFuseState __Gen_Hotfix_Delegate448(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate449(object p0, int p1, object p2, object p3);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Nullable<double> __Gen_Hotfix_Delegate45(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ItemIcon __Gen_Hotfix_Delegate450(object p0);
    /// <summary>
    /// The first parameter is an ItemType value rather than an object, so no receiver is passed.
    /// The result is a string.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate451(GameClient.ItemType p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.BagItemInfo __Gen_Hotfix_Delegate452(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.BagItemInfo __Gen_Hotfix_Delegate453(object p0, GameClient.ItemType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Hotfix_Delegate454(object p0, GameClient.ItemClass p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Hotfix_Delegate455(object p0, GameClient.ItemType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Hotfix_Delegate456(object p0);
    /// <summary>
    /// The result is an IEnumerable, not a List. A replacement may return any sequence of
    /// BagItemInfo, and the caller can only enumerate it.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.BagItemInfo> __Gen_Hotfix_Delegate457(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ItemData __Gen_Hotfix_Delegate458(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ItemData __Gen_Hotfix_Delegate459(object p0, GameClient.ItemType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate object __Gen_Hotfix_Delegate46(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ItemData> __Gen_Hotfix_Delegate460(object p0, GameClient.ItemClass p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ItemData> __Gen_Hotfix_Delegate461(object p0, GameClient.ItemType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.ItemData> __Gen_Hotfix_Delegate462(object p0);
    /// <summary>
    /// Here the object parameter comes second, after a typed ItemType. It is an ordinary argument,
    /// not the instance slot, which only ever appears first.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ItemData __Gen_Hotfix_Delegate463(GameClient.ItemType p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ArtifactData __Gen_Hotfix_Delegate464(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.HeroJudgeState __Gen_Hotfix_Delegate465(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate466(object p0, object p1, int p2, object p3);
    [XLua.HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate467(object p0, int p1, object p2, long p3);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TaskInfo __Gen_Hotfix_Delegate468(object p0, int p1, int p2, int p3);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.CarnivalDayActivity __Gen_Hotfix_Delegate469(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate47(object p0, bool p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate470(object p0, GameClient.TaskState p1);
    /// <summary>
    /// The result is a Dictionary keyed by string. A replacement must return one with distinct
    /// string keys, since a Dictionary cannot hold the same key twice.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<string, XPlugin.Security.AntiCheatValue.clong> __Gen_Hotfix_Delegate471(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ActivityState __Gen_Hotfix_Delegate472(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate473(object p0, GameClient.ActivityTimeType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate XPlugin.XLua.LuaComponent __Gen_Hotfix_Delegate474(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.TaskInfo> __Gen_Hotfix_Delegate475(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TaskInfo __Gen_Hotfix_Delegate476(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate477(object p0, object p1, object p2, int p3, int p4, int p5, int p6);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate478(object p0, int p1, int p2, int p3, int p4);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SystemFunc __Gen_Hotfix_Delegate479(object p0, GameClient.ActivityType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate48(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ActivityInfo __Gen_Hotfix_Delegate480(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ActivityInfo> __Gen_Hotfix_Delegate481(object p0, GameClient.ActivityType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ActivityInfo __Gen_Hotfix_Delegate482(object p0, GameClient.ActivityType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate483(object p0, GameClient.ActivityType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.AlchemyUseState __Gen_Hotfix_Delegate484(object p0, int p1);
    /// <summary>
    /// The result is a nested list, a List whose elements are themselves Lists of ItemData. Any
    /// inner list may be empty.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<System.Collections.Generic.List<GameClient.ItemData>> __Gen_Hotfix_Delegate485(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.AltarInfo __Gen_Hotfix_Delegate486(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.SortedList<int, GameClient.AltarInfo> __Gen_Hotfix_Delegate487(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.AltarItemData> __Gen_Hotfix_Delegate488(object p0);
    /// <summary>
    /// TimeSpan is a value type, so this result can never be null. A replacement must always
    /// produce a TimeSpan.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.TimeSpan __Gen_Hotfix_Delegate489(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate long __Gen_Hotfix_Delegate49(object p0, long p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GiftPackageBuyState __Gen_Hotfix_Delegate490(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GiftPackage __Gen_Hotfix_Delegate491(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.GiftPackage> __Gen_Hotfix_Delegate492(object p0, bool p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.IPayPlugin __Gen_Hotfix_Delegate493(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PayOrderInfo __Gen_Hotfix_Delegate494(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.PayOrderInfo> __Gen_Hotfix_Delegate495(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.PayOrderInfo> __Gen_Hotfix_Delegate496(object p0, GameClient.OrderType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PayOrderInfo __Gen_Hotfix_Delegate497(object p0, GameClient.OrderType p1, int p2);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.GiftPackage __Gen_Hotfix_Delegate498(object p0, float p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PayOrderInfo __Gen_Hotfix_Delegate499(object p0);
    /// <summary>
    /// The name sorts after Delegate499 and before Delegate50, by the same string ordering as
    /// Delegate4 and Delegate35.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate5(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate50(object p0, float p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PayState __Gen_Hotfix_Delegate500(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate501(object p0, object p1, object p2, int p3, float p4, object p5);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ItemInfo> __Gen_Hotfix_Delegate502(object p0, GameClient.ModInvite.InviteType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ItemInfo __Gen_Hotfix_Delegate503(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.Mail> __Gen_Hotfix_Delegate504(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<string> __Gen_Hotfix_Delegate505(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.MercenaryInfo __Gen_Hotfix_Delegate506(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.SortedList<int, GameClient.SignInData> __Gen_Hotfix_Delegate507(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SignInData __Gen_Hotfix_Delegate508(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.SignInState __Gen_Hotfix_Delegate509(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate double __Gen_Hotfix_Delegate51(object p0, double p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TaskState __Gen_Hotfix_Delegate510(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.TurntableBuyState __Gen_Hotfix_Delegate511(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.PrivateChatSession> __Gen_Hotfix_Delegate512(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PrivateChatSession __Gen_Hotfix_Delegate513(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ChatMsg> __Gen_Hotfix_Delegate514(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.LoginManager __Gen_Hotfix_Delegate515();
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ILoginPlugin __Gen_Hotfix_Delegate516(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ServerInfo __Gen_Hotfix_Delegate517(object p0);
    /// <summary>
    /// All six parameters are object, the first being the instance slot. A member with five
    /// reference arguments passed as object references fits this one delegate.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate518(object p0, object p1, object p2, object p3, object p4, object p5);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.PackItem __Gen_Hotfix_Delegate519(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate52(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.NoticeInfo __Gen_Hotfix_Delegate520(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.NoticeInfo> __Gen_Hotfix_Delegate521(object p0, GameClient.NoticeType p1);
    /// <summary>
    /// The result is System.Collections.IEnumerator. A replacement must return an enumerator
    /// object, which its caller then steps through, rather than a finished value.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate522(object p0, object p1, bool p2, object p3);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate523(object p0, GameClient.NotificationType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate524(object p0, GameClient.NotificationType p1);
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate525(object p0, GameClient.NotificationType p1, bool p2);
    /// <summary>
    /// Both PrimaryAttr and ExtraBuff are passed by ref after the instance slot. Updated values
    /// flow back into the caller's variables, in the same order as the parameters.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate526(object p0, ref GameClient.PrimaryAttr p1, ref GameClient.ExtraBuff p2);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ArtifactInfo __Gen_Hotfix_Delegate527(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.FriendGiftGetStatus __Gen_Hotfix_Delegate528(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.FriendGiftInfo> __Gen_Hotfix_Delegate529(object p0);
    /// <summary>
    /// This takes a bool with no instance slot and returns a JToken, so it fits a member called
    /// without a receiver.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate53(bool p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.FriendGiftInfo> __Gen_Hotfix_Delegate530(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.FriendLogType __Gen_Hotfix_Delegate531(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.FriendInfo __Gen_Hotfix_Delegate532(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.FriendInfo> __Gen_Hotfix_Delegate533(object p0);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.FriendInfo> __Gen_Hotfix_Delegate534(object p0, object p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.HeroData> __Gen_Hotfix_Delegate535(object p0, int p1);
    [XLua.HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.HeroInfo> __Gen_Hotfix_Delegate536(object p0);
    /// <summary>
    /// This has the same result type as Delegate422 but adds an int parameter. Members that differ
    /// only by that argument cannot share a delegate.
    /// </summary>
    [XLua.HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillInfo __Gen_Hotfix_Delegate537(object p0, int p1);
}
