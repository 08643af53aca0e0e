/*
 * Read-only contract: implementers supply getters for the player, the rank index and the rank
 * text.
 */
namespace GameClient
{
    /// <summary>
    /// 排行榜上的玩家：玩家信息、名次与名次说明
    /// </summary>
    public interface IPlayerLeader
    {
        PlayerInfo Player { get; }

        int RankingIndex { get; }

        string RankingText { get; }
    }
}
