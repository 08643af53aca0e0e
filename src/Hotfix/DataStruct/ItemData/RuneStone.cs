/*
 * Rune stone item loaded from a database row. The constructor requires a RuneStoneID, reads
 * HeroLevel and parses each stat column, written as "base|plus", into the Extra holders (base) and
 * the Intensify holders (plus). MaxIntensifyLevel reads the intensify table for the stone's
 * rating. GetDescription fills the item's description template with the Extra values, optionally
 * colored.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Text;
using System;


namespace GameClient
{
    public class RuneStone : ItemData
    {
        public int HeroLevel;

        /// <summary>
        /// ExtraAttr and ExtraBuff take the part before '|' in each column; IntensifyAttr and
        /// IntensifyBuff take the part after it.
        /// </summary>
        public PrimaryAttr ExtraAttr;
        public PrimaryAttr IntensifyAttr;

        public ExtraBuff ExtraBuff;
        public ExtraBuff IntensifyBuff;

        public RuneStone(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
            // This local ID hides the inherited ID field, so the error message uses this.ID for
            // the item's own ID.
            int? ID = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "RuneStoneID");
            if (ID == null)
            {
                throw new Exception("Item " + this.ID + " has no RuneStoneID !");
            }
            HeroLevel = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "HeroLevel");
            // All four holders are reset here, so a stat whose column is null keeps the value set
            // from 0f.
            ExtraAttr = 0f;
            IntensifyAttr = 0f;
            ExtraBuff = 0f;
            IntensifyBuff = 0f;
            char[] split = new char[] { '|' };
            ParseValue(reader, "Life", split, ref ExtraAttr.Life, ref IntensifyAttr.Life);
            ParseValue(reader, "PAttack", split, ref ExtraAttr.PAttack, ref IntensifyAttr.PAttack);
            ParseValue(reader, "MAttack", split, ref ExtraAttr.MAttack, ref IntensifyAttr.MAttack);
            ParseValue(reader, "PArmor", split, ref ExtraAttr.PArmor, ref IntensifyAttr.PArmor);
            ParseValue(reader, "MArmor", split, ref ExtraAttr.MArmor, ref IntensifyAttr.MArmor);
            ParseValue(reader, "LifeHealing", split, ref ExtraAttr.LifeHealing, ref IntensifyAttr.LifeHealing);
            ParseValue(reader, "MoveSpeed", split, ref ExtraAttr.MoveSpeed, ref IntensifyAttr.MoveSpeed);
            ParseValue(reader, "AttackRate", split, ref ExtraAttr.AttackRate, ref IntensifyAttr.AttackRate);
            ParseValue(reader, "SkillBoost", split, ref ExtraBuff.SkillBoost, ref IntensifyBuff.SkillBoost);
            ParseValue(reader, "PCritical", split, ref ExtraBuff.PCritical, ref IntensifyBuff.PCritical);
            ParseValue(reader, "MCritical", split, ref ExtraBuff.MCritical, ref IntensifyBuff.MCritical);
            ParseValue(reader, "PVampirism", split, ref ExtraBuff.PVampirism, ref IntensifyBuff.PVampirism);
            ParseValue(reader, "MVampirism", split, ref ExtraBuff.MVampirism, ref IntensifyBuff.MVampirism);
            ParseValue(reader, "Dodge", split, ref ExtraBuff.Dodge, ref IntensifyBuff.Dodge);
        }

        public int MaxIntensifyLevel
        {
            get
            {
                // One less than the entry count for this rating, so 11 entries give a maximum of
                // 10.
                return Client.RuneStone.GetIntensifyData((int)this.Rating).Count - 1;
            }
        }

        public override string GetDescription()
        {
            // Passes no color, so the values appear without tags.
            return GetDescription(string.Empty);
        }
        public string GetDescription(string baseColor)
        {
            string leftColor = string.Empty;
            string rightColor = string.Empty;
            // An empty baseColor leaves both tags empty; otherwise each value is wrapped as "[c]"
            // + baseColor + value + "[-][/c]".
            if (baseColor.Length > 0)
            {
                leftColor = "[c]" + baseColor;
                rightColor = "[-][/c]";
            }
            StringBuilder sb = new StringBuilder(Description);
            // Each #Name# placeholder becomes "+" and the Extra value in "0.#" format, so 12 gives
            // "+12" and 3.5 gives "+3.5". Only the base values appear, not the Intensify parts.
            sb = sb.Replace("#Life#", leftColor + "+" + ExtraAttr.Life.ToString("0.#") + rightColor);
            sb = sb.Replace("#PAttack#", leftColor + "+" + ExtraAttr.PAttack.ToString("0.#") + rightColor);
            sb = sb.Replace("#MAttack#", leftColor + "+" + ExtraAttr.MAttack.ToString("0.#") + rightColor);
            sb = sb.Replace("#PArmor#", leftColor + "+" + ExtraAttr.PArmor.ToString("0.#") + rightColor);
            sb = sb.Replace("#MArmor#", leftColor + "+" + ExtraAttr.MArmor.ToString("0.#") + rightColor);
            sb = sb.Replace("#LifeHealing#", leftColor + "+" + ExtraAttr.LifeHealing.ToString("0.#") + rightColor);
            sb = sb.Replace("#MoveSpeed#", leftColor + "+" + ExtraAttr.MoveSpeed.ToString("0.#") + rightColor);
            sb = sb.Replace("#AttackRate#", leftColor + "+" + ExtraAttr.AttackRate.ToString("0.#") + rightColor);
            // Only SkillBoost gets a "%" sign, placed inside the color tags.
            sb = sb.Replace("#SkillBoost#", leftColor + "+" + ExtraBuff.SkillBoost.ToString("0.#") + "%" + rightColor);
            sb = sb.Replace("#PCritical#", leftColor + "+" + ExtraBuff.PCritical.ToString("0.#") + rightColor);
            sb = sb.Replace("#MCritical#", leftColor + "+" + ExtraBuff.MCritical.ToString("0.#") + rightColor);
            sb = sb.Replace("#PVampirism#", leftColor + "+" + ExtraBuff.PVampirism.ToString("0.#") + rightColor);
            sb = sb.Replace("#MVampirism#", leftColor + "+" + ExtraBuff.MVampirism.ToString("0.#") + rightColor);
            sb = sb.Replace("#Dodge#", leftColor + "+" + ExtraBuff.Dodge.ToString("0.#") + rightColor);
            return sb.ToString();
        }

        private static void ParseValue(Mono.Data.Sqlite.SqliteDataReader reader, string columeName, char[] split, ref XPlugin.Security.AntiCheatValue.cfloat baseValue, ref XPlugin.Security.AntiCheatValue.cfloat plusValue)
        {
            // A null column leaves both values as they were. Otherwise "10|2.5" gives base 10 and
            // plus 2.5, and a value without '|' makes parse[1] throw.
            string value = XPlugin.Data.SQLite.SqlReaderExt.GetNullableString(reader, columeName);
            if (value == null)
            {
                return;
            }
            string[] parse = value.Split(split);
            baseValue = float.Parse(parse[0]);
            plusValue = float.Parse(parse[1]);
        }
    }
}
