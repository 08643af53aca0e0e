namespace GameClient
{
    /// <summary>
    /// 本地推送的种类，整数值即推送 ID
    /// </summary>
    public enum NotificationType
    {
        Eight_Clock = 1,         // 8点
        Nine_Clock = 2,          // 9点
        Twelve_Clock = 3,        // 12点
        Eighteen_Clock = 4,      // 18点
        Twenty_one_Clock = 5,    // 21点
        PowerFull = 6,           // 体力回满
        SkillFull = 7,           // 技能点回满
    }
}
