/*
 * Builds artifact definitions from SQLite rows, looking up icon and rating through Client tables
 * during construction. Five attribute columns each hold a '|'-separated string giving a base
 * value, a plus value and an optional third part. DiscardArtifactData pairs an ArtifactSkillData
 * with an index and a group that defaults to 1.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class ArtifactData
    {
        public int ID;
        public string Name;
        public string Description;
        public SpriteData Icon;
        public string Pic;
        public ArtifactRatingData Rating;
        public bool IsMat;
        public PrimaryAttr BaseAttr = 0;
        public PrimaryAttr PlusAttr = 0;
        public PrimaryAttr HighLight = 0;

        public ArtifactData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            Description = (string)reader.GetValue("Description");
            Icon = Client.Icon[(int)reader.GetValue("Icon")];
            Pic = (string)reader.GetValue("Pic");
            Rating = Client.Artifact.Ratings[(int)reader.GetValue("Rating")];
            IsMat = (bool)reader.GetValue("IsMat");

            // "12.5|3" sets base 12.5 and plus 3; "12.5|3|x" also sets HighLight.Life to 1, since
            // any third part counts. A string with fewer than two parts throws at strs[1].
            string[] strs = ((string)reader.GetValue("Life")).Split('|');
            BaseAttr.Life = float.Parse(strs[0]);
            PlusAttr.Life = float.Parse(strs[1]);
            if (strs.Length >= 3)
                HighLight.Life = 1;
            strs = ((string)reader.GetValue("PAttack")).Split('|');
            BaseAttr.PAttack = float.Parse(strs[0]);
            PlusAttr.PAttack = float.Parse(strs[1]);
            if (strs.Length >= 3)
                HighLight.PAttack = 1;
            strs = ((string)reader.GetValue("MAttack")).Split('|');
            BaseAttr.MAttack = float.Parse(strs[0]);
            PlusAttr.MAttack = float.Parse(strs[1]);
            if (strs.Length >= 3)
                HighLight.MAttack = 1;
            strs = ((string)reader.GetValue("PArmor")).Split('|');
            BaseAttr.PArmor = float.Parse(strs[0]);
            PlusAttr.PArmor = float.Parse(strs[1]);
            if (strs.Length >= 3)
                HighLight.PArmor = 1;
            strs = ((string)reader.GetValue("MArmor")).Split('|');
            BaseAttr.MArmor = float.Parse(strs[0]);
            PlusAttr.MArmor = float.Parse(strs[1]);
            if (strs.Length >= 3)
                HighLight.MArmor = 1;
        }
        /// <summary>
        /// Scans every item for a RewardArtifact whose ItemParam equals this ID, returning the
        /// first match or null.
        /// </summary>
        public ItemData FindRewardData()
        {
            foreach (ItemData info in Client.Item.GetEnumerator())
            {
                if (info.ItemType == ItemType.RewardArtifact && info.ItemParam == ID)
                    return info;
            }
            return null;
        }
    }

    public class DiscardArtifactData
    {
        public int index;
        public int group;
        public ArtifactSkillData data;

        public DiscardArtifactData(int index, ArtifactSkillData data, int group = 1)
        {
            this.index = index;
            this.data = data;
            this.group = group;
        }
    }
}
