/*
 * Declares the delegate types that xLua's hotfix support uses to route a patched C# method into a
 * Lua function. Each delegate describes only a call shape: for instance methods the leading object
 * parameter carries the receiver, reference-typed arguments are widened to object, and value types
 * such as int, float, bool, enums and structs keep their exact type. Return types are never
 * widened, so a method can share a delegate only with methods of the same static or instance kind,
 * the same value-typed parameters in the same order, the same out modifiers and the same return
 * type. Declarations are sorted by name as text rather than by number, so 14 comes after 139.
 * Changing any signature here breaks the match with every method that relies on it.
 */
namespace XLua
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The receiver and the two trailing arguments are all object, so any instance method taking an
    /// int, an ErrorCodeType and two reference-typed values in this order fits this one delegate.
    /// Only the int and enum positions narrow the set of matching methods.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate13(object p0, int p1, XPlugin.Common.ErrorCodeType p2, object p3, object p4);
    /// <summary>
    /// The first parameter is clong rather than object, so only calls whose leading argument has
    /// exactly that type fit. The bool return means a Lua replacement must hand back a boolean, or
    /// conversion on return fails.
    /// </summary>
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate130(XPlugin.Security.AntiCheatValue.clong p0, object p1);
    /// <summary>
    /// This shares its clong parameter with 130 and 132 but differs in return type. Because returns
    /// are never widened to object, string, bool and int results each need a separate delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate131(XPlugin.Security.AntiCheatValue.clong p0);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate132(XPlugin.Security.AntiCheatValue.clong p0);
    [HotfixDelegate]
    public delegate byte[] __Gen_Hotfix_Delegate133(object p0);
    /// <summary>
    /// The out modifier on the bool is part of the signature. A Lua replacement has to supply that
    /// value along with the string result so the C# caller receives both.
    /// </summary>
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate134(object p0, out bool p1);
    /// <summary>
    /// The char parameter keeps its exact type, like every value-typed parameter. The return type
    /// DFAUtil.Node also stays exact, so only methods returning that node type can use this
    /// delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate XPlugin.Security.DFAUtil.Node __Gen_Hotfix_Delegate135(object p0, char p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate136(object p0, char p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate137(object p0, char p1, int p2);
    /// <summary>
    /// With no parameters there is no receiver slot, so this fits only static methods that take no
    /// arguments and return bool.
    /// </summary>
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate138();
    /// <summary>
    /// This is another parameterless static shape. The Texture2D return means the Lua side must
    /// produce an object convertible to that Unity type.
    /// </summary>
    [HotfixDelegate]
    public delegate UnityEngine.Texture2D __Gen_Hotfix_Delegate139();
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate14(object p0, int p1, object p2);
    [HotfixDelegate]
    public delegate XPlugin.Update.ResManager __Gen_Hotfix_Delegate140();
    /// <summary>
    /// Scene and LoadSceneMode are the value types that Unity's SceneManager.sceneLoaded passes to
    /// its handlers. An instance method with that handler shape therefore fits, with the receiver
    /// in p0.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate141(object p0, UnityEngine.SceneManagement.Scene p1, UnityEngine.SceneManagement.LoadSceneMode p2);
    [HotfixDelegate]
    public delegate UnityEngine.Object __Gen_Hotfix_Delegate142(object p0, object p1, object p2);
    /// <summary>
    /// An IEnumerator return fits methods that Unity may run as coroutines. A Lua replacement has
    /// to return an enumerator object for the caller to step through.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate143(object p0, object p1, object p2);
    /// <summary>
    /// This is the same coroutine shape as 143 with one extra reference-typed argument. The two
    /// count as separate delegates because their arity differs.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate144(object p0, object p1, object p2, object p3);
    /// <summary>
    /// Delegates 145, 146 and 151 all return WWW and differ only in how many object parameters they
    /// take, so the argument count alone picks which one a method uses.
    /// </summary>
    [HotfixDelegate]
    public delegate UnityEngine.WWW __Gen_Hotfix_Delegate145(object p0, object p1);
    [HotfixDelegate]
    public delegate UnityEngine.WWW __Gen_Hotfix_Delegate146(object p0, object p1, object p2);
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate147(object p0, object p1, object p2, object p3);
    /// <summary>
    /// A single object parameter and a FileInfo return fit either an instance method with no
    /// arguments or a static method with one reference-typed argument. The receiver is just the
    /// first object slot, so the shape does not distinguish the two.
    /// </summary>
    [HotfixDelegate]
    public delegate System.IO.FileInfo __Gen_Hotfix_Delegate148(object p0);
    [HotfixDelegate]
    public delegate UnityEngine.Object __Gen_Hotfix_Delegate149(object p0);
    /// <summary>
    /// This is a parameterless static accessor shape returning HttpManager. Delegates 140 and 161
    /// have the same form for ResManager and UpdateManager.
    /// </summary>
    [HotfixDelegate]
    public delegate XPlugin.Http.HttpManager __Gen_Hotfix_Delegate15();
    [HotfixDelegate]
    public delegate UnityEngine.Object __Gen_Hotfix_Delegate150(object p0, object p1);
    [HotfixDelegate]
    public delegate UnityEngine.WWW __Gen_Hotfix_Delegate151(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate152(object p0, object p1, float p2);
    /// <summary>
    /// This mixes widened and exact parameters. Two object slots are followed by a float and two
    /// ints, and all three value types must match in this order.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate153(object p0, object p1, float p2, int p3, int p4);
    /// <summary>
    /// Patch keeps its own type here instead of being widened to object. Each delegate through 159
    /// that mentions Patch therefore fits only methods using exactly that type in that position.
    /// </summary>
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate154(XPlugin.Update.Patch p0);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JObject __Gen_Hotfix_Delegate155(XPlugin.Update.Patch p0);
    /// <summary>
    /// A generic return type such as Dictionary&lt;string, Patch&gt; has to match exactly, type
    /// arguments included. A method returning any other dictionary type cannot use this delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch> __Gen_Hotfix_Delegate156(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate157(XPlugin.Update.Patch p0, int p1, float p2, object p3);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate158(XPlugin.Update.Patch p0, object p1);
    /// <summary>
    /// Patch appears as the third parameter rather than the first, after two object slots. Position
    /// matters, so this delegate and 158 fit different methods.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate159(object p0, object p1, XPlugin.Update.Patch p2);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate16(object p0, object p1, object p2, object p3);
    [HotfixDelegate]
    public delegate System.Collections.Generic.Dictionary<string, XPlugin.Update.Patch> __Gen_Hotfix_Delegate160(object p0, object p1);
    [HotfixDelegate]
    public delegate XPlugin.Update.UpdateManager __Gen_Hotfix_Delegate161();
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate162(object p0, int p1, object p2, object p3, object p4);
    /// <summary>
    /// Dictionary&lt;,&gt;.Enumerator is a struct, so it keeps its exact type like other value
    /// types. Only methods that take that enumerator by value along with two ints fit here.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate163(object p0, System.Collections.Generic.Dictionary<string,XPlugin.Update.Patch>.Enumerator p1, int p2, int p3);
    [HotfixDelegate]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate164(object p0, object p1);
    /// <summary>
    /// This delegate starts a long run, through 223, of parameterless delegates that each return a
    /// different GameClient type. Because return types are kept exact, every distinct return type
    /// needs its own delegate even though the call shape is identical.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.ModLua __Gen_Hotfix_Delegate165();
    [HotfixDelegate]
    public delegate GameClient.ModConfig __Gen_Hotfix_Delegate166();
    [HotfixDelegate]
    public delegate GameClient.ModUpdate __Gen_Hotfix_Delegate167();
    [HotfixDelegate]
    public delegate GameClient.ModNotice __Gen_Hotfix_Delegate168();
    [HotfixDelegate]
    public delegate GameClient.ModSystem __Gen_Hotfix_Delegate169();
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate17(object p0, object p1, object p2, object p3, float p4);
    [HotfixDelegate]
    public delegate GameClient.ModNotification __Gen_Hotfix_Delegate170();
    [HotfixDelegate]
    public delegate GameClient.ModTimer __Gen_Hotfix_Delegate171();
    [HotfixDelegate]
    public delegate GameClient.ModWords __Gen_Hotfix_Delegate172();
    [HotfixDelegate]
    public delegate GameClient.ModEventManager __Gen_Hotfix_Delegate173();
    [HotfixDelegate]
    public delegate GameClient.ModFuncManager __Gen_Hotfix_Delegate174();
    [HotfixDelegate]
    public delegate GameClient.ModAnalytics __Gen_Hotfix_Delegate175();
    [HotfixDelegate]
    public delegate GameClient.ModNetwork __Gen_Hotfix_Delegate176();
    [HotfixDelegate]
    public delegate GameClient.ModScript __Gen_Hotfix_Delegate177();
    [HotfixDelegate]
    public delegate GameClient.ModIcon __Gen_Hotfix_Delegate178();
    [HotfixDelegate]
    public delegate GameClient.ModPlayer __Gen_Hotfix_Delegate179();
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate18(object p0, object p1, object p2);
    /// <summary>
    /// MeInfo breaks the Mod naming pattern around it but fits the same parameterless static shape.
    /// Only the return type separates it from its neighbours.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.MeInfo __Gen_Hotfix_Delegate180();
    [HotfixDelegate]
    public delegate GameClient.ModBuff __Gen_Hotfix_Delegate181();
    [HotfixDelegate]
    public delegate GameClient.ModVIP __Gen_Hotfix_Delegate182();
    [HotfixDelegate]
    public delegate GameClient.ModItem __Gen_Hotfix_Delegate183();
    [HotfixDelegate]
    public delegate GameClient.ModBag __Gen_Hotfix_Delegate184();
    [HotfixDelegate]
    public delegate GameClient.ModHero __Gen_Hotfix_Delegate185();
    [HotfixDelegate]
    public delegate GameClient.ModSkill __Gen_Hotfix_Delegate186();
    [HotfixDelegate]
    public delegate GameClient.ModTalent __Gen_Hotfix_Delegate187();
    [HotfixDelegate]
    public delegate GameClient.ModRuneStone __Gen_Hotfix_Delegate188();
    [HotfixDelegate]
    public delegate GameClient.ModGame __Gen_Hotfix_Delegate189();
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate19(object p0, object p1, object p2, float p3);
    [HotfixDelegate]
    public delegate GameClient.ModCampaign __Gen_Hotfix_Delegate190();
    [HotfixDelegate]
    public delegate GameClient.ModArena __Gen_Hotfix_Delegate191();
    [HotfixDelegate]
    public delegate GameClient.ModEvilArena __Gen_Hotfix_Delegate192();
    [HotfixDelegate]
    public delegate GameClient.ModMelee __Gen_Hotfix_Delegate193();
    [HotfixDelegate]
    public delegate GameClient.ModTrial __Gen_Hotfix_Delegate194();
    [HotfixDelegate]
    public delegate GameClient.ModWorldBoss __Gen_Hotfix_Delegate195();
    [HotfixDelegate]
    public delegate GameClient.ModGuildBoss __Gen_Hotfix_Delegate196();
    [HotfixDelegate]
    public delegate GameClient.ModConquest __Gen_Hotfix_Delegate197();
    [HotfixDelegate]
    public delegate GameClient.ModGlory __Gen_Hotfix_Delegate198();
    [HotfixDelegate]
    public delegate GameClient.ModMercenary __Gen_Hotfix_Delegate199();
    /// <summary>
    /// Vector3 and Vector2 are Unity structs and keep their types. A method that takes them in the
    /// opposite order would need a different delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate2(object p0, UnityEngine.Vector3 p1, UnityEngine.Vector2 p2);
    /// <summary>
    /// This returns a JArray from one object slot. Delegate 21 is the two-slot variant, and 24, 28
    /// and 31 return other JSON types from the same single slot.
    /// </summary>
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JArray __Gen_Hotfix_Delegate20(object p0);
    [HotfixDelegate]
    public delegate GameClient.ModTask __Gen_Hotfix_Delegate200();
    [HotfixDelegate]
    public delegate GameClient.ModShop __Gen_Hotfix_Delegate201();
    [HotfixDelegate]
    public delegate GameClient.ModSignIn __Gen_Hotfix_Delegate202();
    [HotfixDelegate]
    public delegate GameClient.ModAlchemy __Gen_Hotfix_Delegate203();
    [HotfixDelegate]
    public delegate GameClient.ModAltar __Gen_Hotfix_Delegate204();
    [HotfixDelegate]
    public delegate GameClient.ModGuild __Gen_Hotfix_Delegate205();
    [HotfixDelegate]
    public delegate GameClient.ModMailbox __Gen_Hotfix_Delegate206();
    [HotfixDelegate]
    public delegate GameClient.ModActivity __Gen_Hotfix_Delegate207();
    [HotfixDelegate]
    public delegate GameClient.ModIAP __Gen_Hotfix_Delegate208();
    [HotfixDelegate]
    public delegate GameClient.ModChat __Gen_Hotfix_Delegate209();
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JArray __Gen_Hotfix_Delegate21(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.ModGuide __Gen_Hotfix_Delegate210();
    [HotfixDelegate]
    public delegate GameClient.ModFriend __Gen_Hotfix_Delegate211();
    [HotfixDelegate]
    public delegate GameClient.ModInvite __Gen_Hotfix_Delegate212();
    [HotfixDelegate]
    public delegate GameClient.ModLeaderboard __Gen_Hotfix_Delegate213();
    [HotfixDelegate]
    public delegate GameClient.ModTurntable __Gen_Hotfix_Delegate214();
    [HotfixDelegate]
    public delegate GameClient.ModLimitHero __Gen_Hotfix_Delegate215();
    [HotfixDelegate]
    public delegate GameClient.ModMine __Gen_Hotfix_Delegate216();
    [HotfixDelegate]
    public delegate GameClient.ModArtifact __Gen_Hotfix_Delegate217();
    [HotfixDelegate]
    public delegate GameClient.ModActivityShop __Gen_Hotfix_Delegate218();
    [HotfixDelegate]
    public delegate GameClient.ModCarnival __Gen_Hotfix_Delegate219();
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate22(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.ModGiftPackage __Gen_Hotfix_Delegate220();
    [HotfixDelegate]
    public delegate GameClient.ModQuickWords __Gen_Hotfix_Delegate221();
    [HotfixDelegate]
    public delegate GameClient.ModJudge __Gen_Hotfix_Delegate222();
    [HotfixDelegate]
    public delegate GameClient.ModSocial __Gen_Hotfix_Delegate223();
    /// <summary>
    /// A bool and no object slot fits only static methods that take one bool and return nothing.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate224(bool p0);
    /// <summary>
    /// Two object slots plus a bool, returning bool, fit an instance method with one
    /// reference-typed argument and one bool. They also fit a static method with two
    /// reference-typed arguments and a bool.
    /// </summary>
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate225(object p0, object p1, bool p2);
    [HotfixDelegate]
    public delegate GameClient.GUIWindow __Gen_Hotfix_Delegate226(object p0, object p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate227(object p0, float p1, float p2);
    /// <summary>
    /// The trailing bool follows two floats, and all three value types must match in this exact
    /// order.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate228(object p0, object p1, float p2, float p3, bool p4);
    /// <summary>
    /// An enum return type such as ActivityShopRefreshState is kept exactly. Methods returning
    /// ActivityShopBuyState therefore use 231 instead, although the parameters are the same.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.ActivityShopRefreshState __Gen_Hotfix_Delegate229(object p0);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate23(object p0, int p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate230(object p0, bool p1, bool p2);
    [HotfixDelegate]
    public delegate GameClient.ActivityShopBuyState __Gen_Hotfix_Delegate231(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate232(object p0, object p1, object p2, int p3);
    [HotfixDelegate]
    public delegate GameClient.SystemFunc __Gen_Hotfix_Delegate233(object p0);
    [HotfixDelegate]
    public delegate GameClient.ActivityShopInfo __Gen_Hotfix_Delegate234(object p0, int p1);
    /// <summary>
    /// The ActivityShopType enum parameter stays exact, and the return is a fully typed
    /// List&lt;ActivityShopInfo&gt;. Both have to match for a method to use this delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ActivityShopInfo> __Gen_Hotfix_Delegate235(object p0, GameClient.ActivityShopType p1);
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate236(object p0, int p1, object p2, bool p3);
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate237(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.ItemData __Gen_Hotfix_Delegate238(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate239(object p0, int p1, object p2, int p3);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate24(object p0);
    [HotfixDelegate]
    public delegate GameClient.PrimaryAttr __Gen_Hotfix_Delegate240(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArtifactIntensifier __Gen_Hotfix_Delegate241(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArtifactBreachStatus __Gen_Hotfix_Delegate242(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArtifactResetSkillStatus __Gen_Hotfix_Delegate243(object p0, object p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate244(object p0, int p1, int p2, object p3);
    [HotfixDelegate]
    public delegate GameClient.ArtifactIntensifyState __Gen_Hotfix_Delegate245(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArtifactIntensifyState __Gen_Hotfix_Delegate246(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.ArtifactLevelData __Gen_Hotfix_Delegate247(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate248(object p0, int p1, int p2);
    /// <summary>
    /// float? is a nullable value type and is kept as is, so a Lua replacement may return nil or a
    /// number. A plain float return would instead need the shape used by 307.
    /// </summary>
    [HotfixDelegate]
    public delegate float? __Gen_Hotfix_Delegate249(object p0, int p1);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate25(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.ArtifactData __Gen_Hotfix_Delegate250(object p0, int p1);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ArtifactRatingData> __Gen_Hotfix_Delegate251(object p0);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ArtifactData> __Gen_Hotfix_Delegate252(object p0, int p1);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ArtifactInfo> __Gen_Hotfix_Delegate253(object p0, int p1);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ArtifactInfo> __Gen_Hotfix_Delegate254(object p0, bool p1);
    [HotfixDelegate]
    public delegate GameClient.ArtifactInfo __Gen_Hotfix_Delegate255(object p0, int p1, int p2);
    /// <summary>
    /// The long parameter keeps its width. A method taking an int in that slot would not fit and
    /// would need a separate delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate256(object p0, int p1, long p2);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate257(object p0, bool p1, int p2, int p3);
    /// <summary>
    /// ExpState is the only parameter and there is no object slot, so this fits only static methods
    /// whose single argument has exactly that type.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate258(GameClient.ExpState p0);
    /// <summary>
    /// This is the reverse of 258. One object slot returns ExpState, which fits an instance method
    /// with no arguments or a static method with one reference-typed argument.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.ExpState __Gen_Hotfix_Delegate259(object p0);
    [HotfixDelegate]
    public delegate System.Collections.Generic.IEnumerator<XPlugin.Data.Json.JToken> __Gen_Hotfix_Delegate26(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArenaData __Gen_Hotfix_Delegate260(object p0);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ItemData> __Gen_Hotfix_Delegate261(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.TeamInfo __Gen_Hotfix_Delegate262(object p0);
    [HotfixDelegate]
    public delegate GameClient.ResetArenaCDState __Gen_Hotfix_Delegate263(object p0);
    [HotfixDelegate]
    public delegate GameClient.BuyArenaTicketState __Gen_Hotfix_Delegate264(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArenaEnterState __Gen_Hotfix_Delegate265(object p0);
    [HotfixDelegate]
    public delegate GameClient.ArenaReward __Gen_Hotfix_Delegate266(object p0);
    /// <summary>
    /// A long parameter with an int return is the inverse of 280, which takes an int and returns a
    /// long. The two cannot be swapped.
    /// </summary>
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate267(object p0, long p1);
    [HotfixDelegate]
    public delegate GameClient.BossData __Gen_Hotfix_Delegate268(object p0);
    [HotfixDelegate]
    public delegate GameClient.BossReward __Gen_Hotfix_Delegate269(object p0);
    [HotfixDelegate]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate27(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate270(object p0, long p1, object p2);
    [HotfixDelegate]
    public delegate GameClient.GameReward __Gen_Hotfix_Delegate271(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.PlayerInfo __Gen_Hotfix_Delegate272(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate273(object p0, int p1, int p2, float p3);
    [HotfixDelegate]
    public delegate GameClient.GuildBossData __Gen_Hotfix_Delegate274(object p0);
    /// <summary>
    /// GameClient.EventEnum stays exact between the two object slots, so methods whose enum
    /// argument has a different type need their own delegate.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate275(object p0, GameClient.EventEnum p1, object p2);
    [HotfixDelegate]
    public delegate GameClient.GuildOperationState __Gen_Hotfix_Delegate276(object p0);
    [HotfixDelegate]
    public delegate GameClient.GuildBossData __Gen_Hotfix_Delegate277(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.GuildBossInfo __Gen_Hotfix_Delegate278(object p0);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.GuildBossData> __Gen_Hotfix_Delegate279(object p0);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JCollection __Gen_Hotfix_Delegate28(object p0);
    [HotfixDelegate]
    public delegate long __Gen_Hotfix_Delegate280(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.BossBuff __Gen_Hotfix_Delegate281(object p0, int p1);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.BossBuff> __Gen_Hotfix_Delegate282(object p0);
    [HotfixDelegate]
    public delegate GameClient.WorldBossData __Gen_Hotfix_Delegate283(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.WorldBossInfo __Gen_Hotfix_Delegate284(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.WorldBossInfo __Gen_Hotfix_Delegate285(object p0);
    [HotfixDelegate]
    public delegate GameClient.WorldBossData __Gen_Hotfix_Delegate286(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate287(object p0, int p1, int p2, int p3);
    [HotfixDelegate]
    public delegate GameClient.CampaignInfo __Gen_Hotfix_Delegate288(object p0);
    /// <summary>
    /// System.Nullable&lt;CampaignType&gt; is the same type as CampaignType?, so a Lua replacement
    /// may return nil or an enum value.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Nullable<GameClient.CampaignType> __Gen_Hotfix_Delegate289(object p0);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JCollection __Gen_Hotfix_Delegate29(object p0, object p1);
    [HotfixDelegate]
    public delegate GameClient.CampaignData __Gen_Hotfix_Delegate290(object p0);
    [HotfixDelegate]
    public delegate GameClient.LevelData __Gen_Hotfix_Delegate291(object p0);
    [HotfixDelegate]
    public delegate GameClient.CampaignEnterState __Gen_Hotfix_Delegate292(object p0);
    [HotfixDelegate]
    public delegate GameClient.ResetEliteState __Gen_Hotfix_Delegate293(object p0);
    /// <summary>
    /// Unlike 292, this takes an int and a bool after the receiver slot. That difference in arity
    /// and value types makes it a separate delegate despite the same return type.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.CampaignEnterState __Gen_Hotfix_Delegate294(object p0, int p1, bool p2);
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate295(object p0, int p1, bool p2);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate296(object p0, int p1, bool p2, object p3);
    [HotfixDelegate]
    public delegate GameClient.ChapterData __Gen_Hotfix_Delegate297(object p0);
    [HotfixDelegate]
    public delegate GameClient.ChapterClearState __Gen_Hotfix_Delegate298(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate299(object p0, bool p1, object p2);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate3(object p0, object p1, float p2, bool p3);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate30(object p0, XPlugin.Data.Json.JType p1);
    /// <summary>
    /// The CampaignType enum parameter is kept, so this fits only methods whose second argument has
    /// exactly that enum type. Delegate 302 adds an int after it.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.SystemFunc __Gen_Hotfix_Delegate300(object p0, GameClient.CampaignType p1);
    [HotfixDelegate]
    public delegate GameClient.ChapterData __Gen_Hotfix_Delegate301(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.ChapterData __Gen_Hotfix_Delegate302(object p0, GameClient.CampaignType p1, int p2);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ChapterData> __Gen_Hotfix_Delegate303(object p0, GameClient.CampaignType p1);
    [HotfixDelegate]
    public delegate GameClient.CampaignInfo __Gen_Hotfix_Delegate304(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.TaskInfo __Gen_Hotfix_Delegate305(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate306(object p0, int p1, float p2);
    [HotfixDelegate]
    public delegate float __Gen_Hotfix_Delegate307(object p0, int p1);
    /// <summary>
    /// Nested generics with nullable elements must match all the way down. A method returning a
    /// List of List of float, without the nullable marker, does not fit.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<System.Collections.Generic.List<float?>> __Gen_Hotfix_Delegate308(object p0);
    [HotfixDelegate]
    public delegate GameClient.ConquestData __Gen_Hotfix_Delegate309(object p0);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JObject __Gen_Hotfix_Delegate31(object p0);
    [HotfixDelegate]
    public delegate GameClient.ConquestInfo __Gen_Hotfix_Delegate310(object p0);
    [HotfixDelegate]
    public delegate GameClient.ConquestData __Gen_Hotfix_Delegate311(object p0, int p1);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.HeroInfo> __Gen_Hotfix_Delegate312(object p0);
    [HotfixDelegate]
    public delegate GameClient.EvilData __Gen_Hotfix_Delegate313(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate314(object p0, GameClient.LeaderBoardType p1, object p2);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.RewardItemInfo> __Gen_Hotfix_Delegate315(object p0);
    /// <summary>
    /// Both a trailing enum, GloryChestState, and an int sit after the two object slots. All of
    /// them must line up in the same order for a method to match.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate316(object p0, object p1, int p2, GameClient.GloryChestState p3);
    [HotfixDelegate]
    public delegate GameClient.GloryData __Gen_Hotfix_Delegate317(object p0);
    [HotfixDelegate]
    public delegate GameClient.GloryChestData __Gen_Hotfix_Delegate318(object p0, int p1);
    [HotfixDelegate]
    public delegate GameClient.BuyGloryTicketState __Gen_Hotfix_Delegate319(object p0);
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JObject __Gen_Hotfix_Delegate32(object p0, object p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate320(object p0, object p1, bool p2, object p3);
    [HotfixDelegate]
    public delegate GameClient.GloryEnterState __Gen_Hotfix_Delegate321(object p0);
    [HotfixDelegate]
    public delegate GameClient.GloryReward __Gen_Hotfix_Delegate322(object p0);
    [HotfixDelegate]
    public delegate GameClient.HeroData __Gen_Hotfix_Delegate323(object p0);
    [HotfixDelegate]
    public delegate GameClient.HeroIcon __Gen_Hotfix_Delegate324(object p0);
    [HotfixDelegate]
    public delegate GameClient.EnemyDef __Gen_Hotfix_Delegate325(object p0);
    [HotfixDelegate]
    public delegate GameClient.EnemyGroup __Gen_Hotfix_Delegate326(object p0);
    [HotfixDelegate]
    public delegate UI.LimitHeroCallType __Gen_Hotfix_Delegate327(object p0);
    /// <summary>
    /// The enum type here comes from the UI namespace rather than GameClient. Only the full type
    /// name counts when matching parameters.
    /// </summary>
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate328(object p0, UI.LimitHeroCallType p1);
    /// <summary>
    /// This is the widest shape in this part, with one object slot, three ints, another object and
    /// a final int. Each value-typed position has to line up exactly.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate329(object p0, int p1, int p2, int p3, object p4, int p5);
    [HotfixDelegate]
    public delegate System.Collections.Generic.IEnumerable<string> __Gen_Hotfix_Delegate33(object p0);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ItemData> __Gen_Hotfix_Delegate330(object p0);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.EnemyDef> __Gen_Hotfix_Delegate331(object p0);
    [HotfixDelegate]
    public delegate GameClient.MapData __Gen_Hotfix_Delegate332(object p0);
    [HotfixDelegate]
    public delegate GameClient.HeroInfo __Gen_Hotfix_Delegate333(object p0);
    /// <summary>
    /// Delegates 334 and 335 return the same list type but differ by one object slot. The first
    /// fits only parameterless static methods, while the second also fits instance methods with no
    /// arguments.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.FakeMeleePlayer> __Gen_Hotfix_Delegate334();
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.FakeMeleePlayer> __Gen_Hotfix_Delegate335(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate336(object p0, float p1, object p2);
    [HotfixDelegate]
    public delegate GameClient.MeleeData __Gen_Hotfix_Delegate337(object p0);
    /// <summary>
    /// This returns a single FakeMeleePlayer where 334 and 335 return lists of them. The return
    /// type alone separates these shapes.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.FakeMeleePlayer __Gen_Hotfix_Delegate338(object p0, object p1);
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.MeleeInfo> __Gen_Hotfix_Delegate339(object p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate34(object p0, object p1, int p2);
    /// <summary>
    /// The last declaration returns MeleeInfo from an object slot and an int. Delegate 339 returns
    /// a List&lt;MeleeInfo&gt; from the receiver slot alone.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.MeleeInfo __Gen_Hotfix_Delegate340(object p0, int p1);
}
