/*
 * Wraps one mine history entry kept as JSON, turns it into a colour-tagged Chinese sentence, and
 * orders entries with the newest first. A null JSON object is replaced by an empty one, so the
 * optional reads return their defaults.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    public class MineLog : System.IComparable
    {
        protected JObject json;

        public MineLog(JObject json)
        {
            this.json = json ?? new JObject();
        }

        public MineOperationType Type
        {
            get
            {
                return (MineOperationType)json["Type"].AsInt();
            }
        }

        public bool Win
        {
            get
            {
                return json["Win"].OptBool(false);
            }
        }

        public long Time
        {
            get
            {
                return json["Time"].OptLong(0);
            }
        }

        /// <summary>
        /// Each operation type has its own sentence, with a separate wording for win and loss; an
        /// unknown type gives an empty string.
        /// </summary>
        public string GetDescription(string color)
        {
            switch (Type)
            {
                case MineOperationType.Get:
                    return "成功占领" + MineName(color) + "级矿场";
                case MineOperationType.Occupy:
                    return Win ? ("成功占领" + Player(color) + "的" + MineName(color) + "级矿场") : 
                        ("占领" + Player(color) + "的" + MineName(color) + "级矿场失败");
                case MineOperationType.Attack:
                    return Win ? ("成功抢夺" + Player(color) + "的" + MineName(color) + "级矿场，获得" +
                        Count(color) + "个魔晶石") : ("抢夺" + Player(color) + "的" + MineName(color) + "级矿场失败");
                case MineOperationType.Defend:
                    return Win ? ("成功防御" + Player(color) + "的进攻") :
                        ("防御" + Player(color) + "的进攻失败，失去" + Count(color) + "个魔晶石");
                default:
                    return string.Empty;
            }
        }

        protected string Player(string color)
        {
            return AddColor(json["Nickname"].OptString(), color);
        }

        protected string MineName(string color)
        {
            // A missing level falls back to 0, which still looks up Client.Mine.MineDatas[0].
            var lvl = json["Level"].OptInt(0);
            return AddColor(Client.Mine.MineDatas[lvl].Name, color);
        }

        protected string Count(string color)
        {
            var count = json["Count"].OptInt(0);
            return AddColor(count.ToString(), color);
        }

        /// <summary>
        /// Null and empty strings return empty, with no colour tags, so a missing nickname leaves
        /// no markup. Numbers are always wrapped, so a count of 0 gives color + "0" + "[-]".
        /// </summary>
        protected string AddColor(object value, string color)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is string && string.IsNullOrEmpty(value as string))
            {
                return string.Empty;
            }
            return color + value + "[-]";
        }

        public int CompareTo(object obj)
        {
            var log = obj as MineLog;
            if (log == null)
            {
                throw new System.ArgumentException("obj");
            }
            // The comparison is reversed so that sorting puts later Time values first; comparing
            // with anything that is not a MineLog throws ArgumentException.
            return log.Time.CompareTo(this.Time);
        }
    }
}
