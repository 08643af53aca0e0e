/*
 * Declares more [HotfixDelegate] signatures for xLua's hotfix routing, mixing object arguments
 * with values such as UI.MenuType, GameClient.GuildOperationState, GameClient.RewardCodeState and
 * GameClient.QuickWordsType. A delegate matches only by its exact parameter order, parameter types
 * and return type, so editing one changes which methods it can carry.
 */
using XLua;
namespace XLua
{
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate74(
        object p0,
        long p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate740(
        object p0,
        UI.MenuType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate741(
        GameClient.GuildOperationState p0);

    
    /// <summary>
    /// GameClient.RewardCodeState is an enum, so p1 can hold any value of its underlying type, not
    /// only a named member; a Lua handler should not assume it always meets a known case.
    /// </summary>
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate742(
        bool p0,
        GameClient.RewardCodeState p1,
        object p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate743(
        bool p0,
        object p1,
        object p2);

    
    [HotfixDelegate]
    public delegate UnityEngine.RenderTexture __Gen_Hotfix_Delegate744(
        object p0,
        int p1,
        int p2);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate745(
        GameClient.ComboSkillIntensifyState p0,
        object p1);

    
    [HotfixDelegate]
    public delegate string __Gen_Hotfix_Delegate746(
        GameClient.ComboSkillIntensifyState p0,
        object p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate747(
        bool p0,
        object p1,
        object p2,
        object p3);

    
    [HotfixDelegate]
    public delegate UI.ChatItem __Gen_Hotfix_Delegate748(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate749(
        GameClient.QuickWordsType p0,
        object p1,
        object p2);
}
