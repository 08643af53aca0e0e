namespace Game
{
    /// <summary>
    /// 征服战斗界面
    /// </summary>
    public interface IConquestUI : IGameUI
    {
    }
}
