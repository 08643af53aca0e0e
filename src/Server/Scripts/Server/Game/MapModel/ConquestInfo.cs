/*
 * A conquest map entry that tracks its pass state and the opponent to fight. It is built from JSON
 * whose ID selects the static ConquestData. StartGame, GameWin, GameFail and GetReward each queue
 * a "Conquest" pack on WsClient and change local state only in the success callback. State goes
 * from UnPass to Passed on a win, and then to Rewarded when the reward is claimed. InitEnemy turns
 * the opponent's heroes into the level's first enemy group, and kills in this mode give no gold
 * and no items.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    public enum ConquestState
    {
        UnPass = 0,//无数据
        Passed = 1,//已通关
        Rewarded = 2,//已领奖
    }
    //征服地图信息
    public class ConquestInfo : MapInfo
    {
        public ConquestState State;
        public ConquestEnemy EnemyPlayer;
        public ConquestData Data
        {
            get
            {
                return _data as ConquestData;
            }
        }
        //是否可领取奖励
        public bool CanGetReward
        {
            get
            {
                // UnPass and Rewarded both return false, so a reward can be claimed once, after a
                // win.
                return State == ConquestState.Passed;
            }
        }
        public bool IsFirst
        {
            get
            {
                return Data.MapID == 1;
            }
        }
        public bool IsLast
        {
            get
            {
                // With ConquestCount 10, only MapID 10 counts as last.
                return Data.MapID == Client.Conquest.ConquestCount;
            }
        }
        public ConquestInfo(ConquestData data) : base(data)
        {
        }
        /// <summary>
        /// The chained constructor resolves the map data from the ID before State and the opponent
        /// are read.
        /// </summary>
        public ConquestInfo(JObject json) : this(Client.Conquest.GetConquestData(json["ID"].AsInt()))
        {
            this.State = json["State"].AsEnum<ConquestState>();
            this.EnemyPlayer = new ConquestEnemy();
            this.EnemyPlayer.InitInfo(json["EnemyInfo"].AsObject());
        }

        public override void StartGame(Action<bool> onDone=null)
        {
            // No request is sent if the player's conquest team has no leader or no opponent is
            // loaded; onDone(false) is called at once.
            if ((Client.Conquest.Team.Leader == null) || (EnemyPlayer == null))
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            // Sends the map ID and the player team's hero ID list.
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "Start",
                P = new JArray { Data.MapID, new JArray(Client.Conquest.Team.GetIDList()) },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Enemies and drops are set up before Client.Game is switched to this map
                        // and mode and before the scene is started.
                        InitEnemy();//设置敌人
                        InitDrop();//设置掉落
                        Client.Game.MapInfo = this;
                        Client.Game.Mode = GameMode.Conquest;
                        Client.Game.IsOnline = false;
                        Client.Game.GameInfo.Team = Client.Conquest.Team;
                        Client.EventMgr.SendEvent(EventEnum.Game_Conquest_Start);//征服开始
                        Client.Game.StartGame(Data.SceneName);
                    }
                }
            }, false);
        }
        public override void GameWin(Action<bool> onDone=null)
        {
            // Sends the map ID and the player team's per-hero damage.
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "Win",
                P = new JArray { Data.MapID, Client.Conquest.GetTeamDamage() },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        this.State = ConquestState.Passed;
                        // The response's first element holds two ints per hero slot, read by the
                        // same index as Team.Heros and passed to Level.SetValue.
                        JArray jHeros = pack.Msg[0].AsArray();
                        for (int i = 0; i < Client.Conquest.Team.Heros.Count; i++)
                        {
                            HeroInfo hero = Client.Conquest.Team.Heros[i];
                            if (hero != null)
                            {
                                hero.Level.SetValue(jHeros[i][0].AsInt(), jHeros[i][1].AsInt());
                            }
                        }
                        // The opponent's damage is reset for every slot before the end event fires
                        // with true.
                        EnemyPlayer.SetDamage(1.0f);
                        Client.EventMgr.SendEvent(EventEnum.Game_Conquest_End, true);//征服结束
                    }
                }
            }, false);
        }
        public override void GameFail(Action<bool> onDone=null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "Fail",
                P = new JArray { Data.MapID, Client.Conquest.GetTeamDamage(), new JArray(EnemyPlayer.Damage) },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        Client.EventMgr.SendEvent(EventEnum.Game_Conquest_End, false);//征服结束
                    }
                }
            }, false);
        }
        public void GetReward(Action<bool, List<RewardItemInfo>> onDone=null)
        {
            // Claiming is refused locally unless the map is in the Passed state.
            if (!CanGetReward)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Conquest",
                A = "GetReward",
                P = new JArray { Data.MapID },
                OnDone = success =>
                {
                    // OnDone reports only failures; success is reported from CallBack together
                    // with the item list.
                    if (!success && onDone != null)
                        onDone(false, null);
                },
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        this.State = ConquestState.Rewarded;
                        List<RewardItemInfo> itemList = new List<RewardItemInfo>();
                        // Each entry is a pair of ints for a RewardItemInfo; a missing array
                        // yields an empty list.
                        JArray jitems = pack.Msg[0].GetArray();
                        if (jitems != null)
                        {
                            foreach (JToken jitem in jitems)
                            {
                                RewardItemInfo item = new RewardItemInfo(jitem[0].AsInt(), jitem[1].AsInt());
                                itemList.Add(item);
                            }
                        }
                        //应用物品
                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), itemList);
                        if (onDone != null)
                            onDone(pack.Success, itemList);
                    }
                }
            }, false);
        }

        protected override int GetKillGoldReward(EnemyDef enemyDef)
        {
            // No gold is awarded for kills in conquest.
            return 0;
        }

        protected override System.Collections.Generic.List<ItemData> GetKillDropItems(EnemyDef enemyDef)
        {
            // No items drop from kills in conquest.
            return new List<ItemData>();
        }

        public override void InitEnemy()
        {
            // Extra effects are applied to the opponent's team before its heroes are copied.
            EnemyPlayer.Team.MakeExtraEffect();
            // The copy lets null slots be removed without changing the team itself.
            List<HeroInfo> heros = new List<HeroInfo>(EnemyPlayer.Team.Heros);
            heros.RemoveAll(el => el == null);
            // The array is sized to the non-null heroes; three slots with one empty give two
            // enemies.
            LevelData.EnemyGroups[0].Enemys = new EnemyDef[heros.Count];
            for (int i = 0; i < heros.Count; i++)
            {
                EnemyDef enemy = new EnemyDef();
                enemy.HeroInfo = heros[i];
                enemy.ID = enemy.HeroInfo.Data.ID;
                enemy.Rank = (int)enemy.HeroInfo.Rank;
                enemy.Rating = (int)enemy.HeroInfo.Rating;
                enemy.Level = (int)enemy.HeroInfo.Level;
                LevelData.EnemyGroups[0].Enemys[i] = enemy;
            }
            // The group also keeps the whole team, not just the individual heroes.
            LevelData.EnemyGroups[0].Team = EnemyPlayer.Team;
        }

        /// <summary>
        /// No drops are prepared for this mode.
        /// </summary>
        public override void InitDrop()
        {
        }
    }
}
