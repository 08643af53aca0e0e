/*
 * Names the battle modes; None comes first, so a default GameMode value is None.
 */
namespace GameClient
{
    /// <summary>
    /// 战斗模式
    /// </summary>
    public enum GameMode
    {
        None,
        Campaign,
        Trial,
        Arena,
        Conquest,
        MeleePVP,
        WorldBoss,
        GuildBoss,
        Glory,
        Mine,
        GuildAcross,
        EvilArena,
        Tutorial,
    }
}
