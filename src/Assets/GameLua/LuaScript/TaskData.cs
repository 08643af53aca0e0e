/*
 * Holds one task's configuration, built either from a Task table row or from a JSON object with
 * the same field names. ToJson writes it back in that JSON shape. Both constructors pass the
 * Reward value through SetRewardList, so rewards parse the same way from either source. ToJson
 * writes the keys the JSON constructor reads, so a task can be saved and rebuilt.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 任务配置：来自Task表，或活动数据中的任务（同名字段的JSON）；
    /// 奖励为 [[道具ID, 数量], ...]
    /// </summary>
    public class TaskData
    {
        public int ID;
        public string Name;
        public string Description;
        public SpriteData Icon;
        public TaskMode TaskMode;
        public string TaskType;
        public string TaskParam;
        /// <summary>
        /// Stored as cint; ToJson casts it back to int before writing.
        /// </summary>
        public cint TaskGoal;
        public int RequireLevel;
        public List<ItemInfo> RewardList = new List<ItemInfo>();
        public string GotoBtnText;
        public string GotoViewName;
        public string GotoViewArgs;

        public TaskData(SqliteDataReader reader)
        {
            ID = reader.GetValue<int>("ID");
            Name = reader.GetValue<string>("Name");
            Description = reader.GetValue<string>("Description");
            // The Icon column is read as a nullable int and handed straight to the icon lookup.
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            TaskMode = (TaskMode)reader.GetValue<int>("TaskMode");
            TaskType = reader.GetValue<string>("TaskType");
            // A missing TaskParam becomes an empty string here rather than null.
            TaskParam = reader.GetNullableString("TaskParam") ?? string.Empty;
            TaskGoal = reader.GetValue<int>("TaskGoal");
            RequireLevel = reader.OptValue<int>("RequireLevel");
            // If the Reward column parses to null, SetRewardList returns early and RewardList
            // stays empty.
            SetRewardList(JArray.OptParse(reader.GetNullableString("Reward")));
            GotoBtnText = reader.GetNullableString("GotoBtnText");
            GotoViewName = reader.GetNullableString("GotoViewName");
            GotoViewArgs = reader.GetNullableString("GotoViewArgs");
        }

        public TaskData(JObject json)
        {
            ID = json["ID"].AsInt();
            Name = json["Name"].OptString();
            Description = json["Description"].OptString();
            Icon = Client.Icon[json["Icon"].GetInt()];
            TaskMode = (TaskMode)json["TaskMode"].OptInt(0);
            TaskType = json["TaskType"].AsString();
            TaskParam = json["TaskParam"].OptString();
            TaskGoal = json["TaskGoal"].OptInt(0);
            RequireLevel = json["RequireLevel"].OptInt(0);
            SetRewardList(json["Reward"].GetArray());
            GotoBtnText = json["GotoBtnText"].GetString();
            GotoViewName = json["GotoViewName"].GetString();
            GotoViewArgs = json["GotoViewArgs"].GetString();
        }

        /// <summary>
        /// Appends one ItemInfo per entry, reading index 0 as the item ID and index 1 as the
        /// amount. For example, [[1001,5],[1002,1]] adds (1001, 5) and then (1002, 1). Entries are
        /// added after any already in the list rather than replacing them.
        /// </summary>
        protected void SetRewardList(JArray rewards)
        {
            if (rewards == null)
                return;
            foreach (JToken item in rewards)
            {
                RewardList.Add(new ItemInfo(item[0].AsInt(), item[1].AsInt()));
            }
        }

        public JObject ToJson()
        {
            JObject json = new JObject();
            json["ID"] = ID;
            json["Name"] = Name;
            json["Description"] = Description;
            // A missing icon is written as null instead of an ID.
            json["Icon"] = Icon != null ? (int?)Icon.ID : null;
            json["TaskMode"] = (int)TaskMode;
            json["TaskType"] = TaskType;
            json["TaskParam"] = TaskParam;
            json["TaskGoal"] = (int)TaskGoal;
            json["RequireLevel"] = RequireLevel;
            JArray rewards = new JArray();
            foreach (ItemInfo item in RewardList)
            {
                // Each reward becomes a two-element [ID, amount] array, the same layout
                // SetRewardList reads.
                rewards.Add(new JArray { item.Data.ID, (int)item.Amount });
            }
            json["Reward"] = rewards;
            json["GotoBtnText"] = GotoBtnText;
            json["GotoViewName"] = GotoViewName;
            json["GotoViewArgs"] = GotoViewArgs;
            return json;
        }
    }
}
