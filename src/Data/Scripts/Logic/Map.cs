/*
 * MapData holds one level's configuration: reward values, scene and music names, stat and skill
 * factors, level buffs, enemy data and the drop table, filled from strings by its Set methods.
 * MapInfo is the abstract base for a level mode; it wraps a MapData, and subclasses supply start,
 * win and fail. Within MapInfo, InitEnemy builds a HeroInfo for each enemy, which
 * GetKillGoldReward later reads. InitDrop rolls the level's drops and hands them out to enemies by
 * weight, and OnKillEnemy collects an enemy's gold and assigned items into the game's running
 * reward. CloseGame reports an unfinished level as aborted and releases the level data.
 */
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    /// <summary>
    /// Plain data holder; the list fields start empty and LevelData stays null until SetLevelData
    /// runs.
    /// </summary>
    public class MapData
    {
        /// <summary>
        /// map id
        /// </summary>
        public int MapID = 0;

        /// <summary>
        /// 玩家奖励经验
        /// </summary>
        public XPlugin.Security.AntiCheatValue.cint RewardPlayerExp;
        /// <summary>
        /// 精灵奖励经验
        /// </summary>
        public XPlugin.Security.AntiCheatValue.cint RewardHeroExp;

        /// <summary>
        /// 关卡场景名
        /// </summary>
        public string SceneName = string.Empty;
        /// <summary>   
        /// 背景音乐名
        /// </summary>
        public string BgMusic = string.Empty;
        /// <summary>
        /// 精灵属性加成系数
        /// </summary>
        public PrimaryAttr AttrFactor = (PrimaryAttr)1f;
        /// <summary>
        /// 精灵技能加成系数
        /// </summary>
        public float SkillFactor = 1f;
        /// <summary>
        /// 关卡技能buff
        /// </summary>
        public List<SkillInfo> LevelBuff = new List<SkillInfo>();
        /// <summary>
        /// 服务端关卡数据
        /// </summary>
        public LevelData LevelData = null;
        /// <summary>
        /// 掉落物
        /// </summary>
        public List<DropItemData> DropItems = new List<DropItemData>();

        /// <summary>
        /// Returns the Item of each drop entry flagged IsShow, in table order; nothing is rolled,
        /// so this lists possible drops, not what will actually drop.
        /// </summary>
        public List<ItemData> GetDisplayDropItems()
        {
            var list = new List<ItemData>();
            foreach (var d in DropItems)
            {
                if (d.IsShow)
                {
                    list.Add(d.Item);
                }
            }
            return list;
        }

        /// <summary>
        /// Without LevelData an empty list is returned; otherwise visible enemies are collected
        /// from every group.
        /// </summary>
        public List<EnemyDef> GetDisplayEnemyTeam()
        {
            if (LevelData == null)
            {
                return new List<EnemyDef>();
            }

            var list = new List<EnemyDef>();
            foreach (var eg in LevelData.EnemyGroups)
            {
                foreach (var e in eg.Enemys)
                {
                    if (e.IsShow)
                    {
                        list.Add(e);
                    }
                }
            }
            // Non-boss enemies sort before bosses and all other pairs compare equal; List.Sort is
            // not stable, so order within each class may not follow group order.
            list.Sort((lhs, rhs) =>
            {
                if (lhs == rhs)
                {
                    return 0;
                }
                if (!lhs.IsBoss && rhs.IsBoss)
                {
                    return -1;
                }
                if (lhs.IsBoss && !rhs.IsBoss)
                {
                    return 1;
                }
                return 0;
            });
            return list;
        }

        /// <summary>
        /// Expected format is "id:level" entries joined by '|', e.g. "101:3|205:1" adds two
        /// SkillInfo, id 101 at level 3 and id 205 at level 1; entries are appended to LevelBuff,
        /// not replacing it.
        /// </summary>
        public virtual void SetLevelBuff(string levelBuffJson)
        {
            if (levelBuffJson == string.Empty)
            {
                return;
            }

            var itemsStr = levelBuffJson.Split("|".ToCharArray());
            var ss = ":".ToCharArray();
            for (int i = 0; i < itemsStr.Length; ++i)
            {
                var d = itemsStr[i].Split(ss);
                int id = int.Parse(d[0]);
                int level = int.Parse(d[1]);
                // The entry's position i is passed as the third constructor argument.
                var info = new SkillInfo(null, id, i);
                info.Level = level;
                LevelBuff.Add(info);
            }
        }

        public virtual void SetLevelData(string levelDataJson)
        {
            // An empty string gives an empty LevelData with zero enemy groups, so code that loops
            // over EnemyGroups sees nothing instead of null.
            if (levelDataJson == string.Empty)
            {
                LevelData = new LevelData();
                LevelData.EnemyGroups = new EnemyGroup[0];
                return;
            }

            LevelData = new LevelData(JObject.Parse(levelDataJson));
        }

        public virtual void SetDropItems(string dropitemJson)
        {
            // Cleared first, so each call replaces the table; the JSON is an array of objects,
            // each read by DropItemData.
            DropItems.Clear();
            if (dropitemJson == string.Empty)
            {
                return;
            }
            var json = JArray.Parse(dropitemJson);

            for (int i = 0; i < json.Count; ++i)
            {
                var v = json[i].AsObject();
                var userData = new DropItemData(v);
                DropItems.Add(userData);
            }
        }
    }

    /// <summary>
    /// 关卡
    /// </summary>
    public abstract class MapInfo
    {
        protected MapData _data;

        public MapInfo(MapData data)
        {
            _data = data;
        }

        //开始关卡
        public abstract void StartGame(System.Action<bool> onDone = null);

        //胜利关卡
        public abstract void GameWin(System.Action<bool> onDone = null);

        //失败关卡
        public abstract void GameFail(System.Action<bool> onDone = null);

        /// <summary>
        /// 关卡数据
        /// </summary>
        public MapData Data
        {
            get
            {
                return _data;
            }
        }

        //关卡怪物
        public virtual LevelData LevelData
        {
            get
            {
                return Data.LevelData;
            }
        }

        /// <summary>
        /// 精灵属性加成系数
        /// </summary>
        public virtual PrimaryAttr AttrFactor
        {
            get
            {
                return Data.AttrFactor;
            }
        }

        //关卡加载场景完成则激活
        public virtual void OnGameReady()
        {
            // Called once the level scene has finished loading, to start the game.
            Client.Game.ActivateGame();
        }

        //关闭关卡
        public virtual void CloseGame()
        {
            // If the game has no result yet, closing counts as leaving midway and an abort event
            // is sent with the mode, the map id and 0.
            if (!Game.GameManager.ins.gameIsOver)
            {
                // 游戏还没结束就终止关卡则判定为中途离开
                Client.EventMgr.SendEvent(EventEnum.GameScene_Abort, Client.Game.Mode, _data.MapID, 0);
            }

            // Extra effects are removed only from the first group's team, and only when that team
            // exists.
            if (LevelData.EnemyGroups.Length > 0 && LevelData.EnemyGroups[0].Team != null)
            {
                LevelData.EnemyGroups[0].Team.RemoveExtraEffect();
            }

            // Level data is released after the team effects are removed.
            LevelData.Release();
        }

        /// <summary>
        /// 可否自动战斗
        /// </summary>
        public virtual bool CanAutoFight
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 可否加速战斗
        /// </summary>
        public virtual bool CanBoostFight
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 杀死怪物，通过调用这个函数来记录关卡奖励
        /// </summary>
        /// <param name="enemyDef"></param>
        /// <returns></returns>
        public virtual GameReward OnKillEnemy(EnemyDef enemyDef)
        {
            // Gold comes from the enemy's HeroInfo, set by InitEnemy; items come from Rewards, set
            // by InitDrop. The reward is broadcast and also added to the game's total.
            GameReward reward = new GameReward();
            reward.GoldReward = GetKillGoldReward(enemyDef);
            if (enemyDef.Rewards != null)
            {
                reward.Add(enemyDef.Rewards);
            }

            Client.EventMgr.SendEvent(EventEnum.GameScene_KillEnemy, this, enemyDef, reward);
            Client.Game.GameInfo.Reward.Add(reward);
            return reward;
        }

        /// <summary>
        /// 初始化关卡怪物属性
        /// </summary>
        public virtual void InitEnemy()
        {
            foreach (EnemyGroup group in LevelData.EnemyGroups)
            {
                foreach (EnemyDef enemyDef in group.Enemys)
                {
                    // 应用技能加成系数
                    HeroInfo heroInfo = new HeroInfo(enemyDef.ID, enemyDef.Rank, 
                        enemyDef.Rating, enemyDef.Level, 0);
                    for (int i = 0; i < heroInfo.Skills.Count; ++i)
                    {
                        // Skill level is MaxLevel times SkillFactor, truncated, minimum 1:
                        // MaxLevel 10 with factor 0.35 gives 3; with factor 0.05 it gives 0,
                        // raised to 1.
                        int level = heroInfo.Skills[i].MaxLevel;
                        level = (int)(level * _data.SkillFactor);
                        heroInfo.Skills[i].Level = (level >= 1 ? level : 1);
                    }
                    //默认激活所有符文
                    for (int i = 0; i < heroInfo.RuneStones.Count; ++i)
                    {
                        // Runes are equipped before CalcProperty so the computed stats include
                        // them.
                        heroInfo.RuneStones[i].Equiped = true;
                    }

                    heroInfo.CalcProperty();
                    enemyDef.HeroInfo = heroInfo;
                }
            }
        }

        /// <summary>
        /// 初始化掉落物
        /// </summary>
        public virtual void InitDrop()
        {
            //选出满足产出概率并且产出数量不为0的关卡掉落物
            var dropItems = new List<ItemData>();
            foreach (var dropItemData in _data.DropItems)
            {
                // Each table entry is rolled on its own; a count of n adds n references to the
                // same Item.
                int cnt = CalcDrop(dropItemData);
                for (int i = 0; i < cnt; ++i)
                {
                    dropItems.Add(dropItemData.Item);
                }
            }

            // Handlers receive the same list object that is handed out below, so any change they
            // make to it changes what the enemies get.
            Client.EventMgr.SendEvent(EventEnum.GameScene_CalcDrop, this, dropItems);
            //将所有拥有掉落权重的怪物记录下来
            var enemyDefList = new List<EnemyDef>();
            int totalDrop = 0;
            foreach (EnemyGroup group in LevelData.EnemyGroups)
            {
                foreach (EnemyDef enemyDef in group.Enemys)
                {
                    // Every enemy's Rewards is reset to null first, so earlier assignments do not
                    // carry over; only enemies with Drop above 0 get a new GameReward and join the
                    // pool.
                    enemyDef.Rewards = null;
                    if (enemyDef.Drop <= 0)
                    {
                        continue;
                    }
                    enemyDef.Rewards = new GameReward();
                    enemyDefList.Add(enemyDef);
                    totalDrop += enemyDef.Drop;
                }
            }
            //循环满足产出条件的关卡掉落物，使用最简单的权重抽取方式将掉落物发给怪物
            foreach (var v in dropItems)
            {
                // Weighted pick over 1..totalDrop: with weights 2 and 3, a roll of 1–2 picks the
                // first enemy, and 3–5 becomes 1–3 after subtracting 2 and picks the second. With
                // no weighted enemies the inner loop is empty and the item goes to no one.
                int randomValue = UnityEngine.Random.Range(1, totalDrop + 1);
                foreach (EnemyDef e in enemyDefList)
                {
                    if (randomValue <= e.Drop)
                    {
                        e.Rewards.DroppedItems.Add(v);
                        break;
                    }
                    else
                    {
                        randomValue -= e.Drop;
                    }
                }
            }
        }

        //计算单个掉落数量
        protected virtual int CalcDrop(DropItemData data)
        {
            float probability = data.Probability;
            // Probability works as a percent: a roll of 1..100 at or below it wins, so 30 succeeds
            // on rolls 1–30.
            int result = UnityEngine.Random.Range(1, 101);
            if (result <= probability)
            {
                // Integer Random.Range excludes its maximum, so the +1 makes Max itself reachable;
                // the count is uniform over Min..Max.
                int num = UnityEngine.Random.Range(data.Min, data.Max + 1);
                return num;
            }
            return 0;
        }

        /// <summary>
        /// 击杀怪物获得的金币
        /// </summary>
        /// <param name="enemyDef"></param>
        /// <returns></returns>
        protected virtual int GetKillGoldReward(EnemyDef enemyDef)
        {
            int gold = enemyDef.HeroInfo.KillGoldReward;
            if (enemyDef.IsBoss)
            {
                // Boss gold is multiplied by the configured bonus and rounded up, e.g. 15 × 1.5 =
                // 22.5 gives 23.
                gold = Mathf.CeilToInt(gold * Client.System.GetMiscValue<float>("Game.BossGoldBonus"));
            }
            return gold;
        }

        /// <summary>
        /// 击杀怪物获得的掉落物
        /// </summary>
        /// <param name="enemyDef"></param>
        /// <returns></returns>
        protected virtual List<ItemData> GetKillDropItems(EnemyDef enemyDef)
        {
            var drops = new List<ItemData>();

            // Reads enemyDef.Rewards, which InitDrop sets only for enemies whose Drop is positive.
            if (enemyDef.Rewards.DroppedItems != null)
            {
                drops.AddRange(enemyDef.Rewards.DroppedItems);
            }

            return drops;
        }
    }
}
