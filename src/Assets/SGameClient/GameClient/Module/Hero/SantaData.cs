/*
 * Builds one Christmas-task entry from a table row: the hero with the same ID and up to three
 * rewards. Each reward is an item with two amounts parsed from a "|"-separated string.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 圣诞任务对象
    /// </summary>
    public class SantaData
    {
        /// <summary>
        /// 对应的英雄ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 对应的英雄数据
        /// </summary>
        public HeroData Data;

        /// <summary>
        /// 圣诞任务奖励
        /// </summary>
        public List<SantaReward> Rewards;

        /// <summary>
        /// 圣诞任务构造函数, 读取的同时会查询出对应英雄和对应的奖励信息
        /// </summary>
        /// <param name="reader"></param>
        public SantaData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            ID = reader.GetValue<int>("ID");
            // The row ID also serves as the hero ID.
            Data = Client.Hero[ID];
            Rewards = new List<SantaReward>();

            char[] sep = "|".ToCharArray();
            string[] numList = null;

            for (int i = 1; i <= 3; ++i)
            {
                var itemID = reader.GetNullable<int>("Reward" + i + "_ID");
                SantaReward sr = new SantaReward();

                // A null reward ID skips its slot, so Rewards holds only filled slots, in slot
                // order.
                if (itemID != null)
                {
                    sr.Item = Client.Item[itemID.Value];
                    // The amount text must hold two integers, e.g. "5|10" gives Amount_a 5 and
                    // Amount_b 10; fewer parts or non-numeric text throw.
                    numList = reader.GetValue<string>("Reward" + i + "_Amount").Split(sep);
                    sr.Amount_a = int.Parse(numList[0]);
                    sr.Amount_b = int.Parse(numList[1]);
                    Rewards.Add(sr);
                }
            }
        }
    }
}
