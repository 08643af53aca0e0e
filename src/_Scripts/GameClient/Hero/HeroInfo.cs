using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XLua;
using System.Linq;

namespace GameClient
{
    [Hotfix]
    [LuaCallCSharp]
    public class HeroInfo
    {
        /// <summary>
        /// 英雄信息
        /// </summary>
        public HeroData Data;

        /// <summary>
        /// 红点对象
        /// </summary>
        public NotifyMark NotifyMark;

        /// <summary>
        /// 天赋红点对象
        /// </summary>
        public NotifyMark TalentMark;

        /// <summary>
        /// 技能红点
        /// </summary>
        public NotifyMark SkillMark;

        /// <summary>
        /// 阶级信息
        /// </summary>
        public HeroRank Rank;

        /// <summary>
        /// 等阶信息
        /// </summary>
        public HeroRating Rating;

        /// <summary>
        /// 等级后启用的属性
        /// </summary>
        public HeroLevel Level;

        /// <summary>
        /// 主动技技能等级，1-3，扩展属性，具体使用情况根据业务而定
        /// </summary>
        public int MainSkill;

        /// <summary>
        /// 被动技列表
        /// </summary>
        public List<SkillInfo> Skills;

        /// <summary>
        /// 天赋列表
        /// </summary>
        public List<TalentInfo> Talents;

        /// <summary>
        /// 符石列表
        /// </summary>
        public List<RuneStoneInfo> RuneStones;

        /// <summary>
        /// 基础属性
        /// </summary>
        public PrimaryAttr BaseAttr;

        /// <summary>
        /// 附加属性
        /// </summary>
        public PrimaryAttr PlusAttr;

        /// <summary>
        /// 总属性属性
        /// </summary>
        public PrimaryAttr TotalAttr;

        /// <summary>
        /// 基础附加属性
        /// </summary>
        public ExtraBuff BaseBuff;

        /// <summary>
        /// 附加属性附加属性
        /// </summary>
        public ExtraBuff PlusBuff;

        /// <summary>
        /// 总附加属性
        /// </summary>
        public ExtraBuff TotalBuff;

        /// <summary>
        /// 神兵
        /// </summary>
        public ArtifactInfo Artifact;

        /// <summary>
        /// 神兵额外附加的BUFF
        /// </summary>
        public List<BuffInfo> Buffs;

        /// <summary>
        /// 战斗力
        /// </summary>
        public XPlugin.Security.AntiCheatValue.cint BattlePoint;

        /// <summary>
        /// 构造英雄信息
        /// </summary>
        /// <param name="heroID">英雄编号</param>
        /// <param name="rank">英雄星级</param>
        /// <param name="rating">英雄评级</param>
        /// <param name="level">英雄等级</param>
        /// <param name="exp">英雄经验</param>
        public HeroInfo(int heroID, int rank = 1, int rating = 1, int level = 1, int exp = 0)
        {
            //装载信息集合
            Skills = new List<SkillInfo>(4);
            Talents = new List<TalentInfo>(3);
            RuneStones = new List<RuneStoneInfo>(6);
            //获取配置对象
            Data = Client.Hero[heroID];
            if (Data == null)
            {
                Debug.LogError("Can not find hero with ID: " + heroID);
                return;
            }
            //阶级信息
            Rank = new HeroRank(this, rank > Data.InitRank ? rank : Data.InitRank);
            //等阶信息
            Rating = new HeroRating(this, rating);
            //等级信息
            Level = new HeroLevel(level, exp);
            Level.OnLevelChange += OnLevelChange;

            //统一把技能信息填充完
            for (int i = 0; i < Data.Skills.Count; i++)
            {
                var skill = new SkillInfo(this, Data.Skills[i], i);
                Skills.Add(skill);
            }
            //待补齐天赋
            for (int i = 0; i < Data.Talents.Count; i++)
            {
                var talent = new TalentInfo(this, Data.Talents[i], i);
                //校正等级
                talent.CheckLevel();
                //添加到配置中
                Talents.Add(talent);
            }

            if (Data.Ratings.ContainsKey(rating))
            {
                var ratingSuit = Data.Ratings[Rating];
                for (int i = 0; i < ratingSuit.RuneStones.Count; i++)
                {
                    var stone = new RuneStoneInfo(this, ratingSuit.RuneStones[i], i);
                    //添加到配置中
                    RuneStones.Add(stone);
                    //自己监听自己等级，用于数值变更
                    stone.Level.OnLevelChange += OnRuneStoneLevelChange;
                }
            }
            CalcProperty();
        }

