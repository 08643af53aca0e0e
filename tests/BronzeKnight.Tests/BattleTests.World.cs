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
        /// Level 2-11, the snowy pass (the levels before it cleared): snow over the way in, a rock between the camera and the
        /// start, a frost guard in each of its two areas and a fence and an ice gate between them.
        /// </summary>
        private static void StartSnowPass(Game game, params (int id, int rating)[] heroes)
        {
            // 211 is the snowy pass's level id; StartClearedLevel counts the levels before it as
            // cleared so this one can be started directly.
            StartClearedLevel(game, 211, heroes);
        }

        /// <summary>
        /// A tap (press and release) at a point of the battlefield, as the player's finger makes it.
        /// </summary>
        private static void Tap(Game game, Vector3 world)
        {
            // The pointer is placed before the press so the press lands on this point. Press and
            // release each get their own frame, so the game sees the button down and then up.
            Engine.SetMousePosition(LTHCamera.instance.Cam.WorldToScreenPoint(world));
            Engine.SetMouseButton(0, true);
            Launcher.Frame();
            Engine.SetMouseButton(0, false);
            Launcher.Frame();
        }

        [Fact]
        public void World_objects_the_snow_stops_where_the_hero_enters_the_rock_before_the_camera_clears_and_the_gates_open_after_a_wave_and_close_behind_the_heroes()
        {
            using (var game = new Game())
            {
                StartSnowPass(game, (1001, 3), (1002, 3));
                Hero knight = Hero.heros[0];
                Enemy guard = Enemy.enemies[0];

                // it snows on this road line (its first extra arg); the rock hides the knight from the camera: it fades
                ParticleSystem snow = GameObject.Find("Snow/SnowMain/Flakes").GetComponent<ParticleSystem>();
                Assert.True(snow.enableEmission);
                Renderer rock = GameObject.Find("Wall").GetComponent<Renderer>();
                // Fading swaps in the "RockThrough" material, so the check reads the shared
                // material's name as well as its alpha.
                Assert.True(game.RunUntil(() => rock.sharedMaterial.name == "RockThrough" && rock.sharedMaterial.color.a < 0.8f, 5), "the rock fades");

                // the guard, left alone for 5 s, fidgets
                Assert.True(game.RunUntil(() => guard.characterState.animator.GetCurrentAnimatorStateInfo(0).IsName("idle1"), 10), "the guard fidgets");
                // Index 1 matches the "idle1" state waited for above.
                Assert.Equal(1, guard.characterIdle.nowIdleIndex);
                Assert.True(guard.characterState.IsCurrentState(CharacterFSM.State.Idle));
                Assert.True(game.RunUntil(() => guard.characterState.animator.GetCurrentAnimatorStateInfo(0).IsName("idle0"), 3), "and stands again");
                // The "idle1" flag has to be cleared again, or the guard would keep returning to
                // the fidget.
                Assert.False(guard.characterState.animator.GetBool("idle1"));

                // the knight walks into the snow line: it stops; the camera has the knight in sight again: the rock is solid
                Assert.True(game.RunUntil(() => !snow.enableEmission, 10), "the snow stops");
                // The whole "Snow" object is gone, not only its emission, so the `snow` reference
                // is not used after this point.
                Assert.Null(GameObject.Find("Snow"));
                Assert.True(game.RunUntil(() => rock.sharedMaterial.name == "Rock", 10), "the rock is solid again");
                Assert.Equal(1f, rock.sharedMaterial.color.a);

                // the first wave falls: the fence sinks, the ice gate darkens, the heroes may walk through the gate's area
                Assert.True(game.RunUntil(() => !GameModeCampaign.Ins.ForceMoveAfterWave, 10), "the heroes meet the guard");
                Transform fence = GameObject.Find("RoadLines/RoadLine0/Door0/Fence").transform;
                Renderer gate = GameObject.Find("RoadLines/RoadLine0/Door0/Gate").GetComponent<Renderer>();
                // The damage far exceeds any guard's health, so one call kills outright; the
                // knight is passed as the killer.
                guard.characterHealth.Damage(100000f, false, false, knight);
                Assert.True(game.RunUntil(() => fence.position.y <= -3f && gate.material.color.r < 0.05f, 5), "the gates open");
                // Bit 3 of the knight's navigation area mask is the area the gate opens; the check
                // passes only if that bit is set.
                Assert.Equal(1 << 3, knight.characterControl.agent.areaMask & (1 << 3));

                // the knight walks through: they close behind him
                Assert.True(game.RunUntil(() => knight.transform.position.x > 57f, 10), "through the gate");
                Assert.True(game.RunUntil(() => fence.position.y >= 0f && gate.material.color.r > 0.95f, 5), "the gates close");
                // Checked to 3 decimal places: the fence must come back to its resting height of
                // 0, not just above it.
                Assert.Equal(0f, fence.position.y, 3);
            }
        }

        [Fact]
        public void Player_input_a_tap_on_the_ground_walks_the_controlled_hero_there_a_tap_on_an_enemy_sets_every_hero_on_it_and_a_skill_cast_is_highlighted_in_slow_motion()
        {
            using (var game = new Game())
            {
                StartSnowPass(game, (1001, 3), (1002, 3));
                Hero knight = Hero.heros[0], ranger = Hero.heros[1];
                Enemy guard = Enemy.enemies[0];
                Assert.True(game.RunUntil(() => !GameModeCampaign.Ins.ForceMoveAfterWave, 15), "the heroes meet the guard");

                // a tap on the ground: the knight (controlled) runs there, the ranger fights on
                Vector3 spot = knight.transform.position + new Vector3(-3f, 0f, -4f);
                // The spot is kept on the ground plane, so its screen point is where the ground
                // actually shows under the tap.
                spot.y = 0f;
                Tap(game, spot);
                Assert.True(knight.characterState.IsCurrentState(CharacterFSM.State.Run));
                // Only x and z are compared, each to 1 decimal place; the destination's height is
                // left out.
                Assert.Equal(spot.x, knight.characterControl.agent.destination.x, 1);
                Assert.Equal(spot.z, knight.characterControl.agent.destination.z, 1);
                // The ranger's destination stays its own, which proves the tap moved only the
                // controlled hero.
                Assert.NotEqual(spot.x, ranger.characterControl.agent.destination.x, 1);

                // the finger held down and moved: he follows it
                Vector3 further = spot + new Vector3(-2f, 0f, 0f);
                // A drag rather than a tap: down at `spot`, moved to `further` in a later frame
                // while held, and only then released.
                Engine.SetMousePosition(LTHCamera.instance.Cam.WorldToScreenPoint(spot));
                Engine.SetMouseButton(0, true);
                Launcher.Frame();
                Engine.SetMousePosition(LTHCamera.instance.Cam.WorldToScreenPoint(further));
                Launcher.Frame();
                Engine.SetMouseButton(0, false);
                Launcher.Frame();
                Assert.Equal(further.x, knight.characterControl.agent.destination.x, 1);

                // a tap on the guard: the focus-fire ring under him, every hero goes for him
                Tap(game, guard.transform.position + Vector3.up);
                GameObject ring = FocusFire.Ins.gameObject;
                Assert.True(ring.activeSelf);
                Assert.Equal(guard.transform.position.x, ring.transform.position.x, 1);
                Assert.Same(guard.characterHealth, knight.characterAttack.ForceAttackTarget);
                Assert.Same(guard.characterHealth, ranger.characterAttack.ForceAttackTarget);
                // The knight switches his current target straight away, not only his forced
                // target.
                Assert.Same(guard.characterHealth, knight.characterAttack.attackTarget);

                // taunted, or with the game paused, he does not listen
                BuffSarcasm.Sarcasm(knight, guard, 2f, null);
                Tap(game, spot);
                Assert.NotEqual(spot.x, knight.characterControl.agent.destination.x, 1);
                // The test waits for the taunt to end first, so the tap while paused is refused
                // only because of the pause.
                Assert.True(game.RunUntil(() => !knight.characterBuff.buffSarcasm.isAffect, 5), "the taunt wears off");
                UICamera.Notify(game.Find(Play + "Pause"), "OnClick", null);
                Tap(game, spot);
                UICamera.Notify(Object.FindObjectOfType<ContinueButton>().gameObject, "OnClick", null);
                Assert.NotEqual(spot.x, knight.characterControl.agent.destination.x, 1);

                // a skill button pressed, the finger on the battlefield: the cancel zone shows until the finger lets go, and the
                // skill is cast where it lets go; the skill highlight (when on) slows the battle and lifts the knight to its layer
                if (GameManager.ins.AutoUseSkill)
                    UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
                CharacterSkillSlot strike = knight.characterSkill.skillSlots[0];
                Assert.True(game.RunUntil(() => strike.currentCD <= 0f, 10), "strike ready");
                GameObject button = game.Find(Play + "Skill0"), cancel = game.Find(Play + "SkillCancel/Cancel");
                // The highlight is an option, so it is turned on explicitly before the cast.
                HighLightCamera.ins.Enable = true;
                UICamera.Notify(button, "OnPress", true);
                Engine.SetMousePosition(LTHCamera.instance.Cam.WorldToScreenPoint(guard.transform.position));
                // This only lets 0.1 s of the game run; the result is not used.
                game.RunUntil(() => false, 0.1f);
                Assert.True(cancel.activeSelf);
                UICamera.Notify(button, "OnPress", false);
                Assert.False(cancel.activeSelf);
                int highLight = LayerManager.ToLayer(LayerManager.ins.highLight);
                Assert.True(game.RunUntil(() => knight.gameObject.layer == highLight, 5), "highlighted");
                // Slow motion is checked through Time.timeScale falling below 0.5.
                Assert.True(game.RunUntil(() => Time.timeScale < 0.5f, 1), "slow motion");
                Assert.True(HighLightCamera.ins.GetComponent<Camera>().enabled);
                Assert.True(HighLightCamera.ins.effect.activeSelf && HighLightCamera.ins.effect.transform.parent == knight.transform);
                Assert.True(OBROBEXScreenColorMultiHolder.ins.multiEffectCom.enabled);
                Assert.True(game.RunUntil(() => knight.gameObject.layer != highLight, 5), "back to normal");
                Assert.Equal(LayerManager.ToLayer(LayerManager.ins.player), knight.gameObject.layer);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(HighLightCamera.ins.effect.activeSelf);
                // A running cooldown proves the skill was actually cast on release.
                Assert.True(strike.currentCD > 0f);

                // an enemy's cast is not highlighted
                Cast(game, guard, 0, knight);
                Assert.True(game.RunUntil(() => guard.characterSkill.skillSlots[0].currentCD > 0f, 5), "the guard casts");
                Assert.NotEqual(highLight, guard.gameObject.layer);
                Assert.Equal(1f, Time.timeScale);
            }
        }

        [Fact]
        public void Kill_enemy_task_winning_the_snowy_pass_counts_its_two_frost_guards()
        {
            using (var game = new Game())
            {
                StartSnowPass(game, (1001, 3));
                Assert.Equal(TaskState.Doing, Client.Task[1181].State);
                Assert.Equal("0/2", Client.Task[1181].ProgressStr);

                // both waves fall: the level is won
                Hero knight = Hero.heros[0];
                // Two waves of one guard each; every pass waits for a living guard at the head of
                // the list, then kills it.
                for (int wave = 0; wave < 2; wave++)
                {
                    Assert.True(game.RunUntil(() => Enemy.enemies.Count > 0 && Enemy.enemies[0].characterHealth.isAlive, 10), "a guard");
                    Enemy.enemies[0].characterHealth.Damage(100000f, false, false, knight);
                }
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 30), "victory screen");

                // The task can complete a little after the victory screen shows, so the test waits
                // for it.
                Assert.True(game.RunUntil(() => Client.Task[1181].State == TaskState.Completed, 5), "task done");
                Assert.Equal("2/2", Client.Task[1181].ProgressStr);
                // the client's count reaches the server a moment later (Task.SetTaskStat)
                Assert.True(game.RunUntil(() =>
                {
                    // The server state is read under State.Sync, the lock it is guarded with.
                    // Until the stat is there, the comparison is false.
                    lock (game.Server.State.Sync)
                        return (int?)game.Server.State.Players["10001"]["Task"]["Stat"]["KillEnemy_1181"] == 2;
                }, 5), "the server's count");
            }
        }

        /// <summary>
        /// A battle script as the game's update puts it in the save folder: the snowy pass turned into a lesson. The level
        /// starts in tutorial mode; when the heroes meet the first guard the enemies are held, the screen darkens, a frost
        /// guard joins the heroes, a marker flashes where to tap, the indicator points at the enemy and a guide ring waits
        /// for a tap; the tap lights the screen again and puts a trigger at the hero: a hero in it frees the enemies, the
        /// indicator shows up again and the ring comes back for the confirm key.
        /// </summary>
        private static void InstallSnowLesson(string save)
        {
            // The script goes under patch/LuaScript in the save folder; Init.lua only requires
            // SnowLesson, so loading the module runs its two RegisterTrigger calls.
            string dir = System.IO.Path.Combine(save, "patch", "LuaScript");
            System.IO.Directory.CreateDirectory(dir);
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "Init.lua"), "require 'SnowLesson'\n");
            // Start turns on tutorial mode only for level 211. Lesson runs once, because of the
            // Started flag, even though every wave start fires it. Each callback clears its own
            // action after hiding, so a later tap or touch cannot run it again. The trigger is set
            // 1 unit beside the knight, so he is already inside it. The module returns Lesson so
            // the test can read RingTapped, Reached and Confirmed.
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "SnowLesson.lua"),
                "local Client, Game, V = CS.GameClient.Client, CS.Game, CS.UnityEngine.Vector3\n" +
                "local Start = { Class = 'SnowLessonStart' }\n" +
                "function Start:OnEvent(eventType, args)\n" +
                "    if args[0] == 211 then Client.Game.Mode = CS.GameClient.GameMode.Tutorial end\n" +
                "end\n" +
                "local Lesson = { Class = 'SnowLesson' }\n" +
                "function Lesson:OnEvent(eventType, args)\n" +
                "    if self.Started then return end\n" +
                "    self.Started = true\n" +
                "    Game.GameLuaInterface.HoldAllEnemies()\n" +
                "    Game.BlackScreen.Ins:Show()\n" +
                "    local hero = Game.Hero.currentControledHero\n" +
                "    local p = hero.transform.position\n" +
                "    local go = Game.CharacterManager.InsCharacterFromPreload('FrostGuard', V(p.x, 0, p.z + 3), hero.transform.rotation)\n" +
                "    self.Ally = CS.Tutorial.TutorialAlly.SetPrefabToTutorialAlly(go)\n" +
                "    self.Ally.c:ApplyAttr(CS.GameClient.HeroInfo(1181, 1, 1, 1, 0), false)\n" +
                "    self.Ring = V(p.x - 3, 0, p.z - 3)\n" +
                "    Game.HitPoint.Ins:ShowAt(self.Ring)\n" +
                "    Game.IndicateShowEffect.Show()\n" +
                "    Game.GuideRing.ShowGuideRing(self.Ring, function()\n" +
                "        self.RingTapped = true\n" +
                "        Game.GuideRing.HideGuideRing()\n" +
                "        Game.GuideRing.ins.clickAciton = nil\n" +
                "        Game.BlackScreen.Ins:Hide()\n" +
                "        local h = Game.Hero.currentControledHero.transform.position\n" +
                "        Game.TutorialTrigger.Show(V(h.x + 1, 0, h.z), V(0, 0, 0), function()\n" +
                "            self.Reached = true\n" +
                "            Game.TutorialTrigger.Hide()\n" +
                "            Game.TutorialTrigger.ins.action = nil\n" +
                "            Game.GameLuaInterface.UnHoldAllEnemies()\n" +
                "            Game.IndicateShowEffect.Show()\n" +
                "            Game.GuideRing.ShowGuideRing(V(h.x, 0, h.z), function()\n" +
                "                self.Confirmed = true\n" +
                "                Game.GuideRing.HideGuideRing()\n" +
                "                Game.GuideRing.ins.clickAciton = nil\n" +
                "            end)\n" +
                "        end)\n" +
                "    end)\n" +
                "end\n" +
                "Client.Script:RegisterTrigger(CS.GameClient.EventEnum.Game_Campaign_Start, Start)\n" +
                "Client.Script:RegisterTrigger(CS.GameClient.EventEnum.GameScene_StartWave, Lesson)\n" +
                "return Lesson\n");
        }

        [Fact]
        public void Tutorial_cues_a_lesson_script_darkens_the_screen_brings_an_ally_shows_where_to_tap_and_frees_the_enemies_when_the_hero_stands_in_its_trigger()
        {
            // The script has to be in the save folder before the game starts, so it is installed
            // through the constructor.
            using (var game = new Game(InstallSnowLesson))
            {
                StartSnowPass(game, (1001, 3));
                // Tutorial mode here shows that the script's Start trigger ran when the campaign
                // level began.
                Assert.IsType<Tutorial.GameModeTutorial>(GameManager.ins.gameModeBase);
                Hero knight = Hero.heros[0];
                Enemy guard = Enemy.enemies[0];
                // Lua's require returns the already loaded module table, so this is the same table
                // the callbacks write their flags to.
                XLua.LuaTable lesson = (XLua.LuaTable)XPlugin.XLua.LuaApp.Ins.DoString("return require 'SnowLesson'");

                // the heroes meet the guard: he is held, the screen goes dark, a friendly frost guard stands by the knight
                Assert.True(game.RunUntil(() => GuideRing.ins != null && GuideRing.ins.gameObject.activeSelf, 15), "the guide ring");
                Assert.True(guard.characterState.isHoldState);
                Assert.True(BlackScreen.Ins.GetComponent<UIWidget>().enabled);
                Tutorial.TutorialAlly ally = Object.FindObjectOfType<Tutorial.TutorialAlly>();
                Assert.Equal(LayerManager.ins.playerTag, ally.tag);
                Assert.Contains(CharacterManager.allCharacters[knight.characterState.union], c => c.gameObject == ally.gameObject);
                // The ally starts at full health after ApplyAttr.
                Assert.Equal((float)ally.characterHealth.HPMax, (float)ally.characterHealth.HP);

                // the marker flashes where to tap; the indicator shows up beside the knight, toward the guard
                Vector3 ring = GuideRing.ins.transform.position;
                Assert.True(HitPoint.Ins.gameObject.activeSelf);
                Assert.Equal(ring, HitPoint.Ins.transform.position);
                Assert.True(game.RunUntil(() => !HitPoint.Ins.gameObject.activeSelf, 2), "the marker fades");
                Assert.True(IndicateShowEffect.ins.gameObject.activeSelf);
                // The ring was placed 3 units to the -x and -z of the knight's position, so adding
                // (3, 0, 3) gives back where the knight stood when the lesson began.
                Vector3 met = ring + new Vector3(3f, 0f, 3f);
                // The indicator is accepted within 0.5 either side of EnemyIndicator's radius from
                // that point.
                Assert.InRange(Vector3.Distance(met, IndicateShowEffect.ins.transform.position), EnemyIndicator.Ins.radius - 0.5f, EnemyIndicator.Ins.radius + 0.5f);
                Assert.True(IndicateShowEffect.ins.transform.position.x > met.x, "toward the guard");
                Assert.True(game.RunUntil(() => !IndicateShowEffect.ins.gameObject.activeSelf, 5), "the indicator fades");

                // the tap on the ring: the screen lights up, a trigger stands where the knight is: he is in it, the enemies are free, the indicator shows up again
                var hurts = HurtsBy(ally, guard);
                Tap(game, ring);
                Assert.True(lesson.Get<bool>("RingTapped"));
                Assert.False(BlackScreen.Ins.GetComponent<UIWidget>().enabled);
                Assert.True(game.RunUntil(() => lesson.Get<bool>("Reached"), 2), "the knight in the trigger");
                Assert.False(TutorialTrigger.ins.gameObject.activeSelf);
                Assert.False(guard.characterState.isHoldState);
                Assert.True(IndicateShowEffect.ins.gameObject.activeSelf);

                // the ring again, at the knight: the confirm key (a pad's, or the keyboard's) answers it too
                Assert.True(GuideRing.ins.gameObject.activeSelf);
                // The key is held for one frame; its release is not followed by another frame.
                Engine.SetKey(KeyCode.Return, true);
                Launcher.Frame();
                Engine.SetKey(KeyCode.Return, false);
                Assert.True(lesson.Get<bool>("Confirmed"));
                Assert.False(GuideRing.ins.gameObject.activeSelf);

                // the ally fights the guard
                Assert.True(game.RunUntil(() => hurts.Count > 0, 15), "the ally strikes the guard");

                // the ally falls: he leaves the battle's roll
                ally.characterHealth.Damage(100000f, false, false, guard);
                // The ally leaves his union's list as soon as the killing damage lands, without
                // waiting a frame.
                Assert.DoesNotContain(CharacterManager.allCharacters[knight.characterState.union], c => c.gameObject == ally.gameObject);
            }
        }
    }
}
