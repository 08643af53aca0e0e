/*
 * Turns game-client events into calls on AnalyticsMgr, covering sessions, payments, level
 * start/win/fail, currency and item flows, and custom events. While the component is enabled,
 * OnEnable subscribes OnAllEvent to EventEnum.AllEvent, and OnAllEvent hands every event to
 * Analytics. Analytics ignores events raised while a pack whose action starts with "GM_" is being
 * invoked. It records login at once and drops every other event until Client.Ins.Inited. Unity
 * lifecycle callbacks drive the session: Awake and resuming from pause call OnStart, pausing and
 * OnDestroy call OnEnd, and Update calls OnUpdate every frame.
 */
namespace GameClient {
    using System.Collections.Generic;

    public class ModAnalytics : ClientModule {
        /// <summary>
        /// Maps the "M.A" key of the pack being invoked to a readable label, which GetAction passes
        /// as the reason for currency and gem events. Keys not listed here reach the backend as the
        /// raw "M.A" text. The dictionary is public, static and mutable, so every instance shares
        /// it.
        /// </summary>
        public static Dictionary<string, string> ActDict = new Dictionary<string, string> {
            {"System.UseRewardCode", "系统-使用兑换码"},
            {"Pay.GetReward", "充值-领取奖励"},
            {"Pay.Test_Pay", "充值-代金券充值"},
            {"User.ChangeName", "玩家-改名"},
            {"Hero.UnlockHero", "英雄-召唤英雄"},
            {"Hero.UpgradeRating", "英雄-进阶"},
            {"Hero.UpgradeRank", "英雄-升星"},
            {"Hero.UpgradeSkill", "英雄-升级技能"},
            {"Hero.UpgradeTalent", "英雄-升级天赋"},
            {"Hero.ResetTalent", "英雄-重置天赋"},
            {"Hero.EquipRuneStone", "英雄-穿戴装备"},
            {"Hero.IntensifyRuneStone", "英雄-强化装备"},
            {"Hero.BuySkillPoint", "英雄-购买技能点"},
            {"Bag.UseExpPotion", "背包-使用经验药水"},
            {"Bag.UseStaPotion", "背包-使用体力药水"},
            {"Bag.UseMonthCardTicket", "背包-使用月卡券"},
            {"Bag.SellItem", "背包-卖出物品"},
            {"Bag.FuseItem", "背包-合成物品"},
            {"Campaign.Start", "战役-开始战斗"},
            {"Campaign.GameWin", "战役-胜利"},
            {"Campaign.Sweep", "战役-扫荡"},
            {"Campaign.GemSweep", "战役-钻石扫荡"},
            {"Campaign.BuyEliteTicket", "战役-重置精英关"},
            {"Arena.BuyTicket", "竞技场-购买门票"},
            {"Arena.ResetCD", "竞技场-重置CD"},
            {"Arena.Start", "竞技场-开始战斗"},
            {"Arena.Win", "竞技场-胜利"},
            {"Melee.ReviveHeros", "角斗场-复活英雄"},
            {"Melee.ResetCD", "竞技场-重置CD"},
            {"Melee.Start", "竞技场-开始战斗"},
            {"Melee.GameEnd", "竞技场-结束战斗"},
            {"Trial.Start", "试炼-开始战斗"},
            {"Trial.GameWin", "试炼-胜利"},
            {"Trial.Sweep", "试炼-扫荡"},
            {"Trial.GemSweep", "试炼-钻石扫荡"},
            {"Conquest.Reset", "远征-重置"},
            {"Conquest.GetReward", "远征-领取奖励"},
            {"Conquest.Start", "远征-开始战斗"},
            {"Conquest.Win", "远征-胜利"},
            {"Stamina.BuyStamina", "其他-购买体力"},
            {"SignIn.SignIn", "其他-签到"},
            {"Alchemy.UseAlchemy", "其他-使用点金手"},
            {"Shop.Buy", "商店-购买"},
            {"Shop.RefreshShopItem", "商店-手动刷新"},
            {"Altar.FreeCall", "祭坛-免费召唤"},
            {"Altar.Call_1", "祭坛-召唤1次"},
            {"Altar.Call_10", "祭坛-召唤10次"},
            {"Task.GetTaskReward", "任务-领取奖励"},
            {"Activity.GetTaskReward", "活动-领取奖励"},
            {"Mailbox.GetAttachment", "其他-领取邮件附件"},
            {"Guild.CreateGuild", "公会-创建公会"},
            {"Guild.GetDailyReward", "公会-领取每日俸禄"},
            {"WorldBoss.BuyBuff", "世界Boss-购买Buff"},
            {"WorldBoss.Start", "世界Boss-开始战斗"},
            {"WorldBoss.BattleOver", "世界Boss-结束战斗"},
            {"WorldBoss.GemRevive", "世界Boss-钻石复活"},
            {"Friend.GetSta", "好友-领取体力"},
        };

