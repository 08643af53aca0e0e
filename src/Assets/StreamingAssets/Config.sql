-- Icon
CREATE TABLE Icon (ID INT PRIMARY KEY, AtlasName TEXT, SpriteName TEXT);
INSERT INTO Icon VALUES (1, 'ItemAtlas', 'Item_Gold');
INSERT INTO Icon VALUES (2, 'ItemAtlas', 'Item_Gem');
INSERT INTO Icon VALUES (3, 'ItemAtlas', 'Item_ArenaCoin');
INSERT INTO Icon VALUES (4, 'ItemAtlas', 'Item_MeleeCoin');
INSERT INTO Icon VALUES (5, 'ItemAtlas', 'Item_ConquestCoin');
INSERT INTO Icon VALUES (6, 'ItemAtlas', 'Item_GuildCoin');
INSERT INTO Icon VALUES (7, 'ItemAtlas', 'Item_MineCoin');
INSERT INTO Icon VALUES (8, 'ItemAtlas', 'Item_BotCoin');
INSERT INTO Icon VALUES (10, 'ItemAtlas', 'Item_RMB');
INSERT INTO Icon VALUES (11, 'ItemAtlas', 'Item_CashTicket');
INSERT INTO Icon VALUES (12, 'ItemAtlas', 'Item_GoldBar');
INSERT INTO Icon VALUES (13, 'ItemAtlas', 'Item_SweepTicket');
INSERT INTO Icon VALUES (15, 'ItemAtlas', 'Item_ExpPotion');
INSERT INTO Icon VALUES (16, 'ItemAtlas', 'Item_StaminaPotion');
INSERT INTO Icon VALUES (19, 'ItemAtlas', 'Item_Energy');
INSERT INTO Icon VALUES (27, 'ItemAtlas', 'Item_TalentLock');
INSERT INTO Icon VALUES (28, 'ItemAtlas', 'Item_ArtifactBreachMat');
INSERT INTO Icon VALUES (2901, 'ItemAtlas', 'Item_ArtifactBreachTicket_1');
INSERT INTO Icon VALUES (2902, 'ItemAtlas', 'Item_ArtifactBreachTicket_2');
INSERT INTO Icon VALUES (2903, 'ItemAtlas', 'Item_ArtifactBreachTicket_3');
INSERT INTO Icon VALUES (32, 'ItemAtlas', 'Item_PlayerExp');
INSERT INTO Icon VALUES (41, 'ItemAtlas', 'Item_RewardBox');
INSERT INTO Icon VALUES (43, 'ItemAtlas', 'Item_GiftBox');
INSERT INTO Icon VALUES (42, 'ItemAtlas', 'Item_MonthCardTicket');
INSERT INTO Icon VALUES (101, 'CommonAtlas', 'Frame_White');
INSERT INTO Icon VALUES (102, 'CommonAtlas', 'Frame_White_Clip');
INSERT INTO Icon VALUES (103, 'CommonAtlas', 'Frame_Green');
INSERT INTO Icon VALUES (104, 'CommonAtlas', 'Frame_Green_Clip');
INSERT INTO Icon VALUES (105, 'CommonAtlas', 'Frame_Blue');
INSERT INTO Icon VALUES (106, 'CommonAtlas', 'Frame_Blue_Clip');
INSERT INTO Icon VALUES (107, 'CommonAtlas', 'Frame_Purple');
INSERT INTO Icon VALUES (109, 'CommonAtlas', 'Frame_Orange');
INSERT INTO Icon VALUES (201, 'TaskAtlas', 'Task_Level');
INSERT INTO Icon VALUES (202, 'TaskAtlas', 'Task_Daily');
INSERT INTO Icon VALUES (301, 'CampaignAtlas', 'Campaign_Normal');
INSERT INTO Icon VALUES (302, 'CampaignAtlas', 'Campaign_Elite');

-- ItemRating
CREATE TABLE ItemRating (Rating INT PRIMARY KEY, Name TEXT, NormalFrame INT, ClipFrame INT);
INSERT INTO ItemRating VALUES (1, '白', 101, 102);
INSERT INTO ItemRating VALUES (2, '绿', 103, 104);
INSERT INTO ItemRating VALUES (3, '蓝', 105, 106);

-- Item
CREATE TABLE Item (ID INT PRIMARY KEY, Name TEXT, Icon INT, Description TEXT, Story TEXT, ItemClass INT, ItemType INT, MaxAmount INT, ItemParam REAL, Rating INT, InBag BOOL, GetWay INT, GetWayDesc TEXT, CanSell BOOL, SellingPrice INT, IntensifyExp INT, IntensifyGold INT, CanGive BOOL, GiveCostID INT, GiveCostAmount INT, RuneStoneID INT, HeroLevel INT, Life TEXT, PAttack TEXT, MAttack TEXT, PArmor TEXT, MArmor TEXT, LifeHealing TEXT, MoveSpeed TEXT, AttackRate TEXT, SkillBoost TEXT, PCritical TEXT, MCritical TEXT, PVampirism TEXT, MVampirism TEXT, Dodge TEXT);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES
 (1, '金币', 1, '通用货币', '', 1, 1, 0, 0, 1, 0, 0, '', 0, 0, 0, 0, 0),
 (2, '钻石', 2, '珍贵的货币', '', 1, 2, 0, 0, 3, 0, 0, '', 0, 0, 0, 0, 0),
 (3, '竞技币', 3, '竞技场商店货币', '', 1, 3, 0, 0, 2, 0, 1, '竞技场获得', 0, 0, 0, 0, 0),
 (4, '角斗币', 4, '角斗场商店货币', '', 1, 4, 0, 0, 2, 0, 2, '角斗场获得', 0, 0, 0, 0, 0),
 (5, '远古币', 5, '远征商店货币', '', 1, 5, 0, 0, 2, 0, 0, '远征获得', 0, 0, 0, 0, 0),
 (6, '公会币', 6, '公会商店货币', '', 1, 6, 0, 0, 2, 0, 4, '公会获得', 0, 0, 0, 0, 0),
 (7, '魔晶石', 7, '矿场货币', '', 1, 7, 0, 0, 2, 0, 0, '矿场获得', 0, 0, 0, 0, 0),
 (8, '恶魔币', 8, '恶魔竞技场货币', '', 1, 8, 0, 0, 2, 0, 0, '恶魔竞技场获得', 0, 0, 0, 0, 0),
 (10, '人民币', 10, '充值货币', '', 1, 10, 0, 0, 3, 0, 0, '', 0, 0, 0, 0, 0),
 (11, '代金券', 11, '可代替人民币支付', '', 1, 11, 0, 0, 3, 1, 0, '', 0, 0, 0, 0, 0),
 (12, '金条', 12, '出售可获得大量金币', '', 1, 12, 0, 0, 2, 1, 0, '', 1, 1000, 0, 0, 1),
 (13, '扫荡券', 13, '用于扫荡关卡', '', 1, 13, 0, 0, 1, 1, 0, '', 0, 0, 0, 0, 0),
 (15, '经验药水', 15, '英雄获得100经验', '', 1, 15, 0, 100, 2, 1, 0, '', 1, 50, 0, 0, 1),
 (16, '体力药水', 16, '恢复60点体力', '', 1, 16, 0, 60, 2, 1, 0, '', 0, 0, 0, 0, 0),
 (19, '精力', 19, '精力', '', 1, 19, 100000, 0, 1, 0, 0, '', 0, 0, 0, 0, 0),
 (27, '天赋锁', 27, '锁定神器天赋', '', 1, 27, 99, 0, 2, 1, 0, '', 0, 0, 0, 0, 0),
 (28, '神器突破石', 28, '神器突破材料', '', 1, 28, 0, 0, 3, 1, 0, '', 0, 0, 0, 0, 0),
 (2901, '初级神临丹', 2901, '神器突破成功率+10%', '', 1, 29, 0, 10, 1, 1, 0, '', 0, 0, 0, 0, 0),
 (2902, '中级神临丹', 2902, '神器突破成功率+20%', '', 1, 29, 0, 20, 2, 1, 0, '', 0, 0, 0, 0, 0),
 (2903, '高级神临丹', 2903, '神器突破成功率+30%', '', 1, 29, 0, 30, 3, 1, 0, '', 0, 0, 0, 0, 0),
 (32, '团队经验', 32, '团队经验', '', 1, 32, 0, 0, 1, 0, 0, '', 0, 0, 0, 0, 0),
 (41, '黄金宝箱', 41, '打开可获得金币和钻石', '', 1, 31, 0, 0, 3, 1, 0, '', 0, 0, 0, 0, 0),
 (43, '新手礼盒', 43, '打开可获得体力药水和扫荡券', '', 1, 30, 0, 0, 2, 1, 0, '', 0, 0, 0, 0, 0),
 (42, '月卡体验券', 42, '使用后获得3天月卡', '', 1, 21, 0, 3, 3, 1, 0, '', 0, 0, 0, 0, 0);

-- ItemFusion
CREATE TABLE ItemFusion (ID INT PRIMARY KEY, GoldCost INT, SubItem1_ID INT, SubItem1_Amount INT, SubItem2_ID INT, SubItem2_Amount INT, SubItem3_ID INT, SubItem3_Amount INT);
INSERT INTO Icon VALUES (2057, 'ItemAtlas', 'RuneStoneFrag_2');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (3102, '青铜之盔碎片', 2057, '集齐10个可合成青铜之盔', '', 2, 25, 0, 0, 1, 1, 0, '', 1, 10, 0, 0, 0);
INSERT INTO ItemFusion VALUES (3002, 100, 3102, 10, NULL, NULL, NULL, NULL);

-- Task
CREATE TABLE Task (ID INT PRIMARY KEY, Name TEXT, Description TEXT, Icon INT, TaskMode INT, TaskType TEXT, TaskParam TEXT, TaskGoal INT, RequireLevel INT, Reward TEXT, GotoBtnText TEXT, GotoViewName TEXT, GotoViewArgs TEXT);
INSERT INTO Task VALUES (1, '初露锋芒', '团队等级达到5级', 201, 0, 'PlayerLevel', '', 5, 0, '[[2,50],[1,5000]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (2, 'VIP特权', 'VIP等级达到1级', 201, 0, 'VIPLevel', '', 1, 0, '[[2,100]]', '充值', 'DialogType|Diamond', 'true');
INSERT INTO Task VALUES (3, '采购达人', '在商店购买1件商品', 201, 0, 'BuyItem', '', 1, 0, '[[2,20]]', '前往', 'MenuType|NormalStore', '1');
INSERT INTO Task VALUES (4, '小额特惠', '单笔充值6元', 201, 0, 'PaySpecial', '6', 1, 0, '[[2,30]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (5, '大额特惠', '单笔充值30元', 201, 0, 'PaySpecial', '30', 1, 0, '[[2,60]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (101, '积少成多', '今日获得1000金币', 202, 1, 'GatherGold', '', 1000, 0, '[[2,10]]', NULL, NULL, NULL);
INSERT INTO Task VALUES (102, '勤勉', '完成1个每日任务', 202, 1, 'FinishDailyTask', '', 1, 0, '[[1,2000]]', NULL, NULL, NULL);

-- HeroTalent
CREATE TABLE HeroTalent (ID INT PRIMARY KEY, Name TEXT, Icon INT, Description TEXT, Life REAL, PAttack REAL, MAttack REAL, PArmor REAL, MArmor REAL, LifeHealing REAL, MoveSpeed REAL, AttackRate REAL, SkillBoost REAL, PCritical REAL, MCritical REAL, PVampirism REAL, MVampirism REAL, Dodge REAL);
INSERT INTO Icon VALUES (1101, 'SkillAtlas', 'Talent_Life');
INSERT INTO Icon VALUES (1102, 'SkillAtlas', 'Talent_Attack');
INSERT INTO Icon VALUES (1103, 'SkillAtlas', 'Talent_Armor');
INSERT INTO HeroTalent VALUES (1, '坚韧', 1101, '每级生命+2%', 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO HeroTalent VALUES (2, '强攻', 1102, '每级物攻、魔攻+2%', 0, 2, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO HeroTalent VALUES (3, '铁壁', 1103, '每级物防、魔防+2%，冷却缩减+1%', 0, 0, 0, 2, 2, 0, 0, 0, 1, 0, 0, 0, 0, 0);

-- TalentLevel
CREATE TABLE TalentLevel (Level INT PRIMARY KEY, Total INT);
INSERT INTO TalentLevel VALUES (0, 0);
INSERT INTO TalentLevel VALUES (1, 5);
INSERT INTO TalentLevel VALUES (2, 15);
INSERT INTO TalentLevel VALUES (3, 30);
INSERT INTO TalentLevel VALUES (4, 50);
INSERT INTO TalentLevel VALUES (5, 75);

-- ArtifactRating
CREATE TABLE ArtifactRating (Rating INT PRIMARY KEY, Name TEXT, Icon INT, Frame INT, NormalFrame INT, SkillFrame INT, ExpBase INT, ExpConvert REAL, ResetCostGem INT, ExchangeCostGem INT);
INSERT INTO Icon VALUES (1111, 'UI Atlas', 'Icon_UI_Artifact_B');
INSERT INTO Icon VALUES (1112, 'UI Atlas', 'Icon_UI_Artifact_A');
INSERT INTO Icon VALUES (1113, 'UI Atlas', 'Icon_UI_Artifact_S');
INSERT INTO ArtifactRating VALUES (1, 'B', 1111, 103, 103, 103, 100, 0.5, 10, 20);
INSERT INTO ArtifactRating VALUES (2, 'A', 1112, 105, 105, 105, 300, 0.6, 20, 40);
INSERT INTO ArtifactRating VALUES (3, 'S', 1113, 105, 105, 105, 800, 0.8, 50, 100);

-- ArtifactLevel
CREATE TABLE ArtifactLevel (Level INT PRIMARY KEY, Exp INT, MatAmount INT, UpRate INT);
INSERT INTO ArtifactLevel VALUES (0, 0, 1, 100);
INSERT INTO ArtifactLevel VALUES (1, 200, 1, 80);
INSERT INTO ArtifactLevel VALUES (2, 500, 2, 60);
INSERT INTO ArtifactLevel VALUES (3, 1000, 3, 50);
INSERT INTO ArtifactLevel VALUES (4, 1800, 4, 40);
INSERT INTO ArtifactLevel VALUES (5, 3000, 5, 30);

-- ArtifactSkill
CREATE TABLE ArtifactSkill (ID INT PRIMARY KEY, SkillID INT, Rating INT, Level INT);
INSERT INTO ArtifactSkill VALUES (1, 9101, 1, 1);
INSERT INTO ArtifactSkill VALUES (2, 9102, 2, 1);
INSERT INTO ArtifactSkill VALUES (3, 9103, 3, 1);

-- Artifact
CREATE TABLE Artifact (ID INT PRIMARY KEY, Name TEXT, Description TEXT, Icon INT, Pic TEXT, Rating INT, IsMat BOOL, Life TEXT, PAttack TEXT, MAttack TEXT, PArmor TEXT, MArmor TEXT);
INSERT INTO Icon VALUES (1121, 'ItemAtlas', 'Artifact_Sword');
INSERT INTO Icon VALUES (1122, 'ItemAtlas', 'Artifact_Shield');
INSERT INTO Icon VALUES (1123, 'ItemAtlas', 'Artifact_Stone');
INSERT INTO Artifact VALUES (1, '青铜剑', '远古骑士的佩剑', 1121, 'Artifact/Sword', 2, 0, '100|20', '30|6|1', '10|2', '15|3', '15|3');
INSERT INTO Artifact VALUES (2, '青铜盾', '远古骑士的盾牌', 1122, 'Artifact/Shield', 3, 0, '200|40|1', '10|2', '10|2', '30|6', '30|6');
INSERT INTO Artifact VALUES (3, '神器碎石', '只能作为强化材料', 1123, 'Artifact/Stone', 1, 1, '0|0', '0|0', '0|0', '0|0', '0|0');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, GiveCostID, GiveCostAmount) VALUES (4001, '青铜剑', 1121, '神器：青铜剑', '', 0, 41, 0, 1, 2, 0, 0, '', 0, 0, 0, 0, 1, 1, 1000),
 (4002, '青铜盾', 1122, '神器：青铜盾', '', 0, 41, 0, 2, 3, 0, 0, '', 0, 0, 0, 0, 0, NULL, NULL),
 (4003, '神器碎石', 1123, '神器：神器碎石', '', 0, 41, 0, 3, 1, 0, 0, '', 0, 0, 0, 0, 0, NULL, NULL);

-- Altar
CREATE TABLE Altar (ID INT PRIMARY KEY, "Index" INT, Name TEXT, CurrencyID INT, Call1Cost INT, Call1Discount INT, Call10Cost INT, Call10Discount INT, Call10Tip TEXT, FreeLimit INT, FreeCD INT);
INSERT INTO Altar VALUES (1, 0, '黄金祭坛', 1, 10000, 0, 100000, 9, '十连召唤必得经验药水', 5, 600);
INSERT INTO Altar VALUES (2, 1, '钻石祭坛', 2, 280, 0, 2800, 8, '十连召唤必得金条', 0, 86400);

-- AltarItem
CREATE TABLE AltarItem (ID INT PRIMARY KEY, AltarID INT, ItemID INT, Amount INT);
INSERT INTO AltarItem VALUES (1, 1, 15, 1);
INSERT INTO AltarItem VALUES (2, 1, 16, 1);
INSERT INTO AltarItem VALUES (3, 1, 13, 2);
INSERT INTO AltarItem VALUES (4, 2, 12, 1);
INSERT INTO AltarItem VALUES (5, 2, 15, 5);
INSERT INTO AltarItem VALUES (6, 2, 27, 1);
INSERT INTO AltarItem VALUES (7, 2, 100201, 1);

-- Arena
CREATE TABLE Arena (ID INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, RoadLine INT, Camera REAL);
INSERT INTO Arena VALUES (1, 'Arena_01', 'Audio_Arena', 0, 10.0);

-- TrialChapter
CREATE TABLE TrialChapter (ID INT PRIMARY KEY, Name TEXT, Description TEXT, Icon INT, TrialType INT, HeroType INT, EnterStamina INT, Advice TEXT, OpenDays TEXT, SantaID INT, SantaRate INT);
INSERT INTO TrialChapter VALUES (1, '补给试炼', '击败守卫，夺取补给金币。', 1, 1, 0, 6, '', NULL, NULL, NULL);
INSERT INTO TrialChapter VALUES (2, '装备试炼', '击败守卫，获得强化材料。', 2, 2, 0, 6, '推荐携带群体伤害的英雄。', '1|3|5|0', NULL, NULL);

-- Trial
CREATE TABLE Trial (ID INT PRIMARY KEY, ChapterID INT, IndexInChapter INT, MapName TEXT, Icon INT, EnterLevel INT, RewardPlayerExp INT, RewardHeroExp INT, SceneName TEXT, BgMusic TEXT, SkillFactor REAL, LevelBuff TEXT, LevelData TEXT, DropItems TEXT, SweepReward1_ID INT, SweepReward1_Amount INT, SweepReward2_ID INT, SweepReward2_Amount INT);
INSERT INTO Trial VALUES (101, 1, 0, '补给试炼 初级', 1, 10, 10, 20, 'Campaign_01', 'Audio_Trial', 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1001,"Rank":1,"Rating":1,"Level":10,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 1000, NULL, NULL);
INSERT INTO Trial VALUES (201, 2, 0, '装备试炼 初级', 2, 10, 10, 20, 'Campaign_01', 'Audio_Trial', 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1001,"Rank":1,"Rating":1,"Level":10,"IsShow":true,"Drop":1}]}]}', '[{"ID":15,"Probability":50,"Min":1,"Max":2,"IsShow":true}]', 15, 1, NULL, NULL);

