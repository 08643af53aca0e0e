using Game;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        /// <summary>
        /// Level 2-10, the golem's grotto (chapters 1 and 2 cleared up to the shaman's altar): the knight alone against the
        /// rock golem, who is hurt at half his life.
        /// </summary>
        private static void StartGolemLevel(Game game, out Hero knight, out Enemy golem)
        {
            SetTeam(game, (1001, 3));
            lock (game.Server.State.Sync)
            {
                var player = game.Server.State.Players["10001"];
                player["Player"]["Level"] = 5;
                var cleared = new System.Text.Json.Nodes.JsonObject();
                foreach (int id in new[] { 101, 102, 103, 201, 202, 203, 204, 205 })
                    cleared[id.ToString()] = System.Text.Json.Nodes.JsonNode.Parse("{\"ClearRank\": 3}");
                player["Campaign"]["Info"] = cleared;
            }
            StartLevel(game, 210);
            // the knight casts nothing
            if (GameManager.ins.AutoUseSkill)
                UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
            knight = Hero.heros[0];
            golem = Enemy.enemies[0];
            golem.characterHealth.Damage(golem.characterHealth.HPMax * 0.5f, false, false, knight, true);
        }

        /// <summary>
        /// The golem casts a skill slot at the knight as soon as he can (or his own AI casts it first): the skill object it spawns.
        /// </summary>
        private static SkillBase CastSkill(Game game, Enemy golem, int slot, CharacterCom target)
        {
            CharacterSkillSlot skill = golem.characterSkill.skillSlots[slot];
            SkillBase spawned = null;
            void Catch(SkillBase sb)
            {
                if (spawned == null && sb.name == skill.skillObjectName) spawned = sb;
            }
            golem.characterSkill.OnSkillSpawned += Catch;
            Assert.True(game.RunUntil(() =>
            {
                if (spawned == null && skill.Useable && !golem.characterState.IsCurrentState(CharacterFSM.State.Skill))
                {
                    golem.characterAttack.AttackTarget(target);
                    golem.characterSkill.UseSkill(slot, target.transform.position, true);
                }
                return spawned != null;
            }, 10), skill.skillObjectName + " cast " + golem.characterState.fsm.currentState() + " " + skill.currentCD + " " + golem.characterState.animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
            golem.characterSkill.OnSkillSpawned -= Catch;
            return spawned;
        }

        /// <summary>Runs the battle until the game time given after a moment.</summary>
        private static void RunTo(Game game, float since, float seconds)
        {
            Assert.True(game.RunUntil(() => Time.time >= since + seconds, 10));
        }

        /// <summary>How far along the square (0,0,0) (2,0,0) (2,0,2) (0,0,2) a point on it is.</summary>
        private static float AroundSquare(Vector3 p)
        {
            Assert.True(Mathf.Abs(p.y) < 0.001f && (p.x < 0.001f || p.x > 1.999f || p.z < 0.001f || p.z > 1.999f), "on the square: " + p);
            if (p.z < 0.001f) return p.x;
            if (p.x > 1.999f) return 2f + p.z;
            if (p.z > 1.999f) return 4f + 2f - p.x;
            return 6f + 2f - p.z;
        }

        private static void Near(Vector3 expected, Vector3 actual, float tolerance)
        {
            Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + " got " + actual);
        }

        [Fact]
        public void Motion_skills_the_golem_s_meteor_falls_where_it_is_cast_his_boulders_circle_arc_drift_and_roll_and_his_soul_stone_flies_back_to_him()
        {
            using (var game = new Game())
            {
                StartGolemLevel(game, out Hero knight, out Enemy golem);
                const float Frame = 0.3f;

                // Skill_Golem_1: the meteor appears 8 above and 2 aside of where it is cast and falls on that spot in 1 s
                SkillBase meteor = CastSkill(game, golem, 0, knight);
                float cast = Time.time;
                Vector3 ground = meteor.skillInfo.position;
                Near(ground + new Vector3(2, 8, 0), meteor.transform.position, 0.001f);
                RunTo(game, cast, 0.5f);
                Near(ground + new Vector3(1, 4, 0), meteor.transform.position, Frame);
                RunTo(game, cast, 1.2f);
                Near(ground, meteor.transform.position, Frame);

                // Skill_Golem_2, at the golem's chest: one boulder goes round a 2x2 square in 2 s, one leaps 3 ahead (2 high at
                // the top), one drifts 1 forward turning to where it goes, one rolls 3 a second and stops after 0.5 s
                // (the drifting, rolling and circling ones go on from where they were when it was cast before)
                SkillBase boulders = CastSkill(game, golem, 1, knight);
                cast = Time.time;
                Transform orbit = boulders.transform.Find("Orbit"), arc = boulders.transform.Find("Arc");
                Transform drift = boulders.transform.Find("Drift"), roll = boulders.transform.Find("Roll");
                Vector3 drift0 = drift.localPosition, roll0 = roll.localPosition;
                game.RunUntil(() => Time.time > cast);
                float round0 = AroundSquare(orbit.localPosition), top = 0f;
                Assert.True(game.RunUntil(() => { top = Mathf.Max(top, arc.localPosition.y); return Time.time >= cast + 0.5f; }, 10));
                Assert.InRange((AroundSquare(orbit.localPosition) - round0 + 8f) % 8f, 1.7f, 2.3f);
                RunTo(game, cast, 1.2f);
                Assert.InRange((AroundSquare(orbit.localPosition) - round0 + 8f) % 8f, 4.2f, 4.8f);
                Assert.InRange(top, 1.8f, 2.01f);
                Near(new Vector3(3, 0, 0), arc.localPosition, 0.01f);
                Near(drift0 + new Vector3(0, 0, 1), drift.localPosition, 0.07f);
                Assert.True(Vector3.Angle(boulders.transform.forward, drift.forward) < 1f, "the drifting boulder faces where it went");
                Assert.False(roll.GetComponent<Move>().enabled);
                Near(roll0 + new Vector3(0, 0, 1.5f), roll.localPosition, 0.11f);
                Assert.True(game.RunUntil(() => !boulders.gameObject.activeSelf, 5), "the boulders go");
                Assert.Equal(Vector3.zero, arc.localPosition);

                // Skill_Golem_3: the soul stone flies from where it is cast back to the golem in 1 s
                SkillBase stone = CastSkill(game, golem, 2, knight);
                cast = Time.time;
                Vector3 from = stone.transform.position;
                Near(stone.skillInfo.position, from, 0.001f);
                RunTo(game, cast, 0.5f);
                float half = Vector3.Distance(stone.transform.position, golem.transform.position);
                Assert.InRange(half, 0.1f, Vector3.Distance(from, golem.transform.position) - 0.1f);
                RunTo(game, cast, 1.1f);
                Near(golem.transform.position, stone.transform.position, 0.01f);
            }
        }

        [Fact]
        public void Scale_and_rotation_skills_the_golem_s_quake_ring_grows_its_pillar_turns_half_round_and_all_come_back_at_the_end()
        {
            using (var game = new Game())
            {
                StartGolemLevel(game, out Hero knight, out Enemy golem);

                // Skill_Golem_4: the ring grows from 1 to 4 wide in 1 s, the pulse from 1 to 3, the dome doubles in 0.5 s,
                // the pillar turns 180 degrees about its height in 1 s, the wobble tumbles
                SkillBase quake = CastSkill(game, golem, 3, knight);
                float cast = Time.time;
                Transform ring = quake.transform.Find("Ring"), pulse = quake.transform.Find("Pulse"), dome = quake.transform.Find("Dome");
                Transform pillar = quake.transform.Find("Pillar"), wobble = quake.transform.Find("Wobble");
                RunTo(game, cast, 0.5f);
                Assert.InRange(ring.localScale.x, 2.2f, 2.7f);
                Assert.Equal(1f, ring.localScale.y, 3);
                Assert.InRange(pulse.localScale.x, 1.85f, 2.15f);
                RunTo(game, cast, 1.1f);
                Near(new Vector3(4, 1, 4), ring.localScale, 0.001f);
                Near(new Vector3(3, 3, 3), pulse.localScale, 0.001f);
                Near(new Vector3(2, 2, 2), dome.localScale, 0.001f);
                Vector3 facing = pillar.localRotation * Vector3.forward;
                Assert.True(facing.z < -0.99f && Mathf.Abs(facing.y) < 0.001f, "the pillar turned half round: " + facing);
                Quaternion turned = pillar.localRotation, tumbled = wobble.localRotation;
                Assert.True(Quaternion.Angle(Quaternion.identity, tumbled) > 20f);
                RunTo(game, cast, 1.4f);
                Assert.Equal(turned, pillar.localRotation);
                Assert.Equal(tumbled, wobble.localRotation);

                // when it goes, the ring, the dome and the pillar are back as they were
                Assert.True(game.RunUntil(() => !quake.gameObject.activeSelf, 5), "the quake ends");
                Near(Vector3.one, ring.localScale, 0.001f);
                Near(Vector3.one, dome.localScale, 0.001f);
                Assert.True(Quaternion.Angle(Quaternion.identity, pillar.localRotation) < 0.01f);
                Assert.True(Quaternion.Angle(Quaternion.identity, wobble.localRotation) < 0.01f);
            }
        }
    }
}
