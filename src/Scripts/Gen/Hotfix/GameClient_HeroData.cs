/*
 * Turns one hero row from an SQLite reader into a hero definition and answers unlock and
 * notification questions from the player's stock. The constructor resolves ids through the Client
 * lookup tables for icons, careers, items, rating suits, skills and talents, so those must be
 * loaded first, and it points each found soul stone back at this hero. Unlock members compare the
 * base soul stone count and the player's gold with the rank row chosen by InitRank. NotifyEnabled
 * wires item amount changes to CheckNotify, which feeds CanBeUnlocked into a NotifyMark; most
 * members defer to a static XLua hotfix delegate when one is set.
 */
using XLua;
using System.Collections.Generic;
using UnityEngine;
using XPlugin;
using XPlugin.Data.SQLite;


namespace GameClient
{
    public class HeroData
    {
        /// <summary>
        /// Null until NotifyEnabled is set true; its presence is what NotifyEnabled reports and
        /// what CheckNotify checks before writing to it.
        /// </summary>
        public NotifyMark NotifyMark;
        public int ID;
        public string Name;
        public HeroIcon Icon;
        public string Description;
        public string Story;
        public CareerData Career;
        public int HeroType;
        public SoulStone SoulStone;
        public SoulStone SoulStonePurple;
        public SoulStone SoulStoneOrange;
        public string Prefab;
        public int InitRank;
        /// <summary>
        /// Skills and SkillsUnlockRating are filled in lockstep, so the same index in both refers
        /// to the same skill slot.
        /// </summary>
        public List<SkillData> Skills;
        public List<int> SkillsUnlockRating;
        public List<TalentData> Talents;
        /// <summary>
        /// Each _a, _b, _c triple comes from one pipe-separated column, taken in that order.
        /// </summary>
        public XPlugin.Security.AntiCheatValue.cfloat GoldReward_a;
        public XPlugin.Security.AntiCheatValue.cfloat GoldReward_b;
        public XPlugin.Security.AntiCheatValue.cfloat GoldReward_c;
        public XPlugin.Security.AntiCheatValue.cfloat Life_a;
        public XPlugin.Security.AntiCheatValue.cfloat Life_b;
        public XPlugin.Security.AntiCheatValue.cfloat Life_c;
        public XPlugin.Security.AntiCheatValue.cfloat PAttack_a;
        public XPlugin.Security.AntiCheatValue.cfloat PAttack_b;
        public XPlugin.Security.AntiCheatValue.cfloat PAttack_c;
        public XPlugin.Security.AntiCheatValue.cfloat MAttack_a;
        public XPlugin.Security.AntiCheatValue.cfloat MAttack_b;
        public XPlugin.Security.AntiCheatValue.cfloat MAttack_c;
        public XPlugin.Security.AntiCheatValue.cfloat PArmor_a;
        public XPlugin.Security.AntiCheatValue.cfloat PArmor_b;
        public XPlugin.Security.AntiCheatValue.cfloat PArmor_c;
        public XPlugin.Security.AntiCheatValue.cfloat MArmor_a;
        public XPlugin.Security.AntiCheatValue.cfloat MArmor_b;
        public XPlugin.Security.AntiCheatValue.cfloat MArmor_c;
        public XPlugin.Security.AntiCheatValue.cfloat LifeHealing_a;
        public XPlugin.Security.AntiCheatValue.cfloat LifeHealing_b;
        public XPlugin.Security.AntiCheatValue.cfloat LifeHealing_c;
        public XPlugin.Security.AntiCheatValue.cfloat BaseHatred;
        public XPlugin.Security.AntiCheatValue.cfloat AttackHatred;
        public XPlugin.Security.AntiCheatValue.cfloat PEarnings;
        public XPlugin.Security.AntiCheatValue.cfloat MEarnings;
        public XPlugin.Security.AntiCheatValue.cfloat AttackRange;
        public XPlugin.Security.AntiCheatValue.cfloat MoveSpeed;
        public XPlugin.Security.AntiCheatValue.cfloat AttackRate;
        /// <summary>
        /// Either the entry in Client.Hero.RatingSuits named by the row's RatingsID or, when that
        /// column is null, an empty list, so it is never null after construction.
        /// </summary>
        public SortedList<int, HeroRatingSuit> Ratings;

