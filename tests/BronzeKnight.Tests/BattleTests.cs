using Game;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public class BattleTests
    {
        private const string Play = "UI/Menu/AdventurePlayBoard/Play/";

        private static void StartLevel(Game game, int mapID)
        {
            game.EnterGame();
            MenuRootController.instance.ShowMenu(MenuType.Adventure);
            Client.Campaign[mapID].StartGame();
            Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Enemy.enemies.Count > 0), "battle started");
        }

        [Fact]
        public void Enter_a_campaign_level_fight_it_and_win()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);
                Assert.Equal("1/2", game.Text(Play + "Wave"));

                Assert.True(game.RunUntil(() => GameManager.ins.gameIsOver, 30), "battle over");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 30), "victory screen");
                Assert.True(Client.Campaign[101].ClearRank > 0);
                Assert.True(game.Find("UI/Menu/VictoryBoard/Stars/Star0").activeSelf);
                lock (game.Server.State.Sync)
                {
                    var info = game.Server.State.Players["10001"]["Campaign"]["Info"]["101"];
                    Assert.Equal(Client.Campaign[101].ClearRank, (int)info["ClearRank"]);
                }

                UICamera.Notify(game.Find("UI/Menu/VictoryBoard/Back"), "OnClick", null);
                Assert.True(game.RunUntil(() => GameManager.ins == null && MainNGUIController.Instance.CurrentMenuType == MenuType.Adventure), "back to the map");
            }
        }

        [Fact]
        public void Damage_goes_through_armor_and_killing_the_last_enemy_opens_the_next_wave()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);
                Hero knight = Hero.heros[0];
                Enemy skeleton = Enemy.enemies[0];
                CharacterHealth health = skeleton.characterHealth;

                float hp = health.HP;
                float expected = (knight.characterAttack.physicsPower * 1f + 10f) * 100f / (health.PhysicsArmor + 100f);
                health.Damage(GameFormula.CalcDamage(knight, 1f, 10f, skeleton), false, false, knight);
                Assert.Equal(hp - expected, health.HP, 2);

                health.Damage(100000f, false, false, knight);
                Assert.False(health.isAlive);
                Assert.DoesNotContain(skeleton, Enemy.enemies);
                Assert.NotEqual("0", game.Text(Play + "Coin"));
                Assert.True(game.RunUntil(() => game.Text(Play + "Wave") == "2/2" && Enemy.enemies.Count == 2, 10), "second wave");
            }
        }

        [Fact]
        public void The_speed_up_button_doubles_the_battle_speed_and_back()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);

                UICamera.Notify(game.Find(Play + "SpeedUp"), "OnClick", null);
                Assert.Equal(2f, Time.timeScale);
                Assert.True(GameManager.ins.IsBoostingGame);
                Assert.True(game.Find(Play + "SpeedUp/Selected").activeSelf);

                UICamera.Notify(game.Find(Play + "SpeedUp"), "OnClick", null);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(Client.Game.IsBoostFight);
            }
        }
    }
}
