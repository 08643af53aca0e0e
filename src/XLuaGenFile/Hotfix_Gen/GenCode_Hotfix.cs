/*
 * Declares delegate types that xLua uses to bind Lua functions standing in for C# methods, with
 * one delegate for each distinct call shape. Each delegate is marked with HotfixDelegateAttribute,
 * which is how xLua finds them. None of them holds state or needs calls in any order. Most
 * parameters appear as object, while primitives, enums, nullable numbers and Unity structs such as
 * Vector3 keep their own types, so one delegate can serve many methods that take different class
 * types. Return types are spelled out, and the names are sorted as strings, which is why 54 sits
 * between 539 and 540.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 67
#pragma warning disable 649

namespace XLua
{
 /// <summary>
 /// The two object slots fit either an instance method's receiver plus one class-typed argument, or
 /// a static method with two class-typed arguments; the shape alone cannot tell them apart. The
 /// result stays typed as GameClient.ComboSkillInfo, so the caller gets it back without a cast.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate GameClient.ComboSkillInfo __Gen_Hotfix_Delegate538(object p0, object p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.PlayerLevelState __Gen_Hotfix_Delegate539(object p0);
 /// <summary>
 /// Opens the JToken family, numbered 54 through 62, with one delegate per primitive or nullable
 /// argument type. The first parameter is a value type rather than object, so these shapes carry no
 /// receiver and are called with the single value alone.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate54(int p0);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.BuffInfo> __Gen_Hotfix_Delegate540(object p0);
 /// <summary>
 /// Has the same return type as 540 but adds a second object slot. A different argument count
 /// always means a separate delegate, even when the result type is identical.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.BuffInfo> __Gen_Hotfix_Delegate541(object p0, object p1);
 /// <summary>
 /// Returns void, so whatever implements it acts only through side effects. BuffType keeps its own
 /// type in the middle slot, which shows that typed and widened parameters can interleave in
 /// whatever order the target's parameter list has.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate542(object p0, GameClient.BuffType p1, object p2);
 [HotfixDelegateAttribute]
    public delegate GameClient.PlayerLevelData __Gen_Hotfix_Delegate543(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.StaminaBuyState __Gen_Hotfix_Delegate544(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.VIPLevelData __Gen_Hotfix_Delegate545(object p0);
 /// <summary>
 /// The QuickWordsType argument stays typed, so a call passes it directly rather than as object.
 /// The result comes back as a ready list of GameClient.QuickWordsData.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.QuickWordsData> __Gen_Hotfix_Delegate546(object p0, GameClient.QuickWordsType p1);
 /// <summary>
 /// Returns a typed array of GameClient.EventEnum rather than object. The caller can index the
 /// result at once without casting each element.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate GameClient.EventEnum[] __Gen_Hotfix_Delegate547(object p0);
 /// <summary>
 /// The trailing object[] stays an array type instead of collapsing into a single object, so a
 /// variable list of arguments travels as one array reference beside the typed EventEnum.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate548(object p0, GameClient.EventEnum p1, object[] p2);
    /// <summary>
    /// Every slot and the result are object, so this is the most widened shape in the list. Any
    /// method whose three parameters and return are all class-typed can share it.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate object __Gen_Hotfix_Delegate549(object p0, object p1, object p2);
 /// <summary>
 /// Sits after 549 only because names are sorted as strings. It is the long member of the JToken
 /// family that began at 54.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate55(long p0);
 [HotfixDelegateAttribute]
    public delegate System.Type __Gen_Hotfix_Delegate550(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.SystemFunc __Gen_Hotfix_Delegate551(object p0, GameClient.ShopType p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.ShopInfo __Gen_Hotfix_Delegate552(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.ShopInfo __Gen_Hotfix_Delegate553(object p0, GameClient.ShopType p1);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ShopInfo> __Gen_Hotfix_Delegate554(object p0, bool p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.ShopItemData __Gen_Hotfix_Delegate555(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.ShopRefreshState __Gen_Hotfix_Delegate556(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.ShopItemBuyState __Gen_Hotfix_Delegate557(object p0);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<string, object> __Gen_Hotfix_Delegate558(object p0, object[] p1);
 /// <summary>
 /// Five parameters, with two EventEnum values placed between object slots. The typed values stay
 /// in the exact positions they hold in the target's own parameter list.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate559(object p0, object p1, GameClient.EventEnum p2, GameClient.EventEnum p3, object p4);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate56(float p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.SystemFunc __Gen_Hotfix_Delegate560(object p0, object p1);
 [HotfixDelegateAttribute]
    public delegate System.DateTime __Gen_Hotfix_Delegate561(object p0);
 /// <summary>
 /// Returns IEnumerator, so an implementation hands back a whole enumerator object rather than
 /// individual steps. The int and the two object slots are passed before any iteration starts.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate562(object p0, int p1, object p2);
 /// <summary>
 /// Carries an out bool, so any C# implementation must assign p2 on every path before it returns
 /// the string. The language rejects a body that leaves it unassigned.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate563(object p0, object p1, out bool p2);
 [HotfixDelegateAttribute]
    public delegate GameClient.RandomNickName __Gen_Hotfix_Delegate564(object p0);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.ItemInfo> __Gen_Hotfix_Delegate565(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.ExchangeState __Gen_Hotfix_Delegate566(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.GiftPackageState __Gen_Hotfix_Delegate567(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.GrowthFundState __Gen_Hotfix_Delegate568(object p0);
 /// <summary>
 /// Two ints in and an int out, with no object anywhere. A call passes both values and reads the
 /// result without boxing, and the lack of a leading object means there is no receiver.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate569(int p0, int p1);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate57(double p0);
 /// <summary>
 /// Takes no parameters at all, so it has neither a receiver nor arguments. Only the
 /// GameClient.DailyTaskStat result tells it apart from the other parameterless shapes, such as 574
 /// and 575.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate GameClient.DailyTaskStat __Gen_Hotfix_Delegate570();
 [HotfixDelegateAttribute]
    public delegate GameClient.TaskData __Gen_Hotfix_Delegate571(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<GameClient.TaskInfo> __Gen_Hotfix_Delegate572(object p0, GameClient.TaskMode p1);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.IEnumerable<GameClient.TaskInfo> __Gen_Hotfix_Delegate573(object p0);
 [HotfixDelegateAttribute]
    public delegate GameClient.NormalTaskStat __Gen_Hotfix_Delegate574();
 [HotfixDelegateAttribute]
    public delegate GameClient.TaskChecker __Gen_Hotfix_Delegate575();
 /// <summary>
 /// The int in the third slot keeps its type between the object slots. An implementation therefore
 /// gets it as a number while treating p0, p1 and p3 as untyped references.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate GameClient.TaskChecker __Gen_Hotfix_Delegate576(object p0, object p1, int p2, object p3);
 [HotfixDelegateAttribute]
    public delegate System.Reflection.Assembly __Gen_Hotfix_Delegate577(object p0);
 /// <summary>
 /// The nested generic return type, a Dictionary keyed by CareerData holding lists of HeroInfo, is
 /// written out in full. Callers receive the dictionary with both type arguments intact.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<GameClient.CareerData, System.Collections.Generic.List<GameClient.HeroInfo>> __Gen_Hotfix_Delegate578(object p0);
 /// <summary>
 /// Takes a long and an int and returns a string. With no leading object there is no receiver, and
 /// both numbers pass by value.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate string __Gen_Hotfix_Delegate579(long p0, int p1);
 /// <summary>
 /// Takes a nullable bool, so null is a legal argument here and is kept apart from false. It is not
 /// folded into either true or false on the way in.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate58(System.Nullable<bool> p0);
 /// <summary>
 /// A single char in and an int out, with no receiver slot. The char passes by value and is not
 /// widened to object.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate580(char p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate581(object p0, UnityEngine.Vector3 p1);
 /// <summary>
 /// The nested type Game.RimUVMoveCtrl.RUVMinfo keeps its declared type in the middle slot instead
 /// of being widened to object like p0 and p2.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate582(object p0, Game.RimUVMoveCtrl.RUVMinfo p1, object p2);
 [HotfixDelegateAttribute]
    public delegate Game.RimUVMoveCtrl.RUVMinfo __Gen_Hotfix_Delegate583(object p0, object p1);
 [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate584(object p0, object p1, UnityEngine.Vector3 p2);
 /// <summary>
 /// The parameter list matches 586 slot for slot, including the two bools and the float. Only the
 /// float return sets it apart, because the return type is part of each delegate's shape.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate585(object p0, object p1, float p2, object p3, bool p4, bool p5, object p6);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate586(object p0, object p1, float p2, object p3, bool p4, bool p5, object p6);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate587(object p0);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Game.HeroDamageStatis> __Gen_Hotfix_Delegate588(object p0);
 /// <summary>
 /// Eight parameters mix objects, a float and three bools. An implementation has to read them
 /// strictly by position, since the bools are not distinguished in any other way.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate589(object p0, object p1, object p2, float p3, bool p4, bool p5, bool p6, object p7);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate59(System.Nullable<int> p0);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate590(object p0, UnityEngine.Vector3 p1);
 [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate591(object p0, float p1, float p2, object p3, bool p4);
 [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate592(object p0, object p1, bool p2, float p3);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate593(object p0, float p1, float p2);
 [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate594(object p0, object p1, float p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate595(object p0, object p1, float p2, bool p3, bool p4, bool p5, object p6);
 [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate596();
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate597(UnityEngine.Vector3 p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate598(int p0, UnityEngine.Vector3 p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate599(object p0, object p1, int p2, float p3);
 /// <summary>
 /// Returns XPlugin.Common.ErrorCodeType from one object. It pairs with 7, which takes the same
 /// type as its second argument.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate XPlugin.Common.ErrorCodeType __Gen_Hotfix_Delegate6(object p0);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate60(System.Nullable<long> p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate600(int p0, int p1);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterCom __Gen_Hotfix_Delegate601(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate602(int p0, int p1);
 /// <summary>
 /// A Vector3 in and a Vector3 out, with no receiver. Both are structs, so the argument and the
 /// result are copied by value.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate603(UnityEngine.Vector3 p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate604(bool p0, int p1, float p2);
 [HotfixDelegateAttribute]
    public delegate Game.Hero __Gen_Hotfix_Delegate605(int p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate606(int p0, int p1, float p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate607(int p0, float p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate608(int p0, int p1, int p2, int p3);
 /// <summary>
 /// Game.ResObject keeps its declared type as the only parameter. With no leading object the shape
 /// carries no receiver, and it returns a UnityEngine.GameObject.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate609(Game.ResObject p0);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate61(System.Nullable<float> p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate610(UnityEngine.Vector3 p0, object p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate611(object p0, float p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate612(object p0, UnityEngine.Vector3 p1, int p2);
 /// <summary>
 /// Starts a run of GameObject-returning shapes. 613 takes one object, 614 adds a Vector3 and 615
 /// adds a Quaternion, so each extra argument yields its own delegate.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate613(object p0);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate614(object p0, UnityEngine.Vector3 p1);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate615(object p0, UnityEngine.Vector3 p1, UnityEngine.Quaternion p2);
 /// <summary>
 /// Has the same (object, object) parameters as 538 and 560. It is still a separate delegate
 /// because its result is a UnityEngine.GameObject.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate616(object p0, object p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate617(object p0, object p1, bool p2, bool p3, float p4, object p5);
 [HotfixDelegateAttribute]
    public delegate Game.RunePreWarnBase __Gen_Hotfix_Delegate618(object p0, object p1);
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate619(object p0, object p1, bool p2, bool p3, object p4);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JToken __Gen_Hotfix_Delegate62(System.Nullable<double> p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate620(UnityEngine.Vector3 p0, UnityEngine.Vector3 p1, object p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate621(int p0, bool p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterUIShow __Gen_Hotfix_Delegate622(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate623(object p0, int p1, bool p2, bool p3);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate624(int p0, int p1);
 /// <summary>
 /// Returns the same list type as 588 but takes no parameters. The leading object in 588 is the
 /// only thing that separates the two shapes.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Game.HeroDamageStatis> __Gen_Hotfix_Delegate625();
 [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate626(object p0, float p1);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate627(object p0, float p1);
 [HotfixDelegateAttribute]
    public delegate Game.BuffOverlayInfo __Gen_Hotfix_Delegate628(object p0, float p1, float p2, object p3, object p4);
 [HotfixDelegateAttribute]
    public delegate Game.BuffOverlayInfo __Gen_Hotfix_Delegate629(object p0, float p1, object p2, object p3);
 /// <summary>
 /// Two object slots returning System.Reflection.MethodInfo. The result comes back already typed,
 /// so the caller can use it without casting.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Reflection.MethodInfo __Gen_Hotfix_Delegate63(object p0, object p1);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate630(object p0, float p1, object p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate631(object p0, float p1, float p2, object p3);
 /// <summary>
 /// Nine parameters: four floats, a bool and an int among object slots. Arguments have to line up
 /// exactly by position, since several of them share a type.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate632(object p0, object p1, float p2, float p3, float p4, bool p5, float p6, int p7, object p8);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate633(object p0, float p1, float p2, float p3, object p4);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate634(object p0, float p1, object p2, float p3);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate635(object p0, float p1, float p2, UnityEngine.Vector3 p3);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate636(object p0, object p1, float p2, object p3);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate637(object p0, float p1, UnityEngine.Vector3 p2, UnityEngine.Vector3 p3, float p4);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Game.ArenaEnemy> __Gen_Hotfix_Delegate638(object p0, object p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate Game.ArenaEnemy __Gen_Hotfix_Delegate639(UnityEngine.Vector3 p0, UnityEngine.Quaternion p1, object p2);
 /// <summary>
 /// Takes nothing and returns nothing, which makes it the smallest shape in the list. Any
 /// parameterless void method without a receiver fits it.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate64();
 [HotfixDelegateAttribute]
    public delegate Game.ArenaEnemy __Gen_Hotfix_Delegate640(object p0);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Transform __Gen_Hotfix_Delegate641(object p0);
 /// <summary>
 /// From here through 653 each delegate takes one object and returns a different component type.
 /// Since return types stay specific, each distinct result needs its own delegate even though the
 /// argument lists match.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate Game.AIBase __Gen_Hotfix_Delegate642(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.Character __Gen_Hotfix_Delegate643(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterState __Gen_Hotfix_Delegate644(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterAttack __Gen_Hotfix_Delegate645(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterHealth __Gen_Hotfix_Delegate646(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterControl __Gen_Hotfix_Delegate647(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterSkill __Gen_Hotfix_Delegate648(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterBuff __Gen_Hotfix_Delegate649(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate65(object p0, object p1, bool p2, int p3);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterRenderer __Gen_Hotfix_Delegate650(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterIdle __Gen_Hotfix_Delegate651(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterVoice __Gen_Hotfix_Delegate652(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterAI __Gen_Hotfix_Delegate653(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate654(object p0, float p1, bool p2, bool p3, object p4, bool p5, object p6);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate655(object p0, float p1, bool p2, object p3);
 [HotfixDelegateAttribute]
    public delegate Game.SkillBase __Gen_Hotfix_Delegate656(object p0);
 /// <summary>
 /// Takes a typed Game.CharacterUnion value. 658 returns the same dictionary type from an object
 /// instead, and that difference in the argument alone makes them two delegates.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<Game.CharacterUnion, System.Collections.Generic.List<Game.CharacterCom>> __Gen_Hotfix_Delegate657(Game.CharacterUnion p0);
    [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<Game.CharacterUnion, System.Collections.Generic.List<Game.CharacterCom>> __Gen_Hotfix_Delegate658(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.CharacterCom __Gen_Hotfix_Delegate659(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate66(object p0, bool p1);
    /// <summary>
    /// The dictionary parameter is passed by ref, so it keeps its full type rather than becoming
    /// object: a ref slot must match the target variable's type exactly. An implementation may
    /// replace the caller's dictionary outright, not just change its contents.
    /// </summary>
    [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate660(UnityEngine.Vector3 p0, float p1, Game.CharacterUnion p2, ref System.Collections.Generic.Dictionary<Game.CharacterUnion, System.Collections.Generic.List<Game.CharacterCom>> p3);
 /// <summary>
 /// Takes the same first three parameters as 660 but returns the dictionary instead of writing it
 /// through a ref slot. The caller receives whatever instance the implementation returns.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.Dictionary<Game.CharacterUnion, System.Collections.Generic.List<Game.CharacterCom>> __Gen_Hotfix_Delegate661(UnityEngine.Vector3 p0, float p1, Game.CharacterUnion p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate662(object p0, float p1, object p2, bool p3, bool p4, object p5);
 [HotfixDelegateAttribute]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate663(object p0, float p1, object p2, bool p3, bool p4, object p5);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate664(object p0, int p1, UnityEngine.Vector3 p2, bool p3, object p4, object p5);
 /// <summary>
 /// UnityEngine.AnimatorStateInfo is a struct, so it keeps its type and is copied by value. Changes
 /// made inside an implementation do not reach the caller's copy.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate665(object p0, UnityEngine.AnimatorStateInfo p1, object p2);
 /// <summary>
 /// CharacterFSM.State is a nested type outside the Game and GameClient namespaces. It keeps its
 /// declared type, and the bool result comes back directly.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate666(object p0, CharacterFSM.State p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate667(object p0, CharacterFSM.Event p1, object p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate668(object p0, Game.CharacterVoiceType p1);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate669(object p0, Game.CharacterUnion p1);
 /// <summary>
 /// Returns XPlugin.Data.Json.JsonToken, a different type from the JToken of 54 through 62. That
 /// different return is why it gets a delegate of its own.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate XPlugin.Data.Json.JsonToken __Gen_Hotfix_Delegate67(object p0);
 [HotfixDelegateAttribute]
    public delegate bool __Gen_Hotfix_Delegate670(Game.CharacterUnion p0, Game.CharacterUnion p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate671(object p0, Game.CharacterVoiceType p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate Game.Enemy __Gen_Hotfix_Delegate672(UnityEngine.Vector3 p0, UnityEngine.Quaternion p1, object p2);
 [HotfixDelegateAttribute]
    public delegate Game.Enemy __Gen_Hotfix_Delegate673(object p0);
 /// <summary>
 /// The int comes first, so this shape has no receiver. 674 through 679 repeat the pattern for two
 /// result types: an int-led factory, a position-and-rotation factory, and a single-object form.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate Game.FakeMeleeEnemy __Gen_Hotfix_Delegate674(int p0, object p1, object p2, object p3);
 [HotfixDelegateAttribute]
    public delegate Game.FakeMeleeEnemy __Gen_Hotfix_Delegate675(UnityEngine.Vector3 p0, UnityEngine.Quaternion p1, object p2, object p3);
 [HotfixDelegateAttribute]
    public delegate Game.FakeMeleeEnemy __Gen_Hotfix_Delegate676(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.FakeMeleeTeammate __Gen_Hotfix_Delegate677(int p0, object p1, object p2, object p3);
 [HotfixDelegateAttribute]
    public delegate Game.FakeMeleeTeammate __Gen_Hotfix_Delegate678(UnityEngine.Vector3 p0, UnityEngine.Quaternion p1, object p2, object p3);
 [HotfixDelegateAttribute]
    public delegate Game.FakeMeleeTeammate __Gen_Hotfix_Delegate679(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate68(object p0, object p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate680(object p0, object p1);
 [HotfixDelegateAttribute]
    public delegate Game.Hero __Gen_Hotfix_Delegate681(object p0, object p1, int p2);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate682(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate Game.Hero __Gen_Hotfix_Delegate683(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate Game.WorldBossOtherHero __Gen_Hotfix_Delegate684(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate685(UnityEngine.Vector3 p0, UnityEngine.Quaternion p1, object p2);
 [HotfixDelegateAttribute]
    public delegate Game.FakeWorldBoss __Gen_Hotfix_Delegate686(object p0);
 /// <summary>
 /// Returns XPlugin.Security.AntiCheatValue.cint from one object. 688 is the matching clong form,
 /// and it differs only in its return type.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate XPlugin.Security.AntiCheatValue.cint __Gen_Hotfix_Delegate687(object p0);
 [HotfixDelegateAttribute]
    public delegate XPlugin.Security.AntiCheatValue.clong __Gen_Hotfix_Delegate688(object p0);
 /// <summary>
 /// Two longs follow the object slot, and both pass by value. It returns void, so an implementation
 /// acts only through side effects.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate689(object p0, long p1, long p2);
 /// <summary>
 /// Returns a System.IO.TextWriter from one object. The writer is handed back as a reference, so
 /// the caller and the implementation share the same instance.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate System.IO.TextWriter __Gen_Hotfix_Delegate69(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate690(object p0, object p1, object p2, object p3, bool p4);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate691(object p0, GameClient.GameMode p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.GameMode __Gen_Hotfix_Delegate692(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.GameModeBase __Gen_Hotfix_Delegate693(object p0);
 /// <summary>
 /// Takes no parameters and returns Game.GameModeArena. 697, 699, 700, 701, 702 and 704 repeat this
 /// shape, each for a different mode type.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate Game.GameModeArena __Gen_Hotfix_Delegate694();
 [HotfixDelegateAttribute]
    public delegate Game.CharacterSkillSlot __Gen_Hotfix_Delegate695(object p0, object p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate Game.GameModeBase __Gen_Hotfix_Delegate696(object p0, GameClient.GameMode p1);
 [HotfixDelegateAttribute]
    public delegate Game.GameModeCampaign __Gen_Hotfix_Delegate697();
 [HotfixDelegateAttribute]
    public delegate Game.RoadLineDef __Gen_Hotfix_Delegate698(object p0);
 [HotfixDelegateAttribute]
    public delegate Game.GameModeConquest __Gen_Hotfix_Delegate699();
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate7(object p0, XPlugin.Common.ErrorCodeType p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate70(int p0, object p1);
 [HotfixDelegateAttribute]
    public delegate Game.GameModeDefense __Gen_Hotfix_Delegate700();
 [HotfixDelegateAttribute]
    public delegate Game.GameModeFakeWorldBoss __Gen_Hotfix_Delegate701();
 [HotfixDelegateAttribute]
    public delegate Game.GameModeGlory __Gen_Hotfix_Delegate702();
 [HotfixDelegateAttribute]
    public delegate float __Gen_Hotfix_Delegate703(object p0, bool p1);
 [HotfixDelegateAttribute]
    public delegate Game.GameModeMelee __Gen_Hotfix_Delegate704();
 [HotfixDelegateAttribute]
    public delegate Game.HUDProgressBase __Gen_Hotfix_Delegate705(object p0, object p1, object p2, bool p3);
 /// <summary>
 /// UnityEngine.Color is a struct that passes by value after the object slot. The caller's color is
 /// not affected by anything the implementation does with it.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate706(object p0, UnityEngine.Color p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate707(object p0, object p1, int p2, bool p3);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate708(object p0, int p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate Game.DefenseRoadLine __Gen_Hotfix_Delegate709(object p0);
 /// <summary>
 /// Passes a decimal by value with its type intact. It is not converted to float or double on the
 /// way in.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate71(object p0, decimal p1);
 [HotfixDelegateAttribute]
    public delegate Game.DefenseRoadLine __Gen_Hotfix_Delegate710(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<Game.Enemy> __Gen_Hotfix_Delegate711(object p0, object p1);
 /// <summary>
 /// Opens a group, 712 through 719, in which Game.SkillInfo keeps its declared type instead of
 /// being widened to object, whether it comes first or second.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate712(object p0, Game.SkillInfo p1);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.Quaternion __Gen_Hotfix_Delegate713(object p0, Game.SkillInfo p1, UnityEngine.Vector3 p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate714(object p0, Game.SkillInfo p1);
 [HotfixDelegateAttribute]
    public delegate Game.SkillBase __Gen_Hotfix_Delegate715(object p0, Game.SkillInfo p1, bool p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate716(object p0, Game.SkillAffectIndex p1, object p2, bool p3);
 /// <summary>
 /// Has nine parameters with Game.SkillInfo first, so there is no leading object and no receiver. A
 /// Vector3 position and a Quaternion rotation sit among the object slots.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate717(Game.SkillInfo p0, object p1, UnityEngine.Vector3 p2, UnityEngine.Quaternion p3, object p4, object p5, object p6, bool p7, bool p8);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate718(Game.SkillInfo p0, object p1, Game.CharacterUnion p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate719(object p0, Game.SkillInfo p1, object p2);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate72(object p0, float p1);
 /// <summary>
 /// Opens three LayerMask shapes: 720 takes a mask with an object, 721 turns a mask into an int,
 /// and 722 returns a mask from nothing.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate720(object p0, UnityEngine.LayerMask p1);
 [HotfixDelegateAttribute]
    public delegate int __Gen_Hotfix_Delegate721(UnityEngine.LayerMask p0);
 [HotfixDelegateAttribute]
    public delegate UnityEngine.LayerMask __Gen_Hotfix_Delegate722();
 [HotfixDelegateAttribute]
    public delegate UI.RotateItem __Gen_Hotfix_Delegate723(object p0);
 [HotfixDelegateAttribute]
    public delegate System.Collections.Generic.List<UI.RotateItem> __Gen_Hotfix_Delegate724(object p0);
 [HotfixDelegateAttribute]
    public delegate UI.RotateItem __Gen_Hotfix_Delegate725(object p0, int p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate726(bool p0, object p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.ActivityShopInfo __Gen_Hotfix_Delegate727(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate728(object p0, object p1, int p2, UnityEngine.Vector3 p3, UnityEngine.Vector3 p4, object p5);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate729(bool p0, bool p1);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate73(object p0, double p1);
 [HotfixDelegateAttribute]
    public delegate GameClient.ActivityInfo __Gen_Hotfix_Delegate730(object p0);
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate731(object p0, UnityEngine.Vector3 p1, bool p2, object p3);
 /// <summary>
 /// Takes only a GameClient.GiftPackageState, with no receiver slot. It returns void, so an
 /// implementation acts only through side effects.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate void __Gen_Hotfix_Delegate732(GameClient.GiftPackageState p0);
 /// <summary>
 /// Closes the list: one object in and an int array out. The array is returned by reference, so the
 /// caller shares the same instance the implementation produced.
 /// </summary>
 [HotfixDelegateAttribute]
    public delegate int[] __Gen_Hotfix_Delegate733(object p0);
}