        /// <summary>
        /// 构造英雄信息
        /// </summary>
        /// <param name="json">英雄Json数据</param>
        public HeroInfo(JObject json) : this(
            json["ID"].GetInt() == null ? json["HeroID"].AsInt() : json["ID"].AsInt(),
            json["Rank"].AsInt(),
            json["Rating"].AsInt(),
            json["Level"].AsInt(),
            json["Exp"].OptInt()
        )
        {
            if (Data == null)
            {
                return;
            }
            MainSkill = json["MainSkill"].OptInt();
            //逐项解析技能信息
            var skillsInfo = json["Skill"].GetArray() == null ? json["SkillsLevel"].AsArray() : json["Skill"].AsArray();
            for (int i = 0; i < Data.Skills.Count; i++)
            {
                Skills[i].Level = skillsInfo[i].OptInt(1);
            }
            //解析符石信息
            var stonesInfo = json["Equip"].GetArray() == null ? json["RuneStones"].AsArray() : json["Equip"].AsArray();
            for (int i = 0; i < RuneStones.Count; i++)
            {
                var stone = RuneStones[i];
                //如果装备了符石
                if (!stonesInfo[i].IsNull)
                {
                    //装备上符石
                    stone.Equiped = true;
                    //设置符石等级
                    stone.Level.SetExp(stonesInfo[i].AsInt());
                }
            }

            //解析天赋信息
            var talentsInfo = json["Talent"].OptArray();
            for (int i = 0; i < Talents.Count && i < talentsInfo.Count; i++)
            {
                Talents[i].SetLevel(talentsInfo[i].AsInt());
            }
            CalcProperty();
        }

        /// <summary>
        /// 构造英雄信息
        /// </summary>
        /// <param name="jsonStr">英雄Json数据字符串</param>
        public HeroInfo(string jsonStr) : this(JObject.Parse(jsonStr))
        {
        }

        /// <summary>
        /// 英雄是否已解锁
        /// </summary>
        public bool IsUnlocked
        {
            get
            {
                return Data.MyInfo != null && Data.MyInfo.Rating >= Rating;
            }
        }

        /// <summary>
        /// 英雄是否战死
        /// </summary>
        public bool IsMeleeHeroDead
        {
            get
            {
                return !Client.Melee.IsHeroAlive(Data.ID);
            }
        }

        /// <summary>
        /// 英雄是否在工作
        /// </summary>
        public bool IsWorking
        {
            get
            {
                return Client.Mercenary.IsWorkingHero(Data.ID);
            }
        }

        /// <summary>
        /// 英雄远征生命值
        /// </summary>
        public float ConquestLife
        {
            get
            {
                return Client.Conquest.GetHeroLife(Data.ID);
            }
            set
            {
                Client.Conquest.SetHeroLife(Data.ID, value);
            }
        }

        /// <summary>
        /// 英雄远征敌人生命值
        /// </summary>
        public float ConquestEnemyLife
        {
            get
            {
                return Client.Conquest.GetEnemyLife(Data.ID);
            }
            set
            {
                Client.Conquest.SetEnemyLife(Data.ID, value);
            }
        }

        /// <summary>
        /// 获得英雄的图标
        /// </summary>
        /// <returns></returns>
        public HeroIcon GetIcon()
        {
            return new HeroIcon(Data.Icon)
            {
                Frame = Rating.Data.Frame,
                RatingSuffix = Rating.Data.ColoredSuffix,
                Level = Level,
                Rank = Rank,
            };
        }

        /// <summary>
        /// 得到杀死某个英雄的奖励
        /// </summary>
        public int KillGoldReward
        {
            get
            {
                return Mathf.CeilToInt(Rank * Data.GoldReward_a + Rating * Data.GoldReward_b + Level * Data.GoldReward_c);
            }
        }

