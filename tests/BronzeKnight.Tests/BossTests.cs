using System;
using System.Text.Json.Nodes;
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BossTests
    {
        private const string WorldBoss = "UI/Menu/WorldBossBoard";
        private const string Room = "UI/Menu/WorldBossInfoBoard";

        /// <summary>Moves the game's clock to today at the given time (the stand-in's clock stays).</summary>
        internal static void SetClock(int hour, int minute)
        {
            // Keeps today's weekday and changes only the time.
            SetClock(DateTime.Now.DayOfWeek, hour, minute);
        }

        /// <summary>Moves the game's clock to the day of this week at the given time.</summary>
        private static void SetClock(DayOfWeek day, int hour, int minute)
        {
            // Day arithmetic on DayOfWeek counts from Sunday (0) to Saturday (6), so the target
            // falls in the week starting last Sunday. Asking for Wednesday on a Friday gives two
            // days back; asking for it on a Sunday gives three days ahead.
            DateTime now = DateTime.Now.Date.AddDays(day - DateTime.Now.DayOfWeek);
            // The offset is cleared first, so NowTimeStamp below reads the unshifted time.
            // Otherwise an earlier offset would be counted twice.
            Client.System.TimeOffset = 0;
            // The offset is the target minus the real now. Asking for 15:00 at a real 13:30 shifts
            // the game clock an hour and a half ahead.
            Client.System.TimeOffset = new DateTime(now.Year, now.Month, now.Day, hour, minute, 0).ToTimeStamp() - Client.System.NowTimeStamp;
        }

        /// <summary>The menu's background scene (where a boss model stands) has come and has ended the loading bar.</summary>
        private static void MenuReady(Game game)
        {
            // Both must hold before any tap on a building: the scene's LayerManager exists and the
            // loading bar is gone.
            Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy));
        }

        /// <summary>The main menu's world boss building tapped.</summary>
        private static void OpenWorldBoss(Game game)
        {
            MenuReady(game);
            Game.Tap("WorldBoss");
            Assert.True(game.RunUntil(() => Launcher.IsShown(WorldBoss)));
        }

        private static JsonNode BossRoom(Game game, string room, string player)
        {
            // Each step is null-conditional, so a missing room, player list or player gives null
            // rather than throwing. The callers turn that null into 0 while no report has arrived.
            return game.Server.State.Root["BossRooms"]?[room]?["Players"]?[player];
        }

        [Fact]
        public void World_boss_enter_the_room_fight_report_damage_and_leave()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(12, 10);
                OpenWorldBoss(game);
                Assert.Equal("巨魔首领", game.Text(WorldBoss + "/Name"));
                // At 12:10 the boss is open, so the timer counts to the end and not to the start.
                Assert.True(game.RunUntil(() => game.Text(WorldBoss + "/Time").StartsWith("距离活动结束：")));

                Launcher.Press(WorldBoss + "/EnterButton");
                // The start button's label stays empty until the room's data has arrived.
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/StartButton/Label") != ""), "room");
                Assert.Equal("巨魔首领", game.Text(Room + "/BossName"));
                Assert.Equal("暂无", game.Text(Room + "/MyRank"));
                Assert.Equal("开始挑战", game.Text(Room + "/StartButton/Label"));

                Launcher.Press(Room + "/StartButton");
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.Boss != null && Hero.heros[0] != null, 20), "fight");
                Assert.Equal(MenuType.WorldBossPlay, MainNGUIController.Instance.CurrentMenuType);
                FakeWorldBossPlayer me = GameModeFakeWorldBoss.Ins.MinePlayer;
                CharacterHealth boss = GameModeFakeWorldBoss.Ins.Boss.characterHealth;
                float hp = boss.HP;
                boss.Damage(30000f, false, false, Hero.heros[0]);
                // Read right after the blow, before the heroes add more on their own.
                long dealt = me.DamageOnClient;
                Assert.True(dealt > 1000);
                Assert.Equal(hp, boss.HP); // the boss does not fall: what it loses comes back
                string room = "WorldBoss:" + UIInfo.ShowWorldBossInfo.ID;
                // the damage goes to the server every few seconds (the heroes fight on by themselves meanwhile)
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return ((long?)BossRoom(game, room, "10001")?["TotalDamage"] ?? 0) >= dealt; }, 15), "reported");
                Assert.EndsWith(" k+", game.Text("UI/Menu/WorldBossPlayBoard/Play/Damage"));

                UICamera.Notify(game.Find("UI/Menu/WorldBossPlayBoard/Play/Pause"), "OnClick", null);
                UICamera.Notify(game.Find("UI/Dialog/Panel0/PauseDialog/Quit"), "OnClick", null);
                // Quitting from the pause dialog ends the fight: GameManager.ins goes back to null
                // and the room board returns.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.WorldBossInfo && GameManager.ins == null && Launcher.IsShown(Room), 15), "back in the room");
                Assert.True(game.RunUntil(() => game.Text(Room + "/MyRank") == "1"), "ranked");
                Assert.Equal("1", game.Text(Room + "/MyTimes"));
                lock (game.Server.State.Sync)
                {
                    long mine = (long)BossRoom(game, room, "10001")["TotalDamage"];
                    // MyDamage shows whole thousands by integer division; 45678 reads "45 k+".
                    Assert.Equal(mine / 1000 + " k+", game.Text(Room + "/MyDamage"));
                    // The player is alone in the room, so the room's total equals his.
                    Assert.Equal(mine, (long)game.Server.State.Root["BossRooms"][room]["TotalDamage"]);
                    // Quitting the fight records a death time, which makes the next entry a
                    // revive.
                    Assert.True((long)BossRoom(game, room, "10001")["DeadTime"] > 0);
                    // Leaving the fight takes the player out of the room's InRoom list.
                    Assert.Empty(game.Server.State.Root["BossRooms"][room]["InRoom"].AsArray());
                }
            }
        }

        [Fact]
        public void World_boss_rules_list_the_ranking_rewards_and_a_held_reward_shows_its_tip()
        {
            const string Rule = "UI/Dialog/Panel0/WorldBossRuleDialog/Scroll/Table";
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(12, 10);
                OpenWorldBoss(game);
                // ten taps on the boss: each time it falls or stirs, and stands again
                Animator boss = null;
                // Assigning inside the condition keeps the Animator as soon as the boss model
                // under Pos has one.
                Assert.True(game.RunUntil(() => (boss = game.Find(WorldBoss + "/Boss/Pos").GetComponentInChildren<Animator>()) != null));
                // Logged collects the exceptions raised during the taps; the taps must raise none.
                Assert.Empty(HeroTests.Logged(LogType.Exception, () => TapBossTenTimes(game, WorldBoss, boss)));

                Launcher.Press(WorldBoss + "/RuleButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Rule + "/Tip3")));
                Assert.Equal("钻石", game.Text(Rule + "/Tip0/Item0/Name"));
                Assert.Equal("x500", game.Text(Rule + "/Tip0/Item0/Amount"));
                Assert.Equal("x10000", game.Text(Rule + "/Tip3/Item1/Amount"));

                // The tip shows only while the item is held: press true opens it, press false
                // below closes it.
                UICamera.Notify(game.Find(Rule + "/Tip3/Item1"), "OnPress", true);
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel1/ItemInfoTipDialog")));
                Assert.Equal("金币", game.Text("UI/Dialog/Panel1/ItemInfoTipDialog/Icon/Name"));
                Assert.Equal("通用货币", game.Text("UI/Dialog/Panel1/ItemInfoTipDialog/Description"));
                UICamera.Notify(game.Find(Rule + "/Tip3/Item1"), "OnPress", false);
                // Releasing the item returns to the rule dialog.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.WorldBossRule));
            }
        }

        /// <summary>Ten taps on the board's boss model, each once it stands (idle0) again: it falls (death) or stirs (idle1).</summary>
        private static void TapBossTenTimes(Game game, string board, Animator boss)
        {
            for (int i = 0; i < 10; i++)
            {
                // Each tap waits for idle0, so all ten start from the standing pose.
                Assert.True(game.RunUntil(() => boss.GetCurrentAnimatorStateInfo(0).IsName("idle0"), 5), "stands, tap " + i);
                Launcher.Press(board + "/Boss");
                // A tap must lead to death or idle1 within 3 seconds.
                Assert.True(game.RunUntil(() => boss.GetCurrentAnimatorStateInfo(0).IsName("death") || boss.GetCurrentAnimatorStateInfo(0).IsName("idle1"), 3), "tap " + i);
            }
            Assert.True(game.RunUntil(() => boss.GetCurrentAnimatorStateInfo(0).IsName("idle0"), 5), "stands after the last tap");
        }

        [Fact]
        public void World_boss_outside_its_opening_time_tells_when_the_next_one_opens()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(20, 0);
                OpenWorldBoss(game);
                Assert.True(game.RunUntil(() => game.Text(WorldBoss + "/Time").StartsWith("距离活动开始：")));

                Launcher.Press(WorldBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/NoticeDialog")));
                string[] weeks = { "一", "二", "三", "四", "五", "六", "日" };
                // weeks starts at Monday, so a GetDayOfWeek of 1–7 maps onto it by subtracting
                // one. At 20:00 today's boss is over and the next one opens tomorrow.
                string tomorrow = weeks[DateTime.Now.AddDays(1).GetDayOfWeek() - 1];
                Assert.Equal("下一场世界Boss将在周" + tomorrow + "12:00开启！", game.Text("UI/Dialog/Panel0/NoticeDialog/Text"));
                Assert.Equal(MenuType.WorldBoss, MainNGUIController.Instance.CurrentMenuType);
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Root["BossRooms"]);
            }
        }

        private const string GuildBoss = "UI/Menu/GuildBossBoard";
        private const string Notice = "UI/Dialog/Panel0/NoticeDialog";

        /// <summary>The player is in the seeded guild "铁血军团" with the duty and taps the main menu's guild building.</summary>
        private static void EnterGuild(Game game, GuildDuty duty)
        {
            lock (game.Server.State.Sync)
            {
                // The duty is stored as its int value in the guild's member table.
                game.Server.State.Root["Guilds"]["1001"]["Members"]["10001"] = (int)duty;
                game.Server.State.Players["10001"]["Player"]["Guild"] = new JsonObject { ["ID"] = "1001", ["Name"] = "铁血军团" };
            }
            game.EnterGame();
            MenuReady(game);
            Game.Tap("Guild");
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/GuildBoard/GuildBoss")));
        }

        /// <summary>The player is in the seeded guild "铁血军团" with the duty, has a boss team, and opens the guild boss from the guild.</summary>
        private static void OpenGuildBoss(Game game, GuildDuty duty)
        {
            // A guild boss team is needed before the fight can start.
            lock (game.Server.State.Sync)
                game.Server.State.Players["10001"]["GuildBoss"] = new JsonObject { ["Team"] = new JsonArray(1001, 1002) };
            EnterGuild(game, duty);
            Launcher.Press("UI/Menu/GuildBoard/GuildBoss");
            Assert.True(game.RunUntil(() => Launcher.IsShown(GuildBoss) && game.Text(GuildBoss + "/TimeTitle") != ""));
        }

        [Fact]
        public void Guild_boss_an_elder_summons_it_and_fights_it()
        {
            using (var game = new Game())
            {
                OpenGuildBoss(game, GuildDuty.Elder);
                Assert.Equal("Boss未召唤", game.Text(GuildBoss + "/TimeTitle"));
                // The guild starts with 300 prestige. The summon's 100 leaves 200 (checked below).
                Assert.Equal("300", game.Text(GuildBoss + "/Prestige"));

                Launcher.Press(GuildBoss + "/BuyButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("是否花费100声望召唤公会BOSS？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OKButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Load/TextTip") && game.Text("UI/Load/TextTip/Text") == "成功召唤公会BOSS，快召唤小伙伴们一起挑战公会BOSS吧！"));
                Assert.True(game.RunUntil(() => game.Text(GuildBoss + "/TimeTitle") == "剩余时间："));
                Assert.Equal("200", game.Text(GuildBoss + "/Prestige"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(200, (int)game.Server.State.Root["Guilds"]["1001"]["Prestige"]);
                    // Summoning puts boss 1101 on the guild.
                    Assert.Equal(1101, (int)game.Server.State.Root["Guilds"]["1001"]["Boss"]["ID"]);
                }

                Launcher.Press(GuildBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.Boss != null && Hero.heros[0] != null, 20), "fight");
                Assert.Equal("GuildBoss", GameModeFakeWorldBoss.Ins.ModeName);
                GameModeFakeWorldBoss.Ins.Boss.characterHealth.Damage(30000f, false, false, Hero.heros[0]);
                long dealt = GameModeFakeWorldBoss.Ins.MinePlayer.DamageOnClient;
                // The guild boss room is keyed by the guild's ID (1001), not by a field ID.
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return ((long?)BossRoom(game, "GuildBoss:1001", "10001")?["TotalDamage"] ?? 0) >= dealt; }, 15), "reported");

                UICamera.Notify(game.Find("UI/Menu/WorldBossPlayBoard/Play/Pause"), "OnClick", null);
                UICamera.Notify(game.Find("UI/Dialog/Panel0/PauseDialog/Quit"), "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.GuildBoss && GameManager.ins == null && Launcher.IsShown(GuildBoss), 15), "back to the guild boss");
                Assert.True(game.RunUntil(() => game.Text(GuildBoss + "/MyRank") == "1"), "ranked");
                lock (game.Server.State.Sync)
                    Assert.Equal("总伤害：" + (long)BossRoom(game, "GuildBoss:1001", "10001")["TotalDamage"], game.Text(GuildBoss + "/MyDamage"));
                // The team fell when the player quit, so the enter button now offers a revive.
                Assert.Equal("立即复活", game.Text(GuildBoss + "/EnterButton/Label"));
            }
        }

        private const string GuildWar = "UI/Menu/GuildAcrossBoard";
        private const string Prepare = "UI/Menu/FightPrepareBoard";

        [Fact]
        public void Guild_war_sign_up_a_team_then_get_matched_with_an_enemy_guild_member()
        {
            using (var game = new Game())
            {
                // 骑士甲 of the same guild signed up already
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10002"]["Today"] = new JsonObject { ["GuildAcross"] = new JsonObject { ["SignedUp"] = true } };
                EnterGuild(game, GuildDuty.Member);
                // 10:00 Wednesday is within the sign-up, which closes at 12:00.
                SetClock(DayOfWeek.Wednesday, 10, 0);
                Launcher.Press("UI/Menu/GuildBoard/GuildAcross");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildWar) && game.Text(GuildWar + "/FightButton/Label") == "报 名"), "war board");
                Transform roster = game.Find(GuildWar + "/Players/List").transform, guilds = game.Find(GuildWar + "/Guilds/List").transform;
                Assert.Equal("复\n赛", game.Text(GuildWar + "/Stage"));
                Assert.Equal("复赛第一场：不限英雄", game.Text(GuildWar + "/Desc"));
                Assert.Equal("参战帮会", game.Text(GuildWar + "/GuildTip"));
                Assert.True(game.RunUntil(() => guilds.childCount == 2 && roster.childCount == 1));
                Assert.Equal("远征军", guilds.GetChild(0).Find("Name").GetComponent<UILabel>().text);
                // Row 1 is this guild: signed-up members out of 30.
                Assert.Equal("1/30", guilds.GetChild(1).Find("Count").GetComponent<UILabel>().text);
                Assert.Equal("骑士甲", roster.GetChild(0).Find("Name").GetComponent<UILabel>().text);

                Launcher.Press(GuildWar + "/FightButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1002")), "team setup");
                Launcher.Press(Prepare + "/Heros/List/1001");
                // Heroes 1001 and 1002 join in the order pressed.
                Launcher.Press(Prepare + "/Heros/List/1002");
                Launcher.Press(Prepare + "/SaveButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.GuildAcross && roster.childCount == 2), "signed up");
                Assert.Equal("本帮参与名册", game.Text(GuildWar + "/PlayerTip"));
                Assert.Equal("测试玩家", roster.GetChild(1).Find("Name").GetComponent<UILabel>().text);
                Assert.Equal("2/30", guilds.GetChild(1).Find("Count").GetComponent<UILabel>().text);
                lock (game.Server.State.Sync)
                {
                    Assert.True((bool)game.Server.State.Players["10001"]["Today"]["GuildAcross"]["SignedUp"]);
                    // The team is saved as three slots, with the unused third as null.
                    Assert.Equal("[1001,1002,null]", game.Server.State.Players["10001"]["GuildAcross"]["Team"].ToJsonString());
                }

                // the fight time comes: the button turns to fight and finds an enemy of another guild
                SetClock(DayOfWeek.Wednesday, 15, 0);
                // The board changes its button on its own when the clock reaches fight time; the
                // board is not reopened.
                Assert.True(game.RunUntil(() => game.Text(GuildWar + "/FightButton/Label") == "战 斗"));
                Launcher.Press(GuildWar + "/FightButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GuildAcrossTeamInfo), "matched");
                const string Enemy = "UI/Dialog/Panel0/GuildAcrossTeamInfoDialog";
                Assert.Equal("远征骑士", game.Text(Enemy + "/Icon/Name"));
                Assert.Equal("远征军", game.Text(Enemy + "/Guild"));
                Assert.True(Launcher.IsShown(Enemy + "/Heros/Hero0/Icon"));
                // The matched enemy has a single hero.
                Assert.False(Launcher.IsShown(Enemy + "/Heros/Hero1/Icon"));
            }
        }

        [Fact]
        public void Guild_war_fight_the_matched_enemy_win_and_score_for_the_guild()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                {
                    game.Server.State.Players["10001"]["GuildAcross"] = new JsonObject { ["Team"] = new JsonArray(1001, 1002) };
                    game.Server.State.Players["10001"]["Today"]["GuildAcross"] = new JsonObject { ["SignedUp"] = true };
                }
                EnterGuild(game, GuildDuty.Member);
                SetClock(DayOfWeek.Wednesday, 15, 0);
                Launcher.Press("UI/Menu/GuildBoard/GuildAcross");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildWar) && game.Text(GuildWar + "/FightButton/Label") == "战 斗"), "war board");
                Assert.Equal("帮会排名", game.Text(GuildWar + "/GuildTip"));
                // No fights yet today, out of the daily 10 shown in the rules.
                Assert.Equal("0/10", game.Text(GuildWar + "/FightTimes"));

                Launcher.Press(GuildWar + "/FightButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GuildAcrossTeamInfo), "matched");
                Launcher.Press("UI/Dialog/Panel0/GuildAcrossTeamInfoDialog/FightButton");
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && global::Game.ArenaEnemy.arenaEnemies[0] != null, 20), "battle started");
                Assert.IsType<GameModeGuildAcross>(GameManager.ins.gameModeBase);
                foreach (var e in global::Game.ArenaEnemy.arenaEnemies)
                {
                    if (e != null && e.characterHealth.isAlive)
                        e.characterHealth.Damage(1000000f, false, false, Hero.heros[0]);
                }

                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.ArenaVictory, 30), "victory screen");
                // A win scores 3, against the 1 of a lost fight.
                Assert.Equal(3, Client.Me.Guild.GuildAcrossFight.MyScore);
                lock (game.Server.State.Sync)
                {
                    var war = game.Server.State.Players["10001"]["GuildAcross"];
                    Assert.Equal(1, (int)war["WinCount"]);
                    // Wins and fight counts are kept apart: WinCount on the war record, FightTimes
                    // on today's record.
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["GuildAcross"]["FightTimes"]);
                    Assert.Equal("s2_30001", (string)war["Logs"][0]["Enemy"]["ID"]);
                    Assert.Equal("s2_2001", (string)war["Logs"][0]["Enemy"]["GuildID"]);
                }

                // back on the war board, the fight log shows the day and the won fight
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/ArenaVictoryBoard/Back")), "victory shown");
                UICamera.Notify(game.Find("UI/Menu/ArenaVictoryBoard/Back"), "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.GuildAcross && game.Text(GuildWar + "/Score") == "3", 15), "back on the board");
                Launcher.Press(GuildWar + "/LogButton");
                const string Log = "UI/Dialog/Panel0/GuildAcrossLogDialog/Content/Scroll/List";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Log) && game.Find(Log).transform.childCount == 2), "log");
                // Row 0 is the day's heading; row 1 is the won fight.
                Transform fight = game.Find(Log).transform.GetChild(1);
                Assert.Equal("远征骑士", fight.Find("Content/Their/Name").GetComponent<UILabel>().text);
                Assert.Equal("远征军", fight.Find("Content/TheirGuild").GetComponent<UILabel>().text);
                Assert.Equal("Icon_UI_Win", fight.Find("Content/MyResult").GetComponent<UISprite>().spriteName);
            }
        }

        [Fact]
        public void World_boss_a_fallen_team_comes_back_at_once_for_gems()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(12, 10);
                string room = "WorldBoss:" + Client.WorldBoss.GetCurrentField().ID;
                lock (game.Server.State.Sync)
                    game.Server.State.Root["BossRooms"] = JsonNode.Parse("{\"" + room + "\": {\"TotalDamage\": 5000, \"Players\": {\"10001\": {\"TotalDamage\": 5000, \"DeadTime\": " + Client.System.NowTimeStamp + ", \"PlayedTimes\": 1, \"GemRevive\": 1}}}}");
                OpenWorldBoss(game);
                Launcher.Press(WorldBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/StartButton/Label") == "立即复活"), "room");
                // the second revive costs 20 + 1 * 10 gems
                Assert.Equal("30", game.Text(Room + "/ReliveCost"));

                Launcher.Press(Room + "/StartButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Notice)));
                Assert.Equal("是否花费30钻石立即复活？", game.Text(Notice + "/Text"));
                Launcher.Press(Notice + "/OKButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "复活成功" && game.Text(Room + "/StartButton/Label") == "开始挑战"), "revived");
                // The player starts with 500 gems; the 30-gem revive leaves 470.
                Assert.Equal("470", game.Text("UI/Menu/TopBoard/Gem"));
                lock (game.Server.State.Sync)
                {
                    // Bag item "2" holds the gems.
                    Assert.Equal(470, (int)game.Server.State.Players["10001"]["Bag"]["2"]);
                    // GemRevive counts up, so by the same rule the next revive costs 20 + 2 * 10 =
                    // 40.
                    Assert.Equal(2, (int)BossRoom(game, room, "10001")["GemRevive"]);
                    // A revive clears the death time, and the button goes back to starting a
                    // fight.
                    Assert.Equal(0, (long)BossRoom(game, room, "10001")["DeadTime"]);
                }
            }
        }

        [Fact]
        public void Guild_boss_a_plain_member_cannot_summon_it()
        {
            using (var game = new Game())
            {
                OpenGuildBoss(game, GuildDuty.Member);
                Launcher.Press(GuildBoss + "/BuyButton");
                // A plain member is refused with a tip, before any confirmation dialog.
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "此操作需要更高权限"));
                Assert.False(Launcher.IsShown(Notice));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(300, (int)game.Server.State.Root["Guilds"]["1001"]["Prestige"]);
                    // The guild has no Boss entry at all here, hence the null-conditional.
                    Assert.Null(game.Server.State.Root["Guilds"]["1001"]["Boss"]?["ID"]);
                }
            }
        }

        [Fact]
        public void Guild_boss_rules_list_the_ranking_rewards()
        {
            const string Rule = "UI/Dialog/Panel0/GuildBossRuleDialog/Scroll/Table";
            using (var game = new Game())
            {
                OpenGuildBoss(game, GuildDuty.Member);
                Animator boss = null;
                Assert.True(game.RunUntil(() => (boss = game.Find(GuildBoss + "/Boss/Pos").GetComponentInChildren<Animator>()) != null));
                Assert.Empty(HeroTests.Logged(LogType.Exception, () => TapBossTenTimes(game, GuildBoss, boss)));
                Launcher.Press(GuildBoss + "/RuleButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Rule + "/Tip2")));
                Assert.Equal("公会币", game.Text(Rule + "/Tip0/Item0/Name"));
                Assert.Equal("x500", game.Text(Rule + "/Tip0/Item0/Amount"));
                Assert.Equal("x50", game.Text(Rule + "/Tip1/Item1/Amount"));
                Assert.False(Launcher.IsShown(Rule + "/Tip2/Item1"));
            }
        }

        /// <summary>Signed up today (with the day's record), in the seeded guild, at the fight time; the war board is open.</summary>
        private static void OpenGuildWarAtFightTime(Game game, string today)
        {
            lock (game.Server.State.Sync)
            {
                game.Server.State.Players["10001"]["GuildAcross"] = new JsonObject { ["Team"] = new JsonArray(1001, 1002) };
                // Each test gives today's war record as JSON: the sign-up and any fight or fail
                // counts.
                game.Server.State.Players["10001"]["Today"]["GuildAcross"] = JsonNode.Parse(today);
            }
            EnterGuild(game, GuildDuty.Member);
            SetClock(DayOfWeek.Wednesday, 15, 0);
            Launcher.Press("UI/Menu/GuildBoard/GuildAcross");
            Assert.True(game.RunUntil(() => Launcher.IsShown(GuildWar) && game.Text(GuildWar + "/FightButton/Label") == "战 斗"), "war board");
        }

        [Fact]
        public void Guild_war_after_three_lost_fights_a_day_no_more_challenges()
        {
            using (var game = new Game())
            {
                // Three failures meet the daily limit of 3.
                OpenGuildWarAtFightTime(game, "{\"SignedUp\": true, \"FightTimes\": 3, \"FailedTimes\": 3}");
                Assert.Equal("3/3", game.Text(GuildWar + "/FailTimes"));

                Launcher.Press(GuildWar + "/FightButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "已超出今日失败次数，无法再次挑战"));
                // The refusal opens no dialog, not even the match.
                Assert.Equal(DialogType.None, MainNGUIController.Instance.CurrentDialogType);
            }
        }

        [Fact]
        public void Guild_war_when_the_time_is_up_the_side_with_less_health_left_loses()
        {
            using (var game = new Game())
            {
                OpenGuildWarAtFightTime(game, "{\"SignedUp\": true}");
                Launcher.Press(GuildWar + "/FightButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.GuildAcrossTeamInfo), "matched");
                Launcher.Press("UI/Dialog/Panel0/GuildAcrossTeamInfoDialog/FightButton");
                Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted, 20), "battle started");

                // the knight is nearly down when the time runs out; the enemy's ranger is still whole
                CharacterHealth knight = Hero.heros[0].characterHealth;
                // The knight is left at a tenth of his health.
                knight.Damage(knight.HP * 0.9f, false, false, global::Game.ArenaEnemy.arenaEnemies[0]);
                // Near-zero time left makes the fight end on time. The side with less health lost,
                // here the player's.
                GameManager.ins.AreaTime = 0.1f;
                // a lost fight still scores GuildAcross.FailScore
                Assert.True(game.RunUntil(() => Client.Me.Guild.GuildAcrossFight.MyScore == 1, 10), "lost");
                // The time-out counts as a failure toward the daily limit of 3.
                Assert.Equal(1, Client.Me.Guild.GuildAcrossFight.TodayFailedTimes);
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Today"]["GuildAcross"]["FightTimes"]);
                    Assert.False((bool)game.Server.State.Players["10001"]["GuildAcross"]["Logs"][0]["Win"]);
                }
            }
        }

        [Fact]
        public void World_boss_the_reward_tip_shows_what_the_current_ranking_earns()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(12, 10);
                string room = "WorldBoss:" + Client.WorldBoss.GetCurrentField().ID;
                lock (game.Server.State.Sync)
                    game.Server.State.Root["BossRooms"] = JsonNode.Parse("{\"" + room + "\": {\"TotalDamage\": 9000, \"Players\": {\"10002\": {\"TotalDamage\": 6000}, \"10001\": {\"TotalDamage\": 3000, \"DeadTime\": 0, \"PlayedTimes\": 1, \"GemRevive\": 0}}}}");
                OpenWorldBoss(game);
                Launcher.Press(WorldBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/MyRank") == "2"), "room");
                // Both ranked players are listed.
                Assert.True(game.RunUntil(() => game.Find(Room + "/Ranking/List").transform.childCount == 2), "leaderboard");

                Launcher.Press(Room + "/RewardButton");
                const string Tip = "UI/Dialog/Panel0/WorldBossRewardTipDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Tip) && game.Find(Tip + "/Scroll/List").transform.childCount == 2), "reward tip");
                Assert.StartsWith("\n当前排名您可获得以下奖励", game.Text(Tip + "/Tip"));
                // ranking 2: 300 gems and 80000 gold
                Assert.Contains("300", game.Find(Tip + "/Scroll/List").transform.GetChild(0).Find("ItemIcon/Amount").GetComponent<UILabel>().text);
                Assert.Contains("80000", game.Find(Tip + "/Scroll/List").transform.GetChild(1).Find("ItemIcon/Amount").GetComponent<UILabel>().text);

                // closing the tip leaves the player in the room
                Launcher.Press(Tip + "/Close");
                Assert.True(game.RunUntil(() => !Launcher.IsShown(Tip)), "tip closed");
                // Runs the game half a second with no condition to meet. A late switch away from
                // the room would then show in the checks below.
                game.RunUntil(() => false, 0.5f);
                Assert.Equal(MenuType.WorldBossInfo, MainNGUIController.Instance.CurrentMenuType);
                Assert.True(UIInfo.ShowWorldBossInfo.IsEnter);
                Assert.Equal(2, game.Find(Room + "/Ranking/List").transform.childCount);
            }
        }

        [Fact]
        public void World_boss_buy_a_buff_with_gems_and_it_is_spent_on_the_next_fight()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(12, 10);
                OpenWorldBoss(game);
                Launcher.Press(WorldBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Find(Room + "/Buffs/List").transform.childCount == 2), "room");
                Transform buff = game.Find(Room + "/Buffs/List").transform.GetChild(0);
                Assert.Equal("鼓舞", buff.Find("Name").GetComponent<UILabel>().text);
                Assert.Equal("(拥有0个)", buff.Find("Amount").GetComponent<UILabel>().text);

                UICamera.Notify(buff.Find("BuyButton").gameObject, "OnClick", null);
                const string Buy = "UI/Dialog/Panel0/WorldBossBuyBuffDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Buy)), "buy dialog");
                // 20 gems each; one Add takes the amount from 1 to 2 and the price to 40.
                Assert.Equal("20", game.Text(Buy + "/Price"));
                // two of them, within the item's MaxAmount
                Launcher.Press(Buy + "/Add");
                Assert.Equal("2", game.Text(Buy + "/BuyAmount"));
                Assert.Equal("40", game.Text(Buy + "/Price"));
                Launcher.Press(Buy + "/BuyButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "购买成功"), "bought");
                // 500 gems less the 40 paid.
                Assert.Equal("460", game.Text("UI/Menu/TopBoard/Gem"));
                Assert.True(game.RunUntil(() => buff.Find("Amount").GetComponent<UILabel>().text == "(拥有2个)"));
                lock (game.Server.State.Sync)
                    Assert.Equal(2, (int)game.Server.State.Players["10001"]["Bag"]["501"]);

                // the buff one has is switched on when the fight starts, and one of them used up
                Launcher.Press(Room + "/StartButton");
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.Boss != null, 20), "fight");
                Assert.Equal(501, ((BossInfo)Client.Game.MapInfo).ActiveBuffList[0].ID);
                lock (game.Server.State.Sync)
                    Assert.Equal(1, (int)game.Server.State.Players["10001"]["Bag"]["501"]);
            }
        }

        [Fact]
        public void World_boss_without_a_team_the_player_sets_one_first()
        {
            using (var game = new Game())
            {
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["WorldBoss"]["Team"] = new JsonArray();
                game.EnterGame();
                SetClock(12, 10);
                OpenWorldBoss(game);
                Launcher.Press(WorldBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/StartButton/Label") == "开始挑战"), "room");
                Launcher.Press(Room + "/StartButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "请先设置出战队伍哦！"));
                Assert.Null(GameManager.ins);

                const string Team = "UI/Menu/WorldBossTeamBoard";
                Launcher.Press(Room + "/TeamButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Team) && game.Find(Team + "/Heros/List").transform.childCount == 2), "team board");
                // Clicking row 1 first makes hero 1002 the team's first, as the saved order
                // [1002,1001] shows.
                UICamera.Notify(game.Find(Team + "/Heros/List").transform.GetChild(1).gameObject, "OnClick", null);
                UICamera.Notify(game.Find(Team + "/Heros/List").transform.GetChild(0).gameObject, "OnClick", null);
                Assert.True(game.RunUntil(() => game.Find(Team + "/Team/List").transform.childCount == 2));
                Launcher.Press(Team + "/SaveButton");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.WorldBossInfo), "back in the room");
                Assert.Equal(2, Client.WorldBoss.Team.ActualCount);
                lock (game.Server.State.Sync)
                    Assert.Equal("[1002,1001]", game.Server.State.Players["10001"]["WorldBoss"]["Team"].ToJsonString());
            }
        }

        [Fact]
        public void Guild_war_rankings_show_this_round_and_not_the_final_yet()
        {
            using (var game = new Game())
            {
                OpenGuildWarAtFightTime(game, "{\"SignedUp\": true}");
                Launcher.Press(GuildWar + "/RankButton");
                const string Rank = "UI/Dialog/Panel0/GuildAcrossRankDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Rank) && game.Find(Rank + "/Rank/Guilds/List").transform.childCount == 2), "rankings");
                // our guild "铁血军团" stands second with 12 points
                Assert.Equal("2", game.Text(Rank + "/GuildRank"));
                Assert.Equal("12", game.Text(Rank + "/GuildScore"));
                Assert.Equal("积分:30", game.Find(Rank + "/Rank/Guilds/List").transform.GetChild(0).Find("Score").GetComponent<UILabel>().text);

                // Wednesday is the second round: the final's board is not open yet
                Launcher.Press(Rank + "/FinalFight");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text").EndsWith("战未进行到该阶段")));
            }
        }

        [Fact]
        public void World_boss_the_room_is_shared_with_the_players_already_fighting()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                SetClock(12, 10);
                string room = "WorldBoss:" + Client.WorldBoss.GetCurrentField().ID;
                lock (game.Server.State.Sync)
                {
                    // 10002 fights the boss with his ranger
                    game.Server.State.Players["10002"]["WorldBoss"] = new JsonObject { ["Team"] = new JsonArray(1002) };
                    game.Server.State.Players["10002"]["Hero"] = JsonNode.Parse("{\"1002\": {\"ID\": 1002, \"Rank\": 1, \"Rating\": 1, \"Level\": 3, \"Exp\": 0, \"Skill\": [1, 1, 1, 1], \"Equip\": [null, null, null, null, null, null]}}");
                    // 10002 is already in the room when the player joins.
                    game.Server.State.Root["BossRooms"] = JsonNode.Parse("{\"" + room + "\": {\"TotalDamage\": 0, \"InRoom\": [\"10002\"]}}");
                }
                OpenWorldBoss(game);
                Launcher.Press(WorldBoss + "/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Room) && game.Text(Room + "/StartButton/Label") == "开始挑战"), "room");
                Launcher.Press(Room + "/StartButton");
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.OtherPlayer.Count == 1, 20), "fight");

                FakeWorldBossPlayer other = GameModeFakeWorldBoss.Ins.OtherPlayer["10002"];
                Assert.Equal(1002, other.CurrentHero.characterState.heroInfo.Data.ID);
                Assert.NotNull(other.CurrentHero.GetComponent<WorldBossOtherHero>());
                lock (game.Server.State.Sync)
                    Assert.Equal("[\"10002\",\"10001\"]", game.Server.State.Root["BossRooms"][room]["InRoom"].ToJsonString());

                // he leaves: his hero goes
                lock (game.Server.State.Sync)
                    game.Server.State.Push(10001, "WorldBoss.OnPlayerLeave", new JsonArray(UIInfo.ShowWorldBossInfo.ID, "10002"));
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins.OtherPlayer.Count == 0 && other.CurrentHero == null), "left");
            }
        }

        [Fact]
        public void Guild_war_a_team_saved_after_the_sign_up_closes_is_refused()
        {
            using (var game = new Game())
            {
                EnterGuild(game, GuildDuty.Member);
                // 11:59 is still within the sign-up, so the button reads "报 名".
                SetClock(DayOfWeek.Wednesday, 11, 59);
                Launcher.Press("UI/Menu/GuildBoard/GuildAcross");
                Assert.True(game.RunUntil(() => Launcher.IsShown(GuildWar) && game.Text(GuildWar + "/FightButton/Label") == "报 名"), "war board");
                Launcher.Press(GuildWar + "/FightButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown(Prepare + "/Heros/List/1001")), "team setup");
                Launcher.Press(Prepare + "/Heros/List/1001");

                // the sign-up closes at 12:00 while the player picks
                SetClock(DayOfWeek.Wednesday, 12, 1);
                Launcher.Press(Prepare + "/SaveButton");
                Assert.True(game.RunUntil(() => game.Text("UI/Load/TextTip/Text") == "当前不在报名时间内！"));
                // The refusal keeps the player on the team setup board.
                Assert.Equal(MenuType.FightPrepare, MainNGUIController.Instance.CurrentMenuType);
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Players["10001"]["Today"]["GuildAcross"]?["SignedUp"]);
            }
        }

        [Fact]
        public void Guild_war_rules_show_the_fight_limit_and_the_rewards_of_each_round()
        {
            using (var game = new Game())
            {
                OpenGuildWarAtFightTime(game, "{\"SignedUp\": true}");
                Launcher.Press(GuildWar + "/RuleButton");
                const string Rule = "UI/Dialog/Panel0/GuildAcrossRuleDialog";
                Assert.True(game.RunUntil(() => Launcher.IsShown(Rule)), "rules");
                // The daily fight limit, the 10 of the board's "0/10".
                Assert.Equal("10 局。", game.Text(Rule + "/FightTimes"));
                // GuildAcrossReward: the final's winner gets 500 gems, 1500 of item 6 and 2 of item 12
                Assert.Contains("500", game.Text(Rule + "/Final/Ranking0/Item0/Amount"));
                Assert.Contains("1500", game.Text(Rule + "/Final/Ranking0/Item1/Amount"));
                // The third reward: item 12 (2 of them, per the note above).
                Assert.True(Launcher.IsShown(Rule + "/Final/Ranking0/Item2"));
                // the first round's second place: two rewards only
                Assert.Contains("100", game.Text(Rule + "/First/Ranking1/Item0/Amount"));
                // Item2 is hidden for the first round's second place, which gets only two rewards.
                Assert.False(Launcher.IsShown(Rule + "/First/Ranking1/Item2"));
            }
        }
    }
}