-- Conquest
CREATE TABLE Conquest (ID INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, RoadLine INT, Camera REAL, ChestName TEXT, ChestPrefab TEXT, Gold INT, ConquestCoin INT);
INSERT INTO Conquest VALUES (1, 'Arena_01', 'Audio_Conquest', 0, 10.0, '青铜宝箱', 'Chest_1', 1000, 10);
INSERT INTO Conquest VALUES (2, 'Arena_01', 'Audio_Conquest', 0, 10.0, '白银宝箱', 'Chest_2', 2000, 20);
INSERT INTO Conquest VALUES (3, 'Arena_01', 'Audio_Conquest', 0, 10.0, '黄金宝箱', 'Chest_3', 3000, 30);

-- EvilArena
CREATE TABLE EvilArena (ID INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, RoadLine INT, Camera REAL);
INSERT INTO EvilArena VALUES (1, 'Arena_01', 'Audio_Arena', 0, 10.0);

-- EvilArenaInfo
CREATE TABLE EvilArenaInfo (IsChampion BOOL, PlayTimes INT, Reward1_ID INT, Reward1_Amount INT, Reward2_ID INT, Reward2_Amount INT, Reward3_ID INT, Reward3_Amount INT);
INSERT INTO EvilArenaInfo VALUES (0, 3, 8, 100, 1, 5000, 2, 50);

-- ChallengersInfo
CREATE TABLE ChallengersInfo (IsChampion BOOL, PlayTimes INT, Reward1_ID INT, Reward1_Amount INT, Reward2_ID INT, Reward2_Amount INT, Reward3_ID INT, Reward3_Amount INT);

-- PreviousChampion
CREATE TABLE PreviousChampion (ID INT, AvatarID INT, Nickname TEXT, Level INT, ReignTime INT);
INSERT INTO PreviousChampion VALUES (90001, 1, '上届冠军', 30, 86400);

-- EnemyPlayers
CREATE TABLE EnemyPlayers (ID INT, AvatarID INT, Nickname TEXT, Level INT, ReignTime INT);
INSERT INTO EnemyPlayers VALUES (90002, 1, '守擂者', 28, 3600);

-- EvilBuff
CREATE TABLE EvilBuff (ID INT PRIMARY KEY, SkillID INT, CurrencyID INT, CurrencyAmount INT);
INSERT INTO EvilBuff VALUES (511, 9203, 2, 20);

-- GuildAcross
CREATE TABLE GuildAcross (Day INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, RoadLine INT, Camera REAL, "Limit" TEXT);
INSERT INTO GuildAcross VALUES (1, 'Arena_01', 'Audio_Arena', 0, 10.0, '初赛第一场：不限英雄');
INSERT INTO GuildAcross VALUES (2, 'Arena_01', 'Audio_Arena', 0, 10.0, '初赛第二场：不限英雄');
INSERT INTO GuildAcross VALUES (3, 'Arena_01', 'Audio_Arena', 0, 10.0, '复赛第一场：不限英雄');
INSERT INTO GuildAcross VALUES (4, 'Arena_01', 'Audio_Arena', 0, 10.0, '复赛第二场：不限英雄');
INSERT INTO GuildAcross VALUES (5, 'Arena_01', 'Audio_Arena', 0, 10.0, '复赛第三场：不限英雄');
INSERT INTO GuildAcross VALUES (6, 'Arena_01', 'Audio_Arena', 0, 10.0, '决赛：不限英雄');

-- Misc
CREATE TABLE Misc (Key TEXT PRIMARY KEY, Value TEXT);
INSERT INTO Misc VALUES ('Version', '1');
INSERT INTO Misc VALUES ('DaytimeLine', '5');
INSERT INTO Misc VALUES ('QueryActivityDelay', '60');
INSERT INTO Misc VALUES ('DefaultFrame', '101');
INSERT INTO Misc VALUES ('Player.RenameGemCost', '100');
INSERT INTO Misc VALUES ('Stamina.RestoreTime', '360');
INSERT INTO Misc VALUES ('Stamina.LimitValue', '999');
INSERT INTO Misc VALUES ('Stamina.RechargeGemCost_a', '50');
INSERT INTO Misc VALUES ('Stamina.RechargeGemCost_b', '2');
INSERT INTO Misc VALUES ('Stamina.RechargeGemCost_Max', '400');
INSERT INTO Misc VALUES ('Stamina.RechargeAmount', '120');
INSERT INTO Misc VALUES ('Hero.SpRestoreTime', '300');
INSERT INTO Misc VALUES ('Hero.SpRechargeGemCost_a', '20');
INSERT INTO Misc VALUES ('Hero.SpRechargeGemCost_b', '2');
INSERT INTO Misc VALUES ('Hero.SpRechargeAmount', '10');
INSERT INTO Misc VALUES ('Hero.BattlePointLimit', '100000');
INSERT INTO Misc VALUES ('Hero.DefaultHeroFrame', '101');
INSERT INTO Misc VALUES ('Hero.ResetTalentGemCost', '50');
INSERT INTO Misc VALUES ('Hero.AddComboSkillExp_a', '10');
INSERT INTO Misc VALUES ('Hero.AddComboSkillExp_b', '100');
INSERT INTO Misc VALUES ('Hero.UpgradeComboSkillCost', '1000');
INSERT INTO Misc VALUES ('Item.FragmentMark', '2121');
INSERT INTO Misc VALUES ('Item.SoulStoneMark', '2122');
INSERT INTO Misc VALUES ('Mine.RequireLevelMin_1', '1');
INSERT INTO Misc VALUES ('Mine.RequireLevelMax_1', '10');
INSERT INTO Misc VALUES ('Mine.RequireLevelMin_2', '11');
INSERT INTO Misc VALUES ('Mine.RequireLevelMax_2', '20');
INSERT INTO Misc VALUES ('Mine.RequireLevelMin_3', '21');
INSERT INTO Misc VALUES ('Mine.RequireLevelMax_3', '30');
INSERT INTO Misc VALUES ('Mine.RequireLevelMin_4', '31');
INSERT INTO Misc VALUES ('Mine.RequireLevelMax_4', '40');
INSERT INTO Misc VALUES ('Mine.RequireLevelMin_5', '41');
INSERT INTO Misc VALUES ('Mine.RequireLevelMax_5', '50');
INSERT INTO Misc VALUES ('Game.BoostTimeScale', '2');
INSERT INTO Misc VALUES ('Game.RunToNextSpeed', '6');
INSERT INTO Misc VALUES ('Game.SkillScanInterval_Min', '0.5');
INSERT INTO Misc VALUES ('Game.SkillScanInterval_Max', '1.5');
INSERT INTO Misc VALUES ('Game.SkillRate', '0.3');
INSERT INTO Misc VALUES ('Game.TimeLimit', '180');
INSERT INTO Misc VALUES ('Game.BossGoldBonus', '1.5');
INSERT INTO Misc VALUES ('Glory.TimeLimit', '120');
INSERT INTO Misc VALUES ('Glory.BuyTicketGemCost', '50');
INSERT INTO Misc VALUES ('Glory.CDTime', '600');
INSERT INTO Misc VALUES ('Glory.PlayInterval', '600');
INSERT INTO Misc VALUES ('Glory.PlayLimit', '5');
INSERT INTO Misc VALUES ('Arena.PlayLimit', '5');
INSERT INTO Misc VALUES ('Arena.PlayInterval', '600');
INSERT INTO Misc VALUES ('Arena.ResetCDGemCost', '50');
INSERT INTO Misc VALUES ('Arena.BuyTicketGemCost', '50');
INSERT INTO Misc VALUES ('EvilArena.BuyTicketGemCost', '50');
INSERT INTO Misc VALUES ('Melee.PlayInterval', '600');
INSERT INTO Misc VALUES ('Melee.ResetCDGemCost', '50');
INSERT INTO Misc VALUES ('Melee.TimeLimit', '180');
INSERT INTO Misc VALUES ('Melee.PlayHeroCount', '3');
INSERT INTO Misc VALUES ('Melee.RefreshBuffTime', '300');
INSERT INTO Misc VALUES ('Melee.ReviveGemCost_a', '20');
INSERT INTO Misc VALUES ('Melee.ReviveGemCost_b', '10');
INSERT INTO Misc VALUES ('Campaign.GemSweepCost', '1');
INSERT INTO Misc VALUES ('Campaign.Elite.PlayLimit', '3');
INSERT INTO Misc VALUES ('Campaign.Elite.ResetGemCost_a', '50');
INSERT INTO Misc VALUES ('Campaign.Elite.ResetGemCost_b', '50');
INSERT INTO Misc VALUES ('Campaign.Elite.SoulStone_Add', '1');
INSERT INTO Misc VALUES ('Campaign.Elite.SoulStone_Sub', '1');
INSERT INTO Misc VALUES ('Campaign.Guild.Cost', '10');
INSERT INTO Misc VALUES ('Campaign.Guild.PlayLimit', '2');
INSERT INTO Misc VALUES ('Campaign.Guild.TimeLimit', '180');
INSERT INTO Misc VALUES ('Campaign.Guild.PrepareTimeLimit', '30');
INSERT INTO Misc VALUES ('Campaign.Guild.Bonus', '0.1');
INSERT INTO Misc VALUES ('Campaign.Guild.DamageGoldRatio', '0.01');
INSERT INTO Misc VALUES ('Guild.CreateRequireLevel', '10');
INSERT INTO Misc VALUES ('Guild.CreateGemCost', '200');
INSERT INTO Misc VALUES ('Guild.DonateTime', '3');
INSERT INTO Misc VALUES ('Guild.DefaultIcon', '2131');
INSERT INTO Misc VALUES ('Guild.NotOnline', '7');
INSERT INTO Misc VALUES ('Guild.ApplyMasterCost', '100');
INSERT INTO Misc VALUES ('GuildAcross.WinScore', '3');
INSERT INTO Misc VALUES ('GuildAcross.FailScore', '1');
INSERT INTO Misc VALUES ('GuildAcross.FightLimit', '10');
INSERT INTO Misc VALUES ('GuildAcross.FailLimit', '3');
INSERT INTO Misc VALUES ('GuildBoss.HeroReviveCD', '10');
INSERT INTO Misc VALUES ('GuildBoss.HeroGodTime', '3');
INSERT INTO Misc VALUES ('GuildBoss.TeamReviveCD', '30');
INSERT INTO Misc VALUES ('GuildBoss.BossFaintTime', '5');
INSERT INTO Misc VALUES ('GuildBoss.ResetCost', '100');
INSERT INTO Misc VALUES ('GuildBoss.TeamReviveGemCost_a', '20');
INSERT INTO Misc VALUES ('GuildBoss.TeamReviveGemCost_b', '10');
INSERT INTO Misc VALUES ('WorldBoss.HeroReviveCD', '10');
INSERT INTO Misc VALUES ('WorldBoss.HeroGodTime', '3');
INSERT INTO Misc VALUES ('WorldBoss.TeamReviveCD', '30');
INSERT INTO Misc VALUES ('WorldBoss.BossFaintTime', '5');
INSERT INTO Misc VALUES ('WorldBoss.RewardLevelLimit', '10');
INSERT INTO Misc VALUES ('WorldBoss.TeamReviveGemCost_a', '20');
INSERT INTO Misc VALUES ('WorldBoss.TeamReviveGemCost_b', '10');
INSERT INTO Misc VALUES ('Boss.RoomPlayer', '4');
INSERT INTO Misc VALUES ('Friend.SendSta', '2');
INSERT INTO Misc VALUES ('Friend.SendStaCD', '86400');
INSERT INTO Misc VALUES ('Judge.HeroDayLimit', '3');
INSERT INTO Misc VALUES ('Judge.PraiseLimit', '10');
INSERT INTO Misc VALUES ('Mercenary.EnergyCost', '1');
INSERT INTO Misc VALUES ('Mercenary.EnergyRate', '1');
INSERT INTO Misc VALUES ('Mercenary.HeroRequireLevel', '10');
INSERT INTO Misc VALUES ('Mercenary.TeamLimit', '3');
INSERT INTO Misc VALUES ('Mercenary.TimeMin', '60');
INSERT INTO Misc VALUES ('Mercenary.TipLimit', '3');
INSERT INTO Misc VALUES ('Mercenary.TipTime', '10');
INSERT INTO Misc VALUES ('Artifact.GoldConvert', '10');
INSERT INTO Misc VALUES ('Artifact.SkillUnlock_0', '0');
INSERT INTO Misc VALUES ('Artifact.SkillUnlock_1', '1');
INSERT INTO Misc VALUES ('Artifact.SkillUnlock_2', '3');
INSERT INTO Misc VALUES ('Artifact.SkillUnlock_3', '5');
INSERT INTO Misc VALUES ('Artifact.TalentLockPrice', '50');
INSERT INTO Misc VALUES ('Popup.MainOdds', '0.3');
INSERT INTO Misc VALUES ('Popup.CampaignDefeatOdds', '0.5');
INSERT INTO Misc VALUES ('Alchemy.BatchUseCount', '10');
INSERT INTO Misc VALUES ('Alchemy.GemCost_a', '10');
INSERT INTO Misc VALUES ('Alchemy.GemCost_b', '5');
INSERT INTO Misc VALUES ('Alchemy.GemCost_Max', '200');
INSERT INTO Misc VALUES ('Alchemy.GoldReward', '10000');
INSERT INTO Icon VALUES (2121, 'UI Atlas', 'Icon_UI_FragmentMark');
INSERT INTO Icon VALUES (2122, 'UI Atlas', 'Icon_UI_SoulStoneMark');
INSERT INTO Icon VALUES (2131, 'UI Atlas', 'Icon_UI_Guild_1');

