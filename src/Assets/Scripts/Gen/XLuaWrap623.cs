/*
 * Declares the rest of the [HotfixDelegate] signatures in this range, through which xLua's hotfix
 * injection calls a Lua function in place of a patched C# method whose parameter and return types
 * match. Names are sorted as strings, so Delegate75 comes after 749 and Delegate8 comes before 80.
 * Many take no arguments and return one game type. Others mix object arguments with enums, Unity
 * structs, SQLite types, JSON values or delegates.
 */
using System;
using System.Collections.Generic;
using XLua;
namespace XLua
{
    /// <summary>
    /// p1 is ulong, so it can carry values above long.MaxValue (9223372036854775807) that
    /// long-typed signatures such as Delegate74 cannot, and it is never negative.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate75(
        object p0,
        ulong p1);

    
    /// <summary>
    /// Delegate749 puts QuickWordsType first, while this one puts an object first and the enum
    /// second; parameter order is part of the signature, so neither can stand in for the other.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate750(
        object p0,
        GameClient.QuickWordsType p1,
        object p2,
        object p3);

    
    /// <summary>
    /// Differs from Delegate739 only in having three floats after the object instead of four, so a
    /// method with four float parameters cannot be routed through this one.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate751(
        object p0,
        float p1,
        float p2,
        float p3);

    
    /// <summary>
    /// Delegates752, 753 and 754 each take one number and return a string, differing only in
    /// whether it is int, float or long; the parameter type alone decides which of them matches a
    /// method.
    /// </summary>
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate752(
        int p0);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate753(
        float p0);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate754(
        long p0);

    
    /// <summary>
    /// Both Vector2 arguments are structs passed by value, so the called function works on copies
    /// and cannot change the caller's vectors.
    /// </summary>
    [HotfixDelegate]
    public delegate float __Gen_Hotfix_Delegate755(
        UnityEngine.Vector2 p0,
        UnityEngine.Vector2 p1);

    
    /// <summary>
    /// The returned Vector2[] may be null or of any length; nothing in the signature ties its
    /// length to p1.
    /// </summary>
    [HotfixDelegate]
    public delegate UnityEngine.Vector2[] __Gen_Hotfix_Delegate756(
        float p0,
        int p1);

    
    [HotfixDelegate]
    public delegate UnityEngine.AnimationCurve __Gen_Hotfix_Delegate757(
        object p0);

    
    /// <summary>
    /// p2 is Nullable&lt;int&gt;, so a caller can pass null; a handler has to check HasValue before
    /// reading Value, which throws InvalidOperationException when empty.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate758(
        object p0,
        object p1,
        System.Nullable<int> p2,
        object p3);

    
    [HotfixDelegate]
    public delegate UIAtlas __Gen_Hotfix_Delegate759(
        object p0);

    
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate76(
        int p0);

    
    /// <summary>
    /// Color holds float channels, normally 0 to 1, while Color32 in Delegate761 holds byte
    /// channels 0 to 255; Color32(255, 128, 0, 255) converts to about Color(1, 0.502, 0, 1), since
    /// 128 / 255 ≈ 0.502.
    /// </summary>
    [HotfixDelegate]
    public delegate UnityEngine.Color __Gen_Hotfix_Delegate760();

    
    [HotfixDelegate]
    public delegate UnityEngine.Color32 __Gen_Hotfix_Delegate761();

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate762(
        bool p0);

    
    /// <summary>
    /// p1 is typed string[] rather than object, so only methods whose second parameter is a string
    /// array match; the array may still be null or empty.
    /// </summary>
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate763(
        object p0,
        string[] p1);

    
    /// <summary>
    /// Delegates764 and 765 both involve Color32 and return string, but 764 takes an object and
    /// then the colour, while 765 takes the colour and then a bool, so they match different
    /// methods.
    /// </summary>
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate764(
        object p0,
        UnityEngine.Color32 p1);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate765(
        UnityEngine.Color32 p0,
        bool p1);

    
    /// <summary>
    /// From here through Delegate814, most signatures take no arguments and return a single game
    /// type, so the Lua side gets nothing from the caller and has to produce the value from its own
    /// state.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.GuildAcrossPlayerInfo __Gen_Hotfix_Delegate766();

    
    [HotfixDelegate]
    public delegate GameClient.PayOrderInfo __Gen_Hotfix_Delegate767();

    
    [HotfixDelegate]
    public delegate GameClient.HeroInfo __Gen_Hotfix_Delegate768();

    
    [HotfixDelegate]
    public delegate GameClient.SkillInfo __Gen_Hotfix_Delegate769();

    
    [HotfixDelegate]
    public delegate char __Gen_Hotfix_Delegate77(
        int p0);

    
    /// <summary>
    /// The return type is plain object, so the caller has to cast the result, and a cast to the
    /// wrong type throws InvalidCastException.
    /// </summary>
    [HotfixDelegate]
    public delegate object __Gen_Hotfix_Delegate770();

    
    [HotfixDelegate]
    public delegate GameClient.HeroRankState __Gen_Hotfix_Delegate771();

    
    [HotfixDelegate]
    public delegate GameClient.HeroRatingState __Gen_Hotfix_Delegate772();

    
    [HotfixDelegate]
    public delegate GameClient.PlayerLevelState __Gen_Hotfix_Delegate773();

    
    /// <summary>
    /// Delegate774 returns a GameClient.ItemClass, and 775 takes one and returns nothing; later
    /// pairs follow the same shape, such as 777/778, 783/784, 787/788, 789/790 and 792/793.
    /// </summary>
    [HotfixDelegate]
    public delegate GameClient.ItemClass __Gen_Hotfix_Delegate774();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate775(
        GameClient.ItemClass p0);

    
    [HotfixDelegate]
    public delegate GameClient.BagItemInfo __Gen_Hotfix_Delegate776();

    
    [HotfixDelegate]
    public delegate UI.FightPrepareClass __Gen_Hotfix_Delegate777();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate778(
        UI.FightPrepareClass p0);

    
    [HotfixDelegate]
    public delegate GameClient.ArenaEnemy __Gen_Hotfix_Delegate779();

    
    /// <summary>
    /// Delegates78 through 83 each take one value (bool, int, long, float, double or object) and
    /// return a JValue; the declared type of that argument alone picks which of the six matches.
    /// </summary>
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JValue __Gen_Hotfix_Delegate78(
        bool p0);

    
    [HotfixDelegate]
    public delegate GameClient.RuneStoneInfo __Gen_Hotfix_Delegate780();

    
    [HotfixDelegate]
    public delegate GameClient.ItemData __Gen_Hotfix_Delegate781();

    
    /// <summary>
    /// The returned System.Action may be null, and invoking a null delegate throws
    /// NullReferenceException, so a caller should check it first or use ?.Invoke().
    /// </summary>
    [HotfixDelegate]
    public delegate System.Action __Gen_Hotfix_Delegate782();

    
    [HotfixDelegate]
    public delegate GameClient.CampaignType __Gen_Hotfix_Delegate783();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate784(
        GameClient.CampaignType p0);

    
    [HotfixDelegate]
    public delegate GameClient.SweepResult __Gen_Hotfix_Delegate785();

    
    [HotfixDelegate]
    public delegate GameClient.SignInData __Gen_Hotfix_Delegate786();

    
    [HotfixDelegate]
    public delegate GameClient.ShopType __Gen_Hotfix_Delegate787();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate788(
        GameClient.ShopType p0);

    
    [HotfixDelegate]
    public delegate GameClient.FriendGiftType __Gen_Hotfix_Delegate789();

    
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JValue __Gen_Hotfix_Delegate79(
        int p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate790(
        GameClient.FriendGiftType p0);

    
    [HotfixDelegate]
    public delegate GameClient.ShopItemInfo __Gen_Hotfix_Delegate791();

    
    [HotfixDelegate]
    public delegate UI.AltarCallType __Gen_Hotfix_Delegate792();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate793(
        UI.AltarCallType p0);

    
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.RewardItemInfo> __Gen_Hotfix_Delegate794();

    
    [HotfixDelegate]
    public delegate GameClient.AltarInfo __Gen_Hotfix_Delegate795();

    
    [HotfixDelegate]
    public delegate GameClient.TaskInfo __Gen_Hotfix_Delegate796();

    
    [HotfixDelegate]
    public delegate GameClient.Mail __Gen_Hotfix_Delegate797();

    
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.BagItemInfo> __Gen_Hotfix_Delegate798();

    
    [HotfixDelegate]
    public delegate UnityEngine.Transform __Gen_Hotfix_Delegate799();

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate8(
        object p0);

    
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JValue __Gen_Hotfix_Delegate80(
        long p0);

    
    [HotfixDelegate]
    public delegate GameClient.EnemyDef __Gen_Hotfix_Delegate800();

    
    [HotfixDelegate]
    public delegate GameClient.TalentInfo __Gen_Hotfix_Delegate801();

    
    [HotfixDelegate]
    public delegate GameClient.BuffInfo __Gen_Hotfix_Delegate802();

    
    [HotfixDelegate]
    public delegate GameClient.GuildPlayer __Gen_Hotfix_Delegate803();

    
    [HotfixDelegate]
    public delegate GameClient.MeleeInfo __Gen_Hotfix_Delegate804();

    
    [HotfixDelegate]
    public delegate GameClient.FakeMeleePlayer __Gen_Hotfix_Delegate805();

    
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.HeroInfo> __Gen_Hotfix_Delegate806();

    
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.SpriteData> __Gen_Hotfix_Delegate807();

    
    /// <summary>
    /// Like Delegate782 this returns a delegate that may be null, but the returned
    /// Action&lt;int&gt; needs an int argument when the caller invokes it.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Action<int> __Gen_Hotfix_Delegate808();

    
    [HotfixDelegate]
    public delegate GameClient.HeroData __Gen_Hotfix_Delegate809();

    
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JValue __Gen_Hotfix_Delegate81(
        float p0);

    
    [HotfixDelegate]
    public delegate GameClient.ItemInfo __Gen_Hotfix_Delegate810();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate811(
        GameClient.RewardCodeState p0);

    
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.HeroData> __Gen_Hotfix_Delegate812();

    
    [HotfixDelegate]
    public delegate GameClient.WorldBossInfo __Gen_Hotfix_Delegate813();

    
    [HotfixDelegate]
    public delegate GameClient.ArtifactInfo __Gen_Hotfix_Delegate814();

    
    /// <summary>
    /// A returned UnityEngine.GameObject may be a destroyed object that compares equal to null
    /// under Unity's overloaded == while still not being a C# null reference.
    /// </summary>
    [HotfixDelegate]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate815(
        object p0,
        object p1,
        object p2);

    
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<UnityEngine.GameObject> __Gen_Hotfix_Delegate816(
        object p0);

    
    [HotfixDelegate]
    public delegate UI.AudioController __Gen_Hotfix_Delegate817();

    
    /// <summary>
    /// Delegates818 and 819 differ only in p1, a UI.AudioName enum in 818 and an object in 819, so
    /// they route different methods that share the trailing bool and UI.AudioState.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate818(
        object p0,
        UI.AudioName p1,
        bool p2,
        UI.AudioState p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate819(
        object p0,
        object p1,
        bool p2,
        UI.AudioState p3);

    
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JValue __Gen_Hotfix_Delegate82(
        double p0);

    
    /// <summary>
    /// Delegates820 to 823 all start with an object and a UI.DialogType and differ in what follows:
    /// a bool, two objects, one object, or six values with an int in the middle.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate820(
        object p0,
        UI.DialogType p1,
        bool p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate821(
        object p0,
        UI.DialogType p1,
        object p2,
        object p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate822(
        object p0,
        UI.DialogType p1,
        object p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate823(
        object p0,
        UI.DialogType p1,
        object p2,
        object p3,
        object p4,
        int p5,
        object p6,
        object p7);

    
    /// <summary>
    /// With nine parameters this is the longest signature in this file; p8 is Unity UI's
    /// InputField.LineType, whose members are SingleLine, MultiLineSubmit and MultiLineNewline.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate824(
        object p0,
        object p1,
        UnityEngine.Vector3 p2,
        UnityEngine.Vector2 p3,
        int p4,
        bool p5,
        object p6,
        int p7,
        UnityEngine.UI.InputField.LineType p8);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate825(
        object p0,
        UI.HelpType p1);

    
    [HotfixDelegate]
    public delegate UI.LoadContainer __Gen_Hotfix_Delegate826(
        object p0,
        object p1);

    
    /// <summary>
    /// Delegates827, 828 and 829 share object and UI.LoadType as their first two parameters and are
    /// told apart by what follows: one object, a bool, or three objects.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate827(
        object p0,
        UI.LoadType p1,
        object p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate828(
        object p0,
        UI.LoadType p1,
        bool p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate829(
        object p0,
        UI.LoadType p1,
        object p2,
        object p3,
        object p4);

    
    [HotfixDelegate]
    public delegate XPlugin.Data.Json.JValue __Gen_Hotfix_Delegate83(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate830(
        object p0,
        bool p1,
        object p2,
        object p3);

    
    [HotfixDelegate]
    public delegate UI.LoadType __Gen_Hotfix_Delegate831(
        object p0);

    
    [HotfixDelegate]
    public delegate UnityEngine.Texture2D __Gen_Hotfix_Delegate832(
        object p0);

    
    /// <summary>
    /// As with Delegate782, the returned Action may be null, but here the caller passes one object
    /// to obtain it.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Action __Gen_Hotfix_Delegate833(
        object p0);

    
    [HotfixDelegate]
    public delegate UI.MainNGUIController __Gen_Hotfix_Delegate834();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate835(
        object p0,
        UI.SceneName p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate836(
        object p0,
        UI.MenuType p1,
        UI.DialogType p2);

    
    /// <summary>
    /// p1 is an array of UI.MainNGUIType enums; it can be null or empty, and each element, being an
    /// enum, can hold values that have no named member.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate837(
        object p0,
        UI.MainNGUIType[] p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate838(
        object p0,
        object p1,
        bool p2,
        bool p3);

    
    [HotfixDelegate]
    public delegate UI.MenuType __Gen_Hotfix_Delegate839(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate84(
        object p0,
        int p1,
        int p2,
        bool p3);

    
    [HotfixDelegate]
    public delegate UI.DialogType __Gen_Hotfix_Delegate840(
        object p0);

    
    [HotfixDelegate]
    public delegate UnityEngine.Object __Gen_Hotfix_Delegate841(
        object p0,
        object p1,
        UI.ListItemName p2);

    
    [HotfixDelegate]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate842(
        object p0,
        object p1,
        object p2,
        UI.ListItemName p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate843(
        object p0,
        UI.UIBackType p1,
        object p2);

    
    /// <summary>
    /// The returned IEnumerator does nothing until the caller calls MoveNext on it, so its work
    /// runs step by step as it is iterated, not when this delegate returns.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.IEnumerator __Gen_Hotfix_Delegate844(
        object p0,
        UI.UIBackType p1,
        GameClient.GameMode p2,
        object p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate845(
        object p0,
        UI.DialogType p1);

    
    [HotfixDelegate]
    public delegate UI.DialogType[] __Gen_Hotfix_Delegate846(
        object p0);

    
    /// <summary>
    /// Takes one UI.MenuType and then five UI.DialogType values in a row; because those five share
    /// a type, swapping any two still fits the signature, so their order is checked by nothing but
    /// the caller.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate847(
        object p0,
        UI.MenuType p1,
        UI.DialogType p2,
        UI.DialogType p3,
        UI.DialogType p4,
        UI.DialogType p5,
        UI.DialogType p6);

    
    /// <summary>
    /// Delegate848 adds a trailing int to the object, UI.MenuType and bool of Delegate849, so a
    /// method with that extra int parameter matches 848 only.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate848(
        object p0,
        UI.MenuType p1,
        bool p2,
        int p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate849(
        object p0,
        UI.MenuType p1,
        bool p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate85(
        int p0);

    
    /// <summary>
    /// Delegates850 to 853 all take an object and a UI.TipType: 851 stops there, 850 adds a bool,
    /// 853 adds two bools, and 852 returns a bool instead of void.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate850(
        object p0,
        UI.TipType p1,
        bool p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate851(
        object p0,
        UI.TipType p1);

    
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate852(
        object p0,
        UI.TipType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate853(
        object p0,
        UI.TipType p1,
        bool p2,
        bool p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate854(
        object p0,
        object p1,
        object p2,
        object p3,
        int p4,
        object p5,
        object p6);

    
    [HotfixDelegate]
    public delegate UI.BuffIcon __Gen_Hotfix_Delegate855(
        object p0,
        UnityEngine.Vector3 p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate856(
        GameClient.PayState p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate857(
        object p0,
        UnityEngine.Vector2 p1,
        int p2);

    
    [HotfixDelegate]
    public delegate UnityEngine.Material __Gen_Hotfix_Delegate858(
        object p0,
        object p1,
        object p2,
        int p3);

    
    /// <summary>
    /// UI.UIEffectDialog.UIAnimationType here and UI.UIEffectListItem.UIAnimationType in
    /// Delegate860 are separate nested enums despite sharing a name, so this delegate and 860 are
    /// not interchangeable.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate859(
        object p0,
        UI.UIEffectDialog.UIAnimationType p1);

    
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate86(
        int p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate860(
        object p0,
        UI.UIEffectListItem.UIAnimationType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate861(
        object p0,
        UI.UIEffectCommon.UIAdminationType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate862(
        GameClient.RuneStoneIntensifyState p0);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate863(
        GameClient.RuneStoneIntensifyState p0);

    
    /// <summary>
    /// DateTime is a struct, so the result can never be null; this signature gives no way to report
    /// a missing value other than a chosen DateTime such as default.
    /// </summary>
    [HotfixDelegate]
    public delegate System.DateTime __Gen_Hotfix_Delegate864(
        object p0,
        long p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate865(
        object p0,
        GameClient.FriendGiftType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate866(
        object p0,
        object p1,
        GameClient.CampaignType p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate867(
        object p0,
        object p1,
        GameClient.CampaignPrepareState p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate868(
        object p0,
        float p1,
        int p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate869(
        GameClient.CampaignEnterState p0);

    
    [HotfixDelegate]
    public delegate UnityEngine.Texture __Gen_Hotfix_Delegate87(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate870(
        object p0,
        GameClient.GuildOperationState p1);

    
    [HotfixDelegate]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate871(
        object p0,
        int p1,
        int p2);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate872(
        object p0,
        int p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate873(
        object p0,
        GameClient.GuildAcrossFightTimeState p1);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate874(
        GameClient.GuildDuty p0,
        bool p1);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate875(
        GameClient.GuildJoinPolicy p0);

    
    /// <summary>
    /// Delegate876 takes GuildOperationState and then an object, while 877 puts an object on each
    /// side of it; 741 covers the enum alone, and 870 covers the enum after an object.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate876(
        GameClient.GuildOperationState p0,
        object p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate877(
        object p0,
        GameClient.GuildOperationState p1,
        object p2);

    
    [HotfixDelegate]
    public delegate UI.HeroListBoard __Gen_Hotfix_Delegate878();

    
    /// <summary>
    /// All five parameters are object, so nothing in the signature tells them apart, and passing
    /// them in the wrong order is not caught at compile time.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate879(
        object p0,
        object p1,
        object p2,
        object p3,
        object p4);

    
    [HotfixDelegate]
    public delegate UnityEngine.Vector2 __Gen_Hotfix_Delegate88(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate880(
        object p0,
        UI.LoginType p1);

    
    [HotfixDelegate]
    public delegate UI.DisplayEntrance __Gen_Hotfix_Delegate881(
        UI.EntranceType p0);

    
    [HotfixDelegate]
    public delegate GameClient.MercenaryInfo __Gen_Hotfix_Delegate882();

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate883(
        bool p0,
        int p1,
        object p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate884(
        object p0,
        bool p1,
        int p2,
        int p3,
        int p4);

    
    /// <summary>
    /// The returned dictionary may be null; reading a missing int key through the indexer throws
    /// KeyNotFoundException, which TryGetValue avoids.
    /// </summary>
    [HotfixDelegate]
    public delegate System.Collections.Generic.Dictionary<int, UI.MineSelectTag> __Gen_Hotfix_Delegate885(
        object p0);

    
    [HotfixDelegate]
    public delegate UI.MineSelectTag __Gen_Hotfix_Delegate886(
        object p0,
        int p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate887(
        object p0,
        GameClient.ItemClass p1);

    
    [HotfixDelegate]
    public delegate Game.CharacterSkillSlot __Gen_Hotfix_Delegate888(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate889(
        object p0,
        long p1,
        object p2,
        object p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate89(
        object p0,
        UnityEngine.Vector2 p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate890(
        object p0,
        bool p1,
        int p2,
        object p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate891(
        object p0,
        UI.UIRankingType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate892(
        object p0,
        bool p1,
        long p2,
        object p3,
        object p4);

    
    [HotfixDelegate]
    public delegate GameClient.ShopInfo __Gen_Hotfix_Delegate893(
        object p0,
        int p1,
        int p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate894(
        object p0,
        UnityEngine.Vector3 p1,
        UnityEngine.Vector3 p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate895(
        object p0,
        object p1,
        UnityEngine.Vector2 p2);

    
    /// <summary>
    /// Takes a Vector3 and returns one; because Vector3 is a struct, the argument arrives as a
    /// copy, and any change reaches the caller only through the return value.
    /// </summary>
    [HotfixDelegate]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate896(
        object p0,
        UnityEngine.Vector3 p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate897(
        object p0,
        UI.TopRightButtonEffect p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate898(
        object p0,
        bool p1,
        int p2);

    
    [HotfixDelegate]
    public delegate UICamera __Gen_Hotfix_Delegate899(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate9(
        object p0,
        object p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate90(
        object p0,
        object p1,
        object p2,
        bool p3);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate900(
        object p0,
        object p1,
        int p2,
        int p3,
        UnityEngine.Vector3 p4,
        UnityEngine.Vector3 p5);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate901(
        object p0,
        object p1,
        UnityEngine.Vector3 p2);

    
    /// <summary>
    /// Color channels are floats and are not clamped when a Color is built, so p1 may carry
    /// components outside 0 to 1.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate902(
        object p0,
        UnityEngine.Color p1,
        float p2);

    
    [HotfixDelegate]
    public delegate bool __Gen_Hotfix_Delegate91(
        object p0,
        object p1,
        object p2);

    
    /// <summary>
    /// A returned SqliteConnection is IDisposable; whoever ends up holding it has to close or
    /// dispose it, or the database file stays open.
    /// </summary>
    [HotfixDelegate]
    public delegate Mono.Data.Sqlite.SqliteConnection __Gen_Hotfix_Delegate92(
        object p0);

    
    /// <summary>
    /// Delegates93 to 96 all return a SqliteDataReader and differ only in how many objects they
    /// take: two, four, six or three. A reader is IDisposable and keeps its statement open until it
    /// is closed, so the receiver has to dispose it.
    /// </summary>
    [HotfixDelegate]
    public delegate Mono.Data.Sqlite.SqliteDataReader __Gen_Hotfix_Delegate93(
        object p0,
        object p1);

    
    [HotfixDelegate]
    public delegate Mono.Data.Sqlite.SqliteDataReader __Gen_Hotfix_Delegate94(
        object p0,
        object p1,
        object p2,
        object p3);

    
    [HotfixDelegate]
    public delegate Mono.Data.Sqlite.SqliteDataReader __Gen_Hotfix_Delegate95(
        object p0,
        object p1,
        object p2,
        object p3,
        object p4,
        object p5);

    
    [HotfixDelegate]
    public delegate Mono.Data.Sqlite.SqliteDataReader __Gen_Hotfix_Delegate96(
        object p0,
        object p1,
        object p2);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate97(
        object p0,
        object p1,
        object p2);

    
    /// <summary>
    /// The byte[] result may be null or empty, and reading index 0 of an empty array throws
    /// IndexOutOfRangeException, so Length needs checking first.
    /// </summary>
    [HotfixDelegate]
    public delegate byte[] __Gen_Hotfix_Delegate98(
        object p0,
        object p1,
        object p2);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate99();
}