        /// <summary>
        /// The listener stays registered between OnEnable and OnDisable, and this check also drops
        /// any event delivered while the component's enabled flag is false.
        /// </summary>
        private void OnAllEvent(EventEnum eventType, object[] param) {
            if (enabled) {
                Analytics(eventType, param);
            }
        }

        /// <summary>
        /// Opens the analytics session once per component. OnApplicationPause then closes and
        /// reopens it around each pause, so each foreground span is paired with an OnEnd.
        /// </summary>
        private void Awake() {
            AnalyticsMgr.OnStart();
        }

        private void Update() {
            AnalyticsMgr.OnUpdate();
        }

        private void OnDestroy() {
            AnalyticsMgr.OnEnd();
        }

        /// <summary>
        /// pause == false means the app has returned to the foreground, so a new session starts;
        /// true closes the current one.
        /// </summary>
        private void OnApplicationPause(bool pause) {
            if (!pause) {
                AnalyticsMgr.OnStart();
            } else {
                AnalyticsMgr.OnEnd();
            }
        }

        /// <summary>
        /// Lets other code send a bare event ID with no parameters. It skips the GM filter and the
        /// Inited check that Analytics applies.
        /// </summary>
        public void OnEvent(string eventID) {
            AnalyticsMgr.Event(eventID, null);
        }