-- Player
CREATE TABLE Player (Level INT PRIMARY KEY, Exp INT, MaxStamina INT, StaminaReward INT, FriendLimit INT);
INSERT INTO Player VALUES (1, 50, 62, 11, 20);
INSERT INTO Player VALUES (2, 200, 64, 12, 21);
INSERT INTO Player VALUES (3, 450, 66, 13, 21);
INSERT INTO Player VALUES (4, 800, 68, 14, 22);
INSERT INTO Player VALUES (5, 1250, 70, 15, 22);
INSERT INTO Player VALUES (6, 1800, 72, 16, 23);
INSERT INTO Player VALUES (7, 2450, 74, 17, 23);
INSERT INTO Player VALUES (8, 3200, 76, 18, 24);
INSERT INTO Player VALUES (9, 4050, 78, 19, 24);
INSERT INTO Player VALUES (10, 5000, 80, 20, 25);
INSERT INTO Player VALUES (11, 6050, 82, 21, 25);
INSERT INTO Player VALUES (12, 7200, 84, 22, 26);
INSERT INTO Player VALUES (13, 8450, 86, 23, 26);
INSERT INTO Player VALUES (14, 9800, 88, 24, 27);
INSERT INTO Player VALUES (15, 11250, 90, 25, 27);
INSERT INTO Player VALUES (16, 12800, 92, 26, 28);
INSERT INTO Player VALUES (17, 14450, 94, 27, 28);
INSERT INTO Player VALUES (18, 16200, 96, 28, 29);
INSERT INTO Player VALUES (19, 18050, 98, 29, 29);
INSERT INTO Player VALUES (20, 20000, 100, 30, 30);
INSERT INTO Player VALUES (21, 22050, 102, 31, 30);
INSERT INTO Player VALUES (22, 24200, 104, 32, 31);
INSERT INTO Player VALUES (23, 26450, 106, 33, 31);
INSERT INTO Player VALUES (24, 28800, 108, 34, 32);
INSERT INTO Player VALUES (25, 31250, 110, 35, 32);
INSERT INTO Player VALUES (26, 33800, 112, 36, 33);
INSERT INTO Player VALUES (27, 36450, 114, 37, 33);
INSERT INTO Player VALUES (28, 39200, 116, 38, 34);
INSERT INTO Player VALUES (29, 42050, 118, 39, 34);
INSERT INTO Player VALUES (30, 45000, 120, 40, 35);

-- VIP
CREATE TABLE VIP (VipLevel INT PRIMARY KEY, PaidGem INT, SkillPointMax INT, SpRestoreRate REAL, LimitAlchemy INT, LimitBuyStamina INT, MaxStamina REAL, StaRestoreRate REAL, CampaignDropRate REAL, LimitResetElite INT, EliteDrop REAL, LimitResetConquest INT, LimitBuyArenaTicket INT, LimitBuyGloryTicket INT, FreeMeleeRevive INT, Trial1_Enter INT, Trial2_Enter INT, MercenaryTeamCount INT, Description TEXT, MineAttackTimes INT, MineOccupyTimes INT, Buff TEXT);
INSERT INTO VIP VALUES (0, 60, 10, 1.0, 10, 1, 1.0, 1.0, 1.0, 0, 1.0, 0, 1, 1, 0, 2, 2, 1, '每日可购买体力1次' || char(10) || '技能点上限10', 3, 2, '');
INSERT INTO VIP VALUES (1, 300, 11, 0.98, 15, 2, 1.0, 1.0, 1.05, 0, 1.0, 0, 1, 1, 0, 2, 2, 1, '每日可购买体力2次' || char(10) || '技能点上限11', 3, 2, '');
INSERT INTO VIP VALUES (2, 600, 12, 0.96, 20, 3, 1.0, 1.0, 1.1, 1, 1.0, 0, 2, 2, 0, 2, 2, 1, '每日可购买体力3次' || char(10) || '技能点上限12', 3, 2, '');
INSERT INTO VIP VALUES (3, 1000, 13, 0.94, 25, 4, 1.0, 1.0, 1.15, 1, 1.0, 1, 2, 2, 0, 2, 2, 1, '每日可购买体力4次' || char(10) || '技能点上限13', 4, 2, '');
INSERT INTO VIP VALUES (4, 2000, 14, 0.92, 30, 5, 1.0, 1.0, 1.2, 2, 1.0, 1, 3, 3, 1, 2, 2, 1, '每日可购买体力5次' || char(10) || '技能点上限14', 4, 3, '');
INSERT INTO VIP VALUES (5, 3000, 15, 0.9, 35, 6, 1.0, 1.0, 1.25, 2, 1.0, 1, 3, 3, 1, 2, 2, 2, '每日可购买体力6次' || char(10) || '技能点上限15', 4, 3, '');
INSERT INTO VIP VALUES (6, 5000, 16, 0.88, 40, 7, 1.0, 1.0, 1.3, 3, 1.0, 2, 4, 4, 1, 2, 2, 2, '每日可购买体力7次' || char(10) || '技能点上限16', 5, 3, '');
INSERT INTO VIP VALUES (7, 7000, 17, 0.86, 45, 8, 1.0, 1.0, 1.35, 3, 1.0, 2, 4, 4, 1, 2, 2, 2, '每日可购买体力8次' || char(10) || '技能点上限17', 5, 3, '');
INSERT INTO VIP VALUES (8, 10000, 18, 0.84, 50, 9, 1.0, 1.0, 1.4, 4, 1.0, 2, 5, 5, 2, 2, 2, 2, '每日可购买体力9次' || char(10) || '技能点上限18', 5, 4, '');
INSERT INTO VIP VALUES (9, 15000, 19, 0.82, 55, 10, 1.0, 1.0, 1.45, 4, 1.0, 3, 5, 5, 2, 2, 2, 2, '每日可购买体力10次' || char(10) || '技能点上限19', 6, 4, '');
INSERT INTO VIP VALUES (10, 20000, 20, 0.8, 60, 11, 1.0, 1.0, 1.5, 5, 1.0, 3, 6, 6, 2, 2, 2, 3, '每日可购买体力11次' || char(10) || '技能点上限20', 6, 4, '');
INSERT INTO VIP VALUES (11, 30000, 21, 0.78, 65, 12, 1.0, 1.0, 1.55, 5, 1.0, 3, 6, 6, 2, 2, 2, 3, '每日可购买体力12次' || char(10) || '技能点上限21', 6, 4, '');
INSERT INTO VIP VALUES (12, 50000, 22, 0.76, 70, 13, 1.0, 1.0, 1.6, 6, 1.0, 4, 7, 7, 3, 2, 2, 3, '每日可购买体力13次' || char(10) || '技能点上限22', 7, 5, '');
INSERT INTO VIP VALUES (13, 80000, 23, 0.74, 75, 14, 1.0, 1.0, 1.65, 6, 1.0, 4, 7, 7, 3, 2, 2, 3, '每日可购买体力14次' || char(10) || '技能点上限23', 7, 5, '');
INSERT INTO VIP VALUES (14, 120000, 24, 0.72, 80, 15, 1.0, 1.0, 1.7, 7, 1.0, 4, 8, 8, 3, 2, 2, 3, '每日可购买体力15次' || char(10) || '技能点上限24', 7, 5, '');
INSERT INTO VIP VALUES (15, 120000, 25, 0.7, 85, 16, 1.0, 1.0, 1.75, 7, 1.0, 5, 8, 8, 3, 2, 2, 4, '每日可购买体力16次' || char(10) || '技能点上限25', 8, 5, '');

-- HeroCareer
CREATE TABLE HeroCareer (ID INT PRIMARY KEY, Name TEXT);
INSERT INTO HeroCareer VALUES (1, '战士');
INSERT INTO HeroCareer VALUES (2, '射手');
INSERT INTO HeroCareer VALUES (3, '法师');

-- HeroRank
CREATE TABLE HeroRank (Rank INT PRIMARY KEY, UnlockSoulStone INT, UnlockGold INT, SoulStoneReward INT, SoulStoneConvert INT, UpgradeSoulStone INT, UpgradeGold INT, TalentMaxLevel INT);
INSERT INTO HeroRank VALUES (1, 10, 5000, 10, 5, 15, 10000, 1);
INSERT INTO HeroRank VALUES (2, 30, 20000, 30, 10, 45, 30000, 2);
INSERT INTO HeroRank VALUES (3, 80, 50000, 80, 20, 90, 80000, 3);
INSERT INTO HeroRank VALUES (4, 150, 100000, 150, 30, 150, 150000, 4);
INSERT INTO HeroRank VALUES (5, 250, 200000, 250, 50, 0, 0, 5);

-- HeroLevel
CREATE TABLE HeroLevel (Level INT PRIMARY KEY, Exp INT);
INSERT INTO HeroLevel VALUES (1, 100);
INSERT INTO HeroLevel VALUES (2, 400);
INSERT INTO HeroLevel VALUES (3, 900);
INSERT INTO HeroLevel VALUES (4, 1600);
INSERT INTO HeroLevel VALUES (5, 2500);
INSERT INTO HeroLevel VALUES (6, 3600);
INSERT INTO HeroLevel VALUES (7, 4900);
INSERT INTO HeroLevel VALUES (8, 6400);
INSERT INTO HeroLevel VALUES (9, 8100);
INSERT INTO HeroLevel VALUES (10, 10000);
INSERT INTO HeroLevel VALUES (11, 12100);
INSERT INTO HeroLevel VALUES (12, 14400);
INSERT INTO HeroLevel VALUES (13, 16900);
INSERT INTO HeroLevel VALUES (14, 19600);
INSERT INTO HeroLevel VALUES (15, 22500);
INSERT INTO HeroLevel VALUES (16, 25600);
INSERT INTO HeroLevel VALUES (17, 28900);
INSERT INTO HeroLevel VALUES (18, 32400);
INSERT INTO HeroLevel VALUES (19, 36100);
INSERT INTO HeroLevel VALUES (20, 40000);
INSERT INTO HeroLevel VALUES (21, 44100);
INSERT INTO HeroLevel VALUES (22, 48400);
INSERT INTO HeroLevel VALUES (23, 52900);
INSERT INTO HeroLevel VALUES (24, 57600);
INSERT INTO HeroLevel VALUES (25, 62500);
INSERT INTO HeroLevel VALUES (26, 67600);
INSERT INTO HeroLevel VALUES (27, 72900);
INSERT INTO HeroLevel VALUES (28, 78400);
INSERT INTO HeroLevel VALUES (29, 84100);
INSERT INTO HeroLevel VALUES (30, 90000);

-- HeroRating
CREATE TABLE HeroRating (Rating INT PRIMARY KEY, Name TEXT, GoldCost INT, Suffix INT, Color TEXT, Frame INT, Life REAL, PAttack REAL, MAttack REAL, PArmor REAL, MArmor REAL, MaxRank INT);
INSERT INTO HeroRating VALUES (1, '白', 5000, 0, 'FFFFFF', 101, 0.0, 0.0, 0.0, 0.0, 0.0, 2);
INSERT INTO HeroRating VALUES (2, '绿', 20000, 0, '00FF00', 103, 2.0, 2.0, 2.0, 2.0, 2.0, 4);
INSERT INTO HeroRating VALUES (3, '蓝', 30000, 0, '0080FF', 105, 4.0, 4.0, 4.0, 4.0, 4.0, 5);
INSERT INTO HeroRating VALUES (4, '蓝', 40000, 1, '0080FF', 105, 6.0, 6.0, 6.0, 6.0, 6.0, 5);
INSERT INTO HeroRating VALUES (5, '蓝', 50000, 2, '0080FF', 105, 8.0, 8.0, 8.0, 8.0, 8.0, 5);
INSERT INTO HeroRating VALUES (6, '蓝', 60000, 3, '0080FF', 105, 10.0, 10.0, 10.0, 10.0, 10.0, 5);
INSERT INTO HeroRating VALUES (7, '紫', 70000, 0, 'C040FF', 107, 12.0, 12.0, 12.0, 12.0, 12.0, 5);
INSERT INTO HeroRating VALUES (8, '紫', 80000, 1, 'C040FF', 107, 14.0, 14.0, 14.0, 14.0, 14.0, 5);
INSERT INTO HeroRating VALUES (9, '紫', 90000, 2, 'C040FF', 107, 16.0, 16.0, 16.0, 16.0, 16.0, 5);
INSERT INTO HeroRating VALUES (10, '紫', 100000, 3, 'C040FF', 107, 18.0, 18.0, 18.0, 18.0, 18.0, 5);
INSERT INTO HeroRating VALUES (11, '橙', 0, 0, 'FF8000', 109, 20.0, 20.0, 20.0, 20.0, 20.0, 5);

-- HeroRatingSuit
CREATE TABLE HeroRatingSuit (ID INT, Rating INT, RuneStone1_ID INT, RuneStone2_ID INT, RuneStone3_ID INT, RuneStone4_ID INT, RuneStone5_ID INT, RuneStone6_ID INT, PRIMARY KEY (ID, Rating));
INSERT INTO HeroRatingSuit VALUES (1, 1, 3001, 3002, 3003, 3004, 3005, 3006);
INSERT INTO HeroRatingSuit VALUES (1, 2, 3011, 3012, 3013, 3014, 3015, 3016);
INSERT INTO HeroRatingSuit VALUES (1, 3, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 4, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 5, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 6, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 7, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 8, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 9, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 10, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO HeroRatingSuit VALUES (1, 11, 3021, 3022, 3023, 3024, 3025, 3026);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3001, '青铜之剑', 2051, '#PAttack#', '', 4, 24, 0, 0, 1, 1, 0, '', 1, 100, 50, 10, 0, 3001, 1, NULL, '10|1', NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3002, '青铜之盔', 2052, '#PArmor#', '', 4, 24, 0, 0, 1, 1, 0, '', 1, 100, 50, 10, 0, 3002, 1, NULL, NULL, NULL, '5|1', NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3003, '青铜之铠', 2053, '#Life#', '', 4, 24, 0, 0, 1, 1, 0, '', 1, 100, 50, 10, 0, 3003, 1, '100|10', NULL, NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3004, '青铜之靴', 2054, '#MArmor#', '', 4, 24, 0, 0, 1, 1, 0, '', 1, 100, 50, 10, 0, 3004, 1, NULL, NULL, NULL, NULL, '5|1');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3005, '青铜之戒', 2055, '#MAttack#', '', 4, 24, 0, 0, 1, 1, 0, '', 1, 100, 50, 10, 0, 3005, 1, NULL, NULL, '10|1', NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3006, '青铜之链', 2056, '#Life#', '', 4, 24, 0, 0, 1, 1, 0, '', 1, 100, 50, 10, 0, 3006, 1, '100|10', NULL, NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3011, '白银之剑', 2051, '#PAttack#', '', 4, 24, 0, 0, 2, 1, 0, '', 1, 200, 100, 20, 0, 3011, 10, NULL, '20|2', NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3012, '白银之盔', 2052, '#PArmor#', '', 4, 24, 0, 0, 2, 1, 0, '', 1, 200, 100, 20, 0, 3012, 10, NULL, NULL, NULL, '10|1', NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3013, '白银之铠', 2053, '#Life#', '', 4, 24, 0, 0, 2, 1, 0, '', 1, 200, 100, 20, 0, 3013, 10, '200|20', NULL, NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3014, '白银之靴', 2054, '#MArmor#', '', 4, 24, 0, 0, 2, 1, 0, '', 1, 200, 100, 20, 0, 3014, 10, NULL, NULL, NULL, NULL, '10|1');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3015, '白银之戒', 2055, '#MAttack#', '', 4, 24, 0, 0, 2, 1, 0, '', 1, 200, 100, 20, 0, 3015, 10, NULL, NULL, '20|2', NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3016, '白银之链', 2056, '#Life#', '', 4, 24, 0, 0, 2, 1, 0, '', 1, 200, 100, 20, 0, 3016, 10, '200|20', NULL, NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3021, '黄金之剑', 2051, '#PAttack#', '', 4, 24, 0, 0, 3, 1, 0, '', 1, 300, 150, 30, 0, 3021, 20, NULL, '30|3', NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3022, '黄金之盔', 2052, '#PArmor#', '', 4, 24, 0, 0, 3, 1, 0, '', 1, 300, 150, 30, 0, 3022, 20, NULL, NULL, NULL, '15|1', NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3023, '黄金之铠', 2053, '#Life#', '', 4, 24, 0, 0, 3, 1, 0, '', 1, 300, 150, 30, 0, 3023, 20, '300|30', NULL, NULL, NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3024, '黄金之靴', 2054, '#MArmor#', '', 4, 24, 0, 0, 3, 1, 0, '', 1, 300, 150, 30, 0, 3024, 20, NULL, NULL, NULL, NULL, '15|1');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3025, '黄金之戒', 2055, '#MAttack#', '', 4, 24, 0, 0, 3, 1, 0, '', 1, 300, 150, 30, 0, 3025, 20, NULL, NULL, '30|3', NULL, NULL);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, Life, PAttack, MAttack, PArmor, MArmor) VALUES (3026, '黄金之链', 2056, '#Life#', '', 4, 24, 0, 0, 3, 1, 0, '', 1, 300, 150, 30, 0, 3026, 20, '300|30', NULL, NULL, NULL, NULL);

