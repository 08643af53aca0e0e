/*
 * Bundles six anti-cheat float stats read from one database row and gives them stat-by-stat
 * arithmetic, so buffs from several sources can be summed, scaled or removed as one value. The
 * constructor fills each stat with a 0f fallback. The implicit float conversion spreads one number
 * over all six stats, which lets a plain float stand on either side of +, -, * or /. Every
 * operator first checks its own static XLua hotfix delegate and returns that delegate's result
 * instead of running its body, while the constructor calls its delegate after the fields are set.
 */
using XLua;


namespace GameClient
{
    public struct ExtraBuff
    {
        public XPlugin.Security.AntiCheatValue.cfloat SkillBoost;
        public XPlugin.Security.AntiCheatValue.cfloat PCritical;
        public XPlugin.Security.AntiCheatValue.cfloat MCritical;
        public XPlugin.Security.AntiCheatValue.cfloat PVampirism;
        public XPlugin.Security.AntiCheatValue.cfloat MVampirism;
        public XPlugin.Security.AntiCheatValue.cfloat Dodge;

        /// <summary>
        /// Each column goes through OptValue with 0f as the fallback, then an explicit cast to
        /// cfloat. In a struct constructor C# requires every field to be assigned before this is
        /// used, so the hotfix call can only come after all six assignments, and any new field must
        /// be assigned here too.
        /// </summary>
        public ExtraBuff(Mono.Data.Sqlite.SqliteDataReader reader)
        {
        this.SkillBoost = (XPlugin.Security.AntiCheatValue.cfloat)XPlugin.Data.SQLite.SqlReaderExt.OptValue<float>(reader, "SkillBoost", 0f);
        this.PCritical = (XPlugin.Security.AntiCheatValue.cfloat)XPlugin.Data.SQLite.SqlReaderExt.OptValue<float>(reader, "PCritical", 0f);
        this.MCritical = (XPlugin.Security.AntiCheatValue.cfloat)XPlugin.Data.SQLite.SqlReaderExt.OptValue<float>(reader, "MCritical", 0f);
        this.PVampirism = (XPlugin.Security.AntiCheatValue.cfloat)XPlugin.Data.SQLite.SqlReaderExt.OptValue<float>(reader, "PVampirism", 0f);
        this.MVampirism = (XPlugin.Security.AntiCheatValue.cfloat)XPlugin.Data.SQLite.SqlReaderExt.OptValue<float>(reader, "MVampirism", 0f);
        this.Dodge = (XPlugin.Security.AntiCheatValue.cfloat)XPlugin.Data.SQLite.SqlReaderExt.OptValue<float>(reader, "Dodge", 0f);
        if (_c__Hotfix0_ctor != null)
        {
            _c__Hotfix0_ctor(this, reader);
        }
        }
        
        
        private static XLua.__Gen_Hotfix_Delegate389 _c__Hotfix0_ctor;
        /// <summary>
        /// Broadcasts one float to all six stats, e.g. 2f becomes a buff with every stat at 2.
        /// Because this conversion is implicit, buff * 2f compiles against the
        /// ExtraBuff-by-ExtraBuff operator and doubles each stat, and buff + 0f leaves it
        /// unchanged.
        /// </summary>
        public static implicit operator ExtraBuff (float value)
        {
            if (__Hotfix0_op_Implicit != null)
            {
                return  __Hotfix0_op_Implicit(value);
            }
            else
            {
                // The local starts unassigned; definite assignment lets it be returned only once
                // all six fields are written.
                ExtraBuff instance;
        instance.SkillBoost = (XPlugin.Security.AntiCheatValue.cfloat)value;
        instance.PCritical = (XPlugin.Security.AntiCheatValue.cfloat)value;
        instance.MCritical = (XPlugin.Security.AntiCheatValue.cfloat)value;
        instance.PVampirism = (XPlugin.Security.AntiCheatValue.cfloat)value;
        instance.MVampirism = (XPlugin.Security.AntiCheatValue.cfloat)value;
        instance.Dodge = (XPlugin.Security.AntiCheatValue.cfloat)value;
                return instance;
            }
        }
        
