/*
 * Wraps a SkillData with a level to provide the effect parameters at that level, a description
 * with its placeholders filled in, and the changes the buff makes to a PrimaryAttr and an
 * ExtraBuff. Construction from JSON or from an ID looks the SkillData up in Client.Skill and ends
 * in the SkillData constructor, which sets level 1. ApplySkillAttr multiplies the passed-in
 * attributes in place for each effect name listed in Data.Prefab.
 */
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class BuffInfo
    {
        public SkillData Data;
        /// <summary>
        /// cint comes from the anti-cheat value namespace; here it is assigned and read like an
        /// int.
        /// </summary>
        public cint Level;

        public BuffInfo(XPlugin.Data.Json.JObject json) : this(Client.Skill[json["ID"].AsInt()])
        {
            // Runs after the chained constructor has set Level to 1, so the JSON level replaces
            // that default.
            Level = json["Level"].AsInt();
        }

        public BuffInfo(int skillID) : this(Client.Skill[skillID])
        {
        }

        public BuffInfo(SkillData data)
        {
            Level = 1;

            Data = data;
        }

        /// <summary>
        /// Virtual so a subclass can supply parameters differently. The base version reads from
        /// Data at the current Level and may return null.
        /// </summary>
        public virtual float? GetEffectParam(int index)
        {
            return Data.GetEffectParam(index, Level);
        }

        public int GetEffectParamCount()
        {
            return Data.GetEffectParamCount();
        }

        public string GetDescription()
        {
            var str = Data.Description;
            var len = Data.EffectParams_a.Count;
            // Placeholders are 1-based while parameters are 0-based, so "#1" takes parameter 0. A
            // null parameter prints as 0, and "0.##" keeps at most two decimals: 12.5 prints as
            // "12.5" and 3.333 as "3.33".
            for (int i = 1; i <= len; ++i)
            {
                var value = GetEffectParam(i - 1);
                if (value == null)
                    value = 0f;
                str = str.Replace("#" + i, value.Value.ToString("0.##"));
            }
            return str;
        }

        public void ApplySkillAttr(ref PrimaryAttr baseAttr, ref ExtraBuff baseBuff)
        {
            // Game skills leave both attribute sets untouched.
            if (Data.IsGameSkill)
                return;
            // Data.Prefab may list several effect names separated by '|'; each is applied in turn
            // with the same first parameter.
            var prefabs = Data.Prefab.Split("|".ToCharArray());
            foreach (var prefab in prefabs)
            {
                // Each multiplier starts from the value converted from 1f. Only the fields named
                // by the case are set to the rate before it is multiplied into the base.
                PrimaryAttr addAttr = 1f;
                ExtraBuff addBuff = 1f;
                float? eff1 = null;
                float? eff1Rate = null;
                // The first parameter is a percentage: 20 gives eff1 0.2 and eff1Rate 1.2.
                eff1 = this.GetEffectParam(0) / (float?)100f;
                eff1Rate = 1 + eff1;
                eff1 = eff1Rate - 1;
                switch (prefab)
                {
                    case "AddAttr":
                        addAttr.Life = eff1Rate.Value;
                        addAttr.PAttack = eff1Rate.Value;
                        addAttr.MAttack = eff1Rate.Value;
                        addAttr.PArmor = eff1Rate.Value;
                        addAttr.MArmor = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddArmor":
                        addAttr.PArmor = eff1Rate.Value;
                        addAttr.MArmor = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddPAttack":
                        addAttr.PAttack = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddMAttack":
                        addAttr.MAttack = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddLife":
                        addAttr.Life = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddPCritical":
                        addBuff.PCritical = eff1Rate.Value;
                        baseBuff *= addBuff;
                        break;
                    case "AddMCritical":
                        addBuff.MCritical = eff1Rate.Value;
                        baseBuff *= addBuff;
                        break;
                    case "AddSkillBoost":
                        // Skill boost is a percentage combined so that the remaining shares
                        // multiply. With SkillBoost 20 and eff1 0.1, (1 - 0.2) * 0.9 = 0.72, so
                        // the new SkillBoost is 28 rather than 30.
                        float newBoost = (1 - baseBuff.SkillBoost / 100.0f) * (1 - eff1.Value);
                        newBoost = (1 - newBoost) * 100;
                        baseBuff.SkillBoost = newBoost;
                        break;
                    case "AddAttackRate":
                        addAttr.AttackRate = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddPArmor":
                        addAttr.PArmor = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddMArmor":
                        addAttr.MArmor = eff1Rate.Value;
                        baseAttr *= addAttr;
                        break;
                    case "AddDodge":
                        addBuff.Dodge = eff1Rate.Value;
                        baseBuff *= addBuff;
                        break;
                    case "AddMVampirism":
                        addBuff.MVampirism = eff1Rate.Value;
                        baseBuff *= addBuff;
                        break;
                    case "AddPVampirism":
                        addBuff.PVampirism = eff1Rate.Value;
                        baseBuff *= addBuff;
                        break;
                    default:
                        break;
                }

            }
        }
    }
}
