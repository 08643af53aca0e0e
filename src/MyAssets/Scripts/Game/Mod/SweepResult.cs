/*
 * Collects a sweep's outcome: the player's experience before it, the rewards of each battle and
 * extra items.
 */
using System.Collections.Generic;

namespace GameClient
{
    public class SweepResult
    {
        /// <summary>
        /// 战斗之前的经验状态
        /// </summary>
        public ExpState MeOldExp;

        /// <summary>
        /// 每次战斗的奖励合集
        /// </summary>
        public List<GameReward> Rewards;

        /// <summary>
        /// 扫荡奖励额外道具
        /// </summary>
        public List<RewardItemInfo> Extra;

        public SweepResult()
        {
            Rewards = new List<GameReward>();
            Extra = new List<RewardItemInfo>();
        }

        public GameReward GetTotalReward()
        {
            // Merges every battle reward into a new GameReward; an empty list gives an empty
            // reward, and Extra is not included.
            var rs = new GameReward();
            foreach (var i in Rewards)
            {
                rs.Add(i);
            }

            return rs;
        }
    }
}
