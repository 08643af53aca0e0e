/*
 * Snapshot of level and experience values. As a struct, it is copied on assignment, so a saved
 * copy keeps the earlier numbers; Reset zeroes all four.
 */
namespace GameClient
{
    /// <summary>
    /// 某一时刻的等级与经验（战斗前记录，结算时与当前值比较）
    /// </summary>
    public struct ExpState
    {
        public int Level;
        public int Exp;
        public int NowLevelExp;
        public int NowLevelMaxExp;

        public void Reset()
        {
            Level = 0;
            Exp = 0;
            NowLevelExp = 0;
            NowLevelMaxExp = 0;
        }
    }
}