        /// <summary>
        /// 得到当前英雄消耗的灵魂石数量
        /// </summary>
        public int NowSoulStone
        {
            get
            {
                return SoulStone != null ? SoulStone.NowAmount : 0;
            }
        }

        /// <summary>
        /// 获得灵魂石物品
        /// </summary>
        public SoulStone SoulStone
        {
            get
            {
                return Data.GetSoulStone(Rating);
            }
        }

        /// <summary>
        /// 得到当前等级限制的突破阶段
        /// </summary>
        public int RatingLimitRank
        {
            get
            {
                return Rating.Data.MaxRank;
            }
        }

        /// <summary>
        /// 红点标记是否开启
        /// </summary>
        public bool NotifyEnabled
        {
            get
            {
                return NotifyMark != null;
            }
            set
            {
                if (value)
                {
                    if (NotifyMark != null)
                    {
                        return;
                    }
                    NotifyMark = new NotifyMark();
                    NotifyMark.SetParentNotify(Client.Hero.NotifyMark);
                    //天赋
                    if (TalentMark == null)
                    {
                        TalentMark = new NotifyMark();
                        TalentMark.SetParentNotify(NotifyMark);
                        if (Data.SoulStone != null)
                        {
                            Data.SoulStone.OnAmountChange += CheckTalentNotify;
                        }
                        Client.Talent.GetUpgradeFunc().OnUnlocked += CheckTalentNotify;
                        CheckTalentNotify();
                    }
                    //技能
                    if (SkillMark == null)
                    {
                        SkillMark = new NotifyMark();
                    }
                    foreach (var skill in Skills)
                    {
                        skill.NotifyEnabled = true;
                    }
                    Rank.NotifyEnabled = true;
                    Rating.NotifyEnabled = true;
                    foreach (var stone in RuneStones)
                    {
                        stone.NotifyEnabled = true;
                    }
                }
                else
                {
                    if (NotifyMark == null)
                    {
                        return;
                    }
                    Rank.NotifyEnabled = false;
                    Rating.NotifyEnabled = false;
                    foreach (var stone in RuneStones)
                    {
                        stone.NotifyEnabled = false;
                    }
                    if (TalentMark != null)
                    {
                        TalentMark.Reset();
                        TalentMark = null;
                        //统一修改红点状态
                        if (Data.SoulStone != null)
                        {
                            Data.SoulStone.OnAmountChange -= CheckTalentNotify;
                        }
                        Client.Talent.GetUpgradeFunc().OnUnlocked -= CheckTalentNotify;
                    }
                    foreach (var skill in Skills)
                    {
                        skill.NotifyEnabled = false;
                    }
                    if (SkillMark != null)
                    {
                        SkillMark.Reset();
                        SkillMark = null;
                    }
                    NotifyMark.Reset();
                    NotifyMark = null;
                }
            }
        }

        //检测天赋红点
        private void CheckTalentNotify()
        {
            if (TalentMark == null)
            {
                return;
            }
            var hasTalentUpgrade = false;
            if (Client.Talent.GetUpgradeFunc().Unlocked)
            {
                foreach (var talent in Talents)
                {
                    var state = talent.GetUpgradeState();
                    if (state == TalentUpgradeState.CanUpgrade)
                    {
                        hasTalentUpgrade = true;
                    }
                    else if (state == TalentUpgradeState.NoSoulStone || state == TalentUpgradeState.SoulStoneFull)
                    {
                        //出现严重问题才会出现这种数据
                        hasTalentUpgrade = false;
                        break;
                    }
                }
            }
            TalentMark.ChangeNotify(hasTalentUpgrade);
        }

        /// <summary>
        /// 天赋重置进度条增加多少钻石，用于显示界面
        /// </summary>
        public int ResetTalentGemCost
        {
            get
            {
                return Client.System.GetMiscValue<int>("Hero.ResetTalentGemCost");
            }
        }

        /// <summary>
        /// 得到当前天赋重置的状态
        /// </summary>
        /// <returns></returns>
        public ResetTalentState GetResetTalentState()
        {
            if (Rank.CurrentUsedSoulStone == 0)
            {
                return ResetTalentState.NoNeed;
            }
            if (Client.Me.Gem.Amount < ResetTalentGemCost)
            {
                return ResetTalentState.NoGem;
            }
            return ResetTalentState.CanReset;
        }

