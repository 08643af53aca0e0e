/*
 * Defines the static skill rows read from the database and the per-hero skill instances built on
 * them. SkillData parses one row into fields and splits the UpgradeGoldCost and EffectParam
 * strings into linear coefficients, so a value at level L is a + b × (L − 1). SkillInfo wraps a
 * SkillData for one hero slot and derives the unlock state, level cap, cooldown and gold cost from
 * the hero. An upgrade changes gold, skill points and level locally first, then queues a server
 * pack whose reply overwrites those values. Turning on NotifyEnabled subscribes to skill point,
 * unlock and hero level events, so the notify mark shows whether an upgrade is possible.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using XLua;
using XPlugin.Data.SQLite;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 主角技能数据
    /// </summary>
    public class SkillData
    {
        public int ID;
        public string Name;
        public SpriteData Icon;
        public string Description;
        /// <summary>
        /// maxLevel
        /// </summary>
        public cint MaxLevel;
        /// <summary>
        /// a/b   cost = a + b （level - 1）
        /// </summary>
        public cint UpgradeGoldCost_a, UpgradeGoldCost_b;
        /// <summary>
        /// 秒
        /// </summary>
        public cfloat CDTime;
        /// <summary>
        /// 是否主动技能（false为被动技能）
        /// </summary>
        public bool Initiative;
        /// <summary>
        /// 游戏上场技能
        /// </summary>
        public bool IsGameSkill;
        /// <summary>
        /// 是否显示在游戏时显示在主界面
        /// </summary>
        public bool IsShowInGame;
        public string Prefab;
        /// <summary>
        /// 技能伤害=角色自身面板物攻，apPrefab + PEarnings * max(物攻)
        /// </summary>
        public cfloat PEarnings;
        /// <summary>
        /// 技能伤害=角色自身面板魔攻，apPrefab + MEarnings * max(魔攻)
        /// </summary>
        public cfloat MEarnings;
        /// <summary>
        /// Per-effect coefficients, matched by index: slot i at level L yields EffectParams_a[i] +
        /// EffectParams_b[i] × (L − 1). A null pair marks an empty slot and keeps the later indices
        /// aligned.
        /// </summary>
        public List<cfloat?> EffectParams_a, EffectParams_b;

        public SkillData(SqliteDataReader reader)
        {
            EffectParams_a = new List<cfloat?>();
            EffectParams_b = new List<cfloat?>();
            string[] param;
            // EffectParam is split on '_' into slots, and each slot is split on '|' into its a and
            // b. UpgradeGoldCost uses only the '|' split.
            char[] outterSplit = "_".ToCharArray(), innerSplit = "|".ToCharArray();
            ID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            Description = (string)reader.GetValue("Description");
            MaxLevel = (int)reader.GetValue("MaxLevel");
            // UpgradeGoldCost is stored as "a|b": "100|50" gives a = 100 and b = 50, so the
            // upgrade from level 3 costs 100 + 50 × 2 = 200 gold (see SkillInfo.UpgradeGoldCost).
            param = ((string)reader.GetValue("UpgradeGoldCost")).Split(innerSplit);
            UpgradeGoldCost_a = int.Parse(param[0]);
            UpgradeGoldCost_b = int.Parse(param[1]);
            CDTime = (float)reader.GetValue("CDTime");
            Initiative = (bool)reader.GetValue("Initiative");
            IsGameSkill = (bool)reader.GetValue("IsGameSkill");
            IsShowInGame = (bool)reader.GetValue("IsShowInGame");
            Prefab = (string)reader.GetValue("Prefab");
            PEarnings = (float)reader.GetValue("PEarnings");
            MEarnings = (float)reader.GetValue("MEarnings");
            string p1 = (string)reader.GetValue("EffectParam");
            // Example: "1.5|0.5__2|1" splits into three slots. The empty middle slot adds null to
            // both lists, so GetEffectParam(1) returns null while index 2 still maps to 2|1.
            string[] strValues = p1.Split(outterSplit);
            for (int i = 0; i < strValues.Length; i++)
            {
                // An empty column splits into a single empty string, so the skill gets one null
                // slot and GetEffectParamCount returns 1.
                if (strValues[i] == string.Empty)
                {
                    EffectParams_a.Add(null);
                    EffectParams_b.Add(null);
                    continue;
                }
                param = strValues[i].Split(innerSplit);
                if (param.Length != 2)
                {
                    Debug.LogError("SkillParam incorrect! ID=" + this.ID + " Param=" + p1);
                }
                EffectParams_a.Add(float.Parse(param[0]));
                EffectParams_b.Add(float.Parse(param[1]));
            }
        }
        /// <summary>
        /// Leaves ID at 0, so the result reports IsNullSkill. Its effect lists are empty, so
        /// GetEffectParam returns null for every index.
        /// </summary>
        protected SkillData()
        {
            EffectParams_a = new List<cfloat?>();
            EffectParams_b = new List<cfloat?>();
        }

        #region ======================== methods ========================

        /// <summary>
        /// ID 0 marks the placeholder skill, and SkillInfo.Unlocked is false for it whatever the
        /// hero's rating.
        /// </summary>
        [DoNotGen]
        public bool IsNullSkill { get { return ID == 0; } }

        /// <summary>
        /// 取得第index个技能加成参数的值，不存在的时候返回null
        /// </summary>
        /// <param name="index"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public float? GetEffectParam(int index, int level = 1)
        {
            // An index past the parsed slots returns null instead of reading out of range.
            if (index >= EffectParams_a.Count)
                return null;

            // The level is clamped into 1..MaxLevel before use. With MaxLevel 5, a = 2 and b =
            // 0.5, level 9 is treated as 5 and yields 2 + 0.5 × 4 = 4.
            if (level > MaxLevel)
                level = MaxLevel;
            if (level <= 0)
                level = 1;
            cfloat? param_a = EffectParams_a[index];
            // A null a marks an empty slot. The constructor adds null to both lists together, so
            // checking a alone is enough.
            if (!param_a.HasValue)
                return null;
            return (float)EffectParams_a[index] + (float)EffectParams_b[index] * (level - 1);
        }

        /// <summary>
        /// 返回参数的个数
        /// </summary>
        /// <returns></returns>
        public int GetEffectParamCount()
        {
            return EffectParams_a.Count;
        }

        public static SkillData CreateDefault()
        {
            return new SkillData();
        }
        #endregion
    }

    /// <summary>
    /// 主角技能数据实例
    /// </summary>
    public class SkillInfo : BuffInfo
    {
        /// <summary>
        /// Non-null exactly while NotifyEnabled is on. It is the child mark hung under the hero's
        /// SkillMark.
        /// </summary>
        public NotifyMark NotifyMark;
        public HeroInfo Hero;
        /// <summary>
        /// Slot of this skill within the hero. It selects the entry in SkillsUnlockRating and is
        /// compared with Hero.MainSkill, and slots 2 and 3 get lower level caps (see MaxLevel).
        /// </summary>
        public int Index;

        public SkillInfo(HeroInfo hero, int skillID, int index) : this(hero, Client.Skill[skillID], index) { }
        /// <summary>
        /// Hero may be null. The hero-dependent members then fall back: no CD reduction, unlock
        /// rating 0, never unlocked, and a level cap equal to the current Level.
        /// </summary>
        public SkillInfo(HeroInfo hero, SkillData data, int index = 0)
            : base(data)
        {
            Hero = hero;
            Data = data;
            Index = index;
        }

        /// <summary>
        /// 是否角色的指定主技能
        /// </summary>
        public bool IsMainSkill
        {
            get { return Hero != null ? Index == Hero.MainSkill : false; }
        }

        /// <summary>
        /// 受强化值影响的CD时间
        /// </summary>
        public virtual float CDTime
        {
            // SkillBoost is a percentage. A base of 10 s with SkillBoost 20 gives 10 × (1 − 0.2) =
            // 8 s.
            get { return Data.CDTime * (1 - (Hero != null ? Hero.TotalBuff.SkillBoost / 100.0f : 0)); }
        }

        /// <summary>
        /// 解锁等级
        /// </summary>
        public int UnlockRating
        {
            // The hero rating needed for this slot. Unlocked compares it with Hero.Rating.
            get { return Hero != null ? Hero.Data.SkillsUnlockRating[Index] : 0; }
        }

        /// <summary>
        /// 解锁等级数据
        /// </summary>
        public HeroRatingData UnlockRatingData
        {
            get { return Hero != null ? Client.Hero.Ratings[UnlockRating] : null; }
        }

        public bool Unlocked
        {
            get { return Data.IsNullSkill == false && Hero != null && Hero.Rating >= UnlockRating; }
        }

        public bool NotifyEnabled
        {
            get { return NotifyMark != null; }
            set
            {
                if (value)
                {
                    // Turning on twice does nothing, and turning on without a hero does nothing.
                    // Otherwise it creates the mark, subscribes to the three change sources and
                    // evaluates once, so the mark is correct before any event fires.
                    if (NotifyMark != null)
                        return;
                    if (Hero == null)
                        return;
                    NotifyMark = new NotifyMark();
                    NotifyMark.SetParentNotify(Hero.SkillMark);

                    Client.Hero.SkillPoint.OnChange += CheckNotify;
                    Client.Skill.GetUpgradeFunc().OnUnlocked += CheckNotify;
                    Hero.Level.OnLevelChange += CheckNotify;
                    CheckNotify();
                }
                else
                {
                    if (NotifyMark == null)
                        return;

                    // The same three handlers must be removed here. Otherwise the shared
                    // SkillPoint and upgrade function would keep this instance alive and keep
                    // updating a discarded mark.
                    Client.Hero.SkillPoint.OnChange -= CheckNotify;
                    Client.Skill.GetUpgradeFunc().OnUnlocked -= CheckNotify;
                    Hero.Level.OnLevelChange -= CheckNotify;
                    NotifyMark.Reset();
                    NotifyMark = null;
                }
            }
        }
        /// <summary>
        /// Adapter for subscribed events that pass two ints. The arguments are ignored.
        /// </summary>
        private void CheckNotify(int max, int time)
        {
            CheckNotify();
        }
        private void CheckNotify()
        {
            // The mark lights only when the upgrade function is unlocked and GetUpgradeState
            // reports CanUpgrade.
            if (NotifyEnabled)
                NotifyMark.ChangeNotify(Client.Skill.GetUpgradeFunc().Unlocked && CanUpgrade);
        }

        /// <summary>
        /// 设为角色的指定主技能
        /// </summary>
        /// <param name="onDone"></param>
        public void SetAsMainSkill(Action<bool> onDone)
        {
            // A locked skill reports failure through onDone(false) without contacting the server.
            if (!Unlocked || Hero == null)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            // Sends the hero ID and the slot. MainSkill changes only after the server reports
            // success, so IsMainSkill stays the same until the reply arrives.
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Hero",
                A = "SetMainSkill",
                P = new XPlugin.Data.Json.JArray
                {
                    Hero.Data.ID,
                    Index,
                },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        Hero.MainSkill = Index;
                    }
                },
            });
        }

        /// <summary>
        /// 角色等级对等级上限的影响
        /// </summary>
        public int MaxLevel
        {
            // The cap follows hero level, 20 lower for slot 2 and 40 lower for slot 3, then is
            // clamped to 1..Data.MaxLevel. Hero level 30 gives slot 3 a cap of max(30 − 40, 1) =
            // 1. Hero level 50 gives slot 2 a cap of 30, or Data.MaxLevel if that is smaller.
            // Without a hero the cap equals the current Level, so IsMaxLevel is true.
            get
            {
                if (Hero == null)
                    return Level;
                int maxLevel = Hero.Level;
                if (Index == 2)
                    maxLevel -= 20;
                else if (Index == 3)
                    maxLevel -= 40;
                maxLevel = maxLevel >= 1 ? maxLevel : 1;
                maxLevel = maxLevel <= Data.MaxLevel.Value ? maxLevel : Data.MaxLevel.Value;
                return maxLevel;
            }
        }
        /// <summary>
        /// 达到某技能等级需要的英雄等级
        /// </summary>
        public int GetRequireHeroLevel(int level)
        {
            // Reverses MaxLevel's slot offset after clamping to the data maximum. Skill level 10
            // in slot 2 needs hero level 30. No lower bound of 1 is applied here.
            if (level > Data.MaxLevel)
                level = Data.MaxLevel;
            if (Index == 2)
                level += 20;
            else if (Index == 3)
                level += 40;
            return level;
        }

        public bool IsMaxLevel { get { return Level >= MaxLevel; } }

        public SkillUpgradeState GetUpgradeState()
        {
            // The checks run in this order and the first failure is the one reported. A locked
            // skill reports Locked even if it is also short of gold.
            if (Unlocked == false)
                return SkillUpgradeState.Locked;
            if (IsMaxLevel)
                return SkillUpgradeState.MaxLevel;
            if (Client.Hero.SkillPoint.NowValue == 0)
                return SkillUpgradeState.NoSkillPoint;
            if (Client.Me.Gold.Amount < UpgradeGoldCost)
                return SkillUpgradeState.NoGold;
            return SkillUpgradeState.CanUpgrade;
        }
        public bool CanUpgrade { get { return GetUpgradeState() == SkillUpgradeState.CanUpgrade; } }

        public int UpgradeGoldCost
        {
            get
            {
                // Level 1 costs a, and each further level adds b. With a = 100 and b = 50, Level 3
                // costs 200 for its next upgrade.
                return Data.UpgradeGoldCost_a + ((int)Level - 1) * Data.UpgradeGoldCost_b;
            }
        }

        public void Upgrade(Action<bool> onDone = null)
        {
            if (CanUpgrade == false || Hero == null)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            // Gold, skill point and level change locally before any reply, so the next CanUpgrade
            // check already sees the reduced resources. The server callback later replaces them
            // with the server's values.
            Client.Me.Gold.ChangeAmount(-UpgradeGoldCost);
            Client.Hero.SkillPoint.ChangeValue(-1);
            Level += 1;
            Hero.CalcProperty();
            CheckNotify();

            PackItem pkg = null;

            // Upgrades of the same hero slot are merged. If a matching UpgradeSkill pack has not
            // been sent yet (SendTimes 0), its count in P[2] is incremented instead of queueing
            // another pack. Three upgrades before sending go out as one pack with count 3.
            pkg = WsClient.Ins.Find(pack =>
            {
                return pack.M == "Hero" && pack.A == "UpgradeSkill" && pack.P[0] == Hero.Data.ID && pack.P[1] == Index;
            });
            if (pkg != null && pkg.SendTimes == 0)
            {
                pkg.P[2] = pkg.P[2].AsInt() + 1;
            }else
            {
                // NotAutoSend leaves the new pack queued, which gives later upgrades the chance to
                // merge into it.
                pkg = new PackItem
                {
                    M = "Hero",
                    A = "UpgradeSkill",
                    P = new XPlugin.Data.Json.JArray { Hero.Data.ID, Index, 1 },
                    OnDone = onDone,
                    NotAutoSend = true,
                    CallBack = (pack) =>
                    {
                        if (pack.Success)
                        {
                            // Reply order: new level, gold total, skill point value, and a long
                            // passed to SetValue. The event then reports (int)Level − 1 and Level.
                            Level = pack.Msg[0].AsInt();
                            Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());
                            Client.Hero.SkillPoint.SetValue(pack.Msg[2].AsInt(), pack.Msg[3].AsLong());
                            Hero.CalcProperty();
                            Client.EventMgr.SendEvent(EventEnum.Hero_UpgradeSkill, Hero.Data.ID, Index, (int)Level - 1, (int)Level);
                        }
                    },
                };
                WsClient.Ins.AddPack(pkg);
            }
        }
    }
}
