namespace Game
{
    /// <summary>
    /// 角色语音，voice 系列连续编号
    /// </summary>
    public enum CharacterVoiceType
    {
        voice1,
        death1,
    }
}
