/*
 * Wraps one friend gift log entry from server JSON and turns it into a line of colored text. Type,
 * Time and the text parts are read from the JSON on each access, with defaults when keys are
 * missing. CompareTo orders entries newest first.
 */
using System;
using System.Linq;
using XPlugin.Data.Json;

namespace GameClient
{
    public class FriendLog : IComparable
    {
        protected JObject json;

        public FriendLog(JObject json)
        {
            this.json = json ?? new JObject();
        }

        public FriendLogType Type
        {
            get { return json["Self"].OptBool(false) ? FriendLogType.SendFavor : FriendLogType.ReceivedFavor; }
        }
        public long Time
        {
            get { return json["Time"].OptLong(0); }
        }

        /// <summary>
        /// 获取显示文本
        /// </summary>
        public string GetDescription(string color)
        {
            switch (this.Type)
            {
                case FriendLogType.SendFavor: return "我向 " + this.Player(color) + " 赠送了 " + this.Count(color) + " 个 " + this.GiftName(color);
                case FriendLogType.ReceivedFavor: return this.Player(color) + " 向我赠送了 " + this.Count(color) + " 个 " + this.GiftName(color);
            }
            return string.Empty;
        }
        protected string Player(string color)
        {
            return AddColor(json["Player"].OptString(), color);
        }
        protected string Count(string color)
        {
            return AddColor(json["Count"].OptString(), color);
        }
        protected string GiftName(string color)
        {
            // The log's "Type" value is used as the item ID. If no item is found, the gift name is
            // empty.
            ItemData item = Client.Item[json["Type"].OptInt(0)];
            string value = string.Empty;
            if (item != null)
                value = item.Name;
            return AddColor(value, color);
        }
        protected string AddColor(object value, string color)
        {
            // Null or empty values give an empty string with no tags. Otherwise, for example,
            // value 5 and color "ff0000" give "<color=#ff0000>5</color>".
            if (value == null)
                return string.Empty;
            if (value is string && string.IsNullOrEmpty(value as string))
                return string.Empty;
            return "<color=#" + color + ">" + value + "</color>";
        }

        public int CompareTo(object obj)
        {
            FriendLog info = obj as FriendLog;
            if (info == null)
                throw new ArgumentException("Object is not a FriendLog", "obj");
            // Compares the other entry's Time to this one's, which reverses the order so that
            // sorting puts the latest entry first. Null or anything that is not a FriendLog
            // throws.
            return info.Time.CompareTo(this.Time);
        }
    }
}
