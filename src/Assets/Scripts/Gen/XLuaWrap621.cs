/*
 * Declares delegate signatures marked [HotfixDelegate], which xLua's hotfix injection can match by
 * parameter and return types to a patched C# method and use to call its Lua replacement.
 * Parameters typed object take any reference, so one signature can serve several methods whose
 * remaining types agree.
 */
using System.Collections.Generic;
using XLua;
namespace XLua
{
    [HotfixDelegate]
    public delegate System.Collections.Generic.List<GameClient.ArtifactSkillData> __Gen_Hotfix_Delegate734(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate735(
        GameClient.ArtifactIntensifyState p0);

    
    [HotfixDelegate]
    public delegate GameClient.ArtifactSkillData __Gen_Hotfix_Delegate736(
        object p0);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate737(
        object p0,
        UI.EntranceType p1,
        float p2,
        bool p3,
        object p4);

    
    [HotfixDelegate]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate738(
        object p0,
        UI.EntranceType p1);

    
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate739(
        object p0,
        float p1,
        float p2,
        float p3,
        float p4);
}
