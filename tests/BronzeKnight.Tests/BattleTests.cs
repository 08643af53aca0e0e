/*
 * These tests play battles end to end on a running game client backed by an in-process server
 * state. Each test creates a Game, edits player 10001's saved data as JSON under the server
 * state's Sync lock, and then starts a campaign level the way a player does. StartChapterTwoLevel,
 * StartClearedLevel and StartDuelLevel seed that data and then call StartLevel, which enters the
 * game and calls PlayLevel to press through the chapter list, the level info dialog and the team
 * screen. Once a battle runs, the tests read the scene's static registries (Hero.heros,
 * Enemy.enemies, GameManager.ins) and HUD objects found by path. Game time moves forward only
 * inside game.RunUntil, which runs frames until its condition holds or its timeout in seconds runs
 * out. Cast and HurtsBy are shared helpers: Cast waits for a skill to be ready and then uses it,
 * and HurtsBy returns a list that keeps filling as hurt events arrive.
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
        /// Path prefix of the in-battle HUD. Tests append child names to it, such as "Hero/Light",
        /// "Skill0/CDTime" or "Wave".
        /// </summary>
        private const string Play = "UI/Menu/AdventurePlayBoard/Play/";

        /// <summary>
        /// A level of chapter 2, for a level-5 player who has cleared the levels before it.
        /// </summary>
        private static void StartChapterTwoLevel(Game game, int mapID)
        {
            // Every edit and read of the server's JSON player tree in these tests is made inside
            // this lock.
            lock (game.Server.State.Sync)
            {
                // Player 10001 is the only account every helper and test edits.
                var player = game.Server.State.Players["10001"];
                player["Player"]["Level"] = 5;
                // Replaces the whole Info object, so any progress set earlier is dropped. Levels
                // 101–103 and 201–203 are marked cleared at rank 3, which lets this helper start
                // any chapter-2 level up to 204. It is used with 203 and 204.
                player["Campaign"]["Info"] = System.Text.Json.Nodes.JsonNode.Parse("{\"101\": {\"ClearRank\": 3}, \"102\": {\"ClearRank\": 3}, \"103\": {\"ClearRank\": 3}, \"201\": {\"ClearRank\": 3}, \"202\": {\"ClearRank\": 3}, \"203\": {\"ClearRank\": 3}}");
            }
            // The server data must be changed before this call, because StartLevel goes straight
            // into the game and the menus.
            StartLevel(game, mapID);
        }

        /// <summary>
        /// Runs the two steps that the time-up test calls separately, so that it can set a time
        /// limit between them.
        /// </summary>
        private static void StartLevel(Game game, int mapID)
        {
            game.EnterGame();
            PlayLevel(game, mapID);
        }

        /// <summary>
        /// From the main menu, a campaign level started as a player starts it.
        /// </summary>
        internal static void PlayLevel(Game game, int mapID)
        {
            // the menu's background scene has come (a battle loaded before it would be ended by it)
            Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy), "menu scene");
            // the map: the level's chapter in the chapter list, the level, its start, the team as it is
            Launcher.Press("UI/Menu/BattleBottomBoard/Adventure");
            // The chapter list on the left of the adventure board. Its entries can arrive after
            // the board opens.
            Transform chapters = game.Find("UI/Menu/AdventureBoard/Left/List").transform;
            // Waits until the list holds at least as many chapters as the level's chapter number.
            // For example, map 204 gives 204 / 100 = 2 chapters.
            Assert.True(game.RunUntil(() => chapters.childCount >= mapID / 100), "chapters");
            // The label prefix of the wanted chapter, built around the chapter number written by
            // CommonUtil.GetChineseNum.
            string chapter = "第" + CommonUtil.GetChineseNum(mapID / 100) + "章";
            // Each list entry whose name label starts with the prefix gets a click, so more than
            // one match would click each of them in turn.
            foreach (Transform item in chapters)
            {
                if (item.Find("Name").GetComponent<UILabel>().text.StartsWith(chapter))
                    UICamera.Notify(item.gameObject, "OnClick", null);
            }
            // The level slot is zero-based: map 204 gives 204 % 100 - 1 = 3, so "Level3", and map
            // 101 gives "Level0".
            string level = "UI/Menu/AdventureBoard/Right/Levels/Level" + (mapID % 100 - 1);
            // Waits until the slot shows this exact level. Its title must start with
            // "chapter-level " with a trailing space, for example "2-4 ". The space stops "1-1"
            // from also matching a title such as "1-10".
            Assert.True(game.RunUntil(() => Launcher.IsShown(level) && game.Text(level + "/Title").StartsWith(mapID / 100 + "-" + mapID % 100 + " ")), "level " + mapID);
            // Pressing the slot opens the level info dialog, whose start button leads on to the
            // team screen. That screen's save button then starts the battle.
            Launcher.Press(level);
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton")), "level info");
            Launcher.Press("UI/Dialog/Panel0/GameLevelInfoDialog/StartButton");
            Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/FightPrepareBoard/SaveButton")), "team");
            Launcher.Press("UI/Menu/FightPrepareBoard/SaveButton");
            // a team under three asks whether to go on: the player does
            if (game.RunUntil(() => GameManager.ins != null || GameObject.Find("NoticeDialog") != null, 10) && GameManager.ins == null)
                UICamera.Notify(GameObject.Find("NoticeDialog").transform.Find("OKButton").gameObject, "OnClick", null);
            // The battle counts as started only once the game has started and at least one enemy
            // exists. Tests index Enemy.enemies[0] right after this returns.
            Assert.True(game.RunUntil(() => GameManager.ins != null && GameManager.ins.gameStarted && Enemy.enemies.Count > 0), "battle started");
        }

        /// <summary>
        /// The team is two heroes, and the first one in the team list starts under the player's
        /// control.
        /// </summary>
        [Fact]
        public void Tapping_a_hero_portrait_in_battle_takes_control_of_that_hero()
        {
            using (var game = new Game())
            {
                // SetTeam fixes the order, so Hero.heros[0] is 1001 and Hero.heros[1] is 1002.
                SetTeam(game, (1001, 1), (1002, 1));
                StartLevel(game, 101);
                Assert.True(Hero.heros[0].isControled);
                // The lit frame on the leader's portrait marks the controlled hero.
                Assert.True(Launcher.IsShown(Play + "Hero/Light"));

                // once the team has run up to the first wave (no switching while it runs there)
                Assert.True(game.RunUntil(() => !GameModeCampaign.Ins.ForceMoveAfterWave, 20), "at the wave");
                // Suite0 is the first portrait after the leader's, and it belongs to
                // Hero.heros[1].
                Launcher.Press(Play + "Suite0");
                Assert.True(Hero.heros[1].isControled);
                Assert.True(Launcher.IsShown(Play + "Suite0/Light"));
                Assert.False(Launcher.IsShown(Play + "Hero/Light"));
                // After the switch, the HP bar named HP1 shows HUDProgressBase.Green.
                Assert.Equal(HUDProgressBase.Green, game.Find(Play + "HP1/Fore").GetComponent<UISprite>().color);
            }
        }

        /// <summary>
        /// Level 101 with the default team. The first enemy is the one called skeleton here.
        /// </summary>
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
                // The expected loss, worked out by hand as (power × earning + base) × 100 / (armor
                // + 100). For example, power 50 and armor 25 give (50 + 10) × 100 / 125 = 48.
                float expected = (knight.characterAttack.physicsPower * 1f + 10f) * 100f / (health.PhysicsArmor + 100f);
                // GameFormula.CalcDamage is called with earning 1 and base power 10, so its result
                // should match the hand-worked value above.
                health.Damage(GameFormula.CalcDamage(knight, 1f, 10f, skeleton), false, false, knight);
                // The HP is compared to two decimal places, since the values are floats.
                Assert.Equal(hp - expected, health.HP, 2);

                // A hit far beyond any enemy's life, so that the kill is certain.
                health.Damage(100000f, false, false, knight);
                Assert.False(health.isAlive);
                // A killed enemy leaves Enemy.enemies at once. No frame is run between the hit and
                // this check.
                Assert.DoesNotContain(skeleton, Enemy.enemies);
                Assert.NotEqual("0", game.Text(Play + "Coin"));
                // Level 101 has two waves. After the last enemy of the first wave dies, the wave
                // label reads "2/2" and two new enemies spawn within 10 s.
                Assert.True(game.RunUntil(() => game.Text(Play + "Wave") == "2/2" && Enemy.enemies.Count == 2, 10), "second wave");
            }
        }

        [Fact]
        public void When_the_time_is_up_the_level_is_lost()
        {
            using (var game = new Game())
            {
                // Enters the game by hand instead of through StartLevel, so that the time limit is
                // set before the level starts.
                game.EnterGame();
                // A one-unit battle time limit, which runs out long before the 20 s wait below.
                Client.Game.TimeLimit = 1;
                PlayLevel(game, 101);

                // The time-up notice comes first, and the game is already marked over when it
                // shows.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.TimeUp, 20), "time-up notice");
                Assert.True(GameManager.ins.gameIsOver);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Defeat, 10), "defeat screen");
                // A lost level leaves the client's clear rank for 101 at 0.
                Assert.Equal(0, Client.Campaign[101].ClearRank);
                // the lost level has cost the sixth of its 6 stamina taken at the start
                Assert.Equal((int)Client.Me.Stamina.MaxValue - 1, Client.Me.Stamina.NowValue);
                // The server agrees with the client: it has no Info entry for 101, and its stamina
                // value equals the client's.
                lock (game.Server.State.Sync)
                {
                    Assert.Null(game.Server.State.Players["10001"]["Campaign"]["Info"]["101"]);
                    Assert.Equal(Client.Me.Stamina.NowValue, (int)game.Server.State.Players["10001"]["Stamina"]["Value"]);
                }
            }
        }

        [Fact]
        public void Pause_stops_the_battle_clock_until_continue()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);

                // The pause button sets the time scale to 0 and opens the pause dialog within the
                // same call.
                UICamera.Notify(game.Find(Play + "Pause"), "OnClick", null);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(DialogType.Pause, MainNGUIController.Instance.CurrentDialogType);
                // AreaTime is the battle clock. It is compared as it stands before and after 0.3 s
                // of frames.
                float clock = GameManager.ins.AreaTime;
                // A condition that is never true turns RunUntil into a plain wait of its timeout.
                game.RunUntil(() => false, 0.3f);
                Assert.Equal(clock, GameManager.ins.AreaTime);

                // The continue button is found by its component type instead of by path.
                UICamera.Notify(Object.FindObjectOfType<ContinueButton>().gameObject, "OnClick", null);
                Assert.Equal(1f, Time.timeScale);
                // The clock falling below its paused value shows that it counts down again once
                // the dialog has closed.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentDialogType == DialogType.None && GameManager.ins.AreaTime < clock, 5), "battle goes on");
            }
        }

        [Fact]
        public void The_speed_up_button_doubles_the_battle_speed_and_back()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);

                // Each click on the speed-up button toggles it. The first click doubles the time
                // scale and shows the Selected child.
                UICamera.Notify(game.Find(Play + "SpeedUp"), "OnClick", null);
                Assert.Equal(2f, Time.timeScale);
                Assert.True(GameManager.ins.IsBoostingGame);
                Assert.True(game.Find(Play + "SpeedUp/Selected").activeSelf);

                // The second click brings the time scale back to 1 and clears the client-side
                // flag, as well as GameManager's IsBoostingGame.
                UICamera.Notify(game.Find(Play + "SpeedUp"), "OnClick", null);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(Client.Game.IsBoostFight);
            }
        }
    
        [Fact]
        public void The_knight_s_passive_skill_raises_his_armor_and_he_casts_his_active_skill_in_auto_fight()
        {
            using (var game = new Game())
            {
                // Level 101 with the default team. The knight is Hero.heros[0].
                StartLevel(game, 101);
                Hero knight = Hero.heros[0];
                CharacterHealth health = knight.characterHealth;

                // Skill_Knight_2 (level 1): +20 armor and +3% of his own
                Assert.Equal(health.originPhysicsArmor + 20f + health.originPhysicsArmor * 0.03f, health.PhysicsArmor, 2);

                // Slot 0 is the strike skill, checked by its cool-down below.
                CharacterSkillSlot strike = knight.characterSkill.skillSlots[0];
                // The strike starts the battle partly cooled down, with at most 1.5 s left.
                Assert.True(strike.currentCD <= 1.5f, "half the cool-down at the start");
                // The Auto button toggles, so it is clicked only when auto fight is off. Clicking
                // it while on would turn it off.
                if (!GameManager.ins.AutoUseSkill)
                    UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
                Assert.True(GameManager.ins.AutoUseSkill && game.Find(Play + "Auto/Selected").activeSelf);
                // A cool-down above 2 s can only come from a fresh cast, because the starting
                // value was at most 1.5 s and counts down.
                Assert.True(game.RunUntil(() => strike.currentCD > 2f, 10), "strike cast");
            }
        }
    
        [Fact]
        public void Hatred_grows_with_damage_times_the_attacker_s_hatred_earning()
        {
            using (var game = new Game())
            {
                // Hero.heros[1] is the ranger in the default team for level 101.
                StartLevel(game, 101);
                CharacterHealth knight = Hero.heros[0].characterHealth;
                CharacterHealth ranger = Hero.heros[1].characterHealth;
                CharacterHealth skeleton = Enemy.enemies[0].characterHealth;
                Hatred hatred = Enemy.enemies[0].characterAttack.Hatred;
                // Hatred may already be above zero at spawn, so the starting values are kept and
                // only the growth is checked.
                float knight0 = hatred.HatredDict[knight], ranger0 = hatred.HatredDict[ranger];

                float hp = skeleton.HP;
                // The actual HP lost is measured instead of assuming 60, because the target's
                // defences change the amount.
                skeleton.Damage(60f, false, false, ranger);
                float byRanger = hp - skeleton.HP;
                hp = skeleton.HP;
                skeleton.Damage(60f, false, false, knight);
                float byKnight = hp - skeleton.HP;

                // AttackHatred: knight 1.5, ranger 0.5 (Hero table)
                Assert.Equal(ranger0 + byRanger * 0.5f, hatred.HatredDict[ranger], 2);
                // For example, 48 HP taken from the knight adds 48 × 1.5 = 72 hatred.
                Assert.Equal(knight0 + byKnight * 1.5f, hatred.HatredDict[knight], 2);
                // With the larger multiplier, the knight ends with the most hatred on this enemy.
                Assert.Same(knight, hatred.GetMaxHatredCharacter());
            }
        }

        [Fact]
        public void When_the_leader_falls_control_passes_on_and_losing_all_heroes_shows_the_defeat()
        {
            using (var game = new Game())
            {
                StartLevel(game, 101);
                CharacterHealth skeleton = Enemy.enemies[0].characterHealth;

                // The leader dies to an overkill hit, with the skeleton as the source.
                Hero.heros[0].characterHealth.Damage(100000f, false, false, skeleton);
                // Control moves to the next living hero, and the battle is not over while one hero
                // lives.
                Assert.Same(Hero.heros[1], Hero.currentControledHero);
                Assert.False(GameManager.ins.gameIsOver);

                Hero.heros[1].characterHealth.Damage(100000f, false, false, skeleton);
                // The game is over as soon as the last hero dies. The defeat menu then appears
                // within 10 s.
                Assert.True(GameManager.ins.gameIsOver);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Defeat, 10), "defeat screen");
                // As with the time-up loss, neither the client nor the server records a clear for
                // 101.
                Assert.Equal(0, Client.Campaign[101].ClearRank);
                lock (game.Server.State.Sync)
                    Assert.Null(game.Server.State.Players["10001"]["Campaign"]["Info"]["101"]);
            }
        }
    
        [Fact]
        public void Pressing_a_skill_button_and_dragging_onto_an_enemy_casts_the_skill_and_shows_its_cool_down()
        {
            using (var game = new Game())
            {
                // the knight fights alone
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Campaign"]["Team"] = new System.Text.Json.Nodes.JsonArray(1001);
                StartLevel(game, 101);
                // Auto fight is turned off, so the strike is cast only through its button.
                if (GameManager.ins.AutoUseSkill)
                    UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
                Hero knight = Hero.heros[0];
                Enemy skeleton = Enemy.enemies[0];
                CharacterSkillSlot strike = knight.characterSkill.skillSlots[0];
                // Waits until the strike's cool-down has run out before pressing the button.
                Assert.True(game.RunUntil(() => strike.currentCD <= 0f, 5), "strike ready");
                var hits = new System.Collections.Generic.List<float>();
                // Records only the knight's non-critical hits on the skeleton, so that each hit
                // can be compared with the uncritical formula value.
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    if (murderer.gameObject == knight.gameObject && sufferer.gameObject == skeleton.gameObject && !critical) hits.Add(damage);
                };

                // The press, then the cursor moving onto the skeleton's screen position, then the
                // release make up the drag that aims and casts the skill.
                GameObject button = game.Find(Play + "Skill0");
                UICamera.Notify(button, "OnPress", true);
                Engine.SetMousePosition(LTHCamera.instance.Cam.WorldToScreenPoint(skeleton.transform.position));
                // Gives the UI a tenth of a second to see the cursor over the target before the
                // release.
                game.RunUntil(() => false, 0.1f);
                UICamera.Notify(button, "OnPress", false);

                // The earning depends on the skill's damage type: magic earning for magic damage,
                // physics earning otherwise.
                float earning = strike.isMagicDamage ? strike.magicEarning : strike.physicsEarning;
                // The skill's first argument is its base power, which goes with the earning into
                // the damage formula.
                float struck = GameFormula.CalcDamage(knight, earning, strike.args[0].Value, skeleton, strike.isMagicDamage);
                // Waits up to 5 s for a recorded hit within 0.01 of the expected value.
                Assert.True(game.RunUntil(() => hits.Exists(d => Mathf.Abs(d - struck) < 0.01f), 5), "the strike hits the skeleton");
                Assert.True(strike.currentCD > 0f);
                game.RunUntil(() => false, 0.1f);
                // The button's countdown text shows the remaining cool-down rounded up. For
                // example, 4.2 s shows as "5".
                Assert.Equal(Mathf.CeilToInt(strike.currentCD).ToString(), game.Text(Play + "Skill0/CDTime"));
                Assert.True(game.Find(Play + "Skill0/CD").GetComponent<UISprite>().fillAmount > 0f);
                // While the skill cools down, its button's collider is disabled and its cool-down
                // overlay is partly filled.
                Assert.False(game.Find(Play + "Skill0").GetComponent<BoxCollider>().enabled);
            }
        }

        [Fact]
        public void A_defense_level_holds_off_its_waves_and_ends_in_victory()
        {
            using (var game = new Game())
            {
                // Map 203 is a defense level in chapter 2, reached through the chapter-2 progress
                // seeded by StartChapterTwoLevel.
                StartChapterTwoLevel(game, 203);
                Assert.IsType<GameModeDefense>(GameManager.ins.gameModeBase);
                // The defense level has two waves and starts on the first.
                Assert.Equal("1/2", game.Text(Play + "Wave"));
                // the heroes hold the camp; in auto fight they go for each wave
                if (!GameManager.ins.AutoUseSkill)
                    UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);

                // Each of the two waits allows up to 30 s: one for the second wave and one for
                // victory.
                Assert.True(game.RunUntil(() => game.Text(Play + "Wave") == "2/2", 30), "second wave");
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 30), "victory screen");
                lock (game.Server.State.Sync)
                    Assert.True((int)game.Server.State.Players["10001"]["Campaign"]["Info"]["203"]["ClearRank"] > 0);
            }
        }

        /// <summary>
        /// The player's team for the next battle and the heroes' ratings (which unlock their later skills).
        /// </summary>
        private static void SetTeam(Game game, params (int id, int rating)[] heroes)
        {
            // The team and the hero records are written together under the lock.
            lock (game.Server.State.Sync)
            {
                var player = game.Server.State.Players["10001"];
                var team = new System.Text.Json.Nodes.JsonArray();
                // The team order follows the argument order, and the tests index Hero.heros in
                // this same order. A repeated id would overwrite its record and appear twice in
                // the team.
                foreach (var (id, rating) in heroes)
                {
                    // Each hero's record is rewritten from scratch: rank 1, the given rating,
                    // level 1, every skill at level 1, six empty equipment slots and three zero
                    // talents.
                    player["Hero"][id.ToString()] = System.Text.Json.Nodes.JsonNode.Parse("{\"ID\": " + id + ", \"Rank\": 1, \"Rating\": " + rating + ", \"Level\": 1, \"Exp\": 0, \"Skill\": [1, 1, 1, 1], \"Equip\": [null, null, null, null, null, null], \"Talent\": [0, 0, 0]}");
                    team.Add(id);
                }
                // Replaces the whole Team array with the listed heroes.
                player["Campaign"]["Team"] = team;
            }
        }

        /// <summary>
        /// A unit casts a skill at a target as soon as it is ready, as the skill buttons do (or its own AI casts it then).
        /// </summary>
        private static void Cast(Game game, CharacterCom caster, int slot, CharacterCom target)
        {
            // The skill in the given slot of the caster's skill list.
            CharacterSkillSlot skill = caster.characterSkill.skillSlots[slot];
            float cd = skill.currentCD;
            // The wait ends as soon as the skill is usable, or as soon as its cool-down rises by
            // more than 0.01 over the last value seen. A rise means the unit's own AI cast it. The
            // third term stores the current cool-down as the new baseline on every check. For
            // example, readings of 3.0 and then 2.9 keep the wait going, and a jump to 8.0 ends
            // it. Each check is measured against the previous frame, and the wait fails after 10
            // s.
            Assert.True(game.RunUntil(() => skill.Useable || skill.currentCD > cd + 0.01f || (cd = skill.currentCD) < 0f, 10), skill.skillObjectName + " ready");
            // When the AI has already cast the skill, the skill is not usable, so nothing more is
            // cast here.
            if (skill.Useable)
            {
                // The caster first takes the target as its attack target, and then uses the skill
                // at the target's position.
                caster.characterAttack.AttackTarget(target);
                caster.characterSkill.UseSkill(slot, target.transform.position, true);
            }
        }

        /// <summary>
        /// Damage one unit takes from another, as the battle reports it (critical hits counted at their base value).
        /// </summary>
        private static System.Collections.Generic.List<float> HurtsBy(CharacterCom from, CharacterCom to)
        {
            // The list is returned empty and fills later, as hurt events arrive while RunUntil
            // runs frames. It records only hits from the one unit on the other.
            var hurts = new System.Collections.Generic.List<float>();
            Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
            {
                // Critical hits are divided by 1.5, so they compare with the formula's base value.
                // For example, a critical 72 is recorded as 48.
                if (murderer.gameObject == from.gameObject && sufferer.gameObject == to.gameObject) hurts.Add(critical ? damage / 1.5f : damage);
            };
            return hurts;
        }

        [Fact]
        public void Control_and_stat_skills_the_knight_s_charge_stuns_and_strikes_the_troll_and_his_tenacity_raises_his_max_hp()
        {
            using (var game = new Game())
            {
                // The knight with rating 3 has his later skills, including the charge in slot 2
                // and the passive that raises his life.
                SetTeam(game, (1001, 3));
                // In map 204, Enemy.enemies[0] is the troll.
                StartChapterTwoLevel(game, 204);
                Hero knight = Hero.heros[0];
                Enemy troll = Enemy.enemies[0];

                // Skill_Knight_4 (level 1): +100 HP and +5% of his own
                CharacterHealth health = knight.characterHealth;
                // For example, a base of 1000 becomes 1000 × 1.05 + 100 = 1150.
                Assert.Equal(health.originHPMax * 1.05f + 100f, health.HPMax, 2);

                // Skill_Knight_3 (level 1): 30 power at 0.8 earning, a 2 s stun
                var hurts = HurtsBy(knight, troll);
                Cast(game, knight, 2, troll);
                float charge = GameFormula.CalcDamage(knight, 0.8f, 30f, troll);
                // The stun shows both as the troll's Faint state and as his active faint buff.
                Assert.True(game.RunUntil(() => troll.characterState.IsCurrentState(CharacterFSM.State.Faint), 5), "stunned");
                Assert.True(troll.characterBuff.buffFaint.isAffect);
                // A floating HUD label with the stun's text appears over the battle.
                Assert.Contains(Object.FindObjectsOfType<HUDText>(), hud => hud.gameObject.activeInHierarchy && hud.GetComponentInChildren<UILabel>().text == "晕眩");
                Assert.Contains(hurts, d => Mathf.Abs(d - charge) < 0.01f);
                // The stun ends within 3 s.
                Assert.True(game.RunUntil(() => !troll.characterBuff.buffFaint.isAffect, 3), "the stun wears off");
                // Afterwards the troll is either dead or no longer in the Faint state.
                Assert.True(!troll.characterHealth.isAlive || !troll.characterState.IsCurrentState(CharacterFSM.State.Faint));
            }
        }

        [Fact]
        public void Projectile_dot_and_heal_skills_the_mage_s_fireball_flies_to_the_troll_his_flame_storm_burns_and_his_mana_surge_heals()
        {
            using (var game = new Game())
            {
                // Hero.heros[1] is the mage 1003, with rating 2.
                SetTeam(game, (1001, 3), (1003, 2));
                StartChapterTwoLevel(game, 204);
                Hero knight = Hero.heros[0], mage = Hero.heros[1];
                Enemy troll = Enemy.enemies[0];
                // The mage's hits on the troll, with criticals brought back to their base value.
                var hurts = HurtsBy(mage, troll);

                // Skill_Mage_1: a fireball (80 power at 1.5 magic earning) that flies to where it is cast
                float fireball = GameFormula.CalcDamage(mage, 1.5f, 80f, troll, true);
                // The fireball's hit is checked as absent right after the cast and present within
                // 3 s, which shows that it travels before it lands.
                Cast(game, mage, 0, troll);
                Assert.DoesNotContain(hurts, d => Mathf.Abs(d - fireball) < 0.01f);
                Assert.True(game.RunUntil(() => hurts.Exists(d => Mathf.Abs(d - fireball) < 0.01f), 3), "the fireball lands");

                // Skill_Mage_2: 40 power at 0.8 earning every second for 3 s
                float burn = GameFormula.CalcDamage(mage, 0.8f, 40f, troll, true);
                Cast(game, mage, 1, troll);
                // The burn is active when one of the troll's held-damage buffs is in effect.
                Assert.True(game.RunUntil(() => troll.characterBuff.buffHoldDamages.Exists(b => b.isAffect), 2), "burning");
                // At least two burn ticks of the expected size arrive within 4 s.
                Assert.True(game.RunUntil(() => hurts.FindAll(d => Mathf.Abs(d - burn) < 0.01f).Count >= 2, 4), "burns twice");

                // Skill_Mage_3: 60 at once to the allies around, then 10 a second for 3 s
                var cures = new System.Collections.Generic.List<float>();
                // Records every heal the knight gets, as the raw power passed with the heal event.
                knight.characterHealth.doCure += (power, curer) => cures.Add(power);
                // The knight loses 400 HP first, leaving room for the heals below.
                knight.characterHealth.Damage(400f, false, false, troll.characterHealth, true);
                Cast(game, mage, 2, knight);
                // The burst heal is the flat 60. At least two 10-point heals then follow within 4
                // s.
                Assert.True(game.RunUntil(() => cures.Contains(60f), 2), "healed at once");
                Assert.True(game.RunUntil(() => cures.FindAll(p => p == 10f).Count >= 2, 4), "healed over time");
            }
        }

        [Fact]
        public void Stat_and_slow_skills_the_ranger_s_eagle_eye_and_gale_raise_his_critical_and_dodge_and_his_multi_shot_slows_the_troll()
        {
            using (var game = new Game())
            {
                // The ranger 1002 with rating 3 is Hero.heros[1].
                SetTeam(game, (1001, 1), (1002, 3));
                StartChapterTwoLevel(game, 204);
                Hero ranger = Hero.heros[1];
                Enemy troll = Enemy.enemies[0];

                // Skill_Ranger_3 and Skill_Ranger_4 (level 1): +5 critical, +3 dodge
                Assert.Equal(ranger.characterAttack.originPhysicsCritical + 5f, ranger.characterAttack.physicsCritical, 2);
                Assert.Equal(ranger.characterHealth.originDodge + 3f, ranger.characterHealth.dodge, 2);

                // Skill_Ranger_2 (level 1): 20 power at 0.6 earning, 30% slower for 3 s
                var hurts = HurtsBy(ranger, troll);
                float shot = GameFormula.CalcDamage(ranger, 0.6f, 20f, troll);
                // The troll's base move speed is the reference for the slow and for its end.
                float speed = troll.characterControl.originMoveSpeed;
                Cast(game, ranger, 1, troll);
                Assert.True(game.RunUntil(() => hurts.Exists(d => Mathf.Abs(d - shot) < 0.01f), 3), "the troll is shot");
                Assert.True(troll.characterBuff.buffMoveSpeed.isAffect);
                // The navigation agent's speed becomes 70% of the base. For example, 3.5 becomes
                // 2.45.
                Assert.Equal(speed * 0.7f, troll.characterControl.agent.speed, 2);
                Assert.True(game.RunUntil(() => !troll.characterBuff.buffMoveSpeed.isAffect, 4), "the slow wears off");
                // When the slow ends, the agent runs at the base speed again.
                Assert.Equal(speed, troll.characterControl.agent.speed, 2);
            }
        }

        [Fact]
        public void Enemy_control_skills_the_troll_s_roar_taunts_the_heroes_around_and_his_sweep_knocks_them_back()
        {
            using (var game = new Game())
            {
                SetTeam(game, (1001, 1));
                StartChapterTwoLevel(game, 204);
                Hero knight = Hero.heros[0];
                Enemy troll = Enemy.enemies[0];
                // Waits until the knight is within 4 of the troll, which is inside the reach of
                // both troll skills: 6 for the roar and 4 for the sweep.
                Assert.True(game.RunUntil(() => Vector3.Distance(knight.transform.position, troll.transform.position) < 4f, 10), "the knight meets the troll");

                // Skill_Troll_2: the heroes within 6 must attack the troll for 3 s
                Cast(game, troll, 1, knight);
                Assert.True(game.RunUntil(() => knight.characterBuff.buffSarcasm.isAffect, 2), "taunted");
                // The taunt buff keeps the troll as its source, and the taunted knight's hatred
                // now peaks on the troll.
                Assert.Same(troll.characterHealth, knight.characterBuff.buffSarcasm.source.characterHealth);
                Assert.Same(troll.characterHealth, knight.characterAttack.Hatred.GetMaxHatredCharacter());

                // Skill_Troll_1: the heroes within 4 are pushed away from him for 0.5 s
                Cast(game, troll, 0, knight);
                Assert.True(game.RunUntil(() => knight.characterBuff.buffRepel.isAffect, 2), "knocked back");
                // The distance is taken when the knock-back starts. After it ends, the knight must
                // be further from the troll.
                float distance = Vector3.Distance(knight.transform.position, troll.transform.position);
                Assert.True(game.RunUntil(() => !knight.characterBuff.buffRepel.isAffect, 2), "lands");
                Assert.True(Vector3.Distance(knight.transform.position, troll.transform.position) > distance);
            }
        }

        [Fact]
        public void The_menu_background_scrolls_under_the_finger_and_tapping_a_building_opens_its_screen()
        {
            using (var game = new Game())
            {
                game.EnterGame();
                // The menu's scrolling background has come when its movement script's static
                // instance exists.
                Assert.True(game.RunUntil(() => BackGroundMovement.instance != null, 5), "menu background");
                Transform near = game.Find("BackGround/Near").transform, far = game.Find("BackGround/Far").transform;
                // The starting x positions of the near and far layers, compared after the drag.
                float nearX = near.localPosition.x, farX = far.localPosition.x;

                // drag the background to the left
                Engine.SetMousePosition(new Vector3(800, 300, 0));
                Engine.SetMouseButton(0, true);
                for (int x = 760; x >= 400; x -= 40)
                {
                    game.RunUntil(() => false, 0.03f);
                    Engine.SetMousePosition(new Vector3(x, 300, 0));
                }
                Engine.SetMouseButton(0, false);
                // One second without input lets the background settle before its positions are
                // read.
                game.RunUntil(() => false, 1f);
                Assert.True(near.localPosition.x < nearX - 1f, "the near layer follows the finger");
                // The far layer moves half as far as the near one. For example, a near shift of
                // -120 gives a far shift of -60.
                Assert.Equal((near.localPosition.x - nearX) * 0.5f, far.localPosition.x - farX, 2);

                // the altar has come into view: tap it
                Vector3 building = MenuBackGroundCamera.instance.GetComponent<Camera>().WorldToScreenPoint(game.Find("BackGround/Near/Altar").transform.position);
                // The altar must now be within the screen's width before it can be tapped.
                Assert.InRange(building.x, 0f, Screen.width);
                // A short tap on the altar, with a 0.05 s press.
                Engine.SetMousePosition(building);
                Engine.SetMouseButton(0, true);
                game.RunUntil(() => false, 0.05f);
                Engine.SetMouseButton(0, false);
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Altar, 5), "altar");
                // On the altar screen, both scrolling layers are hidden and the MenuBG object is
                // shown.
                Assert.True(game.RunUntil(() => !near.gameObject.activeSelf && !far.gameObject.activeSelf, 2), "the plain background behind other screens");
                Assert.True(game.Find("BackGround/MenuBG").activeSelf);
            }
        }

        [Fact]
        public void The_hero_screen_shows_the_hero_s_model_which_turns_under_the_finger_and_strikes_a_pose_when_tapped()
        {
            using (var game = new Game())
            {
                const string Board = "UI/Menu/CharacterBoard";
                game.EnterGame();
                Launcher.Press("UI/Menu/BattleBottomBoard/Hero");
                // Waits for hero 1001 to appear in the hero list, then opens his screen.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/HeroListBoard/Scroll/List/1001")));
                Launcher.Press("UI/Menu/HeroListBoard/Scroll/List/1001");
                Transform pos = game.Find(Board + "/Rotate/Show/Pos").transform;
                // The model is the first child of the Pos object, and it counts as shown once it
                // is active.
                Assert.True(game.RunUntil(() => pos.childCount > 0 && pos.GetChild(0).gameObject.activeSelf, 5), "the knight's model");
                CharacterUIShow knight = pos.GetChild(0).GetComponent<CharacterUIShow>();
                // The model is a spawned copy, named after the prefab with "(Clone)".
                Assert.Equal("Knight(Clone)", knight.name);

                // the finger presses the model and slides 200 px to the left: it turns 100 degrees
                GameObject rotate = game.Find(Board + "/Rotate");
                // The mouse goes down at x 800, and a frame runs before the Rotate object gets its
                // press.
                Engine.SetMousePosition(new Vector3(800, 300, 0));
                Engine.SetMouseButton(0, true);
                game.RunUntil(() => false, 0.05f);
                UICamera.Notify(rotate, "OnPress", true);
                // A 200 px move to the left turns the model 100 degrees, which is half a degree
                // per pixel. The turn is checked to within 0.5 degrees.
                Engine.SetMousePosition(new Vector3(600, 300, 0));
                Assert.True(game.RunUntil(() => Mathf.Abs(pos.localEulerAngles.y - 100f) < 0.5f, 3), "turned");
                Engine.SetMouseButton(0, false);
                game.RunUntil(() => false, 0.05f);

                // A tap on the Rotate object plays the model's "idle1" animation state, checked on
                // animator layer 0.
                UICamera.Notify(rotate, "OnClick", null);
                Assert.True(knight.characterState.animator.GetCurrentAnimatorStateInfo(0).IsName("idle1"));
            }
        }

        [Fact]
        public void The_knight_the_ranger_and_the_mage_together_get_their_combo_skill_raising_every_hero_s_magic_power()
        {
            using (var game = new Game())
            {
                // All three heroes with rating 1 are enough for their combo skill.
                SetTeam(game, (1001, 1), (1002, 1), (1003, 1));
                StartLevel(game, 101);

                // combo skill 1 (Skill_Combo_1, level 1): +20% magic power to every hero, spawned with the team
                foreach (Hero hero in new[] { Hero.heros[0], Hero.heros[1], Hero.heros[2] })
                    Assert.Equal(hero.characterAttack.originMagicPower * 1.2f, hero.characterAttack.magicPower, 2);
                // The enemy's magic power stays at its base value, so the combo reaches heroes
                // only.
                Assert.Equal(Enemy.enemies[0].characterAttack.originMagicPower, Enemy.enemies[0].characterAttack.magicPower, 2);
            }
        }

        [Fact]
        public void Halo_skills_the_mage_s_blazing_aura_raises_every_ally_s_attack_power()
        {
            using (var game = new Game())
            {
                // The mage 1003 with rating 3 has his aura skill, and he is Hero.heros[1].
                SetTeam(game, (1001, 1), (1003, 3));
                StartLevel(game, 101);

                // Skill_Mage_4 (level 1): +10% physics power to every hero, the mage too
                foreach (Hero hero in new[] { Hero.heros[0], Hero.heros[1] })
                    Assert.Equal(hero.characterAttack.originPhysicsPower * 1.1f, hero.characterAttack.physicsPower, 2);
                // The enemy keeps his base physics power, so the aura reaches allies only.
                Assert.Equal(Enemy.enemies[0].characterAttack.originPhysicsPower, Enemy.enemies[0].characterAttack.physicsPower, 2);
            }
        }

        /// <summary>
        /// Level 2-5, the shaman's altar (the levels before it cleared): the knight alone against the troll shaman, who is hurt at half his life.
        /// </summary>
        private static void StartShamanLevel(Game game, out Hero knight, out Enemy shaman) => StartDuelLevel(game, 205, out knight, out shaman);

        /// <summary>
        /// A chapter-2 level for a level-5 player with the given team, the levels before it cleared.
        /// </summary>
        private static void StartClearedLevel(Game game, int mapID, params (int id, int rating)[] team)
        {
            // The team is written first, then the player level and the cleared levels, and only
            // after all of that does the level start.
            SetTeam(game, team);
            lock (game.Server.State.Sync)
            {
                var player = game.Server.State.Players["10001"];
                player["Player"]["Level"] = 5;
                var cleared = new System.Text.Json.Nodes.JsonObject();
                // Chapter 1 is always marked cleared at rank 3.
                foreach (int id in new[] { 101, 102, 103 })
                    cleared[id.ToString()] = System.Text.Json.Nodes.JsonNode.Parse("{\"ClearRank\": 3}");
                // Marks chapter-2 levels from 201 up to the level before mapID as cleared. For
                // example, 205 marks 201–204. A mapID of 201 or below adds nothing here.
                for (int id = 201; id < mapID; id++)
                    cleared[id.ToString()] = System.Text.Json.Nodes.JsonNode.Parse("{\"ClearRank\": 3}");
                // Replaces the whole Info object with the levels built above.
                player["Campaign"]["Info"] = cleared;
            }
            StartLevel(game, mapID);
        }

        /// <summary>
        /// A chapter-2 level whose one enemy casts the skills under test (the levels before it cleared): the knight alone against him, who is hurt at half his life.
        /// </summary>
        private static void StartDuelLevel(Game game, int mapID, out Hero knight, out Enemy enemy)
        {
            // The knight alone, with rating 3, so that his skills up to slot 2 can be used.
            StartClearedLevel(game, mapID, (1001, 3));
            // the knight casts only what the test casts
            if (GameManager.ins.AutoUseSkill)
                UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
            // The duel's only combatants, taken from the two registries.
            knight = Hero.heros[0];
            enemy = Enemy.enemies[0];
            // The enemy loses half his maximum life as soon as the battle starts. The tests that
            // follow watch his heals from this lowered life.
            enemy.characterHealth.Damage(enemy.characterHealth.HPMax * 0.5f, false, false, knight, true);
        }

        [Fact]
        public void Life_steal_skills_the_shaman_s_blood_bite_drains_the_knight_with_extra_damage_and_his_crush_takes_a_share_of_his_life()
        {
            using (var game = new Game())
            {
                StartShamanLevel(game, out Hero knight, out Enemy shaman);
                // The shaman's hits on the knight, with criticals brought back to their base
                // value.
                var hurts = HurtsBy(shaman, knight);
                var shares = new System.Collections.Generic.List<float>();
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    // The share of the knight's life before each hit: damage / (HP after +
                    // damage). For example, 50 damage that leaves 450 HP gives 50 / 500 = 0.1.
                    if (murderer.gameObject == shaman.gameObject && sufferer.gameObject == knight.gameObject) shares.Add(damage / (sufferer.characterHealth.HP + damage));
                };
                var cures = new System.Collections.Generic.List<float>();
                shaman.characterHealth.doCure += (power, curer) => cures.Add(power);
                // The shaman's base life steal, the reference for the buff below.
                float vampire = shaman.characterHealth.originPhysicsVampire;

                // Skill_Shaman_1: 30 power at 1.0 earning, drains 50% of it + 20, 50% more as extra damage, +20 life steal for 5 s
                float bite = GameFormula.CalcDamage(shaman, 1f, 30f, knight);
                Cast(game, shaman, 0, knight);
                // The bite lands as its own hit plus a second hit at half its size. For example, a
                // bite of 60 also shows a hit of 30.
                Assert.True(game.RunUntil(() => hurts.Exists(d => Mathf.Abs(d - bite) < 0.01f) && hurts.Exists(d => Mathf.Abs(d - bite * 0.5f) < 0.01f), 3), "bitten, with extra damage");
                // The drain heals half the bite plus 20. For example, a bite of 60 heals 50.
                Assert.Contains(cures, p => Mathf.Abs(p - (bite * 0.5f + 20f)) < 0.01f);
                Assert.True(shaman.characterBuff.BuffPhysicsVampire.isAffect);
                // While the buff lasts, the shaman's life steal is his base plus 20.
                Assert.Equal(vampire + 20f, shaman.characterHealth.physicsVampire, 2);

                // Skill_Shaman_2: 10% of the knight's life as he has it
                Cast(game, shaman, 1, knight);
                // The crush takes 10% of the knight's life as it stood before the hit, checked to
                // within 0.0001.
                Assert.True(game.RunUntil(() => shares.Exists(r => Mathf.Abs(r - 0.1f) < 0.0001f), 3), "crushed");
                Assert.True(knight.characterHealth.isAlive);
            }
        }

        [Fact]
        public void Immunity_and_cool_down_skills_the_shaman_s_stone_skin_shrugs_off_blows_and_stuns_and_his_curse_slows_the_knight_s_skills()
        {
            using (var game = new Game())
            {
                StartShamanLevel(game, out Hero knight, out Enemy shaman);

                // Skill_Shaman_3: 8 s immune to physics damage and control, his cool-downs halved (and so much nearer their end) and running twice as fast
                Cast(game, shaman, 2, knight);
                Assert.True(game.RunUntil(() => shaman.characterBuff.buffImmunityPhysics.isAffect, 2), "stone skin");
                // The physical immunity buff carries the value 100.
                Assert.Equal(100f, shaman.characterBuff.buffImmunityPhysics.value);
                Assert.True(shaman.characterBuff.BuffImmunityControl.isAffect);
                // The cool-down speed-up buff's final value of 2 means his cool-downs run twice as
                // fast.
                Assert.Equal(2f, shaman.characterBuff.buffSpeedUpCd.finalValue);
                CharacterSkillSlot bite = shaman.characterSkill.skillSlots[0];
                // For example, an 8 s bite cool-down becomes 4 s.
                Assert.Equal(bite.originCD * 0.5f, bite.CD, 2);
                Assert.Contains(Object.FindObjectsOfType<HUDText>(), hud => hud.gameObject.activeInHierarchy && hud.GetComponentInChildren<UILabel>().text == "物理免疫");
                float hp = shaman.characterHealth.HP;
                // A 100-point physical hit leaves his HP exactly as it was, and an immunity label
                // shows on the HUD.
                shaman.characterHealth.Damage(100f, false, false, knight);
                Assert.Equal(hp, shaman.characterHealth.HP);
                Assert.Contains(Object.FindObjectsOfType<HUDText>(), hud => hud.gameObject.activeInHierarchy && hud.GetComponentInChildren<UILabel>().text == "免疫");
                // Skill_Shaman_7 (passive): magic damage halved, then 10 less
                shaman.characterHealth.Damage(100f, true, false, knight);
                // For example, 100 magic damage becomes 100 / 2 - 10 = 40.
                Assert.Equal(hp - 40f, shaman.characterHealth.HP, 2);

                // Skill_Shaman_4, ready at once now: the heroes around get 50% longer cool-downs and can't be healed for 4 s
                CharacterSkillSlot strike = knight.characterSkill.skillSlots[0];
                // The curse is not cast through Cast here. The wait relies on the shaman's own AI
                // casting it within 2 s.
                Assert.True(game.RunUntil(() => knight.characterBuff.BuffReduceCd.isAffect, 2), "cursed");
                // For example, a 6 s strike cool-down becomes 9 s under the curse.
                Assert.Equal(strike.originCD * 1.5f, strike.CD, 2);
                var cures = new System.Collections.Generic.List<float>();
                knight.characterHealth.doCure += (power, curer) => cures.Add(power);
                // The knight is hurt first, so that a heal would have room. No heal event is then
                // raised while the curse lasts.
                knight.characterHealth.Damage(100f, false, false, shaman, true);
                knight.characterHealth.Cure(50f, knight);
                Assert.Empty(cures);

                // the knight's charge (Skill_Knight_3) neither hurts nor stuns the shaman
                var charges = HurtsBy(knight, shaman);
                // The knight's slot 2 is the charge.
                Cast(game, knight, 2, shaman);
                Assert.True(shaman.characterBuff.buffImmunityPhysics.isAffect);
                // Half a second of game time from the cast is long enough for the charge to have
                // landed.
                float cast = Time.time;
                Assert.True(game.RunUntil(() => Time.time > cast + 0.5f, 5));
                Assert.False(shaman.characterBuff.buffFaint.isAffect);
                Assert.False(shaman.characterState.IsCurrentState(CharacterFSM.State.Faint));
                // No hit at all from the knight is recorded on the shaman, not even a zero.
                Assert.Empty(charges);

                // When the skin wears off, the bite's cool-down returns to its base and the
                // speed-up value falls back to 1.
                Assert.True(game.RunUntil(() => !shaman.characterBuff.buffImmunityPhysics.isAffect, 5), "the stone skin wears off");
                Assert.Equal(bite.originCD, bite.CD, 2);
                Assert.Equal(1f, shaman.characterBuff.buffSpeedUpCd.finalValue);
                // (the curse, ready again meanwhile at the faster cool-down, may outlast the skin by its 4 s)
                Assert.True(game.RunUntil(() => !knight.characterBuff.BuffReduceCd.isAffect, 5), "the curse wears off");
                // Once the curse ends, the strike's cool-down is back at its base.
                Assert.Equal(strike.originCD, strike.CD, 2);
            }
        }

        [Fact]
        public void Sprint_and_timed_skills_the_shaman_charges_and_strikes_a_moment_later_his_thunderstorm_hits_every_half_second_and_his_thundercloud_after_a_second()
        {
            using (var game = new Game())
            {
                StartShamanLevel(game, out Hero knight, out Enemy shaman);
                var hurts = HurtsBy(shaman, knight);

                // Skill_Shaman_5: a 0.5 s dash at speed 8 toward the knight, 40 power at 1.0 earning 0.6 s after the cast
                float strike = GameFormula.CalcDamage(shaman, 1f, 40f, knight);
                // The shaman's slot 4 is the dash strike.
                Cast(game, shaman, 4, knight);
                float cast = Time.time;
                // Hits counted before the cast are skipped by searching from this index, so only
                // the strike from this cast is matched.
                int hurt = hurts.Count;
                Vector3 from = shaman.transform.position;
                // The sprint buff is already active when Cast returns.
                Assert.True(shaman.characterBuff.buffSprint.isAffect);
                Assert.True(game.RunUntil(() => !shaman.characterBuff.buffSprint.isAffect, 2), "the dash ends");
                // The shaman has moved more than 2 from where he stood at the cast.
                Assert.True(Vector3.Distance(from, shaman.transform.position) > 2f, "dashed");
                Assert.True(game.RunUntil(() => hurts.FindIndex(hurt, d => Mathf.Abs(d - strike) < 0.01f) >= 0, 2), "the strike lands");
                // The strike landed at least half a second after the cast.
                Assert.True(Time.time - cast >= 0.5f);

                // Skill_Shaman_6: 15 power at 1.0 magic earning every 0.5 s for 2 s; 200 + his magic power back to him after 1 s
                var cures = new System.Collections.Generic.List<float>();
                shaman.characterHealth.doCure += (power, curer) => cures.Add(power);
                float bolt = GameFormula.CalcDamage(shaman, 1f, 15f, knight, true);
                // The expected heal, from the cure formula with a base of 200 at magic earning
                // 1.0.
                float mend = GameFormula.CalcCure(shaman, 1f, 200f, shaman, true);
                Cast(game, shaman, 5, knight);
                Assert.True(game.RunUntil(() => cures.Exists(p => Mathf.Abs(p - mend) < 0.01f), 2), "mended");
                // At least three bolts of the expected size reach the knight within 3 s.
                Assert.True(game.RunUntil(() => hurts.FindAll(d => Mathf.Abs(d - bolt) < 0.01f).Count >= 3, 3), "struck three times");

                // Skill_Shaman_8: 25 power at 1.0 magic earning to every hero 1 s after the cast; 300 + his magic power back to him 1.5 s after it
                float cloud = GameFormula.CalcDamage(shaman, 1f, 25f, knight, true);
                float rain = GameFormula.CalcCure(shaman, 1f, 300f, shaman, true);
                var clouds = new System.Collections.Generic.List<float>();
                var struck = new System.Collections.Generic.List<float>();
                var rains = new System.Collections.Generic.List<float>();
                // Records when the thundercloud skill object is spawned, found by its name prefix.
                // The two timing checks below measure from that moment.
                shaman.characterSkill.OnSkillSpawned += skill => { if (skill.name.StartsWith("Skill_Shaman_8")) clouds.Add(Time.time); };
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    // Records when cloud-sized hits land on the knight, with criticals brought
                    // back to their base value before they are compared.
                    if (murderer.gameObject == shaman.gameObject && sufferer.gameObject == knight.gameObject && Mathf.Abs((critical ? damage / 1.5f : damage) - cloud) < 0.01f) struck.Add(Time.time);
                };
                // Records when a heal of the expected rain size reaches the shaman.
                shaman.characterHealth.doCure += (power, curer) => { if (Mathf.Abs(power - rain) < 0.01f) rains.Add(Time.time); };
                // The shaman's slot 7 is the thundercloud.
                Cast(game, shaman, 7, knight);
                // Waits until the cloud exists and a rain heal has come more than 1.4 s after it.
                Assert.True(game.RunUntil(() => clouds.Count > 0 && rains.Exists(t => t > clouds[0] + 1.4f), 5), "the rain mends him");
                // The cloud's hit lands between 0.95 and 1.15 s after the spawn. The rain's heal
                // comes between 1.45 and 1.65 s after it.
                Assert.Contains(struck, t => t > clouds[0] + 0.95f && t < clouds[0] + 1.15f);
                Assert.Contains(rains, t => t > clouds[0] + 1.45f && t < clouds[0] + 1.65f);
            }
        }
    }
}
