/*
 * Holds an item and an amount gained as a reward, can remember the item it was converted from, and
 * encodes reward lists into server parameters.
 */
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 获得的奖励道具
    /// </summary>
    public class RewardItemInfo : ItemInfo
    {
        /// <summary>
        /// 奖励被转换前的原道具（如已拥有的英雄转换为灵魂石），未转换时为 null
        /// </summary>
        public ItemInfo OriginItem;

        /// <summary>
        /// The constructors only pass through to ItemInfo; OriginItem starts null.
        /// </summary>
        public RewardItemInfo(int itemID, int amount = 0)
            : base(itemID, amount)
        {
        }

        public RewardItemInfo(ItemData data, int amount = 0)
            : base(data, amount)
        {
        }

        public RewardItemInfo(ItemInfo other)
            : base(other)
        {
        }

        /// <summary>
        /// 界面展示获得该奖励时调用（被转换的奖励由原道具处理，如已拥有的英雄展示转换成的灵魂石）
        /// </summary>
        public void OnUIGet()
        {
            (OriginItem != null ? OriginItem.Data : Data).OnUIGet(this);
        }

        /// <summary>
        /// 奖励列表编码为发给服务器的参数：[[道具ID, 数量], ...]
        /// </summary>
        public static JArray EncodeListParam(List<RewardItemInfo> list)
        {
            JArray arr = new JArray();
            foreach (RewardItemInfo info in list)
            {
                // One pair per reward, with the amount cast to int: 3 of item 1001 becomes [1001,
                // 3]. List order is kept.
                arr.Add(new JArray { info.Data.ID, (int)info.Amount });
            }
            return arr;
        }
    }
}
