/*
 * Holds one entry of the server's alchemy log, built by ModAlchemy.UseAlchemy from [gem cost, gold
 * reward, crit].
 */
namespace GameClient
{
    /// <summary>
    /// 一次炼金的结果：消耗钻石、获得金币、暴击倍数（0为未暴击）
    /// </summary>
    public class AlchemyLog
    {
        public int GemCost;
        public int GoldReward;
        public int Critcal;

        public AlchemyLog(int gemCost, int goldReward, int critcal)
        {
            GemCost = gemCost;
            GoldReward = goldReward;
            Critcal = critcal;
        }
    }
}
