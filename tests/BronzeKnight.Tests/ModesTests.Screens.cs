/*
 * Tests the screens reached from the arena, melee, glory, world boss, friend and campaign modes:
 * stores, rule dialogs, logs, revives, rankings and level info. Most tests seed the player's or
 * rivals' JSON on the server under its Sync lock, enter the game, and open the screen by tapping
 * or pressing its node path. They then wait with RunUntil until the expected rows or labels exist
 * before asserting. Purchases and revives are checked both on the client's labels and in the
 * server's bag. Tests that seed after EnterGame build their timestamps from
 * Client.System.NowTimeStamp, so the relative times shown stay fixed.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class ModesTests
    {
        /// <summary>
        /// The store board path shared by the arena and melee store tests.
        /// </summary>
        private const string Store = "UI/Menu/StoreBoard";

        private static UnityEngine.Component StoreRow(Game game, string price)
        {
            // Picks the first store row whose Price label equals the text. First throws if no row
            // matches, so the price must be given exactly as shown.
            return StoreBoard.instance.scrollContent.getItemList().First(r => r.transform.Find("Price").GetComponent<UILabel>().text == price);
        }

        [Fact]
        public void Arena_store_opens_from_its_board_and_sells_for_arena_coins()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Bag"]["3"] = 500;
                game.EnterGame();
                OpenArena(game);

                Launcher.Press(Arena + "/StoreButton");
                // Waiting for three rows ensures the list is filled before a row is picked by
                // price.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ArenaStore && StoreBoard.instance != null && StoreBoard.instance.scrollContent.getItemList().Length == 3));
                Assert.Equal("竞技场商店", game.Text(Store + "/Title"));
                Assert.Equal("500", game.Text("UI/Menu/ArenaStoreTopBoard/Coin"));
                UICamera.Notify(StoreRow(game, "100").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                // The buy dialog is found by its component type, and its BuyButton is clicked
                // through UICamera.
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);
                // Buying the 100-coin item takes the coins from 500 to 400.
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/ArenaStoreTopBoard/Coin") == "400"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(400, (int)Player(game)["Bag"]["3"]);
                    // Bag slot 15 holds 7 after the purchase.
                    Assert.Equal(7, (int)Player(game)["Bag"]["15"]);
                }
            }
        }

        [Fact]
        public void Arena_pressing_the_defence_team_opens_its_setup()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenArena(game);

                Launcher.Press(Arena + "/Team");
                // Pressing the team opens the fight preparation menu; the wait also needs hero
                // 1001's row in its list.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.FightPrepare && Launcher.IsShown("UI/Menu/FightPrepareBoard/Heros/List/1001")));
                // The preparation runs as an arena defence setup, whose save button reads as
                // shown.
                Assert.Equal(FightPrepareClass.ArenaDefence, UIInfo.FightClass);
                Assert.Equal("保存修改", game.Text("UI/Menu/FightPrepareBoard/SaveButton/Label"));
            }
        }

        [Fact]
        public void Arena_rules_show_the_player_s_rewards()
        {
            const string Rule = "UI/Dialog/Panel0/ArenaRuleDialog/Scroll/Table";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Ranking\": 8, \"HistoryRanking\": 6}");
                game.EnterGame();
                OpenArena(game);

                Launcher.Press(Arena + "/RuleButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.ArenaRule));
                Assert.Equal("你的竞技场排名是8名，保持当前的排名（第4至第10名），可领奖励为：", game.Text(Rule + "/Tip"));
                Assert.Equal("6", game.Text(Rule + "/Best/Ranking"));
                Assert.True(Launcher.IsShown(Rule + "/NowReward/Item2"));
                // The band's reward has three items, so Item2 shows and Item3 does not.
                Assert.False(Launcher.IsShown(Rule + "/NowReward/Item3"));
                Assert.True(Launcher.IsShown(Rule + "/Rewards/Tip0/Item4"));
                // The first tier lists at least five items and the third fewer than four.
                Assert.False(Launcher.IsShown(Rule + "/Rewards/Tip2/Item3"));
            }
        }

        [Fact]
        public void World_boss_auto_revive_buys_the_fallen_team_back_with_gems()
        {
            const string Play = "UI/Menu/WorldBossPlayBoard/Play";
            using (var game = new Game())
            {
                game.EnterGame();
                DateTime now = DateTime.Now;
                // The offset is zeroed before NowTimeStamp is read, so the new offset is measured
                // from a clock with no earlier shift and puts the client at 12:10 today.
                Client.System.TimeOffset = 0;
                Client.System.TimeOffset = new DateTime(now.Year, now.Month, now.Day, 12, 10, 0).ToTimeStamp() - Client.System.NowTimeStamp;
                // Waits until the layer manager exists and the loading bar is hidden before
                // tapping the world boss.
                Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy));
                Game.Tap("WorldBoss");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossBoard")));
                Launcher.Press("UI/Menu/WorldBossBoard/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossInfoBoard") && game.Text("UI/Menu/WorldBossInfoBoard/StartButton/Label") == "开始挑战"));
                Launcher.Press("UI/Menu/WorldBossInfoBoard/StartButton");
                // The fight is ready once the world boss mode has the player and a current hero.
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.MinePlayer != null && GameModeFakeWorldBoss.Ins.MinePlayer.CurrentHero != null, 20), "fight");

                // Auto-buy is switched on before any hero falls, and its Active marker shows it is
                // on.
                Launcher.Press(Play + "/AutoBuyLife");
                Assert.True(Launcher.IsShown(Play + "/AutoBuyLife/Active"));
                FakeWorldBossPlayer me = GameModeFakeWorldBoss.Ins.MinePlayer;
                Assert.True(game.RunUntil(() =>
                {
                    // Each poll deals a huge hit to the living current hero, with the boss as
                    // source, until the auto-buy tip appears.
                    if (me.CurrentHero != null && me.CurrentHero.characterHealth.HP > 0)
                        me.CurrentHero.characterHealth.Damage(1e9f, false, false, GameModeFakeWorldBoss.Ins.Boss);
                    return game.Text("UI/Load/TextTip/Text") == "自动购买复活中...";
                }, 20), "team fallen");
                // The revive is priced at 20 gems.
                Assert.Equal("20", game.Text(Play + "/BuyLife/Price"));
                // Auto-buy pays without a prompt: the buy panel closes and gems go from 500 to
                // 480.
                Assert.True(game.RunUntil(() => !Launcher.IsShown(Play + "/BuyLife") && (int)Client.Me.Gem.Amount == 480), "bought");
                lock (game.Server.State.Sync)
                    Assert.Equal(480, (int)Player(game)["Bag"]["2"]);
            }
        }

        [Fact]
        public void Melee_log_lists_the_past_brawls_with_rank_and_score()
        {
            const string Log = "UI/Dialog/Panel0/MeleePVPLogDialog";
            using (var game = new Game())
            {
                game.EnterGame();
                lock (game.Server.State.Sync)
                    Player(game)["Melee"] = JsonNode.Parse("{\"Logs\": [{\"Time\": " + (Client.System.NowTimeStamp - 7200) + ", \"Score\": 120, \"Ranking\": 2}, {\"Time\": " + (Client.System.NowTimeStamp - 180) + ", \"Score\": 0, \"Ranking\": 0}]}");
                Game.Tap("Melee");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Melee + "/LogButton")));

                Launcher.Press(Melee + "/LogButton");
                // The wait covers both the dialog content and the full row count of 2.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log + "/Content") && game.Find(Log + "/Content/Scroll/List").GetComponent<AdvenceListContent>().getItemList().Length == 2));
                var rows = game.Find(Log + "/Content/Scroll/List").GetComponent<AdvenceListContent>().getItemList();
                Assert.Equal("2小时前", rows[0].transform.Find("StartTime").GetComponent<UILabel>().text);
                // The rank number is wrapped in color markup, green for a placed brawl.
                Assert.Equal("第 [c][00FF00]2[-][/c] 名", rows[0].transform.Find("Rank").GetComponent<UILabel>().text);
                Assert.Equal("120", rows[0].transform.Find("Score").GetComponent<UILabel>().text);
                // Rank 0 gets its own text instead of a placed rank.
                Assert.Equal("无 (中途退出)", rows[1].transform.Find("Rank").GetComponent<UILabel>().text);
                // With logs present, the NoInfo node stays hidden.
                Assert.False(Launcher.IsShown(Log + "/NoInfo"));
            }
        }

        [Fact]
        public void Arena_log_lists_the_fights_with_the_places_won()
        {
            const string Log = "UI/Dialog/Panel0/ArenaLogDialog";
            using (var game = new Game())
            {
                game.EnterGame();
                lock (game.Server.State.Sync)
                    Player(game)["Arena"] = JsonNode.Parse("{\"Ranking\": 8, \"Logs\": [{\"ID\": \"20001\", \"AvatarID\": 1, \"Nickname\": \"铁壁\", \"Level\": 5, \"Win\": true, \"RankingChange\": 4, \"Time\": " + (Client.System.NowTimeStamp - 600) + "}, {\"ID\": \"20002\", \"AvatarID\": 1, \"Nickname\": \"疾风\", \"Level\": 4, \"Win\": false, \"RankingChange\": 0, \"Time\": " + (Client.System.NowTimeStamp - 90000) + "}]}");
                OpenArena(game);

                Launcher.Press(Arena + "/LogButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log + "/Content") && game.Find(Log + "/Content/Scroll/List").GetComponent<AdvenceListContent>().getItemList().Length == 2));
                var rows = game.Find(Log + "/Content/Scroll/List").GetComponent<AdvenceListContent>().getItemList();
                Assert.Equal("铁壁", rows[0].transform.Find("Name").GetComponent<UILabel>().text);
                // Win true gives the win sprite, and the false entry below gives the defeat
                // sprite.
                Assert.Equal("Icon_UI_Win", rows[0].transform.Find("WinIcon").GetComponent<UISprite>().spriteName);
                Assert.Equal("4", rows[0].transform.Find("ChangeRanking").GetComponent<UILabel>().text);
                Assert.Equal("10分前", rows[0].transform.Find("PastTime").GetComponent<UILabel>().text);
                Assert.Equal("Icon_UI_Defeat", rows[1].transform.Find("WinIcon").GetComponent<UISprite>().spriteName);
                // A loss with no ranking change hides the change label by alpha 0 rather than
                // printing 0.
                Assert.Equal(0f, rows[1].transform.Find("ChangeRanking").GetComponent<UILabel>().alpha);
                Assert.Equal("1天前", rows[1].transform.Find("PastTime").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void Glory_log_lists_the_attacks_on_the_player_or_says_there_are_none()
        {
            const string Log = "UI/Dialog/Panel0/GloryLogDialog";
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Glory");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GloryBoard/LogButton")));
                Launcher.Press("UI/Menu/GloryBoard/LogButton");
                // With no Glory record, the dialog shows NoInfo and hides its content.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log + "/NoInfo")));
                Assert.False(Launcher.IsShown(Log + "/Content"));
                // The dialog is closed so the next press reopens it and reads the log seeded
                // below.
                Game.Back("GloryLogDialog");

                lock (game.Server.State.Sync)
                    Player(game)["Glory"] = JsonNode.Parse("{\"Logs\": [{\"ID\": \"20001\", \"AvatarID\": 1, \"Nickname\": \"铁壁\", \"Level\": 5, \"Win\": false, \"ScoreChange\": -15, \"Time\": " + (Client.System.NowTimeStamp - 7200) + "}]}");
                Launcher.Press("UI/Menu/GloryBoard/LogButton");
                // This time the content shows, with its one row.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log + "/Content") && game.Find(Log + "/Content/Scroll/List").GetComponent<AdvenceListContent>().getItemList().Length == 1));
                var row = game.Find(Log + "/Content/Scroll/List").GetComponent<AdvenceListContent>().getItemList()[0].transform;
                Assert.Equal("铁壁", row.Find("Name").GetComponent<UILabel>().text);
                Assert.Equal("Icon_UI_RedDown", row.Find("WinArrow").GetComponent<UISprite>().spriteName);
                // The loss shows a red down arrow with the change as 15, without its sign.
                Assert.Equal("15", row.Find("ChangeScore").GetComponent<UILabel>().text);
                Assert.Equal("2小时前", row.Find("PastTime").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void Friend_gift_log_shows_the_newest_gift_first()
        {
            const string List = "UI/Menu/FriendBoard/GiftLog/Scroll/List";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["GiftLog"] = JsonNode.Parse("[{\"Type\": 0, \"Time\": 1700000000, \"PlayerID\": \"10002\", \"Nickname\": \"好友甲\", \"LogType\": 0, \"Item\": {\"ID\": 15, \"Amount\": 2}},"
                        + "{\"Type\": 0, \"Time\": 1700003600, \"PlayerID\": \"10002\", \"Nickname\": \"好友甲\", \"LogType\": 2, \"Item\": {\"ID\": 15, \"Amount\": 2}}]");
                game.EnterGame();
                Launcher.Press("UI/Menu/TopRightBoard/List/Friend");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FriendBoard")));
                Launcher.Press("UI/Menu/FriendBoard/Tabs/Log");
                // The Log tab shows the gift list once both entries are listed.
                Assert.True(game.RunUntil(() => Launcher.IsShown(List) && game.Find(List).GetComponent<AdvenceListContent>().getItemList().Length == 2));

                var rows = game.Find(List).GetComponent<AdvenceListContent>().getItemList();
                string potion = Client.Item[15].Name;
                // Row 0 is the later entry, so the list runs newest first. The LogType 2 and
                // LogType 0 entries get different texts around the same colored name, amount and
                // item.
                Assert.Equal("[c][6B8E23]好友甲(10002)[/c]领取了你赠送的 [c][FF8000]2[/c]个[c][1874CD]" + potion + "[/c]", rows[0].transform.Find("Des").GetComponent<UILabel>().text);
                Assert.Equal("赠送给[c][6B8E23]好友甲(10002)[/c][c][FF8000]2[/c]个[c][1874CD]" + potion + "[/c]", rows[1].transform.Find("Des").GetComponent<UILabel>().text);
                // The time label is the entry's Unix seconds turned into local time and formatted
                // with the pattern shown.
                Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(1700003600).ToLocalTime().ToString("yyyy年MM月dd日 HH时mm分ss秒"), rows[0].transform.Find("Time").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void Melee_rules_show_the_reward_of_the_live_ranking_and_the_store_sells_for_melee_coins()
        {
            const string Rule = "UI/Dialog/Panel0/MeleePVPRuleDialog/Scroll/Table";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    // today's best brawl scored 50, a player above with 150, one below with 20: the live ranking is 2nd
                    Player(game)["Today"]["Melee_HighScore"] = 50;
                    game.Server.State.Players["10002"]["Today"]["Melee_HighScore"] = 150;
                    game.Server.State.Players["10003"]["Today"]["Melee_HighScore"] = 20;
                    // Bag slot 4 holds the 350 melee coins that the 300-coin item below brings
                    // down to 50.
                    Player(game)["Bag"]["4"] = 350;
                }
                game.EnterGame();
                Game.Tap("Melee");
                // The wait also needs the client's live ranking to reach 2 before the rules are
                // opened.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Melee + "/Fields/List/0/Enter") && Client.Melee.TodayRanking == 2));

                Launcher.Press(Melee + "/RuleButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.MeleeRule));
                Assert.Equal("你的实时角斗场排名是2名，保持当前的排名（第2名），可领奖励为：", game.Text(Rule + "/Tip"));
                // The best score shown is today's high score of 50.
                Assert.Equal("50", game.Text(Rule + "/Best/Score"));
                Assert.True(Launcher.IsShown(Rule + "/NowReward/Item2"));
                Assert.True(Launcher.IsShown(Rule + "/Rewards/Tip0/Item3"));
                // The first tier lists at least four items, the second fewer than four.
                Assert.False(Launcher.IsShown(Rule + "/Rewards/Tip1/Item3"));
                Game.Back("MeleePVPRuleDialog");

                Launcher.Press(Melee + "/StoreButton");
                // The melee store lists two items.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.MeleePVPStore && StoreBoard.instance != null && StoreBoard.instance.scrollContent.getItemList().Length == 2));
                Assert.Equal("角斗场商店", game.Text(Store + "/Title"));
                UICamera.Notify(StoreRow(game, "300").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.StoreBuy));
                UICamera.Notify(UnityEngine.Object.FindObjectOfType<StoreBuyDialog>().transform.Find("BuyButton").gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => game.Text("UI/Menu/MeleePVPStoreTopBoard/Coin") == "50"));
                lock (game.Server.State.Sync)
                    Assert.Equal(17, (int)Player(game)["Bag"]["11003"]);
            }
        }

        [Fact]
        public void Melee_heroes_fallen_today_are_shown_and_revived_for_gems()
        {
            const string List = "UI/Dialog/Panel0/MeleePVPFightListDialog/Scroll/List";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Today"]["Melee_DeadHeros"] = new JsonArray(1001);
                game.EnterGame();
                Game.Tap("Melee");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Melee + "/Fields/List/0/Enter")));

                Launcher.Press(Melee + "/HerosButton");
                // The heroes dialog lists both heroes, fallen or not.
                Assert.True(game.RunUntil(() => Launcher.IsShown(List) && game.Find(List).GetComponent<AdvenceListContent>().getItemList().Length == 2));
                var rows = game.Find(List).GetComponent<AdvenceListContent>().getItemList();
                // Row 0, hero 1001, is marked Died and row 1 is not; row 0 is also not marked
                // Fighting.
                Assert.True(rows[0].transform.Find("Died").gameObject.activeSelf);
                Assert.False(rows[1].transform.Find("Died").gameObject.activeSelf);
                Assert.False(rows[0].transform.Find("Fighting").gameObject.activeSelf);
                Game.Back("MeleePVPFightListDialog");

                Launcher.Press(Melee + "/ReviveButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("这是您今天第1次购买复活\n是否要支付 " + Client.Melee.ReviveGemCost + " 钻石购买复活？", game.Text(Notice + "/Text"));
                // The cost is kept as shown in the prompt, so the gem check below uses that price.
                int cost = Client.Melee.ReviveGemCost;
                Launcher.Press(Notice + "/OKButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "所有英雄已复活"));
                lock (game.Server.State.Sync)
                {
                    Assert.Empty(Player(game)["Today"]["Melee_DeadHeros"].AsArray());
                    // Gems drop from 500 by that cost, and the dead list empties.
                    Assert.Equal(500 - cost, (int)Player(game)["Bag"]["2"]);
                }

                Launcher.Press(Melee + "/ReviveButton");
                // With no hero fallen, a second press only shows a tip that no revive is needed.
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "您当前没有英雄阵亡，无需复活"));
            }
        }

        [Fact]
        public void Melee_ranking_lists_the_players_by_today_s_high_score()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    Player(game)["Today"]["Melee_HighScore"] = 80;
                    // Player 10002's whole Today record is replaced by one holding a high score of
                    // 150.
                    game.Server.State.Players["10002"]["Today"] = JsonNode.Parse("{\"Melee_HighScore\": 150}");
                }
                game.EnterGame();
                Game.Tap("Rank");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/RankingBoard/Tabs/Melee")));
                Launcher.Press("UI/Menu/RankingBoard/Tabs/Melee");
                // The Melee tab is pressed directly rather than through OpenRanking, and the wait
                // counts the board's common list.
                Assert.True(game.RunUntil(() => RankingBoard.instance != null && RankingBoard.instance.scrollContent.getItemList().Length == 2));

                // Each row is cast to the melee ranking item type; a row of another type would
                // throw here.
                var rows = RankingBoard.instance.scrollContent.getItemList().Select(r => (MeleePVPRaningItem)r).ToArray();
                Assert.Equal("实时角斗场排行榜", RankingBoard.instance.labTitle.text);
                Assert.Equal("骑士甲", rows[0].playerIcon.labName.text);
                Assert.Equal("积分：150", rows[0].labScore.text);
                Assert.Equal("积分：80", rows[1].labScore.text);
                // 150 above 80 puts the player second.
                Assert.Equal("2", RankingBoard.instance.labRankingText.text);
            }
        }

        [Fact]
        public void Melee_board_shows_yesterday_s_high_score_and_ranking_after_the_day_line()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Today"]["Melee_HighScore"] = 30;
                game.EnterGame();
                // the stand-in's clock passes the next 5 o'clock (Misc DaytimeLine): today's brawl becomes yesterday's
                GameServer.ServerState.ClockShift += (long)TimeSpan.FromHours(19).TotalSeconds;
                Game.Tap("Melee");
                // After the day line, the 30 shows as yesterday's score, the ranking taken from it
                // is 1, and today's score restarts at 0.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Melee + "/Fields/List/0/Enter") && game.Text(Melee + "/Rank/YesterdayScore") == "30"));
                Assert.Equal("1", game.Text(Melee + "/Rank/Ranking"));
                Assert.False(Launcher.IsShown(Melee + "/Rank/NoRank"));
                Assert.Equal("0", game.Text(Melee + "/Rank/TodayScore"));
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)Player(game)["Melee"]["YesterdayRanking"]);
            }
        }

        [Fact]
        public void Level_info_shows_the_level_s_enemies_and_drops_and_their_tips()
        {
            const string EnemyTip = "UI/Dialog/Panel1/HeroInfoTipDialog";
            const string ItemTip = "UI/Dialog/Panel1/ItemInfoTipDialog";
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    Player(game)["Campaign"]["Info"] = JsonNode.Parse("{\"101\": {\"ClearRank\": 3}, \"102\": {\"ClearRank\": 3}}");
                game.EnterGame();
                OpenAdventure(game);
                Launcher.Press(Adventure + "/Right/Levels/Level2");
                // The level info is ready once its drop list has two entries.
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo) && game.Find(LevelInfo + "/Scroll/List").transform.childCount == 2));
                var enemies = game.Find(LevelInfo + "/Enemys").transform;
                Assert.Equal(3, enemies.childCount);
                // the boss last
                Assert.False(enemies.GetChild(0).Find("Boss").gameObject.activeSelf);
                Assert.True(enemies.GetChild(2).Find("Boss").gameObject.activeSelf);

                // The enemy tip shows while the press is held and closes when it is released.
                UICamera.Notify(enemies.GetChild(2).gameObject, "OnPress", true);
                Assert.True(game.RunUntil(() => Launcher.IsShown(EnemyTip)));
                Assert.Equal("巨魔首领", game.Text(EnemyTip + "/Tip/Name"));
                Assert.Equal("Lv.3", game.Text(EnemyTip + "/Tip/Level"));
                UICamera.Notify(enemies.GetChild(2).gameObject, "OnPress", false);
                Assert.True(game.RunUntil(() => !Launcher.IsShown(EnemyTip)));

                // Clicking the second drop opens the item tip with its name and description.
                UICamera.Notify(game.Find(LevelInfo + "/Scroll/List").transform.GetChild(1).gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => Launcher.IsShown(ItemTip)));
                Assert.Equal("经验药水", game.Text(ItemTip + "/Icon/Name"));
                Assert.Equal("英雄获得100经验", game.Text(ItemTip + "/Description"));
            }
        }

        [Fact]
        public void Level_info_team_opens_a_hero_s_page()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                OpenAdventure(game);
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                // Level0's info is opened with no campaign data seeded.
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo + "/Team")));
                Launcher.Press(LevelInfo + "/Team/FightPrepareButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip")));
                // The team's fight-preparation button only shows a not-open tip here.
                Assert.Equal("该功能暂未开放", game.Text("UI/Load/TextTip/Text"));
                Launcher.Press(LevelInfo + "/Team/Hero2");
                // An empty third slot shows a tip asking for heroes to be set first.
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "请先设置上阵英雄"));

                Launcher.Press(LevelInfo + "/Team/Hero1");
                // The wait needs a non-empty name as well as the board, so the suffix check reads
                // a set name.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/CharacterBoard") && game.Text("UI/Menu/CharacterBoard/State/Name") != ""));
                Assert.EndsWith("游侠", game.Text("UI/Menu/CharacterBoard/State/Name"));
            }
        }

        [Fact]
        public void Campaign_team_changed_then_pause_retry_and_victory_next_return_to_the_level_info()
        {
            const string Prepare = "UI/Menu/FightPrepareBoard";
            using (var game = new Game())
            {
                EnterBattleReady(game);
                OpenAdventure(game);
                Launcher.Press(Adventure + "/Right/Levels/Level0");
                Assert.True(game.RunUntil(() => Launcher.IsShown(LevelInfo)));
                // the team changed on the way: the ranger stays behind
                Launcher.Press(LevelInfo + "/Team/ChangeButton");
                // Both heroes start selected, and pressing 1002 takes the ranger out before
                // saving.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1002/Selected")));
                Launcher.Press(Prepare + "/Heros/List/1002");
                Launcher.Press(Prepare + "/SaveButton");
                // Saving here starts the battle at once.
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Enemy.enemies.Count > 0), "battle started");
                Assert.Equal(1, Client.Campaign.Team.ActualCount);
                lock (game.Server.State.Sync)
                    Assert.Equal("[1001,null,null]", Player(game)["Campaign"]["Team"].ToJsonString());

                Launcher.Press("UI/Menu/AdventurePlayBoard/Play/Pause");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/PauseDialog/Retry")));
                // Retry from the pause dialog ends the battle and returns to level 101's info
                // instead of a new fight.
                Launcher.Press("UI/Dialog/Panel0/PauseDialog/Retry");
                Assert.True(game.RunUntil(() => GameManager.ins == null && Launcher.IsShown(LevelInfo)), "back to the level");
                // Retry keeps the battle level on map 101.
                Assert.Equal(101, ((CampaignInfo)UIInfo.BattleLevel).Data.MapID);

                Launcher.Press(LevelInfo + "/StartButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/SaveButton")));
                Launcher.Press(Prepare + "/SaveButton");
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Enemy.enemies.Count > 0), "battle started again");
                // Each poll calls KillEnemies until the victory menu appears, with 60 as the wait
                // limit.
                Assert.True(game.RunUntil(() => { KillEnemies(); return MainNGUIController.Instance.CurrentMenuType == MenuType.Victory; }, 60), "victory screen");
                // Next is pressed only once level 101 is recorded as cleared and the button is
                // fully visible.
                Assert.True(game.RunUntil(() => Client.Campaign[101].ClearRank > 0 && game.Find("UI/Menu/VictoryBoard/Next").GetComponent<UIWidget>().alpha == 1));
                Launcher.Press("UI/Menu/VictoryBoard/Next");
                Assert.True(game.RunUntil(() => GameManager.ins == null && Launcher.IsShown(LevelInfo)), "the next level");
                // Next moves the level info on to map 102 while staying in the adventure menu.
                Assert.Equal(102, ((CampaignInfo)UIInfo.BattleLevel).Data.MapID);
                Assert.Equal(MenuType.Adventure, MainNGUIController.Instance.CurrentMenuType);
            }
        }

        [Fact]
        public void Glory_defence_team_is_set_from_the_ranking_board()
        {
            const string Team = "UI/Menu/WorldBossTeamBoard";
            using (var game = new Game())
            {
                game.EnterGame();
                Game.Tap("Glory");
                // The board is ready once the client has loaded the glory team.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GloryBoard") && Client.Glory.Team != null));
                Launcher.Press("UI/Menu/GloryBoard/Rank/ChangeDefenceButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team) && game.Find(Team + "/Team/List").transform.childCount == 2), "team board");
                Assert.Equal(MenuType.GloryTeam, MainNGUIController.Instance.CurrentMenuType);
                // Clicking the second team member removes it.
                UICamera.Notify(game.Find(Team + "/Team/List").transform.GetChild(1).gameObject, "OnClick", null);
                // The list shrinks to one before the save, so the saved team is the remaining
                // hero.
                Assert.True(game.RunUntil(() => game.Find(Team + "/Team/List").transform.childCount == 1));
                Launcher.Press(Team + "/SaveButton");

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Glory), "back to glory");
                Assert.Equal(1, Client.Glory.Team.ActualCount);
                lock (game.Server.State.Sync)
                    Assert.Equal("[1001]", Player(game)["Glory"]["Team"].ToJsonString());
            }
        }

        [Fact]
        public void Melee_field_list_from_the_main_menu_leads_to_a_field_s_team()
        {
            using (var game = new Game())
            {
                EnterBattleReady(game);
                Launcher.Press("UI/Menu/BattleBottomBoard/Battle/Melee");
                const string List = "UI/Dialog/Panel0/PVPLvListDialog/Scroll/List";
                // The melee button on the battle bar opens a list of fields, and row 0 is the
                // first field.
                Assert.True(game.RunUntil(() => Launcher.IsShown(List + "/0/Enter")), "field list");
                Assert.Equal("青铜角斗场", game.Text(List + "/0/Name"));
                Launcher.Press(List + "/0/Enter");
                // Entering a field opens the melee team board with hero 1001 listed.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/MeleePVPTeamBoard/Left/List/1001")), "melee team board");
                Assert.Equal(MenuType.MeleePVPTeam, MainNGUIController.Instance.CurrentMenuType);
            }
        }
    }
}
