/*
 * Three states numbered from 0, with OK first.
 */
namespace GameClient
{
    /// <summary>
    /// 英雄评价状态
    /// </summary>
    public enum HeroJudgeState
    {
        OK,
        NotHave,
        OverLimitTimes,
    }
}
