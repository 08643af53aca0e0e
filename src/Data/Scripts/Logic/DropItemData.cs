/*
 * Builds one drop entry from a JSON row by looking up the item by ID, or copies an existing entry
 * field by field.
 */
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 关卡掉落物：道具、产出概率(%)与数量范围
    /// </summary>
    public class DropItemData
    {
        public ItemData Item;
        /// <summary>
        /// Probability is a percentage, as the class summary says, stored as cint.
        /// </summary>
        public cint Probability;
        public int Min;
        public int Max;
        /// <summary>
        /// 是否在关卡信息中展示
        /// </summary>
        public bool IsShow;

        public DropItemData(JObject json)
        {
            Item = Client.Item[json["ID"].AsInt()];
            Probability = json["Probability"].AsInt();
            // Min defaults to 1 and Max defaults to Min, so a row with no range drops exactly 1,
            // and a row with only Min 3 drops exactly 3.
            Min = json["Min"].OptInt(1);
            Max = json["Max"].OptInt(Min);
            IsShow = json["IsShow"].OptBool(false);
        }

        /// <summary>
        /// The copy shares the same ItemData reference; it does not clone the item.
        /// </summary>
        public DropItemData(DropItemData data)
        {
            Item = data.Item;
            Probability = data.Probability;
            Min = data.Min;
            Max = data.Max;
            IsShow = data.IsShow;
        }
    }
}
