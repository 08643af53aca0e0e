/*
 * Server status values: smooth, new server, full, or under repair.
 */
namespace GameClient
{
    /// <summary>
    /// 服务器状态
    /// </summary>
    public enum ServerState
    {
        Smooth,
        NewServer,
        Full,
        Repairing,
    }
}
