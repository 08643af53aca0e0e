namespace GameClient
{
    /// <summary>
    /// 本地推送的种类，整数值即推送 ID
    /// </summary>
    public enum NotificationType
    {
        Eight_Clock = 200,       // 20点（世界Boss）
        Nine_Clock = 90,         // 9点
        Twelve_Clock = 120,      // 12点
        Eighteen_Clock = 180,    // 18点
        Twenty_one_Clock = 210,  // 21点
        PowerFull = 300,         // 体力回满
        SkillFull = 310,         // 技能点回满
    }
}