-- HeroSkill
CREATE TABLE HeroSkill (ID INT PRIMARY KEY, Name TEXT, Icon INT, Description TEXT, MaxLevel INT, UpgradeGoldCost TEXT, CDTime REAL, Initiative BOOL, IsGameSkill BOOL, IsShowInGame BOOL, Prefab TEXT, PEarnings REAL, MEarnings REAL, EffectParam TEXT);
INSERT INTO Icon VALUES (2011, 'SkillAtlas', 'Skill_10011');
INSERT INTO HeroSkill VALUES (10011, '重击', 2011, '重击：造成#1点伤害', 30, '100|50', 3.0, 1, 1, 1, 'Skill_Knight_1', 1.2, 0.0, '50|10');
INSERT INTO Icon VALUES (2012, 'SkillAtlas', 'Skill_10012');
INSERT INTO HeroSkill VALUES (10012, '盾墙', 2012, '盾墙：造成#1点伤害', 30, '100|50', 12.0, 0, 1, 1, 'Skill_Knight_2', 0.0, 0.0, '20|2_3|0.1');
INSERT INTO Icon VALUES (2013, 'SkillAtlas', 'Skill_10013');
INSERT INTO HeroSkill VALUES (10013, '冲锋', 2013, '冲锋：造成#1点伤害并晕眩#2秒', 30, '100|50', 10.0, 1, 1, 1, 'Skill_Knight_3', 0.8, 0.0, '30|6_2|0');
INSERT INTO Icon VALUES (2014, 'SkillAtlas', 'Skill_10014');
INSERT INTO HeroSkill VALUES (10014, '坚韧', 2014, '坚韧：生命上限提高#1点和#2%', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Knight_4', 0.0, 0.0, '100|20_5|1');
INSERT INTO Icon VALUES (2015, 'SkillAtlas', 'Skill_10021');
INSERT INTO HeroSkill VALUES (10021, '穿云箭', 2015, '穿云箭：造成#1点伤害', 30, '100|50', 6.0, 1, 1, 1, 'Skill_Ranger_1', 1.5, 0.0, '60|12');
INSERT INTO Icon VALUES (2016, 'SkillAtlas', 'Skill_10022');
INSERT INTO HeroSkill VALUES (10022, '多重射击', 2016, '多重射击：造成#1点伤害并减速#2%，持续#3秒', 30, '100|50', 10.0, 1, 1, 1, 'Skill_Ranger_2', 0.6, 0.0, '20|4_30|0_3|0');
INSERT INTO Icon VALUES (2017, 'SkillAtlas', 'Skill_10023');
INSERT INTO HeroSkill VALUES (10023, '鹰眼', 2017, '鹰眼：暴击提高#1', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Ranger_3', 0.0, 0.0, '5|1');
INSERT INTO Icon VALUES (2018, 'SkillAtlas', 'Skill_10024');
INSERT INTO HeroSkill VALUES (10024, '疾风', 2018, '疾风：闪避提高#1', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Ranger_4', 0.0, 0.0, '3|0.5');
INSERT INTO Icon VALUES (2019, 'SkillAtlas', 'Skill_10031');
INSERT INTO HeroSkill VALUES (10031, '火球术', 2019, '火球术：造成#1点伤害', 30, '100|50', 6.0, 1, 1, 1, 'Skill_Mage_1', 0.0, 1.5, '80|15');
INSERT INTO Icon VALUES (2020, 'SkillAtlas', 'Skill_10032');
INSERT INTO HeroSkill VALUES (10032, '烈焰风暴', 2020, '烈焰风暴：每#2秒造成#1点伤害，持续#3秒', 30, '100|50', 12.0, 1, 1, 1, 'Skill_Mage_2', 0.0, 0.8, '40|8_1|0_3|0');
INSERT INTO Icon VALUES (2021, 'SkillAtlas', 'Skill_10033');
INSERT INTO HeroSkill VALUES (10033, '魔力涌动', 2021, '魔力涌动：为周围友军恢复#1点生命，之后每#3秒恢复#2点，持续#4秒', 30, '100|50', 8.0, 1, 1, 1, 'Skill_Mage_3', 0.0, 0.0, '60|10_10|2_1|0_3|0');
INSERT INTO Icon VALUES (2022, 'SkillAtlas', 'Skill_10034');
INSERT INTO HeroSkill VALUES (10034, '炽热', 2022, '炽热：全体友军物理攻击提高#1%', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Mage_4', 0.0, 0.0, '10|1');
INSERT INTO Icon VALUES (2023, 'SkillAtlas', 'Skill_11011');
INSERT INTO HeroSkill VALUES (11011, '横扫', 2023, '横扫：造成#1点伤害并击退', 10, '100|50', 8.0, 1, 1, 1, 'Skill_Troll_1', 1.5, 0.0, '100|20_0.5|0');
INSERT INTO Icon VALUES (2024, 'SkillAtlas', 'Skill_11012');
INSERT INTO HeroSkill VALUES (11012, '怒吼', 2024, '怒吼：嘲讽周围的敌人#1秒', 10, '100|50', 8.0, 1, 1, 1, 'Skill_Troll_2', 0.0, 0.0, '3|0');
INSERT INTO Icon VALUES (2025, 'SkillAtlas', 'Skill_12011');
INSERT INTO HeroSkill VALUES (12011, '劈砍', 2025, '劈砍：造成#1点伤害', 10, '100|50', 5.0, 1, 1, 1, 'Skill_Skeleton_1', 1.0, 0.0, '10|2');
INSERT INTO Icon VALUES (2026, 'SkillAtlas', 'Skill_9101');
INSERT INTO HeroSkill VALUES (9101, '神器·锋锐', 2026, '神器·锋锐：造成#1点伤害', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Artifact_1', 0.0, 0.0, '5|1');
INSERT INTO Icon VALUES (2027, 'SkillAtlas', 'Skill_9102');
INSERT INTO HeroSkill VALUES (9102, '神器·守护', 2027, '神器·守护：造成#1点伤害', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Artifact_2', 0.0, 0.0, '5|1');
INSERT INTO Icon VALUES (2028, 'SkillAtlas', 'Skill_9103');
INSERT INTO HeroSkill VALUES (9103, '神器·天罚', 2028, '神器·天罚：造成#1点伤害', 10, '100|50', 20.0, 0, 1, 1, 'Skill_Artifact_3', 1.0, 1.0, '100|20');
INSERT INTO Icon VALUES (2031, 'SkillAtlas', 'Skill_9201');
INSERT INTO HeroSkill VALUES (9201, '鼓舞', 2031, '鼓舞：造成#1点伤害', 5, '100|50', 0.0, 0, 1, 1, 'Buff_Attack', 0.0, 0.0, '10|5');
INSERT INTO Icon VALUES (2032, 'SkillAtlas', 'Skill_9202');
INSERT INTO HeroSkill VALUES (9202, '坚守', 2032, '坚守：造成#1点伤害', 5, '100|50', 0.0, 0, 1, 1, 'Buff_Armor', 0.0, 0.0, '10|5');
INSERT INTO Icon VALUES (2033, 'SkillAtlas', 'Skill_9203');
INSERT INTO HeroSkill VALUES (9203, '邪恶之力', 2033, '邪恶之力：造成#1点伤害', 5, '100|50', 0.0, 0, 1, 1, 'Buff_Evil', 0.0, 0.0, '10|5');
INSERT INTO Icon VALUES (2029, 'SkillAtlas', 'Skill_9301');
INSERT INTO HeroSkill VALUES (9301, '三英合击', 2029, '三英合击：全体友军魔法攻击提高#1%', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Combo_1', 0.0, 0.0, '20|2');

INSERT INTO Icon VALUES (2034, 'SkillAtlas', 'Skill_11021');
INSERT INTO HeroSkill VALUES (11021, '噬血', 2034, '噬血：造成#1点伤害并吸取#2%，追加#4%伤害，#7秒内吸血提高#6', 10, '100|50', 8.0, 1, 1, 1, 'Skill_Shaman_1', 1.0, 0.0, '30|5_50|0_20|0_50|0_100|0_20|0_5|0');
INSERT INTO Icon VALUES (2035, 'SkillAtlas', 'Skill_11022');
INSERT INTO HeroSkill VALUES (11022, '重压', 2035, '重压：造成目标当前生命#1%的伤害，至多#2点', 10, '100|50', 15.0, 1, 1, 1, 'Skill_Shaman_2', 0.0, 0.0, '10|1_5000|500');
INSERT INTO Icon VALUES (2036, 'SkillAtlas', 'Skill_11023');
INSERT INTO HeroSkill VALUES (11023, '石肤', 2036, '石肤：#1秒内免疫物理伤害和控制，技能冷却缩短#3%，冷却速度提高#4%', 10, '100|50', 40.0, 1, 1, 1, 'Skill_Shaman_3', 0.0, 0.0, '8|0_100|0_50|0_100|0');
INSERT INTO Icon VALUES (2037, 'SkillAtlas', 'Skill_11024');
INSERT INTO HeroSkill VALUES (11024, '诅咒', 2037, '诅咒：周围敌人的技能冷却延长#1%，#2秒内无法被治疗', 10, '100|50', 20.0, 1, 1, 1, 'Skill_Shaman_4', 0.0, 0.0, '50|0_4|0');
INSERT INTO Icon VALUES (2038, 'SkillAtlas', 'Skill_11025');
INSERT INTO HeroSkill VALUES (11025, '冲撞', 2038, '冲撞：冲向目标，片刻后造成#1点伤害', 10, '100|50', 8.0, 1, 1, 1, 'Skill_Shaman_5', 1.0, 0.0, '40|5');
INSERT INTO Icon VALUES (2039, 'SkillAtlas', 'Skill_11026');
INSERT INTO HeroSkill VALUES (11026, '雷暴', 2039, '雷暴：每0.5秒对周围敌人造成#1点伤害，1秒后恢复自身#2点生命', 10, '100|50', 10.0, 1, 1, 1, 'Skill_Shaman_6', 0.0, 1.0, '15|2_200|20');
INSERT INTO Icon VALUES (2040, 'SkillAtlas', 'Skill_11027');
INSERT INTO HeroSkill VALUES (11027, '灵佑', 2040, '灵佑：受到的魔法伤害减少#1%，再减少#2点', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Shaman_7', 0.0, 0.0, '50|0_10|0');
INSERT INTO Icon VALUES (2030, 'SkillAtlas', 'Skill_11028');
INSERT INTO HeroSkill VALUES (11028, '雷云', 2030, '雷云：1秒后对所有敌人造成#1点伤害，#2秒后恢复自身#3点生命', 10, '100|50', 10.0, 1, 1, 1, 'Skill_Shaman_8', 0.0, 1.0, '25|3_1.5|0_300|30');

-- Hero
CREATE TABLE Hero (ID INT PRIMARY KEY, Name TEXT, HeroIcon INT, Description TEXT, Story TEXT, CareerID INT, HeroType INT, SoulStoneID INT, SoulStonePurpleID INT, SoulStoneOrangeID INT, Prefab TEXT, InitRank INT, RatingsID INT, Skill1_ID INT, Skill1_UnlockRating INT, Skill2_ID INT, Skill2_UnlockRating INT, Skill3_ID INT, Skill3_UnlockRating INT, Skill4_ID INT, Skill4_UnlockRating INT, Skill5_ID INT, Skill5_UnlockRating INT, Skill6_ID INT, Skill6_UnlockRating INT, Skill7_ID INT, Skill7_UnlockRating INT, Skill8_ID INT, Skill8_UnlockRating INT, Talent1_ID INT, Talent2_ID INT, Talent3_ID INT, GoldReward TEXT, Life TEXT, PAttack TEXT, MAttack TEXT, PArmor TEXT, MArmor TEXT, LifeHealing TEXT, BaseHatred REAL, AttackHatred REAL, PEarnings REAL, MEarnings REAL, AttackRange REAL, MoveSpeed REAL, AttackRate REAL);
INSERT INTO Icon VALUES (2001, 'HeroAtlas', 'Hero_1001');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1001, '青铜骑士', 2001, '青铜骑士，来自青铜大陆的勇士。', '', 1, 1, 11001, 'Knight', 1, 1, 10011, 1, 10012, 1, 10013, 2, 10014, 3, 1, 2, 3, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2041, 'ItemAtlas', 'SoulStone_1001');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (11001, '青铜骑士灵魂石', 2041, '集齐可召唤青铜骑士', '', 3, 23, 0, 0, 2, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
INSERT INTO Icon VALUES (2002, 'HeroAtlas', 'Hero_1002');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1002, '游侠', 2002, '游侠，来自青铜大陆的勇士。', '', 2, 2, 11002, 'Ranger', 1, 1, 10021, 1, 10022, 1, 10023, 2, 10024, 3, 1, 2, 3, '10|1|0', '400|40|0.1', '50|5|0.1', '10|1|0.1', '15|1.5|0.1', '15|1.5|0.1', '5|0.5|0.1', 10.0, 0.5, 1.0, 0.0, 8.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2042, 'ItemAtlas', 'SoulStone_1002');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (11002, '游侠灵魂石', 2042, '集齐可召唤游侠', '', 3, 23, 0, 0, 2, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (100201, '游侠', 2002, '英雄：游侠', '', 1, 33, 0, 1002, 1, 0, 0, '', 0, 0, 0, 0, 0);
INSERT INTO Icon VALUES (2003, 'HeroAtlas', 'Hero_1003');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1003, '火焰法师', 2003, '火焰法师，来自青铜大陆的勇士。', '', 3, 4, 11003, 'Mage', 2, 1, 10031, 1, 10032, 1, 10033, 2, 10034, 3, 1, 2, 3, '10|1|0', '350|35|0.1', '10|1|0.1', '60|6|0.1', '10|1|0.1', '25|2.5|0.1', '5|0.5|0.1', 10.0, 0.3, 0.0, 1.0, 7.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2043, 'ItemAtlas', 'SoulStone_1003');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (11003, '火焰法师灵魂石', 2043, '集齐可召唤火焰法师', '', 3, 23, 0, 0, 2, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
INSERT INTO Icon VALUES (2004, 'HeroAtlas', 'Hero_1101');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1101, '巨魔首领', 2004, '巨魔首领，来自青铜大陆的勇士。', '', 1, 1, NULL, 'TrollBoss', 1, NULL, 11011, 1, 11012, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2005, 'HeroAtlas', 'Hero_1201');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1201, '骷髅兵', 2005, '骷髅兵，来自青铜大陆的勇士。', '', 1, 1, NULL, 'Skeleton', 1, NULL, 12011, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '10|1|0', '200|20|0.1', '20|2|0.1', '5|0.5|0.1', '10|1|0.1', '10|1|0.1', '2|0.2|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2006, 'HeroAtlas', 'Hero_1102');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Skill6_ID, Skill6_UnlockRating, Skill7_ID, Skill7_UnlockRating, Skill8_ID, Skill8_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1102, '巨魔萨满', 2006, '巨魔萨满，巨魔营地的巫医。', '', 1, 1, NULL, 'TrollBoss', 1, NULL, 11021, 1, 11022, 1, 11023, 1, 11024, 1, 11025, 1, 11026, 1, 11027, 1, 11028, 1, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);

INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (1100107, '紫色青铜骑士灵魂石', 2041, '集齐可召唤紫色品质青铜骑士', '', 3, 23, 0, 0, 3, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (1100111, '橙色青铜骑士灵魂石', 2041, '集齐可召唤橙色品质青铜骑士', '', 3, 23, 0, 0, 3, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
UPDATE Hero SET SoulStonePurpleID = 1100107, SoulStoneOrangeID = 1100111, Story = '青铜骑士守护青铜大陆百年，从未后退一步。' WHERE ID = 1001;
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (1100207, '紫色游侠灵魂石', 2042, '集齐可召唤紫色品质游侠', '', 3, 23, 0, 0, 3, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (1100211, '橙色游侠灵魂石', 2042, '集齐可召唤橙色品质游侠', '', 3, 23, 0, 0, 3, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
UPDATE Hero SET SoulStonePurpleID = 1100207, SoulStoneOrangeID = 1100211 WHERE ID = 1002;
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (1100307, '紫色火焰法师灵魂石', 2043, '集齐可召唤紫色品质火焰法师', '', 3, 23, 0, 0, 3, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (1100311, '橙色火焰法师灵魂石', 2043, '集齐可召唤橙色品质火焰法师', '', 3, 23, 0, 0, 3, 1, 3, '祭坛召唤', 1, 50, 0, 0, 0);
UPDATE Hero SET SoulStonePurpleID = 1100307, SoulStoneOrangeID = 1100311 WHERE ID = 1003;

-- Santa
CREATE TABLE Santa (ID INT PRIMARY KEY, Reward1_ID INT, Reward1_Amount TEXT, Reward2_ID INT, Reward2_Amount TEXT, Reward3_ID INT, Reward3_Amount TEXT);
INSERT INTO Santa VALUES (1001, 1, '100|10', 2, '5|1', NULL, NULL);

-- ComboSkillLevel
CREATE TABLE ComboSkillLevel (Level INT PRIMARY KEY, Exp INT, Rating INT, Rank INT);
INSERT INTO ComboSkillLevel VALUES (1, 200, 1, 1);
INSERT INTO ComboSkillLevel VALUES (2, 600, 1, 2);
INSERT INTO ComboSkillLevel VALUES (3, 1200, 2, 3);
INSERT INTO ComboSkillLevel VALUES (4, 2000, 2, 4);
INSERT INTO ComboSkillLevel VALUES (5, 3000, 3, 5);

-- ComboSkill
CREATE TABLE ComboSkill (ID INT PRIMARY KEY, SkillID INT, Hero1_ID INT, Hero2_ID INT, Hero3_ID INT);
INSERT INTO ComboSkill VALUES (1, 9301, 1001, 1002, 1003);

-- Intensify
CREATE TABLE Intensify (Rank INT, Level INT, Exp INT, PRIMARY KEY (Rank, Level));
INSERT INTO Intensify VALUES (1, 0, 0);
INSERT INTO Intensify VALUES (1, 1, 100);
INSERT INTO Intensify VALUES (1, 2, 300);
INSERT INTO Intensify VALUES (1, 3, 600);
INSERT INTO Intensify VALUES (1, 4, 1000);
INSERT INTO Intensify VALUES (1, 5, 1500);
INSERT INTO Intensify VALUES (2, 0, 0);
INSERT INTO Intensify VALUES (2, 1, 200);
INSERT INTO Intensify VALUES (2, 2, 600);
INSERT INTO Intensify VALUES (2, 3, 1200);
INSERT INTO Intensify VALUES (2, 4, 2000);
INSERT INTO Intensify VALUES (2, 5, 3000);
INSERT INTO Intensify VALUES (3, 0, 0);
INSERT INTO Intensify VALUES (3, 1, 300);
INSERT INTO Intensify VALUES (3, 2, 900);
INSERT INTO Intensify VALUES (3, 3, 1800);
INSERT INTO Intensify VALUES (3, 4, 3000);
INSERT INTO Intensify VALUES (3, 5, 4500);
INSERT INTO Icon VALUES (2051, 'ItemAtlas', 'RuneStone_1');
INSERT INTO Icon VALUES (2052, 'ItemAtlas', 'RuneStone_2');
INSERT INTO Icon VALUES (2053, 'ItemAtlas', 'RuneStone_3');
INSERT INTO Icon VALUES (2054, 'ItemAtlas', 'RuneStone_4');
INSERT INTO Icon VALUES (2055, 'ItemAtlas', 'RuneStone_5');
INSERT INTO Icon VALUES (2056, 'ItemAtlas', 'RuneStone_6');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (501, '鼓舞', 2061, '世界Boss战中攻击提升', '', 0, 22, 99, 0, 2, 0, 0, '', 0, 0, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (502, '坚守', 2062, '世界Boss战中防御提升', '', 0, 22, 99, 0, 2, 0, 0, '', 0, 0, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (511, '邪恶之力', 2063, '恶魔竞技场中攻击提升', '', 0, 22, 99, 0, 2, 0, 0, '', 0, 0, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (40, '公会声望', 6, '提升公会等级', '', 1, 40, 0, 0, 2, 0, 0, '', 0, 0, 0, 0, 0);
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive) VALUES (35, '月卡', 2084, '30天内每日领取钻石', '', 1, 35, 0, 30, 3, 0, 0, '', 0, 0, 0, 0, 0);

-- Chapter
CREATE TABLE Chapter (ID INT PRIMARY KEY, ChapterIndex INT, Name TEXT, ChapterType INT, EnterLevel INT, SantaID INT, SantaRate INT);
INSERT INTO Chapter VALUES (1, 0, '第一章 青铜之路', 1, 1, NULL, NULL);
INSERT INTO Chapter VALUES (2, 1, '第二章 迷雾森林', 1, 5, NULL, NULL);
INSERT INTO Chapter VALUES (101, 0, '精英 第一章', 2, 3, NULL, NULL);
INSERT INTO Chapter VALUES (201, 0, '公会副本 巨魔巢穴', 3, 10, NULL, NULL);

-- Campaign
CREATE TABLE Campaign (ID INT PRIMARY KEY, ChapterID INT, IndexInChapter INT, LevelMode INT, MapName TEXT, Description TEXT, Icon INT, EnterStamina INT, RewardPlayerExp INT, RewardHeroExp INT, SceneName TEXT, BgMusic TEXT, LifeFactor REAL, PAttackFactor REAL, MAttackFactor REAL, PArmorFactor REAL, MArmorFactor REAL, SkillFactor REAL, LevelBuff TEXT, LevelData TEXT, DropItems TEXT, SweepReward1_ID INT, SweepReward1_Amount INT, SweepReward2_ID INT, SweepReward2_Amount INT);
INSERT INTO Campaign VALUES (101, 1, 0, 0, '1-1 林间小道', '击败骷髅兵', 301, 6, 6, 60, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true},{"ID":15,"Probability":30,"Min":1,"Max":1,"IsShow":true}]', 1, 300, NULL, NULL);
INSERT INTO Campaign VALUES (102, 1, 1, 0, '1-2 废弃营地', '清理营地的敌人', 301, 6, 6, 60, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":2,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":2,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":2,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":2,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true},{"ID":15,"Probability":30,"Min":1,"Max":1,"IsShow":true}]', 1, 350, NULL, NULL);
INSERT INTO Campaign VALUES (103, 1, 2, 0, '1-3 巨魔洞口', '击败巨魔首领', 301, 6, 6, 80, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":3,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":3,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":3,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true},{"ID":15,"Probability":30,"Min":1,"Max":1,"IsShow":true}]', 1, 400, NULL, NULL);
INSERT INTO Campaign VALUES (201, 2, 0, 0, '2-1 迷雾小径', '穿过迷雾', 301, 6, 8, 90, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":5,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":5,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":5,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true},{"ID":15,"Probability":30,"Min":1,"Max":1,"IsShow":true}]', 1, 500, NULL, NULL);
INSERT INTO Campaign VALUES (202, 2, 1, 0, '2-2 森林深处', '击败森林中的巨魔', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":6,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":6,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":6,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true},{"ID":15,"Probability":30,"Min":1,"Max":1,"IsShow":true}]', 1, 550, NULL, NULL);
INSERT INTO Campaign VALUES (203, 2, 2, 1, '2-3 守卫营地', '守住营地，击退来袭的骷髅兵', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
INSERT INTO Campaign VALUES (204, 2, 3, 0, '2-4 巨魔营地', '击败营地里的巨魔首领', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 5.0, 0.3, 1.0, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":20,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
INSERT INTO Campaign VALUES (205, 2, 4, 0, '2-5 萨满祭坛', '击败巨魔萨满', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 1.5, 0.1, 0.3, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1102,"Rank":1,"Rating":1,"Level":5,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
INSERT INTO Campaign VALUES (1101, 101, 0, 0, '精英1-1 巨魔巢穴', '获得青铜骑士灵魂石', 302, 12, 12, 120, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":5,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":5,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":5,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":11001,"Probability":50,"Min":1,"Max":1,"IsShow":true},{"ID":1,"Probability":100,"Min":200,"Max":300,"IsShow":true}]', 11001, 1, NULL, NULL);
INSERT INTO Campaign VALUES (2101, 201, 0, 0, '巨魔首领', '与公会成员一起讨伐巨魔首领', 301, 0, 10, 0, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":10,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '', 6, 10, NULL, NULL);
INSERT INTO Campaign VALUES (2102, 201, 1, 0, '巨魔祭司', '击败巨魔首领身后的祭司', 301, 0, 10, 0, 'Campaign_01', 'Music_Battle', 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1201,"Rank":1,"Rating":1,"Level":10,"IsShow":true,"Drop":1},{"ID":1201,"Rank":1,"Rating":1,"Level":10,"IsShow":true,"Drop":1}]}]}', '', 6, 10, NULL, NULL);

-- GloryChest
CREATE TABLE GloryChest (ID INT PRIMARY KEY, Name TEXT, Prefab TEXT);
INSERT INTO GloryChest VALUES (1, '青铜宝箱', 'GloryChest_1');
INSERT INTO GloryChest VALUES (2, '白银宝箱', 'GloryChest_2');
INSERT INTO GloryChest VALUES (3, '黄金宝箱', 'GloryChest_3');

-- Glory
CREATE TABLE Glory (ID INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, Name TEXT, RoadLine INT, Camera REAL, Score INT, Icon INT, ChestID_1 INT, ChestID_2 INT, ChestID_3 INT);
INSERT INTO Icon VALUES (2071, 'UI Atlas', 'Icon_UI_Glory_1');
INSERT INTO Glory VALUES (1, 'Arena_01', 'Music_Battle', '青铜', 0, 10.0, 0, 2071, 1, NULL, NULL);
INSERT INTO Icon VALUES (2072, 'UI Atlas', 'Icon_UI_Glory_2');
INSERT INTO Glory VALUES (2, 'Arena_01', 'Music_Battle', '白银', 0, 10.0, 1000, 2072, 1, 2, NULL);
INSERT INTO Icon VALUES (2073, 'UI Atlas', 'Icon_UI_Glory_3');
INSERT INTO Glory VALUES (3, 'Arena_01', 'Music_Battle', '黄金', 0, 10.0, 2000, 2073, 1, 2, 3);

-- GloryReward
CREATE TABLE GloryReward (Ranking INT PRIMARY KEY, Item1_ID INT, Item1_Amount INT, Item2_ID INT, Item2_Amount INT, Item3_ID INT, Item3_Amount INT, Item4_ID INT, Item4_Amount INT, Item5_ID INT, Item5_Amount INT, Item6_ID INT, Item6_Amount INT);
INSERT INTO GloryReward (Ranking, Item1_ID, Item1_Amount, Item2_ID, Item2_Amount, Item3_ID, Item3_Amount) VALUES (1, 2, 500, 1, 100000, 11001, 10);
INSERT INTO GloryReward (Ranking, Item1_ID, Item1_Amount, Item2_ID, Item2_Amount, Item3_ID, Item3_Amount) VALUES (2, 2, 300, 1, 80000, 11001, 5);
INSERT INTO GloryReward (Ranking, Item1_ID, Item1_Amount, Item2_ID, Item2_Amount, Item3_ID, Item3_Amount) VALUES (3, 2, 200, 1, 50000, NULL, NULL);
INSERT INTO GloryReward (Ranking, Item1_ID, Item1_Amount, Item2_ID, Item2_Amount, Item3_ID, Item3_Amount) VALUES (10, 2, 100, 1, 20000, NULL, NULL);

-- ArenaReward
CREATE TABLE ArenaReward (Ranking INT PRIMARY KEY, Gem INT, Gold INT, ArenaCoin INT, Item1_ID INT, Item1_Amount INT, Item2_ID INT, Item2_Amount INT);
INSERT INTO ArenaReward VALUES (1, 500, 100000, 1000, 11002, 10, 12, 1);
INSERT INTO ArenaReward VALUES (2, 400, 80000, 800, 11002, 5, NULL, NULL);
INSERT INTO ArenaReward VALUES (3, 300, 60000, 600, NULL, NULL, NULL, NULL);
INSERT INTO ArenaReward VALUES (10, 200, 40000, 400, NULL, NULL, NULL, NULL);
INSERT INTO ArenaReward VALUES (100, 100, 20000, 200, NULL, NULL, NULL, NULL);

-- MeleeField
CREATE TABLE MeleeField (ID INT PRIMARY KEY, Name TEXT, SceneName TEXT, BgMusic TEXT, Icon INT, LevelMin INT, LevelMax INT, ScoreBase REAL, ScoreFirstBlood REAL, ScoreMultiKill REAL, ScoreFinalKill REAL, ScoreCauseDamage REAL, ScoreDamaged REAL);
INSERT INTO Icon VALUES (2101, 'UI Atlas', 'Icon_UI_Melee_1');
INSERT INTO MeleeField VALUES (1, '青铜角斗场', 'Melee_01', 'Music_Battle', 2101, 1, 30, 10.0, 50.0, 20.0, 100.0, 0.01, 0.005);

-- MeleeBonus
CREATE TABLE MeleeBonus (StartTime INT, EndTime INT, BonusRate REAL);
INSERT INTO MeleeBonus VALUES (12, 14, 1.5);
INSERT INTO MeleeBonus VALUES (20, 22, 2.0);

-- MeleeReward
CREATE TABLE MeleeReward (Ranking INT PRIMARY KEY, Gem INT, Gold INT, MeleeCoin INT, Item1_ID INT, Item1_Amount INT, Item2_ID INT, Item2_Amount INT);
INSERT INTO MeleeReward VALUES (1, 300, 80000, 1000, 11003, 10, NULL, NULL);
INSERT INTO MeleeReward VALUES (2, 200, 60000, 800, NULL, NULL, NULL, NULL);
INSERT INTO MeleeReward VALUES (3, 150, 40000, 600, NULL, NULL, NULL, NULL);
INSERT INTO MeleeReward VALUES (10, 100, 20000, 300, NULL, NULL, NULL, NULL);

-- MeleeBuff
CREATE TABLE MeleeBuff (Skill_ID INT, Skill_Lv INT);
INSERT INTO MeleeBuff VALUES (9201, 1);
INSERT INTO MeleeBuff VALUES (9202, 1);

-- Mine
CREATE TABLE Mine (ID INT PRIMARY KEY, Level INT, Name TEXT, Icon INT, Attack TEXT, Output INT, OwnTime INT, SafeTime INT, SceneName TEXT, BgMusic TEXT, RoadLine INT, Camera REAL);
INSERT INTO Icon VALUES (2091, 'UI Atlas', 'Icon_UI_Mine_1');
INSERT INTO Mine VALUES (1, 1, '铁矿', 2091, '0.1', 10, 7200, 600, 'Arena_01', 'Music_Battle', 0, 10.0);
INSERT INTO Icon VALUES (2092, 'UI Atlas', 'Icon_UI_Mine_2');
INSERT INTO Mine VALUES (2, 2, '银矿', 2092, '0.15', 20, 10800, 600, 'Arena_01', 'Music_Battle', 0, 10.0);
INSERT INTO Icon VALUES (2093, 'UI Atlas', 'Icon_UI_Mine_3');
INSERT INTO Mine VALUES (3, 3, '金矿', 2093, '0.2', 30, 14400, 600, 'Arena_01', 'Music_Battle', 0, 10.0);

-- MineMap
CREATE TABLE MineMap (ID INT PRIMARY KEY, Level INT, Page0 INT, Page1 INT);
INSERT INTO MineMap VALUES (111, 1, 1, 1);
INSERT INTO MineMap VALUES (112, 2, 1, 1);
INSERT INTO MineMap VALUES (113, 3, 1, 1);
INSERT INTO MineMap VALUES (121, 2, 1, 2);
INSERT INTO MineMap VALUES (122, 3, 1, 2);
INSERT INTO MineMap VALUES (123, 1, 1, 2);
INSERT INTO MineMap VALUES (211, 1, 2, 1);
INSERT INTO MineMap VALUES (212, 2, 2, 1);
INSERT INTO MineMap VALUES (213, 3, 2, 1);
INSERT INTO MineMap VALUES (221, 2, 2, 2);
INSERT INTO MineMap VALUES (222, 3, 2, 2);
INSERT INTO MineMap VALUES (223, 1, 2, 2);
INSERT INTO MineMap VALUES (311, 1, 3, 1);
INSERT INTO MineMap VALUES (312, 2, 3, 1);
INSERT INTO MineMap VALUES (313, 3, 3, 1);
INSERT INTO MineMap VALUES (321, 2, 3, 2);
INSERT INTO MineMap VALUES (322, 3, 3, 2);
INSERT INTO MineMap VALUES (323, 1, 3, 2);

-- Shop
CREATE TABLE Shop (ID INT PRIMARY KEY, Name TEXT, Name_S TEXT, ShopType INT, AutoRefresh TEXT, RefreshCurrency INT, RefreshCost_a INT, RefreshCost_b INT, Slot INT);
INSERT INTO Shop VALUES (1, '杂货商店', '杂货', 1, '9|12|18|21', 2, 20, 10, 6);
INSERT INTO Shop VALUES (2, '竞技场商店', '竞技', 2, '9|21', 3, 50, 50, 6);
INSERT INTO Shop VALUES (3, '角斗场商店', '角斗', 3, '9|21', 4, 50, 50, 6);
INSERT INTO Shop VALUES (4, '远征商店', '远征', 4, '9|21', 5, 50, 50, 6);
INSERT INTO Shop VALUES (5, '矿场商店', '矿场', 5, '9|21', 7, 50, 50, 6);

-- ShopItem
CREATE TABLE ShopItem (ID INT PRIMARY KEY, ShopID INT, ItemID INT, ItemAmount INT, CurrencyID INT, CurrencyAmount INT);
INSERT INTO ShopItem VALUES (101, 1, 15, 1, 1, 2000);
INSERT INTO ShopItem VALUES (102, 1, 16, 1, 2, 50);
INSERT INTO ShopItem VALUES (103, 1, 13, 5, 2, 20);
INSERT INTO ShopItem VALUES (104, 1, 3001, 1, 1, 3000);
INSERT INTO ShopItem VALUES (105, 1, 11001, 5, 2, 100);
INSERT INTO ShopItem VALUES (106, 1, 3002, 1, 1, 3000);
INSERT INTO ShopItem VALUES (201, 2, 11002, 5, 3, 300);
INSERT INTO ShopItem VALUES (202, 2, 3011, 1, 3, 500);
INSERT INTO ShopItem VALUES (203, 2, 15, 2, 3, 100);
INSERT INTO ShopItem VALUES (301, 3, 11003, 5, 4, 300);
INSERT INTO ShopItem VALUES (302, 3, 3012, 1, 4, 500);
INSERT INTO ShopItem VALUES (401, 4, 3013, 1, 5, 500);
INSERT INTO ShopItem VALUES (402, 4, 15, 2, 5, 100);
INSERT INTO ShopItem VALUES (501, 5, 3014, 1, 7, 500);
INSERT INTO ShopItem VALUES (502, 5, 16, 1, 7, 200);

-- IAP
CREATE TABLE IAP (ID INT PRIMARY KEY, OrderIndex INT, OrderType INT, ParentOrder INT, Name TEXT, Icon INT, Description TEXT, Price INT, Unit TEXT, Item INT, Amount INT, ExItem INT, ExAmount INT, BuyLimit INT, IsRecommend BOOL, IsDouble BOOL, AppStoreID TEXT);
INSERT INTO Icon VALUES (2081, 'UI Atlas', 'Icon_UI_Order_1');
INSERT INTO Icon VALUES (2082, 'UI Atlas', 'Icon_UI_Order_2');
INSERT INTO Icon VALUES (2083, 'UI Atlas', 'Icon_UI_Order_3');
INSERT INTO Icon VALUES (2084, 'UI Atlas', 'Icon_UI_Order_4');
INSERT INTO IAP VALUES (1, 1, 1, NULL, '60钻石', 2081, '首次购买双倍', 6, '元', 2, 60, 2, 0, 0, 0, 1, 'com.bronzeknight.gem60');
INSERT INTO IAP VALUES (2, 2, 1, NULL, '300钻石', 2082, '首次购买双倍', 30, '元', 2, 300, 2, 0, 0, 0, 1, 'com.bronzeknight.gem300');
INSERT INTO IAP VALUES (3, 3, 1, NULL, '980钻石', 2083, '首次购买双倍', 98, '元', 2, 980, 2, 50, 0, 1, 1, 'com.bronzeknight.gem980');
INSERT INTO IAP VALUES (4, 0, 2, NULL, '月卡', 2084, '立得300钻石，30天内每日领取100钻石', 25, '元', 35, 1, 2, 300, 0, 1, 0, 'com.bronzeknight.monthcard');
INSERT INTO IAP VALUES (5, 0, 4, NULL, '成长基金', 2084, '购买后团队升级可领取钻石', 98, '元', 2, 0, 2, 0, 1, 0, 0, 'com.bronzeknight.growthfund');
INSERT INTO IAP VALUES (6, 0, 6, NULL, '超值礼包', 2084, '商城礼包', 30, '元', 2, 0, 2, 0, 0, 0, 0, 'com.bronzeknight.package30');
INSERT INTO IAP VALUES (7, 0, 7, NULL, '幸运转盘', 2084, '转盘转一次', 6, '元', 2, 0, 2, 0, 0, 0, 0, 'com.bronzeknight.turn6');
INSERT INTO IAP VALUES (8, 0, 5, NULL, '活动礼包', 2084, '活动礼包', 6, '元', 2, 0, 2, 0, 0, 0, 0, 'com.bronzeknight.gift6');

-- GuildLevel
CREATE TABLE GuildLevel (Level INT PRIMARY KEY, Exp INT, MemberLimit INT, Reward_ID_1 INT, Reward_Amount_1 INT, Reward_ID_2 INT, Reward_Amount_2 INT, Reward_ID_3 INT, Reward_Amount_3 INT, Currency1_ID INT, Currency1_Amount INT, Currency2_ID INT, Currency2_Amount INT, PrayReward1_ID INT, PrayReward11_Amount INT, PrayReward12_Amount INT, PrayReward2_ID INT, PrayReward21_Amount INT, PrayReward22_Amount INT);
INSERT INTO GuildLevel VALUES (1, 1000, 25, 1, 5000, 6, 50, NULL, NULL, 1, 10000, 2, 50, 6, 10, 50, 40, 10, 50);
INSERT INTO GuildLevel VALUES (2, 4000, 30, 1, 10000, 6, 100, NULL, NULL, 1, 10000, 2, 50, 6, 20, 100, 40, 20, 100);
INSERT INTO GuildLevel VALUES (3, 9000, 35, 1, 15000, 6, 150, NULL, NULL, 1, 10000, 2, 50, 6, 30, 150, 40, 30, 150);
INSERT INTO GuildLevel VALUES (4, 16000, 40, 1, 20000, 6, 200, NULL, NULL, 1, 10000, 2, 50, 6, 40, 200, 40, 40, 200);
INSERT INTO GuildLevel VALUES (5, 25000, 45, 1, 25000, 6, 250, NULL, NULL, 1, 10000, 2, 50, 6, 50, 250, 40, 50, 250);

-- GuildAcrossReward
CREATE TABLE GuildAcrossReward (Stage INT, Ranking INT, Reward1_ID INT, Reward1_Amount INT, Reward2_ID INT, Reward2_Amount INT, Reward3_ID INT, Reward3_Amount INT);
INSERT INTO GuildAcrossReward VALUES (1, 1, 2, 200, 6, 500, NULL, NULL);
INSERT INTO GuildAcrossReward VALUES (1, 2, 2, 100, 6, 300, NULL, NULL);
INSERT INTO GuildAcrossReward VALUES (2, 1, 2, 300, 6, 800, NULL, NULL);
INSERT INTO GuildAcrossReward VALUES (2, 2, 2, 200, 6, 500, NULL, NULL);
INSERT INTO GuildAcrossReward VALUES (3, 1, 2, 500, 6, 1500, 12, 2);
INSERT INTO GuildAcrossReward VALUES (3, 2, 2, 300, 6, 1000, NULL, NULL);

-- GuildBoss
CREATE TABLE GuildBoss (ID INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, Life BIGINT, LevelMin INT, LevelMax INT, UpgradeInterval REAL, LevelData TEXT);
INSERT INTO GuildBoss VALUES (1101, 'Boss_01', 'Music_Boss', 1000000, 10, 30, 0.5, '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":10,"IsBoss":true,"IsShow":true,"Drop":1}]}]}');

-- GuildBossReward
CREATE TABLE GuildBossReward (ID INT, Ranking INT, Reward1_ID INT, Reward1_Amount INT, Reward1_Extra REAL, Reward2_ID INT, Reward2_Amount INT, Reward2_Extra REAL, Reward3_ID INT, Reward3_Amount INT, Reward3_Extra REAL, Reward4_ID INT, Reward4_Amount INT, Reward4_Extra REAL, Reward5_ID INT, Reward5_Amount INT, Reward5_Extra REAL);
INSERT INTO GuildBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 1, 6, 500, 0.0, 2, 100, 0.0);
INSERT INTO GuildBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 2, 6, 300, 0.0, 2, 50, 0.0);
INSERT INTO GuildBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 10, 6, 100, 0.0, NULL, NULL, NULL);

-- WorldBoss
CREATE TABLE WorldBoss (ID INT PRIMARY KEY, SceneName TEXT, BgMusic TEXT, Life BIGINT, LevelMin INT, LevelMax INT, UpgradeInterval REAL, LevelData TEXT);
INSERT INTO WorldBoss VALUES (1101, 'Boss_01', 'Music_Boss', 5000000000, 10, 50, 0.2, '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1101,"Rank":1,"Rating":1,"Level":10,"IsBoss":true,"IsShow":true,"Drop":1}]}]}');

-- WorldBossField
CREATE TABLE WorldBossField (ID INT PRIMARY KEY, BossID INT, OpenDate INT, OpenTime TEXT, CloseTime TEXT);
INSERT INTO WorldBossField VALUES (1, 1101, 1, '12:00', '12:30');
INSERT INTO WorldBossField VALUES (2, 1101, 2, '12:00', '12:30');
INSERT INTO WorldBossField VALUES (3, 1101, 3, '12:00', '12:30');
INSERT INTO WorldBossField VALUES (4, 1101, 4, '12:00', '12:30');
INSERT INTO WorldBossField VALUES (5, 1101, 5, '12:00', '12:30');
INSERT INTO WorldBossField VALUES (6, 1101, 6, '12:00', '12:30');
INSERT INTO WorldBossField VALUES (7, 1101, 7, '12:00', '12:30');

-- WorldBossBuff
CREATE TABLE WorldBossBuff (ID INT PRIMARY KEY, SkillID INT, CurrencyID INT, CurrencyAmount INT);
INSERT INTO Icon VALUES (2061, 'UI Atlas', 'Icon_UI_Buff_1');
INSERT INTO Icon VALUES (2062, 'UI Atlas', 'Icon_UI_Buff_2');
INSERT INTO Icon VALUES (2063, 'UI Atlas', 'Icon_UI_Buff_3');
INSERT INTO WorldBossBuff VALUES (501, 9201, 2, 20);
INSERT INTO WorldBossBuff VALUES (502, 9202, 2, 20);

-- WorldBossReward
CREATE TABLE WorldBossReward (ID INT, Ranking INT, Reward1_ID INT, Reward1_Amount INT, Reward1_Extra REAL, Reward2_ID INT, Reward2_Amount INT, Reward2_Extra REAL, Reward3_ID INT, Reward3_Amount INT, Reward3_Extra REAL, Reward4_ID INT, Reward4_Amount INT, Reward4_Extra REAL, Reward5_ID INT, Reward5_Amount INT, Reward5_Extra REAL);
INSERT INTO WorldBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 1, 2, 500, 0.1, 1, 100000, 0.1);
INSERT INTO WorldBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 2, 2, 300, 0.1, 1, 80000, 0.1);
INSERT INTO WorldBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 3, 2, 200, 0.1, 1, 50000, 0.1);
INSERT INTO WorldBossReward (ID, Ranking, Reward1_ID, Reward1_Amount, Reward1_Extra, Reward2_ID, Reward2_Amount, Reward2_Extra) VALUES (1101, 100, 2, 50, 0.0, 1, 10000, 0.0);

-- SocialReward
CREATE TABLE SocialReward (ItemID INT, Amount INT);
INSERT INTO SocialReward VALUES (1, 1000);
INSERT INTO SocialReward VALUES (2, 10);

-- SocialShareReward
CREATE TABLE SocialShareReward (ID INT PRIMARY KEY, Item1_ID INT, Item1_Amount INT, Item2_ID INT, Item2_Amount INT, Item3_ID INT, Item3_Amount INT, Item4_ID INT, Item4_Amount INT, Item5_ID INT, Item5_Amount INT);
INSERT INTO SocialShareReward (ID, Item1_ID, Item1_Amount, Item2_ID, Item2_Amount) VALUES (1, 2, 50, 1, 5000);
INSERT INTO SocialShareReward (ID, Item1_ID, Item1_Amount, Item2_ID, Item2_Amount) VALUES (2, 2, 100, 1, 10000);

-- SocialInviteReward
CREATE TABLE SocialInviteReward (ID INT PRIMARY KEY, Count INT, ItemID INT, Amount INT);
INSERT INTO SocialInviteReward VALUES (1, 1, 2, 50);
INSERT INTO SocialInviteReward VALUES (2, 5, 2, 200);
INSERT INTO SocialInviteReward VALUES (3, 10, 12, 1);

-- InviteReward
CREATE TABLE InviteReward (Type INT, ItemID INT, Amount INT);
INSERT INTO InviteReward VALUES (1, 2, 100);
INSERT INTO InviteReward VALUES (2, 1, 10000);

-- QuickWords
CREATE TABLE QuickWords (Type INT, Words TEXT);
INSERT INTO QuickWords VALUES (0, '大家好！');
INSERT INTO QuickWords VALUES (0, '求组队！');
INSERT INTO QuickWords VALUES (0, '谢谢！');
INSERT INTO QuickWords VALUES (0, '加油！');

-- Guide
CREATE TABLE Guide (Name TEXT, Description TEXT, Icon INT, GotoBtnText TEXT, GotoViewName TEXT, GotoViewArgs TEXT);
INSERT INTO Icon VALUES (2111, 'UI Atlas', 'Icon_UI_Guide_1');
INSERT INTO Icon VALUES (2112, 'UI Atlas', 'Icon_UI_Guide_2');
INSERT INTO Icon VALUES (2201, 'UI Atlas', 'Icon_UI_Func_LeaderBoard');
INSERT INTO Guide VALUES ('提升等级', '挑战冒险关卡获得团队经验', 2111, '前往', 'MenuType|Adventure', '1');
INSERT INTO Guide VALUES ('培养英雄', '升级英雄技能、装备符石', 2112, '前往', 'MenuType|Character', '0');
INSERT INTO Guide VALUES ('竞技场', '挑战其他玩家获得竞技币', 2111, '前往', 'MenuType|Arena', '');

-- MercenaryTip
CREATE TABLE MercenaryTip (Description TEXT);
INSERT INTO MercenaryTip VALUES ('派遣英雄外出打工可获得金币。');
INSERT INTO MercenaryTip VALUES ('打工时间越长，收益越多。');
INSERT INTO MercenaryTip VALUES ('打工中的英雄不能出战。');

-- SystemFunc
CREATE TABLE SystemFunc (FuncName TEXT, DisplayName TEXT, Icon INT, IsNortify BOOL, RequireFunc TEXT, RequireType_1 TEXT, RequireParam_1 TEXT, RequireGoal_1 INT, RequireType_2 TEXT, RequireParam_2 TEXT, RequireGoal_2 INT, Description TEXT);
INSERT INTO SystemFunc VALUES ('WorldBoss.AutoRevive', 'WorldBoss.AutoRevive', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('MonthCard', 'MonthCard', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Campaign.MultiSweep', 'Campaign.MultiSweep', NULL, 0, NULL, 'VIPLevel', '', 2, NULL, NULL, NULL, 'VIP2开启');
INSERT INTO SystemFunc VALUES ('Campaign.GemSweep', 'Campaign.GemSweep', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('WorldBoss', '世界BOSS', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('UserCenter', 'UserCenter', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Social', '社交', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('RewardCode', 'RewardCode', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Mine', '矿场', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Mercenary', '佣兵', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Melee.ResetCD', 'Melee.ResetCD', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Melee', '角斗场', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('LeaderBoard', '排行榜', 2201, 1, NULL, 'PlayerLevel', '', 2, NULL, NULL, NULL, '团队等级达到2级开启');
INSERT INTO SystemFunc VALUES ('Intensify', '强化', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Hero.UpgradeTalent', 'Hero.UpgradeTalent', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Hero.UpgradeSkill', 'Hero.UpgradeSkill', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Hero.OneKeyEquip', 'Hero.OneKeyEquip', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Hero.BuySkillPoint', 'Hero.BuySkillPoint', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('GuildBoss', '公会BOSS', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Guild.Create', 'Guild.Create', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Guild', '公会', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('GloryCross', 'GloryCross', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Glory.BuyTicket', 'Glory.BuyTicket', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Glory', '荣耀之战', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Game.BoostFight', 'Game.BoostFight', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Game.AutoFight', 'Game.AutoFight', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('EvilArena', '恶魔竞技场', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Carnival', '开服狂欢', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Conquest', '远征', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Campaign.ResetElite', 'Campaign.ResetElite', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Buff.VipBuff', 'Buff.VipBuff', NULL, 0, NULL, 'VIPLevel', '', 1, NULL, NULL, NULL, 'VIP1开启');
INSERT INTO SystemFunc VALUES ('BotArean.BuyTicket', 'BotArean.BuyTicket', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Artifact', '神器', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Arena.ResetCD', 'Arena.ResetCD', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Arena.BuyTicket', 'Arena.BuyTicket', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Arena', '竞技场', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.Shop', 'Activity.Shop', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Campaign.Normal', 'Campaign.Normal', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Campaign.Elite', 'Campaign.Elite', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Campaign.Team', 'Campaign.Team', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Trial.Supply', 'Trial.Supply', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Trial.Equipment', 'Trial.Equipment', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Shop.Normal', 'Shop.Normal', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Shop.Arena', 'Shop.Arena', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Shop.Melee', 'Shop.Melee', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Shop.Conquest', 'Shop.Conquest', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Shop.Mine', 'Shop.Mine', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.Normal', 'Activity.Normal', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.Notice', '公告', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.SpecialSell', 'Activity.SpecialSell', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.Loading', 'Activity.Loading', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.FirstPay', 'Activity.FirstPay', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.ScanCode', 'Activity.ScanCode', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Altar.1', 'Altar.1', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Altar.2', 'Altar.2', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Alchemy', '炼金术', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Chat', '聊天', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Chat.World', '世界聊天', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');


-- battle BuffsA
INSERT INTO Icon VALUES (2300, 'SkillAtlas', 'Skill_12101');
INSERT INTO HeroSkill VALUES (12101, '战鼓', 2300, '战鼓：#1秒内攻速提高#2%，暴击提高#3，闪避提高#4，生命恢复提高#5%，生命上限提高#6，魔法攻击提高#7%，魔法吸血提高#8', 10, '100|50', 16.0, 1, 1, 1, 'Skill_Drummer_1', 0.0, 0.0, '3|0_50|0_20|0_15|0_100|0_200|0_50|0_10|0');
INSERT INTO Icon VALUES (2301, 'SkillAtlas', 'Skill_12102');
INSERT INTO HeroSkill VALUES (12102, '哀歌', 2301, '哀歌：#1秒内周围敌人攻速降低#2%，物理和魔法暴击降低#3，闪避降低#4，生命恢复降低#5%，生命上限降低#6%，物理攻击降低#7%', 10, '100|50', 20.0, 1, 1, 1, 'Skill_Drummer_2', 0.0, 0.0, '3|0_30|0_10|0_10|0_50|0_10|0_20|0');
INSERT INTO Icon VALUES (2302, 'SkillAtlas', 'Skill_12103');
INSERT INTO HeroSkill VALUES (12103, '回春', 2302, '回春：#3秒内每#2秒恢复#1点生命，法术收益#4倍', 10, '100|50', 24.0, 1, 1, 1, 'Skill_Drummer_3', 0.0, 0.0, '50|0_1|0_3|0_2|0');
INSERT INTO Icon VALUES (2303, 'SkillAtlas', 'Skill_12104');
INSERT INTO HeroSkill VALUES (12104, '狂暴', 2303, '狂暴：魔法攻击提高#1%，物理攻击降低#2点', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Drummer_4', 0.0, 0.0, '30|0_5|0');
INSERT INTO Icon VALUES (2304, 'SkillAtlas', 'Skill_12105');
INSERT INTO HeroSkill VALUES (12105, '专注', 2304, '专注：魔法暴击提高#1，物理暴击降低#2，闪避降低#3', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Drummer_5', 0.0, 0.0, '15|0_5|0_8|0');
INSERT INTO Icon VALUES (2310, 'SkillAtlas', 'Skill_12111');
INSERT INTO HeroSkill VALUES (12111, '先知之触', 2310, '先知之触：#3秒内每#2秒恢复#1点生命，法术收益#4倍', 10, '100|50', 20.0, 1, 1, 1, 'Skill_Drummer_3', 0.0, 0.0, '50|0_1|0_3|0_2|0');
INSERT INTO Icon VALUES (2311, 'SkillAtlas', 'Skill_12112');
INSERT INTO HeroSkill VALUES (12112, '先知之力', 2311, '先知之力：全属性提高#1%，技能冷却缩短#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddAttr|AddSkillBoost', 0.0, 0.0, '10|1');
INSERT INTO Icon VALUES (2312, 'SkillAtlas', 'Skill_12113');
INSERT INTO HeroSkill VALUES (12113, '石像之躯', 2312, '石像之躯：护甲和魔抗提高#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddArmor', 0.0, 0.0, '20|2');
INSERT INTO Icon VALUES (2313, 'SkillAtlas', 'Skill_12114');
INSERT INTO HeroSkill VALUES (12114, '先祖之怒', 2313, '先祖之怒：物理攻击和魔法攻击提高#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddPAttack|AddMAttack', 0.0, 0.0, '30|3');
INSERT INTO Icon VALUES (2314, 'SkillAtlas', 'Skill_12115');
INSERT INTO HeroSkill VALUES (12115, '灵魂之火', 2314, '灵魂之火：生命上限和攻击速度提高#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddLife|AddAttackRate', 0.0, 0.0, '50|5');
INSERT INTO Icon VALUES (2315, 'SkillAtlas', 'Skill_12116');
INSERT INTO HeroSkill VALUES (12116, '铁骨', 2315, '铁骨：护甲、魔抗、物理暴击和魔法暴击提高#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddPArmor|AddMArmor|AddPCritical|AddMCritical', 0.0, 0.0, '40|4');
INSERT INTO Icon VALUES (2316, 'SkillAtlas', 'Skill_12117');
INSERT INTO HeroSkill VALUES (12117, '血契', 2316, '血契：闪避、魔法吸血和物理吸血提高#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddDodge|AddMVampirism|AddPVampirism', 0.0, 0.0, '60|6');
INSERT INTO Icon VALUES (2317, 'SkillAtlas', 'Skill_12118');
INSERT INTO HeroSkill VALUES (12118, '勇气祝福', 2317, '勇气祝福：全体英雄全属性提高#1%', 10, '100|50', 0.0, 0, 0, 1, 'AddAttr', 0.0, 0.0, '10|5');
INSERT INTO Icon VALUES (2348, 'ItemAtlas', 'RuneStone_2300');
INSERT INTO Item (ID, Name, Icon, Description, Story, ItemClass, ItemType, MaxAmount, ItemParam, Rating, InBag, GetWay, GetWayDesc, CanSell, SellingPrice, IntensifyExp, IntensifyGold, CanGive, RuneStoneID, HeroLevel, PCritical, MCritical, PVampirism, MVampirism, Dodge) VALUES (2300, '巨魔图腾', 2348, '#PCritical#', '', 4, 24, 0, 0, 1, 0, 0, '', 0, 100, 50, 10, 0, 2300, 1, '10|1', '10|1', '10|1', '10|1', '10|1');
INSERT INTO HeroRatingSuit VALUES (1111, 1, 2300, 3001, 3002, 3003, 3004, 3005);
INSERT INTO Icon VALUES (2320, 'HeroAtlas', 'Hero_1111');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Skill6_ID, Skill6_UnlockRating, Skill7_ID, Skill7_UnlockRating, Skill8_ID, Skill8_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1111, '巨魔鼓手', 2320, '巨魔鼓手，以战鼓激励同伴。', '', 1, 1, NULL, 'TrollBoss', 1, NULL, 12101, 1, 12102, 1, 12103, 1, 12104, 1, 12105, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2321, 'HeroAtlas', 'Hero_1112');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Skill6_ID, Skill6_UnlockRating, Skill7_ID, Skill7_UnlockRating, Skill8_ID, Skill8_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1112, '巨魔先知', 2321, '巨魔先知，先祖之灵护佑其身。', '', 1, 1, NULL, 'TrollBoss', 1, 1111, 12111, 1, 12112, 1, 12113, 1, 12114, 1, 12115, 1, 12116, 1, 12117, 1, NULL, NULL, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2322, 'HeroAtlas', 'Hero_1113');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Skill6_ID, Skill6_UnlockRating, Skill7_ID, Skill7_UnlockRating, Skill8_ID, Skill8_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1113, '巨魔学徒', 2322, '巨魔学徒，先知的弟子。', '', 1, 1, NULL, 'TrollBoss', 1, 1111, 12111, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Campaign VALUES (206, 2, 5, 0, '2-6 战鼓营地', '击败巨魔鼓手和先知', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 30.0, 0.1, 0.3, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1111,"Rank":1,"Rating":1,"Level":5,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1112,"Rank":1,"Rating":2,"Level":5,"IsShow":true,"Drop":1},{"ID":1113,"Rank":1,"Rating":2,"Level":5,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
-- battle Targeting
INSERT INTO Icon VALUES (2401, 'SkillAtlas', 'Skill_12301');
INSERT INTO HeroSkill VALUES (12301, '闪电链', 2401, '闪电链：闪电分叉击中至多两名敌人，片刻后造成#1点伤害，#2%几率再造成#3点伤害', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_1', 0.0, 1.0, '20|2_100|0_10|1');
INSERT INTO Icon VALUES (2402, 'SkillAtlas', 'Skill_12302');
INSERT INTO HeroSkill VALUES (12302, '审判', 2402, '审判：对生命最多的敌人造成#1点伤害，对生命最少的造成#2点，对最近者以外的造成#3点，对攻击目标造成#4点', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_2', 0.0, 1.0, '11|0_12|0_13|0_14|0');
INSERT INTO Icon VALUES (2403, 'SkillAtlas', 'Skill_12303');
INSERT INTO HeroSkill VALUES (12303, '妖术', 2403, '妖术：对所有敌人造成#1点伤害', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_3', 0.0, 1.0, '16|0');
INSERT INTO Icon VALUES (2404, 'SkillAtlas', 'Skill_12304');
INSERT INTO HeroSkill VALUES (12304, '爆弹', 2404, '爆弹：在目标处爆炸，造成#1点伤害，消散时恢复自身#2点生命', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_4', 0.0, 1.0, '30|3_150|0');
INSERT INTO Icon VALUES (2405, 'SkillAtlas', 'Skill_12305');
INSERT INTO HeroSkill VALUES (12305, '灵球', 2405, '灵球：冲向目标，灵球与灵冠随身', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_5', 0.0, 1.0, '1|0');
INSERT INTO Icon VALUES (2406, 'SkillAtlas', 'Skill_12306');
INSERT INTO HeroSkill VALUES (12306, '风暴', 2406, '风暴：进入风暴的敌人受到#1点伤害，持续#2秒', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_6', 0.0, 1.0, '18|0_3|0');
INSERT INTO Icon VALUES (2407, 'SkillAtlas', 'Skill_12307');
INSERT INTO HeroSkill VALUES (12307, '飞弹', 2407, '飞弹：从身上向北飞出，撞墙消散', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Warlock_7', 0.0, 1.0, '1|0');
INSERT INTO Icon VALUES (2408, 'SkillAtlas', 'Skill_12308');
INSERT INTO HeroSkill VALUES (12308, '死亡印记', 2408, '死亡印记：施法者死亡0.5秒后，印记周围的敌人受到#1点伤害，尸体爆炸造成#2点伤害', 10, '100|50', 12.0, 1, 1, 1, 'Skill_Warlock_8', 0.0, 1.0, '40|0_50|0');
INSERT INTO Icon VALUES (2400, 'HeroAtlas', 'Hero_1131');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Skill6_ID, Skill6_UnlockRating, Skill7_ID, Skill7_UnlockRating, Skill8_ID, Skill8_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1131, '巨魔术士', 2400, '巨魔术士，驱使雷电与诅咒。', '', 1, 1, NULL, 'TrollBoss', 1, NULL, 12301, 1, 12302, 1, 12303, 1, 12304, 1, 12305, 1, 12306, 1, 12307, 1, 12308, 1, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Campaign VALUES (208, 2, 7, 0, '2-8 术士高台', '击败巨魔术士', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 20.0, 0.1, 0.3, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1131,"Rank":1,"Rating":1,"Level":5,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
-- battle motion
INSERT INTO Icon VALUES (2500, 'SkillAtlas', 'Skill_12501');
INSERT INTO HeroSkill VALUES (12501, '陨石', 2500, '陨石：召唤陨石从天而降', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Colossus_1', 0.0, 0.0, '1|0');
INSERT INTO Icon VALUES (2501, 'SkillAtlas', 'Skill_12502');
INSERT INTO HeroSkill VALUES (12502, '滚石', 2501, '滚石：巨石环绕、弹跳、滚动', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Colossus_2', 0.0, 0.0, '1|0');
INSERT INTO Icon VALUES (2502, 'SkillAtlas', 'Skill_12503');
INSERT INTO HeroSkill VALUES (12503, '魂石', 2502, '魂石：魂石从目标处飞回自身', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Colossus_3', 0.0, 0.0, '1|0');
INSERT INTO Icon VALUES (2503, 'SkillAtlas', 'Skill_12504');
INSERT INTO HeroSkill VALUES (12504, '震环', 2503, '震环：石环扩张，石柱旋转', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Colossus_4', 0.0, 0.0, '1|0');
INSERT INTO Icon VALUES (2504, 'SkillAtlas', 'Skill_12505');
INSERT INTO HeroSkill VALUES (12505, '地震', 2504, '地震：大地震动，冲击波扩散', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Colossus_5', 0.0, 0.0, '1|0');
INSERT INTO Icon VALUES (2505, 'SkillAtlas', 'Skill_12506');
INSERT INTO HeroSkill VALUES (12506, '晶化', 2505, '晶化：身体晶化发光#1秒，石像随后崩碎', 10, '100|50', 4.0, 1, 1, 1, 'Skill_Colossus_6', 0.0, 0.0, '1.5|0');
INSERT INTO Icon VALUES (2506, 'HeroAtlas', 'Hero_1151');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Skill6_ID, Skill6_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1151, '岩石魔像', 2506, '岩石魔像，石窟深处的守卫。', '', 1, 1, NULL, 'Golem', 1, NULL, 12501, 1, 12502, 1, 12503, 1, 12504, 1, 12505, 1, 12506, 1, NULL, NULL, NULL, '10|1|0', '6000|600|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Campaign VALUES (210, 2, 9, 0, '2-10 魔像石窟', '击败岩石魔像', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 5.0, 0.1, 0.3, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1151,"Rank":1,"Rating":1,"Level":5,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
-- battle BuffsB
INSERT INTO Icon VALUES (2350, 'HeroAtlas', 'Hero_1121');
INSERT INTO Icon VALUES (2351, 'HeroAtlas', 'Hero_1122');
INSERT INTO Icon VALUES (2352, 'SkillAtlas', 'Skill_12201');
INSERT INTO HeroSkill VALUES (12201, '石甲', 2352, '石甲：#3秒内魔抗与护甲提高#1%再加#2，受到的物理伤害减少#4%，再减少#5点', 10, '100|50', 10.0, 1, 1, 1, 'Skill_Golem_1', 0.0, 0.0, '20|0_10|0_5|0_50|0_5|0');
INSERT INTO Icon VALUES (2353, 'SkillAtlas', 'Skill_12202');
INSERT INTO HeroSkill VALUES (12202, '腐蚀', 2353, '腐蚀：目标的魔抗与护甲降低#1%再减#2，持续#3秒', 10, '100|50', 10.0, 1, 1, 1, 'Skill_Golem_2', 0.0, 0.0, '10|0_5|0_5|0');
INSERT INTO Icon VALUES (2354, 'SkillAtlas', 'Skill_12203');
INSERT INTO HeroSkill VALUES (12203, '法阵', 2354, '法阵：#1秒内免疫魔法伤害，#2秒内受到的魔法伤害减少#3%', 10, '100|50', 10.0, 1, 1, 1, 'Skill_Golem_3', 0.0, 0.0, '2|0_5|0_30|0');
INSERT INTO Icon VALUES (2355, 'SkillAtlas', 'Skill_12204');
INSERT INTO HeroSkill VALUES (12204, '石弹', 2355, '石弹：击中目标造成#1点伤害，碎石再造成#2点伤害', 10, '100|50', 10.0, 1, 1, 1, 'Skill_Golem_4', 1.0, 0.0, '30|5_10|2');
INSERT INTO Icon VALUES (2356, 'SkillAtlas', 'Skill_12205');
INSERT INTO HeroSkill VALUES (12205, '石躯', 2356, '石躯：魔抗提高#1%，护甲降低#2，受到的物理伤害减少#3%，再减少#4点', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Golem_5', 0.0, 0.0, '50|0_10|0_20|0_2|0');
INSERT INTO Icon VALUES (2357, 'SkillAtlas', 'Skill_12211');
INSERT INTO HeroSkill VALUES (12211, '守护光环', 2357, '守护光环：#4秒内全体友军护甲与魔抗提高#1%再加#2，生命上限与魔法攻击提高#3%，受到的魔法伤害减少#5%，免疫物理伤害', 10, '100|50', 6.0, 1, 1, 1, 'Skill_Warden_1', 0.0, 0.0, '20|0_10|0_10|0_3|0_50|0');
INSERT INTO Icon VALUES (2358, 'SkillAtlas', 'Skill_12212');
INSERT INTO HeroSkill VALUES (12212, '威压光环', 2358, '威压光环：所有敌人护甲与魔抗降低#1，生命上限与物理攻击降低#2%', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Warden_2', 0.0, 0.0, '8|0_10|0');
INSERT INTO Icon VALUES (2359, 'SkillAtlas', 'Skill_12213');
INSERT INTO HeroSkill VALUES (12213, '圣盾', 2359, '圣盾：免疫魔法与物理伤害，魔抗降低#1', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Warden_3', 0.0, 0.0, '5|0');
INSERT INTO Icon VALUES (2360, 'SkillAtlas', 'Skill_12221');
INSERT INTO HeroSkill VALUES (12221, '神器·石魔之心', 2360, '神器·石魔之心：对最近的敌人造成#1点伤害，敌方人数不少于我方时晕眩#5秒，斩杀生命低于#6%的敌人；恢复自身#7点生命，1秒内免疫伤害，#9秒内减伤并提高魔抗', 10, '100|50', 4.0, 1, 1, 1, 'Skill_GolemRelic_1', 0.0, 1.0, '20|0_1|0_30|0_1|0_1|0_30|0_50|0_0.5|0_3|0_30|0_0.1|0_0.5|0');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Skill5_ID, Skill5_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1121, '石魔像', 2350, '石魔像，回廊的守卫。', '', 1, 1, NULL, 'TrollBoss', 1, NULL, 12201, 1, 12202, 1, 12203, 1, 12204, 1, 12205, 1, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1122, '守护者', 2351, '守护者，以光环庇护同伴。', '', 3, 4, NULL, 'Mage', 1, 1, 12211, 1, 12212, 1, 12213, 1, NULL, NULL, 1, 2, 3, '10|1|0', '350|35|0.1', '10|1|0.1', '60|6|0.1', '10|1|0.1', '25|2.5|0.1', '5|0.5|0.1', 10.0, 0.3, 0.0, 1.0, 7.0, 5.0, 1.0);
INSERT INTO Campaign VALUES (207, 2, 6, 0, '2-7 石像回廊', '击败石魔像', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 5.0, 0.1, 0.3, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1121,"Rank":1,"Rating":1,"Level":5,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
-- battle Damage
INSERT INTO Icon VALUES (2450, 'SkillAtlas', 'Skill_12401');
INSERT INTO HeroSkill VALUES (12401, '镜舞', 2450, '镜舞：4秒内普通攻击变为镜刃，追加#0#点伤害', 10, '100|50', 8.0, 1, 1, 1, 'Skill_Queen_1', 1.0, 0.0, '50|5');
INSERT INTO Icon VALUES (2451, 'SkillAtlas', 'Skill_12402');
INSERT INTO HeroSkill VALUES (12402, '三相', 2451, '三相：生命低于#0#%、#1#%、#2#%时护甲逐级提高', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Queen_2', 0.0, 0.0, '60|0_40|0_20|0');
INSERT INTO Icon VALUES (2452, 'SkillAtlas', 'Skill_12403');
INSERT INTO HeroSkill VALUES (12403, '重生', 2452, '重生：首次死亡时以#0#%生命加#1#点复活，#2#秒内免疫物理伤害', 10, '100|50', 0.0, 0, 1, 1, 'Skill_Queen_3', 0.0, 0.0, '50|0_100|0_3|0');
INSERT INTO Icon VALUES (2453, 'SkillAtlas', 'Skill_12404');
INSERT INTO HeroSkill VALUES (12404, '镜刃', 2453, '镜刃：造成#0#点魔法伤害，再加#1#点，追加#2#%伤害', 10, '100|50', 6.0, 1, 1, 1, 'Skill_Queen_4', 0.0, 1.0, '30|5_20|0_50|0');
INSERT INTO Icon VALUES (2454, 'HeroAtlas', 'Hero_1141');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1141, '藏镜女王', 2454, '藏镜女王，镜湖深处的主人。', '', 1, 1, NULL, 'TrollBoss', 1, NULL, 12401, 1, 12402, 1, 12403, 1, 12404, 1, NULL, NULL, NULL, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2455, 'SkillAtlas', 'Skill_12411');
INSERT INTO HeroSkill VALUES (12411, '斩杀', 2455, '斩杀：立即杀死最近的敌人', 30, '100|50', 6.0, 1, 1, 1, 'Skill_Elf_1', 1.0, 0.0, '0|0');
INSERT INTO Icon VALUES (2456, 'SkillAtlas', 'Skill_12412');
INSERT INTO HeroSkill VALUES (12412, '林舞', 2456, '林舞：5秒内普通攻击每次伤害提高#0#%，首领战中单次至多#1#点', 30, '100|50', 10.0, 1, 1, 1, 'Skill_Elf_2', 1.0, 0.0, '20|0_10|0');
INSERT INTO Icon VALUES (2457, 'SkillAtlas', 'Skill_12413');
INSERT INTO HeroSkill VALUES (12413, '新生', 2457, '新生：首次死亡时以#0#%生命加#1#点复活', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Elf_3', 0.0, 0.0, '30|0_50|0');
INSERT INTO Icon VALUES (2458, 'SkillAtlas', 'Skill_12414');
INSERT INTO HeroSkill VALUES (12414, '荆棘', 2458, '荆棘：受到伤害时反弹#0#%再加#1#点', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Elf_4', 0.0, 0.0, '20|0_5|0');
INSERT INTO Icon VALUES (2459, 'HeroAtlas', 'Hero_1142');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1142, '丛林精灵', 2459, '丛林精灵，林海中的猎手。', '', 2, 2, NULL, 'Knight', 1, 1, 12411, 1, 12412, 1, 12413, 1, 12414, 1, 1, 2, 3, '10|1|0', '2000|50|0.1', '40|4|0.1', '10|1|0.1', '20|2|0.1', '15|1.5|0.1', '5|0.5|0.1', 10.0, 1.0, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2460, 'SkillAtlas', 'Skill_12421');
INSERT INTO HeroSkill VALUES (12421, '坚壁', 2460, '坚壁：3秒内单次伤害至多为生命上限的#0#%', 30, '100|50', 8.0, 1, 1, 1, 'Skill_Guardian_1', 0.0, 0.0, '10|0');
INSERT INTO Icon VALUES (2461, 'HeroAtlas', 'Hero_1143');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1143, '南蛮卫士', 2461, '南蛮卫士，蛮荒部落的盾手。', '', 1, 1, NULL, 'Knight', 1, 1, 12421, 1, 1, 2, 3, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Icon VALUES (2462, 'SkillAtlas', 'Skill_12431');
INSERT INTO HeroSkill VALUES (12431, '镜甲', 2462, '镜甲：不受伤害，将#0#%再加#1#点反弹给攻击者', 30, '100|50', 0.0, 0, 1, 1, 'Skill_Mirror_1', 0.0, 0.0, '50|0_10|0');
INSERT INTO Icon VALUES (2463, 'HeroAtlas', 'Hero_1144');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1144, '镜像', 2463, '镜像，藏镜女王的倒影。', '', 1, 1, NULL, 'Knight', 1, 1, 12431, 1, 1, 2, 3, '10|1|0', '600|60|0.1', '40|4|0.1', '10|1|0.1', '30|3|0.1', '20|2|0.1', '5|0.5|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Campaign VALUES (209, 2, 8, 0, '2-9 镜湖', '击败藏镜女王', 301, 6, 8, 100, 'Campaign_01', 'Music_Battle', 5.0, 0.1, 0.3, 1.0, 1.0, 0.1, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1141,"Rank":1,"Rating":1,"Level":5,"IsBoss":true,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
-- battle HeroScreen
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1161, '城门守卫', 2002, '城门守卫，拉弓时有一个完整的动作。', '', 2, 2, NULL, 'HeroScreen_Guard', 1, 1, 10021, 1, 10022, 1, 10023, 2, 10024, 3, 1, 2, 3, '10|1|0', '4000|40|0.1', '50|5|0.1', '10|1|0.1', '15|1.5|0.1', '15|1.5|0.1', '5|0.5|0.1', 10.0, 0.5, 1.0, 0.0, 8.0, 5.0, 1.0);
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1162, '城墙守卫', 2002, '城墙守卫，拉弓时有一个完整的动作。', '', 2, 2, NULL, 'HeroScreen_Guard', 1, 1, 10021, 1, 10022, 1, 10023, 2, 10024, 3, 1, 2, 3, '10|1|0', '4000|40|0.1', '50|5|0.1', '10|1|0.1', '15|1.5|0.1', '15|1.5|0.1', '5|0.5|0.1', 10.0, 0.5, 1.0, 0.0, 8.0, 5.0, 1.0);
-- battle World
INSERT INTO Icon VALUES (2650, 'HeroAtlas', 'Hero_1181');
INSERT INTO Hero (ID, Name, HeroIcon, Description, Story, CareerID, HeroType, SoulStoneID, Prefab, InitRank, RatingsID, Skill1_ID, Skill1_UnlockRating, Skill2_ID, Skill2_UnlockRating, Skill3_ID, Skill3_UnlockRating, Skill4_ID, Skill4_UnlockRating, Talent1_ID, Talent2_ID, Talent3_ID, GoldReward, Life, PAttack, MAttack, PArmor, MArmor, LifeHealing, BaseHatred, AttackHatred, PEarnings, MEarnings, AttackRange, MoveSpeed, AttackRate) VALUES (1181, '冰霜守卫', 2650, '冰霜守卫，守着雪原关隘的骷髅。', '', 1, 1, NULL, 'FrostGuard', 1, NULL, 12011, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '10|1|0', '200|20|0.1', '20|2|0.1', '5|0.5|0.1', '10|1|0.1', '10|1|0.1', '2|0.2|0.1', 10.0, 1.5, 1.0, 0.0, 3.0, 5.0, 1.0);
INSERT INTO Campaign VALUES (211, 2, 10, 0, '2-11 雪原关隘', '穿过风雪中的关隘', 301, 6, 8, 100, 'Campaign_Snow', 'Music_Battle', 20.0, 0.1, 1.0, 1.0, 1.0, 1.0, '', '{"RoadLine":0,"EnemyGroups":[{"Camera":10,"Enemys":[{"ID":1181,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1}]},{"Camera":10,"Enemys":[{"ID":1181,"Rank":1,"Rating":1,"Level":1,"IsShow":true,"Drop":1}]}]}', '[{"ID":1,"Probability":100,"Min":100,"Max":200,"IsShow":true}]', 1, 550, NULL, NULL);
INSERT INTO Task VALUES (1181, '雪原猎手', '击败2个冰霜守卫', 201, 0, 'KillEnemy', '1181', 2, 0, '[[2,20]]', '前往', 'MenuType|Adventure', '1');
-- tasks checkers
INSERT INTO Task VALUES (9001, '体力补给', '购买2次体力', 201, 0, 'BuyStamina', '', 2, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9002, '公会贡献', '公会捐献1次', 201, 0, 'GuildDonate', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9003, '屡败屡战', '战役失败1次', 201, 0, 'LoseCampaign', '', 1, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (9004, '竞技新秀', '参加2次竞技场', 201, 0, 'PlayArena', '', 2, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9005, '乱斗', '参加1次大乱斗', 201, 0, 'PlayMelee', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9006, '矿工', '进入1次矿场', 201, 0, 'PlayMine', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9007, '抢夺者', '抢夺矿场1次', 201, 0, 'MineAttack', '2', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9008, '讨伐', '挑战1次公会首领', 201, 0, 'PlayGuildBoss', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9009, '屠龙', '挑战1次世界首领', 201, 0, 'PlayWorldBoss', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9010, '荣耀之路', '参加1次荣耀之战', 201, 0, 'GloryTimes', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9011, '祭坛', '祭坛召唤10次', 201, 0, 'AltarCall', '', 10, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9020, '招兵买马', '拥有3名英雄', 201, 0, 'GatherHero', '', 3, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9021, '勤学苦练', '1名英雄达到10级', 201, 0, 'HeroLevelCount', '10', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9022, '精兵', '2名英雄达到3阶', 201, 0, 'HeroRankCount', '3', 2, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9023, '将星', '1名英雄达到2星', 201, 0, 'HeroRatingCount', '2', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9024, '月卡', '月卡每日领取', 201, 1, 'MonthCard', '', 1, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (9025, '至尊卡', '至尊卡每日领取', 201, 1, 'ExtremeCard', '', 1, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (9026, '战力', '战斗力达到1', 201, 0, 'AtBattlePoint', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9027, 'VIP3', 'VIP等级达到3级', 201, 0, 'AtVIPLevel', '', 3, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'true');
INSERT INTO Task VALUES (9040, '累计充值', '累计充值6元', 201, 0, 'PayStatis', '', 6, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (9041, '钻石充值', '累计充值100钻石', 201, 0, 'PayGemStatis', '', 100, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (9042, '付费钻石', '付费钻石达到60', 201, 0, 'PayGem', '', 60, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (9043, '元宝消耗', '消耗元宝6', 201, 0, 'CashConsume', '', 6, 0, '[[2,10]]', '充值', 'DialogType|Diamond', 'false');
INSERT INTO Task VALUES (9050, '征战', '完成1次战役', 201, 0, 'PlayCampaign', '', 1, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (9051, '林间小道', '完成1次1-1', 201, 0, 'FinishCampaign', '101', 1, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (9052, '废弃营地', '完成1次1-2', 201, 0, 'FinishCampaign', '102', 1, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (9053, '精英', '完成1次精英战役', 201, 0, 'PlayElite', '', 1, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '2');
INSERT INTO Task VALUES (9054, '团队战役', '完成1次团队战役', 201, 0, 'PlayGuildCampaign', '', 1, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '3');
INSERT INTO Task VALUES (9055, '第一章', '第一章获得6星', 201, 0, 'ChapterStarGet', '1', 6, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (9056, '星数', '战役总星数达到6', 201, 0, 'TotalCampaignRank', '', 6, 0, '[[2,10]]', '前往', 'MenuType|Adventure', '1');
INSERT INTO Task VALUES (9012, '佣兵', '雇佣1次佣兵', 201, 0, 'MercenaryTimes', '', 1, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9013, '角斗积分', '今日角斗积分达到100', 201, 0, 'MeleeTotalScore', '', 100, 0, '[[2,10]]', '前往', '', '');
INSERT INTO Task VALUES (9028, '首日登录', '第1天登录', 201, 0, 'DaySinceEnter', '1', 1, 0, '[[2,10]]', '', '', '');
INSERT INTO Task VALUES (9044, '代金券', '拥有10张代金券', 201, 0, 'GatherItem', '11', 10, 0, '[[2,10]]', '', '', '');
INSERT INTO Task VALUES (9014, '强化符石', '符石强化3级', 201, 0, 'IntensifyRuneStone', '', 3, 0, '[[2,10]]', '前往', '', '');
