-- Icon
CREATE TABLE Icon (ID INT PRIMARY KEY, AtlasName TEXT, SpriteName TEXT);
INSERT INTO Icon VALUES (1, 'ItemAtlas', 'Item_Gold');
INSERT INTO Icon VALUES (2, 'ItemAtlas', 'Item_Gem');
INSERT INTO Icon VALUES (3, 'ItemAtlas', 'Item_ArenaCoin');
INSERT INTO Icon VALUES (4, 'ItemAtlas', 'Item_MeleeCoin');
INSERT INTO Icon VALUES (5, 'ItemAtlas', 'Item_ConquestCoin');
INSERT INTO Icon VALUES (6, 'ItemAtlas', 'Item_GuildCoin');
INSERT INTO Icon VALUES (7, 'ItemAtlas', 'Item_MineCoin');
INSERT INTO Icon VALUES (11, 'ItemAtlas', 'Item_CashTicket');
INSERT INTO Icon VALUES (12, 'ItemAtlas', 'Item_GoldBar');
INSERT INTO Icon VALUES (13, 'ItemAtlas', 'Item_SweepTicket');
INSERT INTO Icon VALUES (15, 'ItemAtlas', 'Item_ExpPotion');
INSERT INTO Icon VALUES (16, 'ItemAtlas', 'Item_StaminaPotion');
INSERT INTO Icon VALUES (19, 'ItemAtlas', 'Item_Energy');
INSERT INTO Icon VALUES (27, 'ItemAtlas', 'Item_TalentLock');
INSERT INTO Icon VALUES (28, 'ItemAtlas', 'Item_ArtifactBreachMat');
INSERT INTO Icon VALUES (32, 'ItemAtlas', 'Item_PlayerExp');
INSERT INTO Icon VALUES (101, 'CommonAtlas', 'Frame_White');
INSERT INTO Icon VALUES (102, 'CommonAtlas', 'Frame_White_Clip');
INSERT INTO Icon VALUES (103, 'CommonAtlas', 'Frame_Green');
INSERT INTO Icon VALUES (104, 'CommonAtlas', 'Frame_Green_Clip');
INSERT INTO Icon VALUES (105, 'CommonAtlas', 'Frame_Blue');
INSERT INTO Icon VALUES (106, 'CommonAtlas', 'Frame_Blue_Clip');
INSERT INTO Icon VALUES (201, 'TaskAtlas', 'Task_Level');
INSERT INTO Icon VALUES (202, 'TaskAtlas', 'Task_Daily');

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
 (11, '代金券', 11, '可代替人民币支付', '', 1, 11, 0, 0, 3, 1, 0, '', 0, 0, 0, 0, 0),
 (12, '金条', 12, '出售可获得大量金币', '', 1, 12, 0, 0, 2, 1, 0, '', 1, 1000, 0, 0, 1),
 (13, '扫荡券', 13, '用于扫荡关卡', '', 1, 13, 0, 0, 1, 1, 0, '', 0, 0, 0, 0, 0),
 (15, '经验药水', 15, '英雄获得100经验', '', 1, 15, 0, 100, 2, 1, 0, '', 1, 50, 0, 0, 1),
 (16, '体力药水', 16, '恢复60点体力', '', 1, 16, 0, 60, 2, 1, 0, '', 0, 0, 0, 0, 0),
 (19, '精力', 19, '精力', '', 1, 19, 0, 0, 1, 0, 0, '', 0, 0, 0, 0, 0),
 (27, '天赋锁', 27, '锁定神器天赋', '', 1, 27, 0, 0, 2, 1, 0, '', 0, 0, 0, 0, 0),
 (28, '神器突破石', 28, '神器突破材料', '', 1, 28, 0, 0, 3, 1, 0, '', 0, 0, 0, 0, 0),
 (32, '团队经验', 32, '团队经验', '', 1, 32, 0, 0, 1, 0, 0, '', 0, 0, 0, 0, 0);

-- ItemFusion
CREATE TABLE ItemFusion (ID INT PRIMARY KEY, GoldCost INT, SubItem1_ID INT, SubItem1_Amount INT, SubItem2_ID INT, SubItem2_Amount INT, SubItem3_ID INT, SubItem3_Amount INT);