        public HeroData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
        this.ID = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "ID");
        this.Name = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Name");
        this.Icon = new HeroIcon();
        // The icon content comes from the row, while the frame is one default read from the misc
        // value Hero.DefaultHeroFrame, the same for every hero.
        this.Icon.Content = Client.Icon[XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "HeroIcon")];
        this.Icon.Frame = Client.Icon[Client.System.GetMiscValue<int>("Hero.DefaultHeroFrame")];
        this.Description = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Description");
        this.Story = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Story");
        this.Career = Client.Hero.GetCareer((int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "CareerID"));
        this.HeroType = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "HeroType");
        System.Int32? int_tmp = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "SoulStoneID");
        // A null id leaves the field null, and an id whose item is not a SoulStone also gives null
        // through the as cast. A found stone gets Hero set to this, so if two rows name one stone,
        // it points to whichever hero was constructed last.
        this.SoulStone = int_tmp == null?null:Client.Item[int_tmp.Value] as SoulStone;
        if (this.SoulStone != null)
        {
        this.SoulStone.Hero = this;
        }
        // The purple and orange stones follow the same rule; they are what GetSoulStone returns
        // for ratings 7 and 11.
        System.Int32? int_tmp_1 = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "SoulStonePurpleID");
        this.SoulStonePurple = int_tmp_1 == null?null:Client.Item[int_tmp_1.Value] as SoulStone;
        if (this.SoulStonePurple != null)
        {
        this.SoulStonePurple.Hero = this;
        }
        System.Int32? int_tmp_2 = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "SoulStoneOrangeID");
        this.SoulStoneOrange = int_tmp_2 == null?null:Client.Item[int_tmp_2.Value] as SoulStone;
        if (this.SoulStoneOrange != null)
        {
        this.SoulStoneOrange.Hero = this;
        }
        this.Prefab = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Prefab");
        this.InitRank = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "InitRank");
        System.Int32? int_tmp1 = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "RatingsID");
        if (int_tmp1 != null)
        {
        this.Ratings = Client.Hero.RatingSuits[int_tmp1.Value];
        }
        else
        {
        this.Ratings = new SortedList<int, HeroRatingSuit>();
        }
        // Slots 1 to 4 are always filled, with a missing id becoming Client.Skill.NullSkill; from
        // slot 5 on, the first missing id ends the loop, so extra skills are read only as an
        // unbroken run. Example: Skill5_ID and Skill7_ID set but Skill6_ID null gives five skills,
        // and Skill7 is never read. Skills therefore holds 4 to 8 entries.
        this.Skills = new List<SkillData>(4);
        this.SkillsUnlockRating = new List<int>(4);
        for (int i = 1; i <= 8; i++)
        {
        System.Int32? skill = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "Skill" + i + "_ID");
        SkillData skillData = null;
        if (skill != null)
        {
        skillData = Client.Skill[skill.Value];
        }
        else
        {
        // The break comes before any Add, so for a missing slot above 4 neither list grows.
        if (i > 4) break;
        skillData = Client.Skill.NullSkill;
        }
        this.Skills.Add(skillData);
        // The unlock rating uses 0 as the OptValue fallback and is added for NullSkill slots too,
        // which keeps both lists the same length.
        this.SkillsUnlockRating.Add(XPlugin.Data.SQLite.SqlReaderExt.OptValue<int>(reader, "Skill" + i + "_UnlockRating",0));
        }
        // Exactly three talents are kept, with a missing id becoming Client.Talent.NullTalent, so
        // Talents[0] to Talents[2] always exist.
        this.Talents = new List<TalentData>(3);
        for (int i = 1; i <= 3; i++)
        {
        System.Int32? skill = XPlugin.Data.SQLite.SqlReaderExt.GetNullable<int>(reader, "Talent" + i + "_ID");
        TalentData talentData = null;
        if (skill != null)
        {
        talentData = Client.Talent[skill.Value];
        }
        else
        {
        talentData = Client.Talent.NullTalent;
        }
        this.Talents.Add(talentData);
        }
        // Each of these columns must hold at least three numbers split on '|', taken as _a, _b and
        // _c; e.g. "100|2.5|0" gives 100, 2.5 and 0. Fewer than three parts throws
        // IndexOutOfRangeException, and any part after the third is ignored.
        string[] strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "GoldReward")).Split('|');
        this.GoldReward_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.GoldReward_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.GoldReward_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Life")).Split('|');
        this.Life_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.Life_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.Life_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "PAttack")).Split('|');
        this.PAttack_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.PAttack_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.PAttack_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "MAttack")).Split('|');
        this.MAttack_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.MAttack_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.MAttack_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "PArmor")).Split('|');
        this.PArmor_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.PArmor_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.PArmor_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "MArmor")).Split('|');
        this.MArmor_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.MArmor_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.MArmor_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        strs = ((string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "LifeHealing")).Split('|');
        this.LifeHealing_a = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[0]);
        this.LifeHealing_b = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[1]);
        this.LifeHealing_c = (XPlugin.Security.AntiCheatValue.cfloat)float.Parse(strs[2]);
        // These stats are single values, cast straight to float and wrapped in cfloat with no
        // splitting.
        this.BaseHatred = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "BaseHatred"));
        this.AttackHatred = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "AttackHatred"));
        this.PEarnings = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "PEarnings"));
        this.MEarnings = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "MEarnings"));
        this.AttackRange = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "AttackRange"));
        this.MoveSpeed = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "MoveSpeed"));
        this.AttackRate = (XPlugin.Security.AntiCheatValue.cfloat)((float)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "AttackRate"));
        // The constructor hotfix runs last, so it sees every field already filled from the row and
        // can adjust any of them.
        if (_c__Hotfix0_ctor != null)
        {
            _c__Hotfix0_ctor(this, reader);
        }
        }
        
        
        private static XLua.__Gen_Hotfix_Delegate9 _c__Hotfix0_ctor;
        /// <summary>
        /// Looks up the player's own record for this hero by ID through Client.Me.GetMyHero on each
        /// read; nothing is cached here.
        /// </summary>
        public HeroInfo MyInfo
        {
            get
            {
                if (__Hotfix0_get_MyInfo != null)
                {
                    return  __Hotfix0_get_MyInfo(this);
                }
                else
                {
            return Client.Me.GetMyHero(this.ID);
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate333 __Hotfix0_get_MyInfo;
        /// <summary>
        /// A row with no base soul stone gives false here and 0 from NowSoulStone.
        /// </summary>
        public bool IsHero
        {
            get
            {
                if (__Hotfix0_get_IsHero != null)
                {
                    return  __Hotfix0_get_IsHero(this);
                }
                else
                {
            return this.SoulStone != null;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_get_IsHero;
        /// <summary>
        /// Soul stones are checked before gold, so a player short of both gets NoSoulStone.
        /// Example: with a cost of 10 stones and 500 gold, a player holding 10 stones and 300 gold
        /// gets NoGold, while one holding 5 stones gets NoSoulStone whatever the gold. Gold is cast
        /// to int before the comparison.
        /// </summary>
        public HeroUnlockState GetUnlockState()
        {
            if (__Hotfix0_GetUnlockState != null)
            {
                return  __Hotfix0_GetUnlockState(this);
            }
            else
            {
                
            if (this.NowSoulStone < this.UnlockSoulStoneCost)
            {
                return HeroUnlockState.NoSoulStone;
            }

            if ((int)Client.Me.Gold.Amount < this.UnlockGoldCost)
            {
                return HeroUnlockState.NoGold;
            }

            return HeroUnlockState.CanUnlock;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate390 __Hotfix0_GetUnlockState;
        /// <summary>
        /// True for CanUnlock and NoGold alike, so only the soul stone count decides it; lacking
        /// gold alone still reports true.
        /// </summary>
        public bool CanBeUnlocked
        {
            get
            {
                if (__Hotfix0_get_CanBeUnlocked != null)
                {
                    return  __Hotfix0_get_CanBeUnlocked(this);
                }
                else
                {
            var state = this.GetUnlockState();
            return state == HeroUnlockState.CanUnlock || state == HeroUnlockState.NoGold;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_get_CanBeUnlocked;
        /// <summary>
        /// SoulStoneReward, SoulStoneConvert, UnlockGoldCost and UnlockSoulStoneCost all read the
        /// Client.Hero.Ranks entry at InitRank and cast the value to int.
        /// </summary>
        public int SoulStoneReward
        {
            get
            {
                if (__Hotfix0_get_SoulStoneReward != null)
                {
                    return  __Hotfix0_get_SoulStoneReward(this);
                }
                else
                {
            return (int)Client.Hero.Ranks[this.InitRank].SoulStoneReward;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_SoulStoneReward;
        public int SoulStoneConvert
        {
            get
            {
                if (__Hotfix0_get_SoulStoneConvert != null)
                {
                    return  __Hotfix0_get_SoulStoneConvert(this);
                }
                else
                {
            return (int)Client.Hero.Ranks[this.InitRank].SoulStoneConvert;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_SoulStoneConvert;
        public int NowSoulStone
        {
            get
            {
                if (__Hotfix0_get_NowSoulStone != null)
                {
                    return  __Hotfix0_get_NowSoulStone(this);
                }
                else
                {
            return this.SoulStone != null ? this.SoulStone.NowAmount : 0;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_NowSoulStone;
        /// <summary>
        /// Rating 7 gives the purple stone and 11 the orange one, and every other rating falls
        /// through to the base stone; the first two can be null when their columns were empty.
        /// </summary>
        public SoulStone GetSoulStone(int rating)
        {
            if (__Hotfix0_GetSoulStone != null)
            {
                return  __Hotfix0_GetSoulStone(this,rating);
            }
            else
            {
                
            switch (rating)
            {
                case 7: return this.SoulStonePurple;
                case 11: return this.SoulStoneOrange;
            }
            return this.SoulStone;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate391 __Hotfix0_GetSoulStone;
        public int UnlockGoldCost
        {
            get
            {
                if (__Hotfix0_get_UnlockGoldCost != null)
                {
                    return  __Hotfix0_get_UnlockGoldCost(this);
                }
                else
                {
                            return (int)Client.Hero.Ranks[this.InitRank].UnlockGold;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_UnlockGoldCost;
        public int UnlockSoulStoneCost
        {
            get
            {
                if (__Hotfix0_get_UnlockSoulStoneCost != null)
                {
                    return  __Hotfix0_get_UnlockSoulStoneCost(this);
                }
                else
                {
                            return (int)Client.Hero.Ranks[this.InitRank].UnlockSoulStone;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_get_UnlockSoulStoneCost;
        /// <summary>
        /// The cast to float comes before the division, so 3 stones out of 10 gives 0.3 instead of
        /// integer 0; Clamp01 then caps any surplus, e.g. 15 out of 10 gives 1.
        /// </summary>
        public float UnlockProgress
        {
            get
            {
                if (__Hotfix0_get_UnlockProgress != null)
                {
                    return  __Hotfix0_get_UnlockProgress(this);
                }
                else
                {
                
            var progress = (float) this.NowSoulStone/this.UnlockSoulStoneCost;
            progress = Mathf.Clamp01(progress);
            return progress;
                }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate39 __Hotfix0_get_UnlockProgress;
        /// <summary>
        /// Returns the highest HeroLevel among the rune stones of the suit at that rating, or 0
        /// when the suit has none; e.g. rune stones needing 20, 35 and 30 give 35. The SortedList
        /// indexer throws KeyNotFoundException for a rating missing from Ratings, which is always
        /// the case when Ratings was left empty.
        /// </summary>
        public int GetRatingRequireLevel(int rating)
        {
            if (__Hotfix0_GetRatingRequireLevel != null)
            {
                return  __Hotfix0_GetRatingRequireLevel(this,rating);
            }
            else
            {
                
            var ratingSuit = this.Ratings[rating];
            int level = 0;
            foreach (var runeStone in ratingSuit.RuneStones)
            {
                if (runeStone.HeroLevel > level)
                {
                    level = runeStone.HeroLevel;
                }
            }
            return level;
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate48 __Hotfix0_GetRatingRequireLevel;
        /// <summary>
        /// Builds a fresh HeroInfo for this hero's ID with fixed starting arguments; nothing here
        /// registers it with the player.
        /// </summary>
        public HeroInfo CreateHeroInfo()
        {
            if (__Hotfix0_CreateHeroInfo != null)
            {
                return  __Hotfix0_CreateHeroInfo(this);
            }
            else
            {
                
            return new HeroInfo(this.ID, 1, 1, 1, 0);
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate333 __Hotfix0_CreateHeroInfo;
        public List<ComboSkillData> GetComboSkillDatas()
        {
            if (__Hotfix0_GetComboSkillDatas != null)
            {
                return  __Hotfix0_GetComboSkillDatas(this);
            }
            else
            {
            return Client.Skill.GetComboSkillDatas(this.ID);
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate392 __Hotfix0_GetComboSkillDatas;

        /// <summary>
        /// Backing delegate for OnUpdate; whether it is null when a handler is added decides
        /// whether OnHeroEvent is registered with the event manager.
        /// </summary>
        private System.Action<int, int> onUpdate;

        /// <summary>
        /// 获得英雄、升阶、进阶时通知(旧值，新值)
        /// </summary>
        public event System.Action<int, int> OnUpdate
        {
            // The three system listeners are registered only while onUpdate is null, that is, for
            // the first subscriber. remove only detaches from onUpdate and leaves the system
            // listeners in place, where OnHeroEvent then finds onUpdate null and does nothing.
            add
            {
                if (onUpdate == null)
                {
                    Client.EventMgr.AddSysListener(EventEnum.Hero_GetNewHero, OnHeroEvent);
                    Client.EventMgr.AddSysListener(EventEnum.Hero_UpgradeRank, OnHeroEvent);
                    Client.EventMgr.AddSysListener(EventEnum.Hero_UpgradeRating, OnHeroEvent);
                }
                onUpdate += value;
            }
            remove
            {
                onUpdate -= value;
            }
        }

        /// <summary>
        /// Shared by all three events. args[0] must be a boxed int hero id, and it filters out
        /// other heroes. With more than two args, args[1] and args[2] are passed on, so {ID, 3, 4}
        /// calls onUpdate(3, 4); with two or fewer, both values are 0.
        /// </summary>
        private void OnHeroEvent(EventEnum e, object[] args)
        {
            if (onUpdate != null && (int)args[0] == ID)
            {
                onUpdate(args.Length > 2 ? (int)args[1] : 0, args.Length > 2 ? (int)args[2] : 0);
            }
        }
        /// <summary>
        /// Enabling needs a base soul stone, since it subscribes to SoulStone.OnAmountChange. Both
        /// directions return early when already in the wanted state, so repeated sets do not
        /// subscribe twice.
        /// </summary>
        public bool NotifyEnabled
        {
            get
            {
                if (__Hotfix0_get_NotifyEnabled != null)
                {
                    return  __Hotfix0_get_NotifyEnabled(this);
                }
                else
                {
            return this.NotifyMark != null;
                }
            }
        set
        {
            if (__Hotfix0_set_NotifyEnabled != null)
            {
                __Hotfix0_set_NotifyEnabled(this,value);
            }
            else
            {
                
            if (value)
            {
                if (this.NotifyMark != null) return;
                // The mark is parented under Client.Hero.NotifyMark, then CheckNotify is
                // subscribed to gold and base soul stone amount changes and called once, so the
                // mark starts from the current state instead of waiting for the first change.
                this.NotifyMark = new NotifyMark();
                this.NotifyMark.SetParentNotify(Client.Hero.NotifyMark);

                Client.Item.FindItemByType(ItemType.Gold).OnAmountChange += this.CheckNotify;
                this.SoulStone.OnAmountChange += this.CheckNotify;
                this.CheckNotify();
            }
            else
            {
                if (this.NotifyMark == null) return;
                // Teardown unsubscribes the same two handlers that enabling added, then resets the
                // mark before dropping it.
                Client.Item.FindItemByType(ItemType.Gold).OnAmountChange -= this.CheckNotify;
                this.SoulStone.OnAmountChange -= this.CheckNotify;
                this.NotifyMark.Reset();
                this.NotifyMark = null;
            }
            }
        }
        }
        
        private static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_get_NotifyEnabled;
        
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_set_NotifyEnabled;
        /// <summary>
        /// Sets the mark from CanBeUnlocked, so it turns on once enough soul stones are held even
        /// if gold is short. Without a mark it does nothing, which covers calls that arrive after
        /// NotifyEnabled was turned off.
        /// </summary>
        private void CheckNotify()
        {
            if (__Hotfix0_CheckNotify != null)
            {
                __Hotfix0_CheckNotify(this);
            }
            else
            {
            if (this.NotifyMark != null)
            {
                this.NotifyMark.ChangeNotify(this.CanBeUnlocked);
            }
            }
        }
        
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_CheckNotify;
    }
}
