/*
 * Defines the result codes for artifact enhancing, breakthrough and skill-reset checks. Each enum
 * lists OK first, so OK is its default value.
 */
namespace GameClient
{
    /// <summary>
    /// 神器强化状态
    /// </summary>
    public enum ArtifactIntensifyState
    {
        OK,
        TargetIsMat,
        AlreadyMaxLevel,
        NoMat,
        MatAlreadyUse,
        MatCanNotUse,
        MatNotUsed,
        ExpFull,
        NoGold,
        Fail,
        DoSuccess,
        DoFail,
    }

    /// <summary>
    /// 神器突破状态
    /// </summary>
    public enum ArtifactBreachStatus
    {
        OK,
        IsMat,
        ExpNotFull,
        NoMat,
    }

    /// <summary>
    /// 神器重置技能状态
    /// </summary>
    public enum ArtifactResetSkillStatus
    {
        OK,
        IsMat,
        AllLocked,
        NoLock,
        NoGem,
    }
}