        private void Analytics(EventEnum eventType, object[] param) {
            // This check comes before every case, so even a login raised during a GM_ pack is not
            // recorded.
            if (IsGMAction()) return;
            switch (eventType) {
                // Login is handled before the Inited check, so the account ID and name from
                // LoginManager are set even before the client finishes initialising. It returns
                // early and never reaches the second switch.
                case EventEnum.System_Login:
                    AnalyticsMgr.SetAccountID(LoginManager.Ins.UserID.ToString());
                    AnalyticsMgr.SetAccountName(LoginManager.Ins.UserName);
                    return;
            }
            // Every other event is discarded until the client is initialised, because the cases
            // below read Client.Me, Client.Network and the data tables.
            if (!Client.Ins.Inited) return;
            // Each case casts param entries by position. A wrong type or a short array throws, and
            // the catch below reports the failure instead of letting it reach the event
            // dispatcher.
            try {
                switch (eventType) {
                    
                    // Sets the server UUID and current player level as user-level properties that
                    // later events are attributed to.
                    case EventEnum.System_ClientInited:
                        AnalyticsMgr.SetServer(Client.Network.NowServer.UUID.ToString());
                        AnalyticsMgr.SetLevel((int)Client.Me.Level);
                        break;
                    
                    case EventEnum.System_UseRewardCode:
                        AnalyticsMgr.Event(eventType.ToString(), null);
                        break;
                    
                    // param[0] is the key into Client.IAP. Only the parts of the order that are
                    // gems count toward gemCnt. For example, Amount 60 of Gem plus ExAmount 6 of
                    // Gem reports 66; if ExItem is not Gem, the report is 60.
                    case EventEnum.System_OrderPaied:{
                        PayOrderInfo poi = Client.IAP[(int)param[0]];
                        int gemCnt = 0;
                        if (poi.Data.Item.ItemType == ItemType.Gem) {
                            gemCnt += poi.Data.Amount;
                        }
                        if (poi.Data.ExItem.ItemType == ItemType.Gem) {
                            gemCnt += poi.Data.ExAmount;
                        }
                        AnalyticsMgr.Pay(poi.Data.ID.ToString(), poi.Data.Price, gemCnt);
                    }
                        break;
                    
                    // The price is multiplied by the quantity in param[1], and no gems are
                    // reported. For example, price 6 with cnt 3 reports 18.
                    case EventEnum.System_ActivityPaied:{
                        PayOrderInfo poi = Client.IAP[(int)param[0]];
                        int cnt = (int)param[1];
                        AnalyticsMgr.Pay(poi.Data.ID.ToString(), poi.Data.Price * cnt, 0);
                    }
                        break;
                    
                    // The level property is updated first, so the LevelUp event and anything after
                    // it carry the new level.
                    case EventEnum.Player_LevelUp:
                        AnalyticsMgr.SetLevel((int)Client.Me.Level);
                        AnalyticsMgr.Event(eventType.ToString(), Param("NowLevel", Client.Me.Level.ToString()));
                        break;
                    
                    case EventEnum.Player_VIPLevelUp:
                        AnalyticsMgr.Event(eventType.ToString(), Param("NowLevel", Client.Me.VIPLevel.ToString()));
                        break;
                    
                    case EventEnum.Player_GetMonthCard:
                        AnalyticsMgr.Event(eventType.ToString(), null);
                        break;
                    
                    case EventEnum.Player_GetExtremeCard:
                        AnalyticsMgr.Event(eventType.ToString(), null);
                        break;
                    
                    // param[0] must be a boxed bool. It is stored as the string "True" or "False".
                    case EventEnum.Player_ChangeName:
                        AnalyticsMgr.Event(eventType.ToString(), Param("UseGem", ((bool)param[0]).ToString()));
                        break;
                    
                    case EventEnum.Player_ChangeAvatar:
                        AnalyticsMgr.Event(eventType.ToString(), Param("AvatarID", param[0].ToString()));
                        break;

                    // param[0] is the old stamina and param[1] the new one, and the signed
                    // difference is split into two events with positive amounts. For example,
                    // 50→44 gives val -6, which sends Use with 6. A zero change goes to Get with
                    // 0.
                    case EventEnum.Player_StaminaChange:{
                        int val = (int)param[1] - (int)param[0];
                        if (val < 0) {
                            AnalyticsMgr.Event("Player_Stamina_Use", null, -val);
                        } else {
                            AnalyticsMgr.Event("Player_Stamina_Get", null, val);
                        }
                    }
                        break;
                    
                    case EventEnum.Player_BuyStamina:
                        AnalyticsMgr.Event(eventType.ToString(), Param("Count", Client.Me.Stamina.TodayBuyTimes.ToString()));
                        break;
                    
                    // Recorded only when param[0] is true. The count is read from Client.SignIn
                    // after the sign-in has taken effect.
                    case EventEnum.Player_SignIn:
                        if ((bool)param[0]) {
                            AnalyticsMgr.Event(eventType.ToString(), Param("Count", Client.SignIn.SignInCount.ToString()));
                        }
                        break;

                    case EventEnum.Player_UseAlchemy:
                        AnalyticsMgr.Event(eventType.ToString(), Param("Count", Client.Alchemy.TodayUsedTimes.ToString()));
                        break;

                    // param[0] is the GameMode and param[1] the level ID for Campaign and Trial.
                    // Modes not listed here are not recorded.
                    case EventEnum.GameScene_Abort: {
                        GameMode gm = (GameMode)param[0];
                        switch (gm) {
                            case GameMode.Campaign:
                                CampaignInfo ci = Client.Campaign[(int)param[1]];
                                // GetCampaignLevelID dereferences Chapter, so a campaign with no
                                // chapter is skipped here rather than throwing.
                                if (ci.Data.Chapter != null) {
                                    AnalyticsMgr.GameFail(GetCampaignLevelID(ci), "中途退出");
                                }
                                break;

                            case GameMode.Trial:
                                TrialInfo ti = Client.Trial[(int)param[1]];
                                AnalyticsMgr.GameFail(GetTrialLevelID(ti), "中途退出");
                                break;

                            case GameMode.Arena:
                                AnalyticsMgr.GameFail("竞技场", "中途退出");
                                break;

                            case GameMode.MeleePVP:
                                AnalyticsMgr.GameFail("角斗场", "中途退出");
                                break;

                            case GameMode.GuildAcross:
                                AnalyticsMgr.GameFail("跨服帮会战", "中途退出");
                                break;

                            case GameMode.Mine:
                                AnalyticsMgr.GameFail("矿场风云", "中途退出");
                                break;
                        }
                    }
                        break;

                    case EventEnum.Game_Story_End: {
                        AnalyticsMgr.Event(eventType.ToString(), null);
                        break;
                    }

                    // param[0] is the campaign ID. GameStart is sent only when param[1] is false.
                    case EventEnum.Game_Campaign_Start: {
                        CampaignInfo ci = Client.Campaign[(int)param[0]];
                        if (!(bool)param[1]) {
                            AnalyticsMgr.GameStart(GetCampaignLevelID(ci));
                        }
                        break;
                    }

                    // When param[3] is false the result is a normal win. When it is true, a sweep
                    // event is sent instead, and param[4] chooses the gem-sweep name. Both sweep
                    // events carry the value 1.
                    case EventEnum.Game_Campaign_Win: {
                        CampaignInfo ci = Client.Campaign[(int)param[0]];
                        if (!(bool)param[3]) {
                            AnalyticsMgr.GameWin(GetCampaignLevelID(ci));
                        } else {
                            if (!(bool)param[4]) {
                                AnalyticsMgr.Event("Game_Campaign_Sweep", Param("MapID", GetCampaignLevelID(ci)), 1);
                            } else {
                                AnalyticsMgr.Event("Game_Campaign_GemSweep", Param("MapID", GetCampaignLevelID(ci)), 1);
                            }
                        }
                        break;
                    }

                    // A failure carries an empty reason, unlike the abort path, which supplies a
                    // fixed quit label.
                    case EventEnum.Game_Campaign_Fail: {
                        CampaignInfo ci = Client.Campaign[(int)param[0]];
                        AnalyticsMgr.GameFail(GetCampaignLevelID(ci), string.Empty);
                        break;
                    }

                    // The count is read from ci.TodayResetElite when the event is handled, so it
                    // reflects the counter after the reset.
                    case EventEnum.Game_Campgign_ResetElite: {
                        CampaignInfo ci = Client.Campaign[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("MapID", GetCampaignLevelID(ci), "Count", ci.TodayResetElite.ToString()));
                        break;
                    }

                    // Follows the same param layout as the campaign start: param[0] is the trial
                    // ID, and param[1] true suppresses GameStart.
                    case EventEnum.Game_Trial_Start: {
                        TrialInfo ti = Client.Trial[(int)param[0]];
                        if (!(bool)param[1]) {
                            AnalyticsMgr.GameStart(GetTrialLevelID(ti));
                        }
                        break;
                    }

                    // Same layout as the campaign win: param[3] selects sweep over win, and
                    // param[4] selects a gem sweep.
                    case EventEnum.Game_Trial_Win: {
                        TrialInfo ti = Client.Trial[(int)param[0]];
                        if (!(bool)param[3]) {
                            AnalyticsMgr.GameWin(GetTrialLevelID(ti));
                        } else {
                            if (!(bool)param[4]) {
                                AnalyticsMgr.Event("Game_Trial_Sweep", Param("MapID", GetTrialLevelID(ti)), 1);
                            } else {
                                AnalyticsMgr.Event("Game_Trial_GemSweep", Param("MapID", GetTrialLevelID(ti)), 1);
                            }
                        }
                        break;
                    }

                    case EventEnum.Game_Trial_Fail:{
                        TrialInfo ti = Client.Trial[(int)param[0]];
                        AnalyticsMgr.GameFail(GetTrialLevelID(ti), string.Empty);
                        break;
                    }

                    // Arena and melee levels use one fixed level name instead of a per-map ID, so
                    // all their fights aggregate under one level.
                    case EventEnum.Game_Arena_Start:
                        AnalyticsMgr.GameStart("竞技场");
                        break;
                    
                    // param[0] is the win flag.
                    case EventEnum.Game_Arena_End:
                        if ((bool)param[0]) {
                            AnalyticsMgr.GameWin("竞技场");
                        } else {
                            AnalyticsMgr.GameFail("竞技场", string.Empty);
                        }
                        break;
                    
                    case EventEnum.Game_Arena_BuyTicket:
                        AnalyticsMgr.Event(eventType.ToString(), Param("Count", Client.Arena.TodayBuyTicket.ToString()));
                        break;
                    
                    case EventEnum.Game_Arena_ResetCD:
                        AnalyticsMgr.Event(eventType.ToString(), Param("Count", Client.Arena.TodayResetCD.ToString()));
                        break;
                    
                    case EventEnum.Game_Melee_Start:
                        AnalyticsMgr.GameStart("角斗场");
                        break;
                    
                    // Every melee end is reported as a win. No param is read.
                    case EventEnum.Game_Melee_End:
                        AnalyticsMgr.GameWin("角斗场");
                        break;
                    
                    // param[0] true means a free revive. Each branch reports the day's counters
                    // held by Client.Melee.
                    case EventEnum.Game_Melee_Revive:
                        if ((bool)param[0]) {
                            AnalyticsMgr.Event("Game_Melee_FreeRevive", Param("FreeCount", Client.Melee.TodayFreeReviveTimes.ToString()));
                        } else {
                            AnalyticsMgr.Event("Game_Melee_PaidRevive", Param("PaidCount", Client.Melee.TodayPayReviveTime.ToString(), "Count", Client.Melee.TodayTotalReviveTimes.ToString()));
                        }                
                        break;

                    // The hero cases resolve param[0] through GetMyHero and encode the hero as
                    // "ID:Name". A hero the player does not own makes h.Data throw, and the catch
                    // below reports it.
                    case EventEnum.Hero_GetNewHero: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name));
                        break;
                    }

