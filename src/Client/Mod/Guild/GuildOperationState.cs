/*
 * Guild enums: operation results, member duties ordered by rank, and join policies.
 */
namespace GameClient
{
    /// <summary>
    /// 公会操作的检查与结果
    /// </summary>
    public enum GuildOperationState
    {
        OK = 0,                 // 成功/检查通过
        /// <summary>
        /// Success, Succ and None are aliases of OK (0), so a switch cannot list them as separate
        /// cases.
        /// </summary>
        Success = OK,
        Succ = OK,
        None = OK,
        /// <summary>
        /// Takes OK + 1 = 1; FAIL is an alias for it, and NetError continues at 2.
        /// </summary>
        Fail,
        FAIL = Fail,
        NetError,
        RequireLevel,
        NoGem,
        AlreadyInGuild,
        NotInGuild,
        NeedGuildInfo,
        NotMyGuild,
        RequireHigherDuty,
        DutyTooHigh,
        AlreadyGotReward,
        AlreadyRequestJoin,
        NotGuildMember,
        ThisIsMe,
        RequestIsDealt,
        NoHigherDuty,
        NoLowerDuty,
        HasOtherMember,
        NeedPrestige,
        AlreadyMaster,
        MasterIsActive,
        NeedCreateGuildFunc,
    }

    /// <summary>
    /// 公会职位，数值越大职位越高（服务器下发 Duty 的整数值）
    /// </summary>
    public enum GuildDuty
    {
        /// <summary>
        /// Higher numbers outrank lower ones, so duties compare as integers, e.g. Elder (2) &lt;
        /// Master (4).
        /// </summary>
        None = 0,          // 非成员
        Member = 1,        // 成员
        Elder = 2,         // 长老
        TempMaster = 3,    // 代理会长
        Master = 4,        // 会长
    }

    /// <summary>
    /// 公会加入方式（连续取值，设置界面按整数循环）
    /// </summary>
    public enum GuildJoinPolicy
    {
        EveryOne = 0,      // 任何人
        NeedAccept = 1,    // 需要审核
        RefuceAll = 2,     // 不可加入
    }
}
