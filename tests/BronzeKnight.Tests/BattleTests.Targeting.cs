using System.Collections.Generic;
using System.Linq;
using Game;
using UI;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        /// <summary>
        /// Level 2-8, the warlock's platform (the levels before it cleared): the team against the troll warlock, who is hurt at half his life.
        /// (The heroes at rating 1 have no stun that would keep him from casting.)
        /// </summary>
        private static Enemy StartWarlockLevel(Game game, params (int id, int rating)[] team)
        {
            StartClearedLevel(game, 208, team);
            // Auto skill use would let the heroes cast by themselves. Pressing Auto while it is on
            // turns it off, so only the AI and the test's casts act.
            if (GameManager.ins.AutoUseSkill)
                UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
            Enemy warlock = Enemy.enemies[0];
            // The warlock starts at half his life. The blow is credited to a hero, so
            // BlowsBy(warlock) never counts it.
            warlock.characterHealth.Damage(warlock.characterHealth.HPMax * 0.5f, false, false, Hero.heros[0], true);
            return warlock;
        }

        /// <summary>
        /// Every blow a unit deals: who takes it, when, and how much (critical hits at their base value).
        /// </summary>
        private static List<(CharacterCom sufferer, float time, float damage)> BlowsBy(CharacterCom from)
        {
            var blows = new List<(CharacterCom, float, float)>();
            // The handler is added to a shared event and never removed. It sees only blows dealt
            // after this call, so call it before the cast under test.
            Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
            {
                // A critical blow is divided by 1.5 so it matches the plain formula. For example,
                // a critical 30 is recorded as 20.
                if (murderer.gameObject == from.gameObject) blows.Add((sufferer, Time.time, critical ? damage / 1.5f : damage));
            };
            return blows;
        }

        /// <summary>
        /// Whether a blow is the caster's magic damage of this power at 1.0 earning on that target (all the warlock's skills are).
        /// </summary>
        private static bool Is(float damage, CharacterCom caster, float power, CharacterCom target)
        {
            // The warlock's damage is compared with the formula at 1.0 earning as magic, within
            // 0.01 to allow for float rounding.
            return Mathf.Abs(damage - GameFormula.CalcDamage(caster, 1f, power, target, true)) < 0.01f;
        }

        /// <summary>
        /// The time a unit's skill of the given view comes out (by his own AI or by the test's cast).
        /// </summary>
        private static List<float> Spawns(CharacterCom caster, string view)
        {
            var times = new List<float>();
            // This records every spawn of that view, not only the first, for as long as the caster
            // lives.
            caster.characterSkill.OnSkillSpawned += skill => { if (skill.name == view) times.Add(Time.time); };
            return times;
        }

        /// <summary>
        /// Live objects (skills, effects) of a view, by the name the pool gives them.
        /// </summary>
        private static List<Transform> Live(string name)
        {
            // Only active objects count, so pooled objects that are parked inactive are left out.
            return Object.FindObjectsOfType<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>
        /// Lets the battle run for a while of game time.
        /// </summary>
        private static void Wait(Game game, float seconds)
        {
            // The end time is fixed before the run starts. The assert fails if RunUntil gives up
            // at its limit of 30 first.
            float end = Time.time + seconds;
            Assert.True(game.RunUntil(() => Time.time >= end, 30), "time passes");
        }

        [Fact]
        public void Chain_skills_the_warlock_s_lightning_forks_to_one_of_the_two_heroes_and_strikes_him_a_moment_later_then_again()
        {
            using (var game = new Game())
            {
                Enemy warlock = StartWarlockLevel(game, (1001, 1), (1002, 1));
                Assert.Equal(2, Hero.heros.Count(h => h != null));
                var blows = BlowsBy(warlock);
                var heads = new List<Vector3>();
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    // This uses the same filter as BlowsBy, which subscribed earlier, so heads[i]
                    // belongs to blows[i]. Keep the two filters identical.
                    if (murderer.gameObject == warlock.gameObject) heads.Add(sufferer.characterSkill.mountPointsDic[MountPointType.Head].position);
                };
                var chains = Spawns(warlock, "Skill_Warlock_1");

                // Skill_Warlock_1: a bolt (Skill_Warlock_9) to at most 1 of the heroes within 15: 20 power at 1.0 magic earning 0.3 s later
                // (a hit effect on his head), then a 100% chance of 10 more 0.5 s after the cast
                Cast(game, warlock, 0, Hero.heros[0]);
                // The run goes on 0.7 s past the cast so that both the 0.3 s bolt and the 0.5 s
                // follow-up have landed.
                Assert.True(game.RunUntil(() => chains.Count > 0 && Time.time > chains[0] + 0.7f, 10), "the chain lightning");
                float cast = chains[0];
                // Both blows fall in the same 0.7 s window. Only their power, 20 or 10, tells them
                // apart.
                var bolts = blows.Where(b => b.time >= cast && b.time < cast + 0.7f && Is(b.damage, warlock, 20f, b.sufferer)).ToList();
                var seconds = blows.Where(b => b.time >= cast && b.time < cast + 0.7f && Is(b.damage, warlock, 10f, b.sufferer)).ToList();
                var struck = Assert.Single(bolts);
                // The bolt is due 0.3 s after the cast. The range allows a few frames of lateness.
                Assert.InRange(struck.time - cast, 0.29f, 0.45f);
                Assert.Same(struck.sufferer.gameObject, Assert.Single(seconds).sufferer.gameObject);
                Assert.InRange(seconds[0].time - cast, 0.49f, 0.65f);
                // The effect is expected where the struck hero's head was at the frame of the hit.
                Vector3 head = heads[blows.IndexOf(struck)];
                Assert.Contains(Live("Hit_Warlock"), e => Vector3.Distance(e.position, head) < 0.01f);
            }
        }

        [Fact]
        public void Target_choice_skills_the_warlock_s_judgement_strikes_the_healthiest_the_weakest_all_but_the_nearest_and_his_target_and_his_hex_every_hero()
        {
            using (var game = new Game())
            {
                Enemy warlock = StartWarlockLevel(game, (1001, 1), (1002, 1));
                Hero knight = Hero.heros[0], ranger = Hero.heros[1];
                var blows = BlowsBy(warlock);
                CharacterCom target = null;
                Hero nearest = null;
                float cast = -1f;
                Vector3 judgement = Vector3.zero;
                warlock.characterSkill.OnSkillSpawned += skill =>
                {
                    if (skill.name != "Skill_Warlock_2") return;
                    cast = Time.time;
                    judgement = skill.transform.position;
                    target = warlock.characterAttack.attackTarget;
                    // The nearest hero is measured from the judgement's spawn point, not from the
                    // warlock.
                    nearest = Vector3.Distance(knight.transform.position, skill.transform.position) < Vector3.Distance(ranger.transform.position, skill.transform.position) ? knight : ranger;
                };
                // Time.time is the same for the whole frame. Exact equality keeps only the blows
                // landing in the spawn frame itself.
                System.Func<float, List<GameObject>> struck = power => blows.Where(b => b.time == cast && Is(b.damage, warlock, power, b.sufferer)).Select(b => b.sufferer.gameObject).ToList();

                // Skill_Warlock_2, within 15 (magic earning 1.0): 11 power to the one with the most life (the knight), 12 to the one with the least (the ranger),
                // 13 to all but the nearest, 14 to his attack target
                Assert.True(knight.characterHealth.HP > ranger.characterHealth.HP);
                // This relies on the precondition above, that the knight has more life. Otherwise
                // the 11 and 12 power blows could not both be told apart by hero.
                Cast(game, warlock, 1, ranger);
                Assert.True(cast >= 0f, "judgement");
                Assert.Equal(new[] { knight.gameObject }, struck(11f));
                Assert.Equal(new[] { ranger.gameObject }, struck(12f));
                Assert.Equal(new[] { (nearest == knight ? ranger : knight).gameObject }, struck(13f));
                // With no attack target recorded at the spawn, the 14-power blow is expected on
                // the nearest hero.
                Assert.Equal(new[] { (target ?? nearest).gameObject }, struck(14f));
                Assert.Contains(Live("Hit_Warlock"), e => Vector3.Distance(e.position, judgement) < 0.01f);

                // Skill_Warlock_3: he takes the hex on himself and it passes to every one of his enemies: 16 power each
                var hexes = Spawns(warlock, "Skill_Warlock_3");
                Cast(game, warlock, 2, knight);
                Assert.True(hexes.Count > 0, "hex");
                // The frame filter in struck is moved to the hex's spawn.
                cast = hexes[0];
                // Both sides are sorted by instance id, so the order in which the hex reaches the
                // heroes does not matter.
                Assert.Equal(new[] { knight.gameObject, ranger.gameObject }.OrderBy(g => g.GetInstanceID()), struck(16f).OrderBy(g => g.GetInstanceID()));
            }
        }

        [Fact]
        public void Sub_skill_skills_the_warlock_s_bomb_shows_its_rune_explodes_around_the_knight_and_mends_him_as_it_goes_and_his_orb_and_crown_follow_his_dash()
        {
            using (var game = new Game())
            {
                Enemy warlock = StartWarlockLevel(game, (1001, 1));
                Hero knight = Hero.heros[0];
                var blows = BlowsBy(warlock);
                var cures = new List<float>();
                warlock.characterHealth.doCure += (power, curer) => cures.Add(power);
                Transform bomb = null;
                warlock.characterSkill.OnSkillSpawned += skill => { if (skill.name == "Skill_Warlock_4") bomb = skill.transform; };

                // Skill_Warlock_4: a rune where it falls (the knight), it explodes on the nearest within 2, 30 power to all within 4 of it;
                // as it vanishes he mends 150 + his magic power
                Cast(game, warlock, 3, knight);
                Assert.NotNull(bomb);
                // By the time Cast returns the bomb has already exploded, and its rune stays where
                // it fell.
                Assert.False(bomb.gameObject.activeSelf);
                Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Rune_Warlock") && t.gameObject.activeInHierarchy && Vector3.Distance(t.position, bomb.position) < 0.01f);
                Assert.Contains(blows, b => b.sufferer.gameObject == knight.gameObject && Is(b.damage, warlock, 30f, knight));
                // The heal is 150 base power through CalcCure at 1.0, with the warlock as both
                // curer and target.
                Assert.Contains(cures, p => Mathf.Abs(p - GameFormula.CalcCure(warlock, 1f, 150f, warlock, true)) < 0.01f);

                // Skill_Warlock_5: an orb on his body, he dashes at the knight; a spark (Skill_Warlock_10) 2 ahead of him, a crown (Skill_Warlock_11) on his head
                Transform orb = null, spark = null, crown = null;
                Vector3 from = Vector3.zero;
                Quaternion facing = Quaternion.identity;
                warlock.characterSkill.OnSkillSpawned += skill =>
                {
                    if (skill.name != "Skill_Warlock_5") return;
                    orb = skill.transform;
                    from = warlock.transform.position;
                    facing = warlock.transform.rotation;
                    // The spark and crown are already live in the orb's spawn frame. Single fails
                    // unless exactly one of each exists.
                    spark = Live("Skill_Warlock_10").Single();
                    crown = Live("Skill_Warlock_11").Single();
                };
                Cast(game, warlock, 4, knight);
                Assert.NotNull(orb);
                // The expected point is 2 units along the warlock's facing at the cast, not his
                // facing after the dash.
                Assert.True(Vector3.Distance(from + facing * new Vector3(0f, 0f, 2f), spark.position) < 0.01f);
                Assert.True(warlock.characterBuff.buffSprint.isAffect);
                // the spark forks to his allies within 1 of it: with none, it drops its embers (Skill_Warlock_14) at its two points
                Wait(game, 0.05f);
                var embers = Live("Skill_Warlock_14");
                // With no ally near the spark, one ember is dropped for each of its two points,
                // Ember0 and Ember1.
                Assert.Equal(2, embers.Count);
                foreach (string point in new[] { "Ember0", "Ember1" })
                    Assert.Contains(embers, e => Vector3.Distance(e.position, spark.Find(point).position) < 0.01f);
                Transform body = warlock.characterSkill.mountPointsDic[MountPointType.Body], head = warlock.characterSkill.mountPointsDic[MountPointType.Head];
                Wait(game, 0.3f);
                Assert.True(Vector3.Distance(from, warlock.transform.position) > 0.5f, "dashed");
                // After 0.3 s of the dash, the orb and crown must still sit on his body and head,
                // in rotation too.
                Assert.True(Vector3.Distance(body.position, orb.position) < 0.01f);
                Assert.True(Vector3.Distance(head.position, crown.position) < 0.01f);
                Assert.True(Quaternion.Angle(head.rotation, crown.rotation) < 0.1f);
            }
        }

        [Fact]
        public void Lifetime_skills_the_warlock_s_storm_strikes_who_enters_again_once_it_forgets_him_and_fades_out_after_its_time_and_his_missile_ends_on_the_wall()
        {
            using (var game = new Game())
            {
                Enemy warlock = StartWarlockLevel(game, (1001, 1));
                Hero knight = Hero.heros[0];
                var blows = BlowsBy(warlock);
                SkillBase storm = null;
                float cast = 0f;
                warlock.characterSkill.OnSkillSpawned += skill => { if (skill.name == "Skill_Warlock_6") { storm = skill; cast = Time.time; } };
                // This counts only 18-power strikes on the knight since the storm's spawn. cast is
                // set in the spawn handler.
                System.Func<int> strikes = () => blows.Count(b => b.sufferer.gameObject == knight.gameObject && b.time >= cast && Is(b.damage, warlock, 18f, knight));

                // Skill_Warlock_6: a storm where the knight stands, 18 power to whom enters it; it forgets whom it struck after 0.5 s; it lasts 3 s and fades out in 0.5 s
                Cast(game, warlock, 5, knight);
                Assert.True(game.RunUntil(() => strikes() == 1, 10), "struck on entering");
                Rigidbody body = knight.GetComponent<Rigidbody>();
                // rigidbodyIgnored holds the bodies the storm has struck. A body on it is not
                // struck again.
                Assert.True(storm.rigidbodyIgnored.Contains(body));
                Assert.True(game.RunUntil(() => !storm.rigidbodyIgnored.Contains(body), 10), "forgets him");
                // It is forgotten 0.5 s after the cast, with frame slack.
                Assert.InRange(Time.time - cast, 0.45f, 0.6f);
                Vector3 at = storm.transform.position;
                // The storm moves 8 units away so that the knight leaves its trigger, then comes
                // back so that he enters it again.
                storm.transform.position = at + new Vector3(0f, 0f, -8f);
                Wait(game, 0.1f);
                storm.transform.position = at;
                Assert.True(game.RunUntil(() => strikes() == 2, 10), "struck again on coming back");

                GameObject cloud = storm.transform.Find("Cloud").gameObject;
                // The cloud goes out at the storm's 3 s lifetime, while the storm object itself
                // stays active through the 0.5 s fade.
                Assert.True(game.RunUntil(() => !cloud.activeSelf, 10), "fades out");
                Assert.InRange(Time.time - cast, 2.95f, 3.1f);
                Assert.Contains(Live("Hit_Warlock"), e => Vector3.Distance(e.position, storm.transform.position) < 0.01f);
                Assert.False(storm.GetComponent<BoxCollider>().enabled);
                Assert.False(storm.GetComponent<SkillAffectTriggerAlive>().enabled);
                Assert.False(cloud.GetComponent<ParticleSystem>().enableEmission);
                Assert.False(cloud.GetComponent<PigeonCoopToolkit.Effects.Trails.SmokeTrail>().Emit);
                Assert.True(storm.gameObject.activeSelf);
                Assert.True(game.RunUntil(() => !storm.gameObject.activeSelf, 10), "gone");
                // 3 s of life plus 0.5 s of fade gives about 3.5 s.
                Assert.InRange(Time.time - cast, 3.45f, 3.6f);

                // Skill_Warlock_7: a missile flying north from his body at speed 10; it is gone on the wall (its face at z 11.5), with its hit effect
                Transform missile = null;
                Vector3 from = Vector3.zero;
                // The missile == null check keeps only the first Skill_Warlock_7 spawn, and cast
                // is reused as its start time.
                warlock.characterSkill.OnSkillSpawned += skill => { if (skill.name == "Skill_Warlock_7" && missile == null) { missile = skill.transform; from = missile.position; cast = Time.time; } };
                Cast(game, warlock, 6, knight);
                Assert.NotNull(missile);
                Assert.True(game.RunUntil(() => !missile.gameObject.activeSelf, 10), "ends on the wall");
                // (the frame it reaches the wall may carry it up to one frame's flight past the face)
                Assert.InRange(missile.position.z, 11f, 11.5f + 10f * BronzeKnight.Host.Launcher.FrameTime);
                // The flight time at speed 10 runs from the wall's front (z 11) to just past its
                // face. For example, from z 1.5 the window is 0.95 s to 1.01 s.
                Assert.InRange(Time.time - cast, (11f - from.z) / 10f - 0.01f, (11.6f - from.z) / 10f);
                Assert.Contains(Live("Hit_Warlock"), e => Vector3.Distance(e.position, missile.position) < 0.01f);
            }
        }

        [Fact]
        public void Death_skills_when_the_warlock_falls_his_corpse_blows_up_and_his_death_mark_strikes_the_knight_once_half_a_second_later()
        {
            using (var game = new Game())
            {
                Enemy warlock = StartWarlockLevel(game, (1001, 1));
                Hero knight = Hero.heros[0];
                var blows = BlowsBy(warlock);

                // Skill_Warlock_8: a mark (Skill_Warlock_12) where he stands; when he dies his corpse blows up (Skill_Warlock_13): 50 power to all within 6,
                // and 0.5 s later the mark strikes all within 8 of it with 40 power, once, and is gone
                Transform mark = null;
                warlock.characterSkill.OnSkillSpawned += skill => { if (skill.name == "Skill_Warlock_8") mark = Live("Skill_Warlock_12").Single(); };
                Cast(game, warlock, 7, knight);
                Assert.NotNull(mark);
                // The knight must be within 6 of the mark and within 5 of the warlock, so both the
                // 50 and the 40 blasts can reach him.
                Assert.True(game.RunUntil(() => Vector3.Distance(knight.transform.position, mark.position) < 6f && Vector3.Distance(knight.transform.position, warlock.transform.position) < 5f, 20), "the knight by the mark");
                Wait(game, 1f);
                Assert.True(mark.gameObject.activeSelf);
                // While the warlock lives, the mark stays and never strikes.
                Assert.DoesNotContain(blows, b => Is(b.damage, warlock, 40f, knight));

                // Damage equal to his full HPMax kills him even at full life.
                warlock.characterHealth.Damage(warlock.characterHealth.HPMax, false, false, knight, true);
                Assert.False(warlock.characterHealth.isAlive);
                float death = Time.time;
                // The corpse blast lands in the very frame of death, hence the exact time match.
                Assert.Contains(blows, b => b.time == death && Is(b.damage, warlock, 50f, knight));
                Assert.True(game.RunUntil(() => !mark.gameObject.activeSelf, 10), "the mark strikes and is gone");
                var marks = blows.Where(b => Is(b.damage, warlock, 40f, knight)).ToList();
                Assert.Single(marks);
                Assert.InRange(marks[0].time - death, 0.49f, 0.6f);
            }
        }

        [Fact]
        public void Death_skills_a_warlock_who_cast_his_death_mark_twice_blows_up_once_when_he_falls()
        {
            using (var game = new Game())
            {
                Enemy warlock = StartWarlockLevel(game, (1001, 1));
                Hero knight = Hero.heros[0];
                var blows = BlowsBy(warlock);
                var casts = Spawns(warlock, "Skill_Warlock_8");

                // Skill_Warlock_8 twice, the second once the first is gone: still one corpse, one blast of 50 power
                Cast(game, warlock, 7, knight);
                Cast(game, warlock, 7, knight);
                Assert.True(casts.Count >= 2, "two death marks");
                Assert.True(game.RunUntil(() => Vector3.Distance(knight.transform.position, warlock.transform.position) < 5f, 20), "the knight by the warlock");
                warlock.characterHealth.Damage(warlock.characterHealth.HPMax, false, false, knight, true);
                float death = Time.time;
                // Exactly one 50-power blast is allowed in the death frame, even though the mark
                // was cast twice.
                Assert.Single(blows, b => b.time == death && Is(b.damage, warlock, 50f, knight));
            }
        }
    }
}
