/*
 * Tracks a level and cumulative experience in cint fields and derives per-level progress from the
 * thresholds a subclass gives through GetExpByLevel and MaxLevel. SetExp and AddExp store the new
 * total and raise the level while the total reaches the current threshold. Every level write goes
 * through SetLevel, which raises OnLevelChange only when the value changes.
 */
using System;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 等级经验模型：Exp为累计经验，GetExpByLevel(level)为离开该等级（升到下一级）所需的累计经验
    /// </summary>
    public abstract class LevelModel
    {
        /// <summary>
        /// 等级变化（旧等级，新等级）
        /// </summary>
        public event Action<int, int> OnLevelChange;

        public cint Level;

        public cint Exp;

        public LevelModel(int level, int exp)
        {
            Level = level;
            Exp = exp;
        }

        /// <summary>
        /// 离开该等级所需的累计经验
        /// </summary>
        public abstract int GetExpByLevel(int level);

        public abstract int MaxLevel { get; }

        public virtual int MinLevel
        {
            get { return 1; }
        }

        /// <summary>
        /// 当前等级已获得的经验
        /// </summary>
        public virtual int NowLevelExp
        {
            get
            {
                if (Level <= MinLevel)
                    return Exp;
                // Example: with thresholds 100 for level 1 and 250 for level 2, Exp 180 at level 2
                // gives 180 - 100 = 80.
                return Exp - GetExpByLevel(Level - 1);
            }
        }

        /// <summary>
        /// 当前等级升级所需的经验
        /// </summary>
        public virtual int NowLevelMaxExp
        {
            get
            {
                if (Level <= MinLevel)
                    return GetExpByLevel(Level);
                // With the same thresholds, level 2 needs 250 - 100 = 150.
                return GetExpByLevel(Level) - GetExpByLevel(Level - 1);
            }
        }

        /// <summary>
        /// 升到下一级所需的累计经验
        /// </summary>
        public int NextLevelExp
        {
            get { return GetExpByLevel(Level); }
        }

        public bool IsMaxLevel
        {
            get { return Level >= MaxLevel; }
        }

        /// <summary>
        /// 已到最高等级且经验已满
        /// </summary>
        public bool IsMaxExp
        {
            // Both conditions are needed; reaching MaxLevel alone is not enough.
            get { return IsMaxLevel && Exp >= GetExpByLevel(MaxLevel); }
        }

        /// <summary>
        /// 设置累计经验，按经验升级（不超过最高等级）
        /// </summary>
        public void SetExp(int exp)
        {
            Exp = exp;
            int level = Level;
            // Starting at the current level means experience never lowers the level; with the
            // thresholds above, SetExp(260) from level 1 passes 100 and 250 and reaches at least
            // level 3 if MaxLevel allows, and the loop stops at MaxLevel however large exp is.
            while (level < MaxLevel && exp >= GetExpByLevel(level))
            {
                level++;
            }
            // OnLevelChange fires once with the old and final level, not for each level passed.
            SetLevel(level);
        }

        public void AddExp(int exp)
        {
            SetExp(Exp + exp);
        }

        public void SetLevel(int level)
        {
            int oldLevel = Level;
            Level = level;
            if (oldLevel != level && OnLevelChange != null)
                OnLevelChange(oldLevel, level);
        }

        public void SetValue(int level, int exp)
        {
            // Both values are taken as given, without checking that exp fits the level.
            Exp = exp;
            SetLevel(level);
        }

        public void SetValue(LevelModel other)
        {
            SetValue(other.Level, other.Exp);
        }

        /// <summary>
        /// 记录当前的等级经验状态
        /// </summary>
        public ExpState DumpState()
        {
            ExpState state = new ExpState();
            state.Level = Level;
            state.Exp = Exp;
            // NowLevelExp and NowLevelMaxExp are computed now and stored as numbers, so the state
            // does not follow later changes to the model.
            state.NowLevelExp = NowLevelExp;
            state.NowLevelMaxExp = NowLevelMaxExp;
            return state;
        }

        public static implicit operator int(LevelModel model)
        {
            // Lets a model be used wherever an int level is expected.
            return model.Level;
        }

        public override string ToString()
        {
            return Level.ToString();
        }
    }
}
