/*
 * Outcomes of intensifying a combo skill: OK, or the reason it is blocked.
 */
namespace GameClient
{
    /// <summary>
    /// 连携技能强化状态
    /// </summary>
    public enum ComboSkillIntensifyState
    {
        OK,
        Locked,
        AlreadyMaxLevel,
        ExpFull,
        MatNotUsed,
        MatUsedOut,
        NoGold,
    }
}
