/*
 * Holds eight combat attributes as anti-cheat floats and gives them field-by-field arithmetic. An
 * instance is read from an SQLite row, each column taken with a default of 0, or built from one
 * float that fills every field. The +, -, * and / operators pair matching fields only. With the
 * implicit float conversion, a bare number can offset or scale all attributes at once.
 */
using UnityEngine;
using XPlugin.Data.SQLite;
using AVal = XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// As a struct it is copied on assignment, so changing a field on a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct PrimaryAttr
    {
        public AVal.cfloat Life;
        public AVal.cfloat PAttack;
        public AVal.cfloat MAttack;
        public AVal.cfloat PArmor;
        public AVal.cfloat MArmor;
        public AVal.cfloat LifeHealing;
        public AVal.cfloat MoveSpeed;
        public AVal.cfloat AttackRate;


        /// <summary>
        /// Column names match the field names one to one, so a new field needs a matching column
        /// read here.
        /// </summary>
        public PrimaryAttr(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            Life = reader.OptValue<float>("Life", 0);
            PAttack = reader.OptValue<float>("PAttack", 0);
            MAttack = reader.OptValue<float>("MAttack", 0);
            PArmor = reader.OptValue<float>("PArmor", 0);
            MArmor = reader.OptValue<float>("MArmor", 0);
            LifeHealing = reader.OptValue<float>("LifeHealing", 0);
            MoveSpeed = reader.OptValue<float>("MoveSpeed", 0);
            AttackRate = reader.OptValue<float>("AttackRate", 0);
        }

        /// <summary>
        /// Lets a number stand in for a full set. For example, attr * 1.5f becomes attr *
        /// PrimaryAttr(1.5f), multiplying each of the eight fields by 1.5.
        /// </summary>
        public static implicit operator PrimaryAttr(float value)
        {
            return new PrimaryAttr()
            {
                Life = value,
                PAttack = value,
                MAttack = value,
                PArmor = value,
                MArmor = value,
                LifeHealing = value,
                MoveSpeed = value,
                AttackRate = value,
            };
        }

        public static PrimaryAttr operator + (PrimaryAttr lhs, PrimaryAttr rhs)
        {
            // ret is left uninitialised and filled field by field. The compiler accepts the return
            // only because every field is assigned, so a new field must also be assigned in each
            // operator.
            PrimaryAttr ret;
            ret.Life = lhs.Life + rhs.Life;
            ret.PAttack = lhs.PAttack + rhs.PAttack;
            ret.MAttack = lhs.MAttack + rhs.MAttack;
            ret.PArmor = lhs.PArmor + rhs.PArmor;
            ret.MArmor = lhs.MArmor + rhs.MArmor;
            ret.LifeHealing = lhs.LifeHealing + rhs.LifeHealing;
            ret.MoveSpeed = lhs.MoveSpeed + rhs.MoveSpeed;
            ret.AttackRate = lhs.AttackRate + rhs.AttackRate;
            return ret;
        }

        public static PrimaryAttr operator -(PrimaryAttr lhs, PrimaryAttr rhs)
        {
            PrimaryAttr ret;
            ret.Life = lhs.Life - rhs.Life;
            ret.PAttack = lhs.PAttack - rhs.PAttack;
            ret.MAttack = lhs.MAttack - rhs.MAttack;
            ret.PArmor = lhs.PArmor - rhs.PArmor;
            ret.MArmor = lhs.MArmor - rhs.MArmor;
            ret.LifeHealing = lhs.LifeHealing - rhs.LifeHealing;
            ret.MoveSpeed = lhs.MoveSpeed - rhs.MoveSpeed;
            ret.AttackRate = lhs.AttackRate - rhs.AttackRate;
            return ret;
        }

        /// <summary>
        /// Multiplication is per field, not a dot product. For example, Life 100 times Life 1.2
        /// gives 120, and the other fields are multiplied the same way.
        /// </summary>
        public static PrimaryAttr operator *(PrimaryAttr lhs, PrimaryAttr rhs)
        {
            PrimaryAttr ret;
            ret.Life = lhs.Life * rhs.Life;
            ret.PAttack = lhs.PAttack * rhs.PAttack;
            ret.MAttack = lhs.MAttack * rhs.MAttack;
            ret.PArmor = lhs.PArmor * rhs.PArmor;
            ret.MArmor = lhs.MArmor * rhs.MArmor;
            ret.LifeHealing = lhs.LifeHealing * rhs.LifeHealing;
            ret.MoveSpeed = lhs.MoveSpeed * rhs.MoveSpeed;
            ret.AttackRate = lhs.AttackRate * rhs.AttackRate;
            return ret;
        }

        /// <summary>
        /// Each field is divided by its own counterpart. For example, dividing by PrimaryAttr(2)
        /// halves every attribute.
        /// </summary>
        public static PrimaryAttr operator /(PrimaryAttr lhs, PrimaryAttr rhs)
        {
            PrimaryAttr ret;
            ret.Life = lhs.Life / rhs.Life;
            ret.PAttack = lhs.PAttack / rhs.PAttack;
            ret.MAttack = lhs.MAttack / rhs.MAttack;
            ret.PArmor = lhs.PArmor / rhs.PArmor;
            ret.MArmor = lhs.MArmor / rhs.MArmor;
            ret.LifeHealing = lhs.LifeHealing / rhs.LifeHealing;
            ret.MoveSpeed = lhs.MoveSpeed / rhs.MoveSpeed;
            ret.AttackRate = lhs.AttackRate / rhs.AttackRate;
            return ret;
        }
    } // PrimaryAttr
} // namespace GameClient