        /// <summary>
        /// Each operator has its own delegate field, so each one can be replaced on its own; while
        /// a field is null the built-in body runs.
        /// </summary>
        private static XLua.__Gen_Hotfix_Delegate387 __Hotfix0_op_Implicit;
        /// <summary>
        /// Adds stat by stat, unwrapping each cfloat to float, adding, then wrapping again; e.g.
        /// Dodge 0.05 plus Dodge 0.1 gives 0.15, with the other five stats summed the same way.
        /// </summary>
        public static ExtraBuff operator +(ExtraBuff lhs, ExtraBuff rhs)
        {
            if (__Hotfix0_op_Addition != null)
            {
                return  __Hotfix0_op_Addition(lhs,rhs);
            }
            else
            {
                ExtraBuff instance__;
        instance__.SkillBoost = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.SkillBoost + (float) rhs.SkillBoost);
        instance__.PCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PCritical + (float) rhs.PCritical);
        instance__.MCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MCritical + (float) rhs.MCritical);
        instance__.PVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PVampirism + (float) rhs.PVampirism);
        instance__.MVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MVampirism + (float) rhs.MVampirism);
        instance__.Dodge = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.Dodge + (float) rhs.Dodge);
                return instance__;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate388 __Hotfix0_op_Addition;
        /// <summary>
        /// Subtracts stat by stat, so removing a buff that was added earlier restores each stat up
        /// to float rounding; results below zero are kept, not clamped.
        /// </summary>
        public static ExtraBuff operator -(ExtraBuff lhs, ExtraBuff rhs)
        {
            if (__Hotfix0_op_Subtraction != null)
            {
                return  __Hotfix0_op_Subtraction(lhs,rhs);
            }
            else
            {
                ExtraBuff instance__1;
        instance__1.SkillBoost = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.SkillBoost - (float) rhs.SkillBoost);
        instance__1.PCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PCritical - (float) rhs.PCritical);
        instance__1.MCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MCritical - (float) rhs.MCritical);
        instance__1.PVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PVampirism - (float) rhs.PVampirism);
        instance__1.MVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MVampirism - (float) rhs.MVampirism);
        instance__1.Dodge = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.Dodge - (float) rhs.Dodge);
                return instance__1;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate388 __Hotfix0_op_Subtraction;
        /// <summary>
        /// Multiplies stat by stat, not as a dot product; with the implicit float conversion, buff
        /// * 0.5f halves every stat, e.g. PCritical 0.2 becomes 0.1.
        /// </summary>
        public static ExtraBuff operator *(ExtraBuff lhs, ExtraBuff rhs)
        {
            if (__Hotfix0_op_Multiply != null)
            {
                return  __Hotfix0_op_Multiply(lhs,rhs);
            }
            else
            {
                ExtraBuff instance__2;
        instance__2.SkillBoost = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.SkillBoost * (float) rhs.SkillBoost);
        instance__2.PCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PCritical * (float) rhs.PCritical);
        instance__2.MCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MCritical * (float) rhs.MCritical);
        instance__2.PVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PVampirism * (float) rhs.PVampirism);
        instance__2.MVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MVampirism * (float) rhs.MVampirism);
        instance__2.Dodge = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.Dodge * (float) rhs.Dodge);
                return instance__2;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate388 __Hotfix0_op_Multiply;
        /// <summary>
        /// Divides stat by stat. The float division does not throw when a right-hand stat is zero;
        /// it yields infinity or NaN for that stat, which is then wrapped into cfloat like any
        /// other result.
        /// </summary>
        public static ExtraBuff operator /(ExtraBuff lhs, ExtraBuff rhs)
        {
            if (__Hotfix0_op_Division != null)
            {
                return  __Hotfix0_op_Division(lhs,rhs);
            }
            else
            {
                ExtraBuff instance__3;
        instance__3.SkillBoost = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.SkillBoost / (float) rhs.SkillBoost);
        instance__3.PCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PCritical / (float) rhs.PCritical);
        instance__3.MCritical = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MCritical / (float) rhs.MCritical);
        instance__3.PVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.PVampirism / (float) rhs.PVampirism);
        instance__3.MVampirism = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.MVampirism / (float) rhs.MVampirism);
        instance__3.Dodge = (XPlugin.Security.AntiCheatValue.cfloat)((float)lhs.Dodge / (float) rhs.Dodge);
                return instance__3;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate388 __Hotfix0_op_Division;
    }
}