        /// <summary>
        /// 重置天赋
        /// </summary>
        /// <param name="onDone">重置结束回调</param>
        public void ResetTalent(Action<bool> onDone = null)
        {
            if (GetResetTalentState() != ResetTalentState.CanReset)
            {
                if (onDone != null)
                {
                    onDone(false);
                }
                return;
            }
            WsClient.Ins.AddAllWait();
            WsClient.Ins.AddPack(new PackItem() {
                M = "Hero",
                A = "ResetTalent",
                P = new JArray() { Data.ID },
                OnDone = onDone,
                CallBack = OnResetTalentBack
            });
        }

        /// <summary>
        /// 得到Json信息
        /// </summary>
        /// <returns></returns>
        public virtual JObject ToJson()
        {
            //生成JSON
            var json = new JObject();
            //生成基础信息
            json["ID"] = Data.ID;
            json["Rank"] = (int)Rank;
            json["Rating"] = (int)Rating;
            //生成等级信息
            json["Level"] = (int)Level;
            json["Exp"] = Level.Exp.Value;
            //生成主动技能等级
            json["MainSkill"] = MainSkill;
            //生成被动技能信息
            var skillArr = new JArray();
            foreach (var skill in Skills)
            {
                skillArr.Add(skill.Level.Value);
            }
            json["Skill"] = skillArr;
            //生成符石信息
            var stoneArr = new JArray();
            foreach (var stone in RuneStones)
            {
                if (stone.Equiped)
                {
                    stoneArr.Add(stone.Level.Exp.Value);
                }
                else
                {
                    stoneArr.Add(null);
                }
            }
            json["Equip"] = stoneArr;
            //生成天赋信息
            var talentArr = new JArray();
            foreach (var talent in Talents)
            {
                talentArr.Add(talent.Level.Value);
            }
            json["Talent"] = talentArr;
            return json;
        }

        /// <summary>
        /// 得到Json字符串
        /// </summary>
        /// <returns></returns>
        public virtual string ToJsonString()
        {
            return ToJson().ToString();
        }

        /// <summary>
        /// 快捷提升所有技能到最大级
        /// </summary>
        public void MaxAllSkills()
        {
            foreach (var skill in Skills)
            {
                skill.Level = skill.MaxLevel;
            }
            CalcProperty();
        }

        /// <summary>
        /// 计算所有属性
        /// </summary>
        public virtual void CalcProperty()
        {
            //清零
            BaseAttr = CalcBaseAttr();
            BaseBuff = 0;

            //叠加每个等阶的需要的符石属性
            for (int i = 0; i < this.Rating; i++)
            {
                if (Data.Ratings.ContainsKey(i))
                {
                    foreach (var stone in Data.Ratings[i].RuneStones)
                    {
                        //叠加属性
                        BaseAttr += stone.ExtraAttr;
                        BaseBuff += stone.ExtraBuff;
                    }
                }
            }

            //叠加所有天赋的属性
            var skillBoost = 1f;
            for (var i = 0; i < Talents.Count; i++)
            {
                var talent = Talents[i];
                if (talent.Unlocked)
                {
                    //属性百分比加成
                    BaseAttr *= 1f + talent.ExtraAttr / 100f;
                    //Buff百分比加成
                    BaseBuff *= 1f + talent.ExtraBuff / 100f;
                    //特殊计算冷却
                    skillBoost *= (1 - (float)BaseBuff.SkillBoost / 100) * (1 - (float)talent.ExtraBuff.SkillBoost / 100);
                }
            }
            BaseBuff.SkillBoost = 100f * (1 - skillBoost);
            //叠加所有技能的属性
            foreach (var skill in Skills)
            {
                //解锁的技能才计算属性
                if (!skill.Data.IsNullSkill && skill.Unlocked)
                {
                    //叠加技能的属性
                    skill.ApplySkillAttr(ref BaseAttr, ref BaseBuff);
                }
            }

            //强制重计算符石属性
            PlusAttr = 0;
            PlusBuff = 0;
            foreach (var stone in RuneStones)
            {
                if (stone.Equiped)
                {
                    PlusAttr += stone.TotalAttr;
                    PlusBuff += stone.TotalBuff;
                }
            }

            //统一重新计算神兵属性
            if (Artifact != null)
            {
                BaseAttr += Artifact.Attr;
            }

            //附加Buff属性
            if (Buffs != null && Buffs.Count > 0)
            {
                foreach (var buff in Buffs)
                {
                    //叠加技能的属性
                    if (!buff.Data.IsNullSkill)
                    {
                        buff.ApplySkillAttr(ref BaseAttr, ref BaseBuff);
                    }
                }
            }

            //计算出总属性
            TotalAttr = BaseAttr + PlusAttr;
            TotalBuff = BaseBuff + PlusBuff;
            CalcBattlePoint();
        }

