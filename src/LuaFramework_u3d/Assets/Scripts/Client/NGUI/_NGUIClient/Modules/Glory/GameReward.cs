/*
 * Accumulates battle rewards: gold, player experience and hero experience as cint values, plus the
 * dropped items. The copy constructor and Add sum or copy these values, and GetDroppedItemsList
 * groups the drops by item ID, so drops [A, B, A] give A an amount of 2 and B an amount of 1.
 */
using System.Collections.Generic;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class GameReward
    {
        public cint GoldReward;
        public cint PlayerExp;
        public cint HeroExp;
        public List<ItemData> DroppedItems;

        public GameReward()
        {
            DroppedItems = new List<ItemData>();
        }

        /// <summary>
        /// The copy gets its own list, so later additions to either reward do not show in the
        /// other, though both refer to the same ItemData objects.
        /// </summary>
        public GameReward(GameReward other)
        {
            DroppedItems = new List<ItemData>();
            GoldReward = other.GoldReward;
            PlayerExp = other.PlayerExp;
            HeroExp = other.HeroExp;
            DroppedItems.AddRange(other.DroppedItems);
        }

        public int DroppedCount
        {
            get { return DroppedItems.Count; }
        }

        public void Reset()
        {
            GoldReward = 0;
            PlayerExp = 0;
            HeroExp = 0;
            DroppedItems.Clear();
        }

        /// <summary>
        /// 获取玩家掉落的物品列表
        /// </summary>
        /// <returns></returns>
        public List<RewardItemInfo> GetDroppedItemsList()
        {
            Dictionary<int, RewardItemInfo> dic = new Dictionary<int, RewardItemInfo>();
            foreach (ItemData item in DroppedItems)
            {
                RewardItemInfo info;
                // TryGetValue leaves info null when this ID has not been seen yet.
                dic.TryGetValue(item.ID, out info);

                if (info == null)
                {
                    // Starts at 0 because the line below counts this drop.
                    info = new RewardItemInfo(item, 0);
                    dic.Add(item.ID, info);
                }

                info.Amount++;
            }

            return new List<RewardItemInfo>(dic.Values);
        }

        /// <summary>
        /// 将其他战斗的奖励加进来
        /// </summary>
        /// <param name="other"></param>
        public void Add(GameReward other)
        {
            // Values are summed as ints and stored back as cint; for example, 100 gold plus 50
            // gives 150.
            GoldReward = (int)GoldReward + (int)other.GoldReward;
            PlayerExp = (int)PlayerExp + (int)other.PlayerExp;
            HeroExp = (int)HeroExp + (int)other.HeroExp;
            DroppedItems.AddRange(other.DroppedItems);
        }
    }
}
