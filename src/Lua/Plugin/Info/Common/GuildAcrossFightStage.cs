namespace GameClient
{
    /// <summary>
    /// 跨服公会战的比赛日，取值即星期几（0 = 星期日）
    /// </summary>
    public enum GuildAcrossFightStage
    {
        RestDay = 0,        // 休战日
        InitFight1 = 1,     // 初赛第一场
        InitFight2 = 2,     // 初赛第二场
        AgainFight1 = 3,    // 复赛第一场
        AgainFight2 = 4,    // 复赛第二场
        AgainFight3 = 5,    // 复赛第三场
        FinalFight = 6,     // 决赛
    }

    /// <summary>
    /// 跨服公会战晋级阶段
    /// </summary>
    public enum GuildAcrossPromotionStage
    {
        InitFight,
        AgainFight,
        FinalFight,
    }

    /// <summary>
    /// 跨服公会战奖励阶段（Stage 列的整数值）
    /// </summary>
    public enum GuildAcrossFightRewardStage
    {
        First = 1,    // 初赛
        Again = 2,    // 复赛
        Final = 3,    // 决赛
    }

    /// <summary>
    /// 跨服公会战时间段
    /// </summary>
    public enum GuildAcrossFightTimeState
    {
        WaitForSignUp,
        DuringSignUp,
        WaitForFight,
        DuringFight,
        RestTime,
    }

    /// <summary>
    /// 跨服公会战报名/进入状态
    /// </summary>
    public enum GuildAcrossFightState
    {
        None,
        CanSignUp,
        CanEnter,
        Limited,
        Obsolete,
    }
}
