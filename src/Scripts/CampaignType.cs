namespace GameClient
{
    /// <summary>
    /// 章节类型（ChapterType 列、任务参数中的整数值）
    /// </summary>
    public enum CampaignType
    {
        Normal = 1,    // 普通
        Elite = 2,     // 精英
        Team = 3,      // 公会副本
    }

    /// <summary>
    /// 公会副本的准备状态
    /// </summary>
    public enum CampaignPrepareState
    {
        None,
        NotOpen,
        InPrepare,
        InPlay,
        OK = None,     // 关卡空闲或由自己占用：与 None 同值（StartFightingButton 判 None，EnterPrepare 判 OK）
    }

    /// <summary>
    /// 章节通关状态
    /// </summary>
    public enum ChapterClearState
    {
        NotClear,
        Clear,
        ThreeStar,
        Perfect,
    }
}