-- Task
CREATE TABLE Task (ID INT PRIMARY KEY, Name TEXT, Description TEXT, Icon INT, TaskMode INT, TaskType TEXT, TaskParam TEXT, TaskGoal INT, RequireLevel INT, Reward TEXT, GotoBtnText TEXT, GotoViewName TEXT, GotoViewArgs TEXT);
INSERT INTO Task VALUES (1, '初露锋芒', '团队等级达到5级', 201, 0, 'PlayerLevel', '', 5, 0, '[[2,50],[1,5000]]', '前往', 'Campaign', '');
INSERT INTO Task VALUES (2, 'VIP特权', 'VIP等级达到1级', 201, 0, 'VIPLevel', '', 1, 0, '[[2,100]]', '充值', 'Diamond', '');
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
INSERT INTO SystemFunc VALUES ('LeaderBoard', '排行榜', NULL, 1, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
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
INSERT INTO SystemFunc VALUES ('Activity.Notice', 'Activity.Notice', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.SpecialSell', 'Activity.SpecialSell', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.Loading', 'Activity.Loading', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.FirstPay', 'Activity.FirstPay', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Activity.ScanCode', 'Activity.ScanCode', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Altar.1', 'Altar.1', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Altar.2', 'Altar.2', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Chat', '聊天', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');
INSERT INTO SystemFunc VALUES ('Chat.World', '世界聊天', NULL, 0, NULL, 'PlayerLevel', '', 1, NULL, NULL, NULL, '团队等级达到1级开启');

-- SocialReward
CREATE TABLE SocialReward (ItemID INT, Amount INT);
INSERT INTO SocialReward VALUES (2, 50);

-- SocialShareReward
CREATE TABLE SocialShareReward (ID INT PRIMARY KEY, Item1_ID INT, Item1_Amount INT, Item2_ID INT, Item2_Amount INT, Item3_ID INT, Item3_Amount INT, Item4_ID INT, Item4_Amount INT, Item5_ID INT, Item5_Amount INT);
INSERT INTO SocialShareReward VALUES (1, 2, 20, 1, 5000, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO SocialShareReward VALUES (10, 2, 50, 13, 5, NULL, NULL, NULL, NULL, NULL, NULL);

-- SocialInviteReward
CREATE TABLE SocialInviteReward (ID INT PRIMARY KEY, Count INT, ItemID INT, Amount INT);
INSERT INTO SocialInviteReward VALUES (1, 1, 2, 100);
INSERT INTO SocialInviteReward VALUES (2, 5, 2, 300);

-- GuildLevel
CREATE TABLE GuildLevel (Level INT PRIMARY KEY, Exp INT, MemberLimit INT, Reward_ID_1 INT, Reward_Amount_1 INT, Reward_ID_2 INT, Reward_Amount_2 INT, Reward_ID_3 INT, Reward_Amount_3 INT, Currency1_ID INT, Currency1_Amount INT, Currency2_ID INT, Currency2_Amount INT, PrayReward1_ID INT, PrayReward2_ID INT, PrayReward11_Amount INT, PrayReward12_Amount INT, PrayReward21_Amount INT, PrayReward22_Amount INT);
INSERT INTO GuildLevel VALUES (1, 1000, 20, 6, 50, 1, 5000, NULL, NULL, 1, 10000, 2, 20, 6, 32, 10, 30, 10, 30);
INSERT INTO GuildLevel VALUES (2, 3000, 25, 6, 80, 1, 8000, NULL, NULL, 1, 10000, 2, 20, 6, 32, 10, 30, 10, 30);
INSERT INTO GuildLevel VALUES (3, 0, 30, 6, 100, 1, 10000, 13, 2, 1, 10000, 2, 20, 6, 32, 10, 30, 10, 30);

-- QuickWords
CREATE TABLE QuickWords (Type INT, Words TEXT);
INSERT INTO QuickWords VALUES (0, '大家好！');
INSERT INTO QuickWords VALUES (0, '有没有公会收人？');
INSERT INTO QuickWords VALUES (0, '一起来挑战吧！');

-- InviteReward
CREATE TABLE InviteReward (Type INT, ItemID INT, Amount INT);
INSERT INTO InviteReward VALUES (1, 2, 100);
INSERT INTO InviteReward VALUES (1, 1, 10000);
INSERT INTO InviteReward VALUES (2, 2, 50);
