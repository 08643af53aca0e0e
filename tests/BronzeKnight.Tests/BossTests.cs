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
    public class BossTests
    {
        private const string WorldBoss = "UI/Menu/WorldBossBoard";
        private const string Room = "UI/Menu/WorldBossInfoBoard";

        /// <summary>Moves the game's clock to today at the given time (the stand-in's clock stays).</summary>
        private static void SetClock(int hour, int minute)
        {
            DateTime now = DateTime.Now;
            Client.System.TimeOffset = 0;
            Client.System.TimeOffset = new DateTime(now.Year, now.Month, now.Day, hour, minute, 0).ToTimeStamp() - Client.System.NowTimeStamp;
        }

        /// <summary>What the main menu's world boss entrance does.</summary>
        private static void OpenWorldBoss(Game game)
        {
            // the menu's background scene (where the boss model stands) has come
            Assert.True(game.RunUntil(() => LayerManager.ins != null));
            UIInfo.ShowWorldBossInfo = Client.WorldBoss.GetCurrentField();
            UIInfo.FightClass = FightPrepareClass.WorldBoss;
            MenuRootController.instance.ShowMenu(MenuType.WorldBoss);
            Assert.True(game.RunUntil(() => Launcher.IsShown(WorldBoss)));
        }

        private static JsonNode BossRoom(Game game, string room, string player)
        {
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
                Assert.True(game.RunUntil(() => game.Text(WorldBoss + "/Time").StartsWith("距离活动结束：")));

                Launcher.Press(WorldBoss + "/EnterButton");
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
                long dealt = me.DamageOnClient;
                Assert.True(dealt > 1000);
                Assert.Equal(hp, boss.HP); // the boss does not fall: what it loses comes back
                string room = "WorldBoss:" + UIInfo.ShowWorldBossInfo.ID;
                // the damage goes to the server every few seconds
                Assert.True(game.RunUntil(() => { lock (game.Server.State.Sync) return (long?)BossRoom(game, room, "10001")?["TotalDamage"] == dealt; }, 15), "reported");
                Assert.Equal(dealt / 1000 + " k+", game.Text("UI/Menu/WorldBossPlayBoard/Play/Damage"));

                UICamera.Notify(game.Find("UI/Menu/WorldBossPlayBoard/Play/Pause"), "OnClick", null);
                UICamera.Notify(game.Find("UI/Dialog/Panel0/PauseDialog/Quit"), "OnClick", null);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.WorldBossInfo && GameManager.ins == null && Launcher.IsShown(Room), 15), "back in the room");
                Assert.True(game.RunUntil(() => game.Text(Room + "/MyRank") == "1"), "ranked");
                Assert.Equal(dealt / 1000 + " k+", game.Text(Room + "/MyDamage"));
                Assert.Equal("1", game.Text(Room + "/MyTimes"));
                Assert.Equal("立即复活", game.Text(Room + "/StartButton/Label"));
                lock (game.Server.State.Sync)
                {
                    Assert.Equal(dealt, (long)game.Server.State.Root["BossRooms"][room]["TotalDamage"]);
                    Assert.True((long)BossRoom(game, room, "10001")["DeadTime"] > 0);
                    Assert.Empty(game.Server.State.Root["BossRooms"][room]["InRoom"].AsArray());
                }
            }
        }
    }
}
