namespace UI
{
    /// <summary>
    /// 私聊页（聊天界面的一个标签页）
    /// </summary>
    public class PersonalChat : ChatBase
    {
    }
}