        /// <summary>
        /// 基础属性计算
        /// </summary>
        /// <returns></returns>
        private PrimaryAttr CalcBaseAttr()
        {
            //预缓存获取评级数据
            var ratingData = Rating.Data;
            //根据配置设置自己的属性
            PrimaryAttr attr;
            attr.Life = Data.Life_a + (Level - 1) * Data.Life_b * (1 + (Rank - 1) * Data.Life_c) + Data.Life_b * ratingData.Life;
            attr.PAttack = Data.PAttack_a + (Level - 1) * Data.PAttack_b * (1 + (Rank - 1) * Data.PAttack_c) + Data.PAttack_b * ratingData.PAttack;
            attr.MAttack = Data.MAttack_a + (Level - 1) * Data.MAttack_b * (1 + (Rank - 1) * Data.MAttack_c) + Data.MAttack_b * ratingData.MAttack;
            attr.PArmor = Data.PArmor_a + (Level - 1) * Data.PArmor_b * (1 + (Rank - 1) * Data.PArmor_c) + Data.PArmor_b * ratingData.PArmor;
            attr.MArmor = Data.MArmor_a + (Level - 1) * Data.MArmor_b * (1 + (Rank - 1) * Data.MArmor_c) + Data.MArmor_b * ratingData.MArmor;
            attr.LifeHealing = Data.LifeHealing_a + (Level - 1) * Data.LifeHealing_b * (1 + (Rank - 1) * Data.LifeHealing_c);
            attr.MoveSpeed = Data.MoveSpeed;
            attr.AttackRate = Data.AttackRate;
            return attr;
        }

        /// <summary>
        /// 计算战斗力
        /// </summary>
        private void CalcBattlePoint()
        {
            var point = 0f;
            //技能
            foreach (var skill in Skills)
            {
                if (skill.Unlocked)
                {
                    point += skill.Level * 4.2f;
                }
            }
            //天赋
            foreach (var talent in Talents)
            {
                if (talent.Unlocked)
                {
                    point += talent.Level * 3.5f;
                }
            }
            //防御计算
            point += (TotalAttr.Life + TotalBuff.PVampirism * 3 + TotalBuff.MVampirism * 3 + TotalAttr.LifeHealing * 0.25f + TotalBuff.Dodge * 3) / 80f;
            //移动速度部分
            point += TotalAttr.MoveSpeed / 2.5f;
            //输出计算
            var baseBoost = (TotalAttr.PAttack + TotalBuff.PCritical * 3) / 5f + (TotalAttr.MAttack + TotalBuff.MCritical * 3) / 5f;
            var plusBoost = (0.67f + TotalAttr.AttackRate / 2) * (1 + TotalBuff.SkillBoost / 1000);
            point += baseBoost * plusBoost;
            //减免计算
            point += TotalAttr.PArmor / 3.4f + TotalAttr.MArmor / 3.4f;
            //赋值战力
            BattlePoint = (int)point;
            //纠错代码
            if (Data.IsHero && BattlePoint > Client.Hero.BattlePointLimit)
            {
                Debug.LogError("战斗力数据异常");
                #if !UNITY_EDITOR
                //异常直接退出
                Application.Quit();
                #endif
            }
        }

        /// <summary>
        /// 等级变化时触发的重新计算
        /// </summary>
        /// <param name="oldLevel">原等级</param>
        /// <param name="newLevel">新等级</param>
        private void OnLevelChange(int oldLevel, int newLevel)
        {
            CalcProperty();
        }

