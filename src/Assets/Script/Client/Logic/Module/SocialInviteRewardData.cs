/*
 * Builds one invite reward from a table row: the ItemID and Amount columns form the item earned
 * once the invite count reaches the Count column.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 邀请奖励配置：邀请人数达到Count时获得的物品
    /// </summary>
    public class SocialInviteRewardData
    {
        public int ID;
        public int Count;
        public ItemInfo Item;

        public SocialInviteRewardData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Count = (int)reader.GetValue("Count");
            Item = new ItemInfo((int)reader.GetValue("ItemID"), (int)reader.GetValue("Amount"));
        }
    }
}
