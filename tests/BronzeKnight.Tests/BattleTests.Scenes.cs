/*
 * Battle tests in which the player's taps steer the heroes: on a chapter-1 campaign map, in the
 * world boss fight, past a door trigger and through a whole defense level. StartChapterOneLevel
 * marks every earlier chapter-1 level as cleared with rank 3 in the server state before it starts
 * the level. TapGroundThenEnemy then turns auto fight off, taps the ground and checks the hero's
 * path target, and taps an enemy to check the focus-fire ring and each hero's forced target. The
 * door and defense tests wait on the play board's wave text, such as "2/2", and the defense test
 * reads the clear rank back from the server state.
 */
using BronzeKnight.Host;
using Game;
using GameClient;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        /// <summary>
        /// A chapter-1 level (the ones before it cleared, so the map opens on chapter 1) for the knight and the ranger.
        /// </summary>
        private static void StartChapterOneLevel(Game game, int mapID)
        {
            SetTeam(game, (1001, 3), (1002, 3));
            // The server state is shared with the running host, so it is written under its Sync
            // lock.
            lock (game.Server.State.Sync)
            {
                var cleared = new System.Text.Json.Nodes.JsonObject();
                for (int id = 101; id < mapID; id++)
                    cleared[id.ToString()] = System.Text.Json.Nodes.JsonNode.Parse("{\"ClearRank\": 3}");
                // Campaign Info is replaced whole, so only levels 101 up to mapID minus one count
                // as cleared: for 103 that is 101 and 102, and for 101 the object stays empty.
                game.Server.State.Players["10001"]["Campaign"]["Info"] = cleared;
            }
            StartLevel(game, mapID);
        }

        /// <summary>
        /// The player's taps, auto fight off: on the ground the controlled hero walks there; on an enemy the focus-fire ring
        /// shows under him and every hero goes for him.
        /// </summary>
        private static void TapGroundThenEnemy(Game game, string playBoard, CharacterCom enemy)
        {
            // Pressing Auto toggles it, so it is pressed only when auto fight is on; with it off,
            // the taps alone steer the heroes.
            if (GameManager.ins.AutoUseSkill)
                Launcher.Press(playBoard + "/Play/Auto");
            Hero hero = Hero.currentControledHero;
            // The spot is 1 right and 2 ahead of the hero, dropped to y 0 so that it lies on the
            // ground plane.
            Vector3 spot = hero.transform.position + new Vector3(1f, 0f, 2f);
            spot.y = 0f;
            Tap(game, spot);
            // Only x and z are compared, each to one decimal place.
            Assert.Equal(spot.x, hero.characterControl.agent.destination.x, 1);
            Assert.Equal(spot.z, hero.characterControl.agent.destination.z, 1);

            // The tap aims one unit above the enemy's position rather than at the ground under his
            // feet.
            Tap(game, enemy.transform.position + Vector3.up);
            Assert.True(FocusFire.Ins.gameObject.activeSelf);
            // Null slots in Hero.heros are skipped, and each live hero must be forced onto the
            // same health component.
            foreach (Hero each in Hero.heros)
                if (each != null)
                    Assert.Same(enemy.characterHealth, each.characterAttack.ForceAttackTarget);
        }

        [Fact]
        public void Campaign_scene_a_tap_walks_the_controlled_hero_and_a_tap_on_a_skeleton_focuses_fire()
        {
            using (var game = new Game())
            {
                StartChapterOneLevel(game, 101);
                Assert.Equal("Campaign_01", Client.Game.MapData.SceneName);
                // The taps wait until ForceMoveAfterWave is off, which lets the heroes meet the
                // skeleton first.
                Assert.True(game.RunUntil(() => !GameModeCampaign.Ins.ForceMoveAfterWave, 15), "the heroes meet the skeleton");
                TapGroundThenEnemy(game, "UI/Menu/AdventurePlayBoard", Enemy.enemies[0]);
            }
        }

        [Fact]
        public void Boss_scene_in_the_world_boss_fight_a_tap_walks_the_hero_and_a_tap_on_the_boss_focuses_fire()
        {
            using (var game = new Game())
            {
                SetTeam(game, (1001, 3));
                game.EnterGame();
                BossTests.SetClock(12, 10);
                Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy), "menu scene");
                Game.Tap("WorldBoss");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossBoard/EnterButton")), "world boss");
                Launcher.Press("UI/Menu/WorldBossBoard/EnterButton");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossInfoBoard/StartButton")), "room");
                Launcher.Press("UI/Menu/WorldBossInfoBoard/StartButton");
                // The fight counts as ready only once the fake world boss mode has its boss, the
                // game has started and the Auto button shows; up to 20 s is allowed.
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.Boss != null && GameManager.ins.gameStarted && Launcher.IsShown("UI/Menu/WorldBossPlayBoard/Play/Auto"), 20), "fight");
                Assert.Equal("Boss_01", Client.Game.MapData.SceneName);
                TapGroundThenEnemy(game, "UI/Menu/WorldBossPlayBoard", GameModeFakeWorldBoss.Ins.Boss);
            }
        }

        [Fact]
        public void Door_trigger_past_the_door_the_second_wave_s_boss_shows_his_bar_and_the_wave_timer_starts_again()
        {
            using (var game = new Game())
            {
                StartChapterOneLevel(game, 103);
                GameObject bar = game.Find(Play + "BossHP");
                // Here auto fight is switched on, the opposite of the tap tests, so the heroes
                // reach the second wave by themselves.
                if (!GameManager.ins.AutoUseSkill)
                    Launcher.Press(Play + "Auto");
                Assert.True(game.RunUntil(() => game.Text(Play + "Wave") == "2/2", 60), "second wave");
                // the troll chief stands behind the door: his bar waits, the wave timer stands still
                Assert.Single(Boss.bossList);
                Assert.False(bar.activeSelf);
                // The wave timer is read while the boss still waits behind the door. It is already
                // below the time limit here, and it must be larger once the bar shows.
                float left = GameManager.ins.AreaTime;
                Assert.True(left < Client.Game.TimeLimit);

                Assert.True(game.RunUntil(() => bar.activeSelf, 20), "boss bar");
                Assert.Contains(Hero.heros, hero => hero != null && hero.transform.position.x > 12f);
                Assert.Equal(Boss.bossList[0].enmeyCom.enemyDef.HeroData.Name, game.Text(Play + "BossHP/Name"));
                Assert.True(GameManager.ins.AreaTime > left);
                Assert.True(Enemy.enemies[0].characterAi.AutoFindPath);
            }
        }

        [Fact]
        public void Defense_level_2_3_is_won_by_the_player_s_taps_on_each_wave_without_auto_fight()
        {
            using (var game = new Game())
            {
                StartClearedLevel(game, 203, (1001, 3), (1002, 3));
                Assert.IsType<GameModeDefense>(GameManager.ins.gameModeBase);
                // Auto fight is switched off so that only taps win the level, and path finding
                // must then be off too.
                if (GameManager.ins.AutoUseSkill)
                    Launcher.Press(Play + "Auto");
                Assert.False(GameManager.ins.AutoFindPath);
                // each wave's skeleton tapped: the heroes go for him, the second one behind the opened door too
                foreach (string wave in new[] { "1/2", "2/2" })
                {
                    Assert.True(game.RunUntil(() => game.Text(Play + "Wave") == wave && Enemy.enemies.Count > 0, 10), "wave " + wave);
                    Enemy skeleton = Enemy.enemies[0];
                    // one at the screen's edge (the camera stands where the heroes stood): the heroes walked towards him first
                    Camera cam = LTHCamera.instance.Cam;
                    // A skeleton within 100 pixels of the screen's right edge, or past it, is not
                    // tapped yet. A tap 30% of the way from the first hero toward him walks the
                    // heroes closer until he is in view.
                    if (cam.WorldToScreenPoint(skeleton.transform.position).x > Screen.width - 100)
                    {
                        Tap(game, Vector3.Lerp(Hero.heros[0].transform.position, skeleton.transform.position, 0.3f));
                        Assert.True(game.RunUntil(() => cam.WorldToScreenPoint(skeleton.transform.position).x < Screen.width - 100, 10), "the skeleton in view in wave " + wave);
                    }
                    Tap(game, skeleton.transform.position + Vector3.up);
                    // Once the skeleton is tapped, focus fire alone must bring him down within 30
                    // s.
                    Assert.True(game.RunUntil(() => !skeleton.characterHealth.isAlive, 30), "the skeleton falls in wave " + wave);
                }
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 30), "victory");
                // The clear rank is read back under the same lock that guards the host's writes.
                lock (game.Server.State.Sync)
                    Assert.True((int)game.Server.State.Players["10001"]["Campaign"]["Info"]["203"]["ClearRank"] > 0);
            }
        }
    }
}