        /// <summary>
        /// 符石等级变化时触发的重新计算
        /// </summary>
        /// <param name="oldLevel">原等级</param>
        /// <param name="newLevel">新等级</param>
        private void OnRuneStoneLevelChange(int oldLevel, int newLevel)
        {
            CalcProperty();
        }

        /// <summary>
        /// 装备神兵
        /// </summary>
        /// <param name="artifact">神兵</param>
        public void LoadArtifact(ArtifactInfo artifact)
        {
            Artifact = artifact;
            CalcProperty();
        }

        /// <summary>
        /// 装备Buff
        /// </summary>
        /// <param name="buffs">Buff列表</param>
        public void LoadBuffs(List<BuffInfo> buffs)
        {
            Buffs = buffs;
            CalcProperty();
        }

        /// <summary>
        /// 得到英雄的属性文本
        /// </summary>
        /// <returns></returns>
        public string GetAttributeString()
        {
            //s创建属性拼接器
            var sb = new StringBuilder();
            sb.Append(UI.UIData.StrColorBrown);
            var green = UI.UIData.StrColorOrange;
            sb.Append("最大生命：");
            sb.Append(BaseAttr.Life.ToString("0.#"));
            if (PlusAttr.Life != 0)
            {
                sb.Append(green + " + " + PlusAttr.Life.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("物理攻击：");
            sb.Append(BaseAttr.PAttack.ToString("0.#"));
            if (PlusAttr.PAttack != 0)
            {
                sb.Append(green + " + " + PlusAttr.PAttack.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("魔法伤害：");
            sb.Append(BaseAttr.MAttack.ToString("0.#"));
            if (PlusAttr.MAttack != 0)
            {
                sb.Append(green + " + " + PlusAttr.MAttack.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("物理护甲：");
            sb.Append(BaseAttr.PArmor.ToString("0.#"));
            if (PlusAttr.PArmor != 0)
            {
                sb.Append(green + " + " + PlusAttr.PArmor.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("魔法抗性：");
            sb.Append(BaseAttr.MArmor.ToString("0.#"));
            if (PlusAttr.MArmor != 0)
            {
                sb.Append(green + " + " + PlusAttr.MArmor.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("生命恢复：");
            sb.Append(BaseAttr.LifeHealing.ToString("0.#"));
            if (PlusAttr.LifeHealing != 0)
            {
                sb.Append(green + " + " + PlusAttr.LifeHealing.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("移动速度：");
            sb.Append(BaseAttr.MoveSpeed.ToString("0.#"));
            if (PlusAttr.MoveSpeed != 0)
            {
                sb.Append(green + " + " + PlusAttr.MoveSpeed.ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            sb.Append("攻击速度：");
            sb.Append((BaseAttr.AttackRate * 10).ToString("0.#"));
            if (PlusAttr.AttackRate != 0)
            {
                sb.Append(green + " + " + (PlusAttr.AttackRate * 10).ToString("0.#") + UI.UIData.StrColorEnd);
            }
            sb.Append("\n");
            if (TotalBuff.SkillBoost != 0)
            {
                sb.Append("技能冷却加速：");
                sb.Append(BaseBuff.SkillBoost.ToString("0.#") + "%");
                if (PlusBuff.SkillBoost != 0)
                {
                    sb.Append(green + " + " + PlusBuff.SkillBoost.ToString("0.#") + "%" + UI.UIData.StrColorEnd);
                }
                sb.Append("\n");
            }
            if (TotalBuff.PCritical != 0)
            {
                sb.Append("物理暴击：");
                sb.Append(BaseBuff.PCritical.ToString("0.#"));
                if (PlusBuff.PCritical != 0)
                {
                    sb.Append(green + " + " + PlusBuff.PCritical.ToString("0.#") + UI.UIData.StrColorEnd);
                }
                sb.Append("\n");
            }
            if (TotalBuff.MCritical != 0)
            {
                sb.Append("魔法暴击：");
                sb.Append(BaseBuff.MCritical.ToString("0.#"));
                if (PlusBuff.MCritical != 0)
                {
                    sb.Append(green + " + " + PlusBuff.MCritical.ToString("0.#") + UI.UIData.StrColorEnd);
                }
                sb.Append("\n");
            }
            if (TotalBuff.PVampirism != 0)
            {
                sb.Append("物理吸血：");
                sb.Append(BaseBuff.PVampirism.ToString("0.#"));
                if (PlusBuff.PVampirism != 0)
                {
                    sb.Append(green + " + " + PlusBuff.PVampirism.ToString("0.#") + UI.UIData.StrColorEnd);
                }
                sb.Append("\n");
            }
            if (TotalBuff.MVampirism != 0)
            {
                sb.Append("魔法吸血：");
                sb.Append(BaseBuff.MVampirism.ToString("0.#"));
                if (PlusBuff.MVampirism != 0)
                {
                    sb.Append(green + " + " + PlusBuff.MVampirism.ToString("0.#") + UI.UIData.StrColorEnd);
                }
                sb.Append("\n");
            }
            if (TotalBuff.Dodge != 0)
            {
                sb.Append("闪避：");
                sb.Append(BaseBuff.Dodge.ToString("0.#"));
                if (PlusBuff.Dodge != 0)
                {
                    sb.Append(green + " + " + PlusBuff.Dodge.ToString("0.#") + UI.UIData.StrColorEnd);
                }
                sb.Append("\n");
            }
            sb.Append(UI.UIData.StrColorEnd);
            return sb.ToString();
        }

        /// <summary>
        /// 一键装备所有未装备的符石
        /// </summary>
        /// <param name="onDone">操作结束回调</param>
        public void OnekeyEquipRuneStone(Action<bool> onDone = null)
        {
            //准备要装配的石头
            var preparedStones = RuneStones.Where(IsValidRuneStone).ToList();
            //如果没有可装备的符石
            if (preparedStones.Count == 0)
            {
                if (onDone != null)
                {
                    onDone(false);
                }
                return;
            }
            var stonesCache = new JArray();
            foreach (var stone in preparedStones)
            {
                stonesCache.Add(stone.Index);
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Hero",
                A = "OnekeyEquipRuneStone",
                P = new JArray() { Data.ID, stonesCache },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if(pack.Success)
                    {
                        //装备符文
                        var list = pack.Msg[0].AsArray();
                        for (int i = 0; i < preparedStones.Count; i++)
                        {
                            preparedStones[i].SetEquiped(true);
                            preparedStones[i].Data.SetAmount(list[i].AsInt());
                        }
                        CalcProperty();
                    }
                }
            });
        }

        /// <summary>
        /// 今日评分次数
        /// </summary>
        public int TodayJudgeTimes
        {
            get
            {
                return Client.System.DailyValue.Get("Judge.Hero_" + Data.ID).OptInt();
            }
            set
            {
                var judgeKeys = Client.System.DailyValue["Judge"].GetObject();
                if (judgeKeys == null)
                {
                    Client.System.DailyValue["Judge"] = judgeKeys = new JObject();
                }
                judgeKeys["Hero_" + Data.ID] = value;
            }
        }

        /// <summary>
        /// 获得英雄评分列表
        /// </summary>
        /// <param name="onDone">结束回调</param>
        public void GetJudge(Action<bool, List<HeroJudgeItem>, List<HeroJudgeItem>> onDone = null)
        {
            Client.Judge.GetJudge(Data.ID, onDone);
        }

        /// <summary>
        /// 对英雄评分
        /// </summary>
        /// <param name="judgement">评分项目Key数组</param>
        /// <param name="onDone">评分结束回调</param>
        public void Judge(string judgement, Action<bool> onDone = null)
        {
            Client.Judge.Judge(Data.ID, judgement, onDone);
        }

        //重置天赋解析操作
        private void OnResetTalentBack(PackItem pack)
        {
            if (pack.Success)
            {
                foreach (var talent in Talents)
                {
                    talent.Level = 0;
                }
                Rank.SetRank(Data.InitRank);
                CalcProperty();
                Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                Data.SoulStone.SetAmount(pack.Msg[1].AsInt());
            }
        }

        //符文判别器
        private static bool IsValidRuneStone(RuneStoneInfo stone)
        {
            return stone.CanEquip;
        }
    }
}
