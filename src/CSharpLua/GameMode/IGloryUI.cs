namespace Game
{
    /// <summary>
    /// 荣耀之战战斗界面
    /// </summary>
    public interface IGloryUI : IGameUI
    {
        /// <summary>
        /// 改变某一方的积分
        /// </summary>
        void ChangeIntergral(int id, int integral);
    }
}