                    case EventEnum.Hero_UnlockHero: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name));
                        break;
                    }

                    // The new rank is taken from param[2]; param[1] is not read.
                    case EventEnum.Hero_UpgradeRank: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name, "NowRank", param[2].ToString()));
                        break;
                    }

                    case EventEnum.Hero_UpgradeRating: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name, "NowRating", param[2].ToString()));
                        break;
                    }

                    case EventEnum.Hero_UpgradeLevel: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name, "NowLevel", param[2].ToString()));
                        break;
                    }

                    // The skill index in param[1] is appended to the hero key, and the new level
                    // comes from param[3]. For example, hero 101 with skill 2 gives
                    // "101:<Name>_2".
                    case EventEnum.Hero_UpgradeSkill: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name + "_" + (int)param[1], "NowLevel", param[3].ToString()));
                        break;
                    }

                    case EventEnum.Hero_UpgradeTalent: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name + "_" + (int)param[1], "NowLevel", param[3].ToString()));
                        break;
                    }

                    // param[1] is appended to the hero key as the equipment slot, and no level is
                    // sent.
                    case EventEnum.Hero_WearEquipment: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name + "_" + (int)param[1]));
                        break;
                    }

                    // param[1] indexes the hero's RuneStones. NowLevel is written as current/max,
                    // for example "3/10", using rsi.Level's int conversion and its MaxLevel.
                    case EventEnum.Hero_IntensifyEquipment: {
                        HeroInfo h = Client.Me.GetMyHero((int)param[0]);
                        RuneStoneInfo rsi = h.RuneStones[(int)param[1]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("HeroID", h.Data.ID + ":" + h.Data.Name + "_" + rsi.Index, "NowLevel", (int)rsi.Level + "/" + rsi.Level.MaxLevel));
                        break;
                    }

                    case EventEnum.Hero_BuySkillPoint:
                        AnalyticsMgr.Event(eventType.ToString(), Param("Count", Client.Hero.SkillPoint.TodayBuyTimes.ToString()));
                        break;

                    // param[0] is the item ID, param[1] the old amount and param[2] the new one.
                    // The reason label comes from the pack currently being invoked. Item types not
                    // listed here are ignored.
                    case EventEnum.Item_AmountChange: {
                        ItemData item = Client.Item[(int)param[0]];
                        int val = (int)param[2] - (int)param[1];
                        string act = GetAction();
                        switch (item.ItemType) {
                            case ItemType.Gold:
                                // A zero change falls into the Use branch and is sent with 0.
                                if (val > 0) {
                                    AnalyticsMgr.Event("Item_Gold_Get", Param("Reason", act), val);
                                } else {
                                    AnalyticsMgr.Event("Item_Gold_Use", Param("Reason", act), -val);
                                }
                                break;

                            // Gem gains go to Reward and gem spending goes to Purchase as one unit
                            // costing the spent amount. For example, 100→80 gives val -20, which
                            // calls Purchase(act, 1, 20).
                            case ItemType.Gem:
                                if (val > 0) {
                                    AnalyticsMgr.Reward(val, act);
                                } else {
                                    AnalyticsMgr.Purchase(act, 1, -val);
                                }
                                break;

                            // Arena and melee coin spending is sent without a reason parameter;
                            // only their gains carry one.
                            case ItemType.ArenaCoin:
                                if (val > 0) {
                                    AnalyticsMgr.Event("Item_ArenaCoin_Get", Param("Reason", act), val);
                                } else {
                                    AnalyticsMgr.Event("Item_ArenaCoin_Use", null, -val);
                                }
                                break;

                            case ItemType.MeleeCoin:
                                if (val > 0) {
                                    AnalyticsMgr.Event("Item_MeleeCoin_Get", Param("Reason", act), val);
                                } else {
                                    AnalyticsMgr.Event("Item_MeleeCoin_Use", null, -val);
                                }
                                break;

                            // Only gains of sweep tickets are counted here; their use is reported
                            // through Item_SweepTicket_Use.
                            case ItemType.SweepTicket:
                                if (val > 0) {
                                    AnalyticsMgr.Event("Item_SweepTicket_Get", Param("Reason", act), val);
                                }
                                break;

                            // Only consumption of gold tickets is recorded, under the "Name(ID)"
                            // key used by the other Use calls.
                            case ItemType.GoldTicket:
                                if (val < 0) {
                                    AnalyticsMgr.Use(item.Name + "(" + item.ID + ")", -val);
                                }
                                break;
                        }
                    }
                        break;

                    // param[1] is the quantity used. It goes both to the item-use counter and as
                    // the value of the custom event.
                    case EventEnum.Item_SweepTicket_Use: {
                        ItemData item = Client.Item[(int)param[0]];
                        AnalyticsMgr.Use(item.Name + "(" + item.ID + ")", (int)param[1]);
                        AnalyticsMgr.Event(eventType.ToString(), null, (int)param[1]);
                        break;
                    }

                    // param[1] is the quantity and param[2] the hero that received the potion.
                    case EventEnum.Item_ExpPotion_Use: {
                        ItemData item = Client.Item[(int)param[0]];
                        HeroInfo h = Client.Me.GetMyHero((int)param[2]);
                        AnalyticsMgr.Use(item.Name + "(" + item.ID + ")", (int)param[1]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("ItemID", item.ID + ":" + item.Name, "HeroID", h.Data.ID + ":" + h.Data.Name), (int)param[1]);
                        break;
                    }

                    case EventEnum.Item_StaPotion_Use: {
                        ItemData item = Client.Item[(int)param[0]];
                        AnalyticsMgr.Use(item.Name + "(" + item.ID + ")", (int)param[1]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("ItemID", item.ID + ":" + item.Name), (int)param[1]);
                        break;
                    }

                    case EventEnum.Item_EnergyPotion_Use: {
                        ItemData item = Client.Item[(int)param[0]];
                        AnalyticsMgr.Use(item.Name + "(" + item.ID + ")", (int)param[1]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("ItemID", item.ID + ":" + item.Name), (int)param[1]);
                        break;
                    }

                    case EventEnum.Item_MonthCardTicket_Use: {
                        ItemData item = Client.Item[(int)param[0]];
                        AnalyticsMgr.Use(item.Name + "(" + item.ID + ")", (int)param[1]);
                        AnalyticsMgr.Event(eventType.ToString(), Param("ItemID", item.ID + ":" + item.Name), (int)param[1]);
                        break;
                    }

                    // param[1] is the quantity sold and is sent as the event value. param[2] is
                    // the gold received and is sent as GetGold.
                    case EventEnum.Item_Sell: {
                        ItemData item = Client.Item[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("ItemID", item.ID + ":" + item.Name, "GetGold", (int)param[2]), (int)param[1]);
                        break;
                    }

                    case EventEnum.Item_Fuse: {
                        ItemData item = Client.Item[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("ItemID", item.ID + ":" + item.Name));
                        break;
                    }

                    // param[1] is a shop-item ID resolved through GetShopItem, not an item ID; the
                    // activity shop below takes an item ID directly.
                    case EventEnum.Shop_BuyItem: {
                        ShopInfo s = Client.Shop[(int)param[0]];
                        ItemData item = Client.Shop.GetShopItem((int)param[1]).Item;
                        AnalyticsMgr.Event(eventType.ToString(), Param("ShopID", s.Data.ID + ":" + s.Data.Name, "ItemID", item.ID + ":" + item.Name));
                        break;
                    }

                    case EventEnum.Shop_RefreshItem: {
                        ShopInfo s = Client.Shop[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("ShopID", s.Data.ID + ":" + s.Data.Name, "Count", Client.Shop[(int)param[0]].TodayManualRefresh.ToString()));
                        break;
                    }

                    case EventEnum.ActivityShop_BuyItem: {
                        ActivityShopInfo s = Client.ActivityShop[(int)param[0]];
                        ItemData item = Client.Item[(int)param[1]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("ActivityShopID", s.ID + ":" + s.Name, "ItemID", item.ID + ":" + item.Name));
                        break;
                    }

                    case EventEnum.ActivityShop_RefreshItem: {
                        ActivityShopInfo s = Client.ActivityShop[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("ActivityShopID", s.ID + ":" + s.Name));
                        break;
                    }

                    // These three cases share one body, and eventType.ToString() keeps them apart.
                    case EventEnum.Altar_FreeCall:
                    case EventEnum.Altar_Call_1:
                    case EventEnum.Altar_Call_10: {
                        AltarInfo a = Client.Altar[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("AltarID", a.Data.ID + ":" + a.Data.Name));
                        break;
                    }

                    // Both task-reward kinds resolve param[0] against the same Client.Task table.
                    case EventEnum.Task_GetTaskReward:
                    case EventEnum.Task_GetDailyTaskReward: {
                        TaskInfo t = Client.Task[(int)param[0]];
                        AnalyticsMgr.Event(eventType.ToString(), Param("TaskID", t.Data.ID + ":" + t.Data.Name));
                        break;
                    }

                }
            } catch (System.Exception ex) {
                // Joins the param values with commas for the error log, and logs "null" when the
                // array is empty.
                string str = string.Empty;
                for (int i = 0; i < param.Length; i++) {
                    if (i > 0) {
                        str += ",";
                    }
                    str += param[i];
                }
                UnityEngine.Debug.LogError("[Analytics] Error! Event=" + eventType + ", param=" + (param.Length > 0 ? str : "null"));
                UnityEngine.Debug.LogException(ex);
                // The failure is also sent as its own analytics event with the exception type and
                // the event that caused it.
                AnalyticsMgr.Event("Syetem_AnalyticsException", Param("Exception", ex.GetType().ToString(), "EventType", eventType.ToString()));
            }
        }

        /// <summary>
        /// Subscribes to the catch-all event, so this module sees every event without a separate
        /// registration for each.
        /// </summary>
        void OnEnable() {
            Client.EventMgr.AddSysListener(EventEnum.AllEvent, OnAllEvent);
        }

        /// <summary>
        /// Removes the same delegate on disable, so a disabled component receives no events.
        /// </summary>
        void OnDisable() {
            Client.EventMgr.RemoveSysListener(EventEnum.AllEvent, OnAllEvent);
        }

        /// <summary>
        /// Builds a key/value dictionary from alternating arguments, using ToString on each key.
        /// With an odd count the error is logged and the unpaired last value is dropped, because
        /// the loop needs i + 1 &lt; Length. A repeated key makes Dictionary.Add throw.
        /// </summary>
        Dictionary<string, object> Param(params object[] p) {
            if (p.Length % 2 != 0) {
                UnityEngine.Debug.LogError("Param should be pair!");
            }
            var r = new Dictionary<string, object>();
            for (int i = 0; i + 1 < p.Length; i += 2) {
                r.Add(p[i].ToString(), p[i + 1]);
            }
            return r;
        }

        /// <summary>
        /// Builds a readable level ID from the chapter type, the 1-based two-digit chapter and
        /// level numbers, and the map ID. For example, a Normal chapter Index 0 with level Index 4
        /// and MapID 1005 gives "&lt;prefix&gt;_01-05(1005)". Chapter must be non-null.
        /// </summary>
        string GetCampaignLevelID(CampaignInfo campaignInfo) {
            string prefix = null;
            switch (campaignInfo.Data.Chapter.CampaignType) {
                case CampaignType.Normal:
                    prefix = "普通";
                    break;
                case CampaignType.Elite:
                    prefix = "精英";
                    break;
                // Campaign types other than Normal and Elite still produce an ID, under a generic
                // prefix.
                default:
                    prefix = "未知战役";
                    break;
            }
            return prefix + "_" + (campaignInfo.Data.Chapter.Index + 1).ToString("00") + "-" + (campaignInfo.Data.Index + 1).ToString("00") + "(" + campaignInfo.Data.MapID + ")";
        }

        /// <summary>
        /// Works like GetCampaignLevelID but takes its prefix from TrialType: Supply and Equipment
        /// have their own prefixes, and any other type gets a generic one.
        /// </summary>
        string GetTrialLevelID(TrialInfo trialInfo) {
            string prefix = null;
            switch (trialInfo.Data.Chapter.TrialType) {
                case TrialType.Supply:
                    prefix = "宝藏";
                    break;
                case TrialType.Equipment:
                    prefix = "试炼";
                    break;
                default:
                    prefix = "未知试炼";
                    break;
            }
            return prefix + "_" + (trialInfo.Data.Chapter.Index + 1).ToString("00") + "-" + (trialInfo.Data.Index + 1).ToString("00") + "(" + trialInfo.Data.MapID + ")";
        }

        /// <summary>
        /// True only while a pack is being invoked and its action name starts with "GM_". With no
        /// pack in progress, events are treated as normal play.
        /// </summary>
        bool IsGMAction() {
            PackItem pi = PackItem.NowInvokingPack;
            if (pi == null) return false;
            return pi.A.StartsWith("GM_");
        }

        /// <summary>
        /// Returns a reason label for the pack currently being invoked. With no pack it returns a
        /// fixed unknown label. Otherwise it builds "M.A" and looks it up in ActDict, so "Shop.Buy"
        /// becomes its label and an unlisted "Foo.Bar" is returned as is.
        /// </summary>
        string GetAction() {
            PackItem pi = PackItem.NowInvokingPack;
            if (pi == null) return "未知";
            string act = pi.M + "." + pi.A;
            string actCHN;
            // TryGetValue sets actCHN to null on a miss, which triggers the fallback to the raw
            // key below.
            ActDict.TryGetValue(act, out actCHN);
            if (actCHN == null) {
                actCHN = act;
            }
            return actCHN;
        }

    }
}
