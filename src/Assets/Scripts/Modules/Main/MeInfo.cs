/*
 * Keeps the local player's own state on top of PlayerInfo: owned heroes keyed by hero ID, combo
 * skills keyed by skill ID, three special cards, stamina and one bag entry per currency. InitInfo
 * hooks level and VIP handlers, and InitOther builds the cards and stamina from Level and VIPLevel
 * and resolves each currency entry through the item and bag modules. Rename and avatar changes
 * send WsClient packets whose callbacks update local fields only on success and then raise events
 * through Client.EventMgr. BeforeAddExp and AfterAddExp bracket experience gains with a nesting
 * counter, so OnUpgrade fires once per outermost bracket, comparing the snapshot taken before it
 * with the state after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data;
using XPlugin.Data.Json;
using Game;

namespace GameClient
{
    /// <summary>
    /// 我的信息
    /// </summary>
    public class MeInfo : PlayerInfo
    {
        /// <summary>
        /// 月卡
        /// </summary>
        public SpecialCard MonthCard;
        /// <summary>
        /// 至尊月卡
        /// </summary>
        public SpecialCard ExtremeCard;
        /// <summary>
        /// 体力卡
        /// </summary>
        public SpecialCard StaminaCard;
        /// <summary>
        /// 体力
        /// </summary>
        public Stamina Stamina;
        /// <summary>
        /// 金币
        /// </summary>
        public BagItemInfo Gold;
        /// <summary>
        /// 钻石
        /// </summary>
        public BagItemInfo Gem;
        /// <summary>
        /// 竞技场币
        /// </summary>
        public BagItemInfo ArenaCoin;
        /// <summary>
        /// 乱斗币
        /// </summary>
        public BagItemInfo MeleeCoin;
        /// <summary>
        /// 征服币
        /// </summary>
        public BagItemInfo ConquestCoin;
        /// <summary>
        /// 公会币
        /// </summary>
        public BagItemInfo GuildCoin;
        /// <summary>
        /// 矿场币
        /// </summary>
        public BagItemInfo MineCoin;
        /// <summary>
        /// 活力
        /// </summary>
        public BagItemInfo Energy;
        /// <summary>
        /// 扫荡券
        /// </summary>
        protected ItemData sweepTicket;
        /// <summary>
        /// 宝物突破材料
        /// </summary>
        public BagItemInfo ArtifactBreachMat;
        /// <summary>
        /// 天赋洗点符
        /// </summary>
        public BagItemInfo TalentLock;
        /// <summary>
        /// 扫荡券
        /// </summary>
        public BagItemInfo SweepTicket
        {
            get
            {
                // Reads MyInfo through the ItemData stored by InitOther on every access, unlike
                // the currency fields, which hold the BagItemInfo itself.
                return this.sweepTicket.MyInfo;
            }
        }
        /// <summary>
        /// 升级事件
        /// </summary>
        public event Action<PlayerLevelState, PlayerLevelState> OnUpgrade;
        /// <summary>
        /// 我的英雄列表
        /// </summary>
        protected Dictionary<int, HeroInfo> myHeros;
        /// <summary>
        /// 保存自己的合击技列表
        /// </summary>
        protected Dictionary<int, ComboSkillInfo> myComboSkills;
        /// <summary>
        /// 加经验前的状态
        /// </summary>
        protected PlayerLevelState oldState;
        /// <summary>
        /// 加经验嵌套计数
        /// </summary>
        protected int stateCount;

        /// <summary>
        /// 构造
        /// </summary>
        public MeInfo()
        {
            // Both maps exist from construction, so counts, lookups and enumeration work before
            // any hero or combo skill is added.
            this.myHeros = new Dictionary<int, HeroInfo>();
            this.myComboSkills = new Dictionary<int, ComboSkillInfo>();
        }

        /// <summary>
        /// 改名用钻石代价
        /// </summary>
        public int RenameGemCost
        {
            get
            {
                // With an empty nickname the cost is 0, so the first name is free; otherwise the
                // price comes from the misc config key.
                if (this.Nickname.Length == 0) return 0;
                return Client.System.GetMiscValue<int>("Player.RenameGemCost");
            }
        }

        /// <summary>
        /// 是否可以改名
        /// </summary>
        public bool CanRename
        {
            get
            {
                // For example, 50 gems against a cost of 100 gives false, while a cost of 0 passes
                // for any non-negative gem amount.
                return this.Gem.Amount >= this.RenameGemCost;
            }
        }

        /// <summary>
        /// 计算总战力
        /// </summary>
        public int GetTotalBattlePower()
        {
            int num = 0;
            foreach (HeroInfo info in this.myHeros.Values)
            {
                // Each hero's BattlePoint is truncated to int before it is added, so the total
                // counts only owned heroes and drops fractions per hero.
                num += (int)info.BattlePoint;
            }
            return num;
        }

        /// <summary>
        /// 改名
        /// </summary>
        public void Rename(string name, Action<bool> onDone = null)
        {
            // The gem check runs locally first; on failure onDone gets false and no packet is
            // sent.
            if(!this.CanRename)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Player",
                A = "ChangeName",
                P = new JArray
                {name},
                OnDone = onDone,
                CallBack = (p) =>
                {
                    if (p.Success)
                    {
                        // The cost is read before Nickname is set: with an empty old name it is 0,
                        // but after the assignment it would return the configured price and
                        // wrongly report a paid rename.
                        bool hasCost = this.RenameGemCost > 0;
                        this.Nickname = name;
                        // The first message element, when present, carries the new gem balance;
                        // without it Gem keeps its old amount.
                        if (p.Msg.Count >= 1)
                            this.Gem.SetAmount(p.Msg[0].AsInt());
                        Client.EventMgr.SendEvent(EventEnum.Player_ChangeName, hasCost);
                    }
                }
            }, false);
        }
        /// <summary>
        /// 改头像
        /// </summary>
        public void ChangeAvatar(int heroID, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Player",
                A = "ChangeAvatar",
                P = new JArray
                {heroID},
                OnDone = onDone,
                CallBack = (p) =>
                {
                    if (p.Success)
                    {
                        // The avatar changes only after the server reports success, and the event
                        // carries the new ID.
                        this.AvatarID = heroID;
                        Client.EventMgr.SendEvent(EventEnum.Player_ChangeAvatar, this.AvatarID);
                    }
                }
            }, false);
        }

        /// <summary>
        /// 添加新英雄
        /// </summary>
        public void AddHero(int heroID, int rating)
        {
            // Builds a HeroInfo with fixed starting values and passes the given rating as its
            // third argument.
            this.AddHero(new HeroInfo(heroID, 1, rating, 1, 0));
        }
        /// <summary>
        /// 添加新英雄
        /// </summary>
        public void AddHero(HeroInfo info)
        {
            // A hero ID that is already owned is logged and ignored, so the existing entry stays
            // and no event or handlers are added for the duplicate.
            if (this.myHeros.ContainsKey(info.Data.ID))
            {
                Debug.LogError("Already have hero " + info.Data.ID + " !");
                return;
            }
            this.myHeros.Add(info.Data.ID, info);
            // 英雄信息更新统一处理
            info.NotifyEnabled = true;
            // 防止有通知消息
            info.Data.NotifyEnabled = false;
            // The event is sent after insertion, so listeners can already find the hero through
            // GetMyHero.
            Client.EventMgr.SendEvent(EventEnum.Hero_GetNewHero, info.Data.ID);

            // These handlers forward the hero ID with old and new values to global events; because
            // duplicates return early, each added HeroInfo gets one set from here.
            info.Level.OnLevelChange += (o, n) =>
            {
                Client.EventMgr.SendEvent(EventEnum.Hero_UpgradeLevel, info.Data.ID, o, n);
            };
            info.Rank.OnUpgrade += (o, n) =>
            {
                Client.EventMgr.SendEvent(EventEnum.Hero_UpgradeRank, info.Data.ID, o, n);
            };
            info.Rating.OnUpgrade += (o, n) =>
            {
                Client.EventMgr.SendEvent(EventEnum.Hero_UpgradeRating, info.Data.ID, o, n);
            };
        }

        /// <summary>
        /// 我的英雄数量
        /// </summary>
        public int MyHerosCount
        {
            get
            {
                return this.myHeros.Count;
            }
        }
        /// <summary>
        /// 取得已有英雄信息
        /// </summary>
        public HeroInfo GetMyHero(int heroID)
        {
            if (this.myHeros != null)
            {
                HeroInfo v = null;
                // TryGetValue leaves v null for an unknown ID, so callers get null instead of an
                // exception.
                this.myHeros.TryGetValue(heroID, out v);
                return v;
            }
            return null;
        }
        /// <summary>
        /// 取得已有英雄列表
        /// </summary>
        public List<HeroInfo> GetMyHeros()
        {
            // The values are copied into a new list, so sorting and later changes by the caller
            // don't touch the dictionary.
            List<HeroInfo> heroList = new List<HeroInfo>(this.myHeros.Values);
            ModHero.SortHeroInfo(heroList);
            return heroList;
        }
        /// <summary>
        /// 取得所有角色信息列表
        /// </summary>
        public List<HeroData> GetAllHeros(int careerID = 0)
        {
            // careerID 0 is passed straight to the hero module and the result is sorted by
            // ModHero.
            List<HeroData> heroList = Client.Hero.GetAllHeros(careerID, true);
            return ModHero.SortHeroData(heroList, true);
        }
        /// <summary>
        /// 合成界面真正获取的所有英雄
        /// </summary>
        public List<HeroInfoItem> GetShowHeros()
        {
            // Each hero can appear up to four times: once at its owned rating, and once each at
            // ratings 1, 7 and 11 for every soul stone whose HasHighRatingHero is false. For
            // example, an owned rating 5 hero with no flags set yields ratings 5, 1, 7 and 11.
            var resList = new List<HeroInfoItem>();
            var list = Client.Hero.GetAllHeros(0, true);
            foreach(var hero in list)
            {
                if(hero.MyInfo != null)
                {
                    resList.Add(new HeroInfoItem(hero, (int)hero.MyInfo.Rating));
                }
                if(!hero.SoulStone.HasHighRatingHero)
                {
                    resList.Add(new HeroInfoItem(hero, 1));
                }
                if (!hero.SoulStonePurple.HasHighRatingHero)
                {
                    resList.Add(new HeroInfoItem(hero, 7));
                }
                if (!hero.SoulStoneOrange.HasHighRatingHero)
                {
                    resList.Add(new HeroInfoItem(hero, 11));
                }
            }
            return ModHero.SortHeroData(resList);
        }
        /// <summary>
        /// 取得英雄数据的列表
        /// </summary>
        public IEnumerable<HeroInfo> GetHeroEnumerator()
        {
            // Returns the live values view, so adding a hero while a caller is still enumerating
            // makes the next step of enumeration throw InvalidOperationException.
            return this.myHeros.Values;
        }

        /// <summary>
        /// 添加合击技
        /// </summary>
        public void AddComboSkill(int id)
        {
            // An ID that is already owned is left as it is, unlike the HeroInfo overload, which
            // replaces it.
            if (this.myComboSkills.ContainsKey(id))
            {
                return;
            }
            var data = Client.Skill.GetComboSkillData(id);
            if (data != null)
            {
                // Unknown IDs, for which the skill module returns null data, add nothing.
                AddComboSkill(new ComboSkillInfo(data, 1, 0));
            }
        }

        /// <summary>
        /// 添加合击技
        /// </summary>
        public void AddComboSkill(ComboSkillInfo info)
        {
            // An entry with the same skill ID is overwritten, so this overload can reset an owned
            // skill.
            if (this.myComboSkills.ContainsKey(info.Data.ID))
            {
                this.myComboSkills[info.Data.ID] = info;
            }
            else
            {
                this.myComboSkills.Add(info.Data.ID, info);
            }
        }

        /// <summary>
        /// 初始化自己的合击技列表
        /// </summary>
        public void InitMyComboSkills()
        {
            List<ComboSkillData> combo_skill_data = Client.Skill.GetComboSkillDatas();
            for (int i = 0; i < combo_skill_data.Count; ++i)
            {
                ComboSkillData data = combo_skill_data[i];
                bool b = false;
                // A skill is added only when every hero in ComboHeros is owned; b starts false, so
                // an empty ComboHeros list never adds a skill.
                foreach (var hero_id in data.ComboHeros)
                {
                    if(Client.Me.GetMyHero(hero_id) == null)
                    {
                        b = false;
                        break;
                    }
                    b = true;
                }
                if (b)
                {
                    // AddComboSkill(int) skips owned IDs, so running this again adds only newly
                    // qualifying skills.
                    this.AddComboSkill(data.ID);
                }
            }
        }

        /// <summary>
        /// 获取自己的合击技信息
        /// </summary>
        public ComboSkillInfo this[int skillID]
        {
            get
            {
                ComboSkillInfo v = null;
                // Unknown skill IDs give null.
                this.myComboSkills.TryGetValue(skillID, out v);
                return v;
            }
        }
        /// <summary>
        /// 获取合击技信息
        /// </summary>
        public ComboSkillInfo GetComboSkill(List<HeroInfo> heros)
        {
            // A null list or any null element returns null before any lookup.
            if (heros is null)
                return null;
            List<int> heroIDs = new List<int>();
            foreach (HeroInfo hero in heros)
            {
                if (hero is null)
                    return null;
                heroIDs.Add(hero.Data.ID);
            }
            return GetComboSkill(heroIDs);
        }
        /// <summary>
        /// 获取合击技信息
        /// </summary>
        public ComboSkillInfo GetComboSkill(List<HeroData> heros)
        {
            List<int> heroIDs = new List<int>();
            foreach (HeroData hero in heros)
            {
                // A null element makes the whole lookup return null.
                if (hero is null)
                    return null;
                heroIDs.Add(hero.ID);
            }
            return GetComboSkill(heroIDs);
        }
        /// <summary>
        /// 获取合击技信息
        /// </summary>
        public ComboSkillInfo GetComboSkill(List<int> heroID)
        {
            // The sort is in place, so a caller's own list is reordered; the two list overloads
            // pass fresh lists.
            heroID.Sort();
            ComboSkillInfo ret = null;
            // 有可能在获得合击技后穿装备，因此这里要先找存在的
            foreach (var comboSkill in myComboSkills.Values)
            {
                // The first owned skill whose CheckHeros accepts the sorted IDs wins, in
                // dictionary enumeration order.
                if (comboSkill.Data.CheckHeros(heroID))
                {
                    ret = comboSkill;
                    break;
                }
            }
            if (ret == null)
            {
                // If no owned skill matches, the skill module is asked; a found skill is stored,
                // so later calls for the same heroes hit the owned loop.
                var data = Client.Skill.GetComboSkill(heroID);
                if (data != null)
                {
                    ret = new ComboSkillInfo(data, 1, 0);
                    myComboSkills.Add(ret.Data.ID, ret);
                }
            }
            return ret;
        }
        /// <summary>
        /// 根据合击技ID获取合击技信息
        /// </summary>
        public ComboSkillInfo GetComboSkillInfo(int skillId)
        {
            ComboSkillInfo ret = null;
            myComboSkills.TryGetValue(skillId, out ret);
            return ret;
        }


        /// <summary>
        /// 初始化信息
        /// </summary>
        public override void InitInfo(JObject json)
        {
            // The base class fills the shared player fields first, and then the level and VIP
            // handlers are attached to them.
            base.InitInfo(json);

            this.Level.OnLevelChange += this._OnLevelChange;
            this.VIPLevel.OnLevelChange += this._OnVIPChange;
        }
        /// <summary>
        /// 初始化其他信息
        /// </summary>
        public void InitOther(JObject json)
        {
            // Each card is built from its JSON object through OptObject, and its change handler is
            // attached right away.
            this.MonthCard = new SpecialCard(json["MonthCard"].OptObject());
            this.MonthCard.OnChange += this._OnMonthCardChange;
            this.ExtremeCard = new SpecialCard(json["ExtremeCard"].OptObject());
            this.ExtremeCard.OnChange += this._OnExtremeCardChange;
            this.StaminaCard = new SpecialCard(json["StaminaCard"].OptObject());
            this.StaminaCard.OnChange += this._OnStaminaCardChange;
            // Max stamina is the level's MaxStamina times the VIP multiplier, truncated, and the
            // restore time is the misc value times the VIP rate, truncated; for example 100 × 1.2
            // gives 120 and 300 × 0.9 gives 270. The third argument comes from the
            // "Stamina.LimitValue" key.
            this.Stamina = new Stamina(
                (int)(Client.Player.Levels[Level].MaxStamina * VIPLevel.Data.MaxStamina), 
                (int)(Client.System.GetMiscValue<int>("Stamina.RestoreTime") * VIPLevel.Data.StaRestoreRate), 
                Client.System.GetMiscValue<int>("Stamina.LimitValue"));
            // Without a saved Stamina object, stamina starts full at its maximum, with 0 passed as
            // the second value.
            JObject jo = json["Stamina"].GetObject();
            if (jo != null)
                this.Stamina.Init(jo);
            else
                this.Stamina.SetValue((int)this.Stamina.MaxValue, 0);
            // Each currency follows the same pattern: find the item definition by type, use its
            // bag entry, or ask the bag module for one when the player holds none.
            ItemData d = Client.Item.FindItemByType(ItemType.Gold);
            Gold = d.MyInfo;
            if (Gold == null)
                Gold = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.Gem);
            Gem = d.MyInfo;
            if (Gem == null)
                Gem = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.ArenaCoin);
            ArenaCoin = d.MyInfo;
            if (ArenaCoin == null)
                ArenaCoin = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.MeleeCoin);
            MeleeCoin = d.MyInfo;
            if (MeleeCoin == null)
                MeleeCoin = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.ConquestCoin);
            ConquestCoin = d.MyInfo;
            if (ConquestCoin == null)
                ConquestCoin = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.GuildCoin);
            GuildCoin = d.MyInfo;
            if (GuildCoin == null)
                GuildCoin = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.MineCoin);
            MineCoin = d.MyInfo;
            if (MineCoin == null)
                MineCoin = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.TalentLock);
            TalentLock = d.MyInfo;
            if (TalentLock == null)
                TalentLock = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.ArtifactBreachMat);
            ArtifactBreachMat = d.MyInfo;
            if (ArtifactBreachMat == null)
                ArtifactBreachMat = Client.Bag.AcquireItemInfo(d.ID);
            d = Client.Item.FindItemByType(ItemType.Energy);
            Energy = d.MyInfo;
            if (Energy == null)
                Energy = Client.Bag.AcquireItemInfo(d.ID);
            // The sweep ticket keeps the ItemData rather than a bag entry, which SweepTicket reads
            // from at each access.
            this.sweepTicket = Client.Item.FindItemByType(ItemType.SweepTicket);
            // 注册新英雄解锁的事件
            Client.EventMgr.AddListener(EventEnum.Hero_UnlockHero, (e, o) =>
            {
                // Every hero unlock rebuilds the combo skill list, so skills whose last missing
                // hero was just unlocked become owned; each call to InitOther registers another
                // listener.
                InitMyComboSkills();
            });
        }

        /// <summary>
        /// 保存升级等内容信息
        /// </summary>
        public PlayerLevelState DumpState()
        {
            // The snapshot holds level, current and max stamina, and MaxHeroLevel, which is enough
            // for upgrade listeners to compare before and after.
            PlayerLevelState ret = new PlayerLevelState();
            ret.Level = this.Level;
            ret.NowStamina = this.Stamina.NowValue;
            ret.MaxStamina = (int)this.Stamina.MaxValue;
            ret.MaxHeroLevel = this.MaxHeroLevel;
            return ret;
        }

        /// <summary>
        /// 加经验前操作
        /// </summary>
        public void BeforeAddExp()
        {
            // Only the outermost call takes a snapshot; nested calls just raise the count. For
            // example, Before, Before, After, After snapshots at the first call and checks for an
            // upgrade at the last.
            if (this.oldState == null || this.stateCount == 0)
            {
                this.oldState = this.DumpState();
            }
            this.stateCount++;
        }
        /// <summary>
        /// 加经验后操作
        /// </summary>
        public void AfterAddExp()
        {
            // An After without a matching Before clears any snapshot and returns without raising
            // events.
            if (this.oldState == null || this.stateCount == 0)
            {
                this.oldState = null;
                return;
            }
            this.stateCount--;
            if (this.stateCount > 0)
                return;
            PlayerLevelState newState = this.DumpState();
            // Only a level difference raises OnUpgrade; stamina or hero level changes alone don't,
            // and the snapshot is cleared either way.
            if (this.oldState.Level != newState.Level)
            {
                // 升级
                if(OnUpgrade != null)
                    OnUpgrade(this.oldState, newState);
            }
            this.oldState = null;
        }

        /// <summary>
        /// 升级回调
        /// </summary>
        public void _OnLevelChange(int oldLevel, int newLevel)
        {
            // The cap is recomputed from the current Level property and the VIP multiplier rather
            // than from the newLevel argument.
            this.Stamina.SetMaxValue((int)(Client.Player.Levels[Level].MaxStamina * VIPLevel.Data.MaxStamina));
            Client.EventMgr.SendEvent(EventEnum.Player_LevelUp, oldLevel, newLevel);
        }
        /// <summary>
        /// VIP升级回调
        /// </summary>
        public void _OnVIPChange(int oldLevel, int newLevel)
        {
            // A VIP change updates both the stamina cap and its restore interval, then the hero
            // skill point cap and restore time, using the same truncation as in InitOther.
            this.Stamina.SetConfig(
                (int)(Client.Player.Levels[Level].MaxStamina * VIPLevel.Data.MaxStamina), 
                (int)(Client.System.GetMiscValue<int>("Stamina.RestoreTime") * VIPLevel.Data.StaRestoreRate));

            // 更新培养点最大值
            Client.Hero.SkillPoint.SetConfig(
                VIPLevel.Data.SkillPointMax, 
                (int)(Client.System.GetMiscValue<int>("Hero.SpRestoreTime") * VIPLevel.Data.SpRestoreRate));

            Client.EventMgr.SendEvent(EventEnum.Player_VIPLevelUp, oldLevel, newLevel);
            // The VIP buff is refreshed from the server only when its system function is unlocked.
            if (Client.Buff.GetVipBuffFunc().Unlocked)
                Client.Buff.UpdateBuff(BuffType.VIP);
        }
        /// <summary>
        /// 月卡变动回调
        /// </summary>
        public void _OnMonthCardChange(int oldDay, int newDay)
        {
            // The card handlers forward the old and new day counts unchanged as player events.
            Client.EventMgr.SendEvent(EventEnum.Player_GetMonthCard, oldDay, newDay);
        }
        /// <summary>
        /// 超值月卡变动回调
        /// </summary>
        public void _OnExtremeCardChange(int oldDay, int newDay)
        {
            Client.EventMgr.SendEvent(EventEnum.Player_GetExtremeCard, oldDay, newDay);
        }
        /// <summary>
        /// 体力卡变动回调
        /// </summary>
        public void _OnStaminaCardChange(int oldDay, int newDay)
        {
            Client.EventMgr.SendEvent(EventEnum.Player_GetStaminaCard, oldDay, newDay);
        }
    }
}
