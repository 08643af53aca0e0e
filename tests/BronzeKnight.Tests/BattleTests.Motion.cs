using Game;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        /// <summary>
        /// Level 2-10, the golem's grotto (the levels before it cleared): the knight alone against the rock golem, who is hurt at half his life.
        /// </summary>
        private static void StartGolemLevel(Game game, out Hero knight, out Enemy golem) => StartDuelLevel(game, 210, out knight, out golem);

        /// <summary>
        /// The golem casts a skill slot at the knight as soon as he can (or his own AI casts it first): the skill object it spawns.
        /// </summary>
        private static SkillBase CastGolemSkill(Game game, Enemy golem, int slot, CharacterCom target)
        {
            // The spawned skill object is recognised only by its name matching the slot's
            // skillObjectName.
            CharacterSkillSlot skill = golem.characterSkill.skillSlots[slot];
            SkillBase spawned = null;
            void Catch(SkillBase sb)
            {
                // Only the first matching spawn is kept, so a second cast of the same skill, by
                // this loop or by the golem's own AI, cannot replace it.
                if (spawned == null && sb.name == skill.skillObjectName) spawned = sb;
            }
            // The handler is attached before any cast so that a spawn in the same frame as
            // UseSkill is caught. It is detached afterwards so that handlers do not pile up across
            // casts.
            golem.characterSkill.OnSkillSpawned += Catch;
            Assert.True(game.RunUntil(() =>
            {
                // A cast is retried each frame only while the slot is usable and the golem is not
                // already in his Skill state, so a cast in progress is never restarted.
                if (spawned == null && skill.Useable && !golem.characterState.IsCurrentState(CharacterFSM.State.Skill))
                {
                    golem.characterAttack.AttackTarget(target);
                    golem.characterSkill.UseSkill(slot, target.transform.position, true);
                }
                return spawned != null;
            }, 10), skill.skillObjectName + " cast (the golem: " + golem.characterState.fsm.currentState() + ")");
            golem.characterSkill.OnSkillSpawned -= Catch;
            return spawned;
        }

        /// <summary>Runs the battle until the game time given after a moment.</summary>
        private static void RunToGameTime(Game game, float since, float seconds)
        {
            // The wait counts from the earlier moment given, not from this call. For example, a
            // cast at 3.0 with seconds 0.5 runs until Time.time reaches 3.5, at most 10.
            Assert.True(game.RunUntil(() => Time.time >= since + seconds, 10));
        }

        /// <summary>How far along the square (0,0,0) (2,0,0) (2,0,2) (0,0,2) a point on it is.</summary>
        private static float AlongSquare(Vector3 p)
        {
            // The point must be flat (y near 0) and on one of the four edges, within 0.001.
            Assert.True(Mathf.Abs(p.y) < 0.001f && (p.x < 0.001f || p.x > 1.999f || p.z < 0.001f || p.z > 1.999f), "on the square: " + p);
            // Perimeter distance, 0 to 8. The bottom edge gives x (0..2), the right edge 2+z
            // (2..4), the top edge 6-x (4..6) and the left edge 8-z (6..8). For example, (2,0,1)
            // gives 3 and (1,0,2) gives 5. At the corners the earlier branch wins and gives the
            // same value, except (0,0,0), which is 0 here and 8 by the last branch.
            if (p.z < 0.001f) return p.x;
            if (p.x > 1.999f) return 2f + p.z;
            if (p.z > 1.999f) return 4f + 2f - p.x;
            return 6f + 2f - p.z;
        }

        private static void AssertWithin(Vector3 expected, Vector3 actual, float tolerance)
        {
            Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + " got " + actual);
        }

        [Fact]
        public void Motion_skills_the_golem_s_meteor_falls_where_it_is_cast_his_boulders_circle_arc_drift_and_roll_and_his_soul_stone_flies_back_to_him()
        {
            using (var game = new Game())
            {
                StartGolemLevel(game, out Hero knight, out Enemy golem);
                // Positions are sampled at the first frame past a time, so a frame step can
                // overshoot by up to this much.
                const float Frame = 0.3f;

                // Skill_Colossus_1: the meteor appears 8 above and 2 aside of where it is cast and falls on that spot in 1 s
                SkillBase meteor = CastGolemSkill(game, golem, 0, knight);
                float cast = Time.time;
                Vector3 ground = meteor.skillInfo.position;
                // At spawn nothing has moved yet, so the start offset is exact.
                AssertWithin(ground + new Vector3(2, 8, 0), meteor.transform.position, 0.001f);
                RunToGameTime(game, cast, 0.5f);
                // (1,4,0) is half of (2,8,0): halfway through the 1 s fall.
                AssertWithin(ground + new Vector3(1, 4, 0), meteor.transform.position, Frame);
                RunToGameTime(game, cast, 1.2f);
                // 1.2 s leaves a margin past the 1 s fall.
                AssertWithin(ground, meteor.transform.position, Frame);

                // Skill_Colossus_2, at the golem's chest: one boulder goes round a 2x2 square in 2 s, one leaps 3 ahead (2 high at
                // the top), one drifts 1 forward turning to where it goes, one rolls 3 a second and stops after 0.5 s
                // (the drifting, rolling and circling ones go on from where they were when it was cast before)
                SkillBase boulders = CastGolemSkill(game, golem, 1, knight);
                cast = Time.time;
                Transform orbit = boulders.transform.Find("Orbit"), arc = boulders.transform.Find("Arc");
                Transform drift = boulders.transform.Find("Drift"), roll = boulders.transform.Find("Roll");
                // The drifting and rolling boulders carry on from earlier casts, so their
                // expectations are relative to where they start now.
                Vector3 drift0 = drift.localPosition, roll0 = roll.localPosition;
                // The first orbit sample is taken one frame after the cast.
                game.RunUntil(() => Time.time > cast);
                float round0 = AlongSquare(orbit.localPosition), top = 0f;
                // The arc's height is tracked every frame, because its peak falls between the
                // checkpoints.
                Assert.True(game.RunUntil(() => { top = Mathf.Max(top, arc.localPosition.y); return Time.time >= cast + 0.5f; }, 10));
                // Adding 8 and taking the remainder keeps the progress positive when the boulder
                // passes the corner where 8 wraps to 0. A quarter round of the 8-long square in
                // 0.5 s is 2.
                Assert.InRange((AlongSquare(orbit.localPosition) - round0 + 8f) % 8f, 1.7f, 2.3f);
                RunToGameTime(game, cast, 1.2f);
                // 1.2 s of a 2 s round is 4.8. The first sample came a frame late, so the progress
                // can be somewhat less.
                Assert.InRange((AlongSquare(orbit.localPosition) - round0 + 8f) % 8f, 4.2f, 4.8f);
                // The peak is 2 high, and sampling can only fall short of it.
                Assert.InRange(top, 1.8f, 2.01f);
                AssertWithin(new Vector3(3, 0, 0), arc.localPosition, 0.01f);
                // The drift is 1 along local z.
                AssertWithin(drift0 + new Vector3(0, 0, 1), drift.localPosition, 0.07f);
                Assert.True(Vector3.Angle(boulders.transform.forward, drift.forward) < 1f, "the drifting boulder faces where it went");
                // The rolling boulder's Move is switched off after 0.5 s: 3 a second × 0.5 s = 1.5
                // along z.
                Assert.False(roll.GetComponent<Move>().enabled);
                AssertWithin(roll0 + new Vector3(0, 0, 1.5f), roll.localPosition, 0.11f);
                Assert.True(game.RunUntil(() => !boulders.gameObject.activeSelf, 5), "the boulders go");
                // On despawn the arc boulder is put back at its origin, unlike the boulders that
                // carry on.
                Assert.Equal(Vector3.zero, arc.localPosition);

                // Skill_Colossus_3: the soul stone flies from where it is cast back to the golem in 1 s
                SkillBase stone = CastGolemSkill(game, golem, 2, knight);
                cast = Time.time;
                Vector3 from = stone.transform.position;
                AssertWithin(stone.skillInfo.position, from, 0.001f);
                RunToGameTime(game, cast, 0.5f);
                float half = Vector3.Distance(stone.transform.position, golem.transform.position);
                // Halfway, the stone is strictly between its start and the golem, 0.1 clear of
                // either end.
                Assert.InRange(half, 0.1f, Vector3.Distance(from, golem.transform.position) - 0.1f);
                RunToGameTime(game, cast, 1.1f);
                // It ends on the golem himself, within 0.01.
                AssertWithin(golem.transform.position, stone.transform.position, 0.01f);
            }
        }

        [Fact]
        public void Scale_and_rotation_skills_the_golem_s_quake_ring_grows_its_pillar_turns_half_round_and_all_come_back_at_the_end()
        {
            using (var game = new Game())
            {
                StartGolemLevel(game, out Hero knight, out Enemy golem);

                // Skill_Colossus_4: the ring grows from 1 to 4 wide in 1 s, the pulse from 1 to 3, the dome doubles in 0.5 s,
                // the pillar turns 180 degrees about its height in 1 s, the wobble tumbles
                SkillBase quake = CastGolemSkill(game, golem, 3, knight);
                float cast = Time.time;
                Transform ring = quake.transform.Find("Ring"), pulse = quake.transform.Find("Pulse"), dome = quake.transform.Find("Dome");
                Transform pillar = quake.transform.Find("Pillar"), wobble = quake.transform.Find("Wobble");
                RunToGameTime(game, cast, 0.5f);
                // From 1 to 4 in 1 s gives 2.5 at 0.5 s. Only x and z grow, and y stays 1.
                Assert.InRange(ring.localScale.x, 2.2f, 2.7f);
                Assert.Equal(1f, ring.localScale.y, 3);
                // From 1 to 3 in 1 s gives 2 halfway.
                Assert.InRange(pulse.localScale.x, 1.85f, 2.15f);
                RunToGameTime(game, cast, 1.1f);
                AssertWithin(new Vector3(4, 1, 4), ring.localScale, 0.001f);
                AssertWithin(new Vector3(3, 3, 3), pulse.localScale, 0.001f);
                // The dome doubles in 0.5 s, so by 1.1 s it holds at 2.
                AssertWithin(new Vector3(2, 2, 2), dome.localScale, 0.001f);
                Vector3 facing = pillar.localRotation * Vector3.forward;
                // Half a turn about the height axis takes forward (0,0,1) to (0,0,-1), with y
                // unchanged.
                Assert.True(facing.z < -0.99f && Mathf.Abs(facing.y) < 0.001f, "the pillar turned half round: " + facing);
                // The rotations are captured after their animations, to show that they hold
                // exactly still from here on.
                Quaternion turned = pillar.localRotation, tumbled = wobble.localRotation;
                Assert.True(Quaternion.Angle(Quaternion.identity, tumbled) > 20f);
                RunToGameTime(game, cast, 1.4f);
                Assert.Equal(turned, pillar.localRotation);
                Assert.Equal(tumbled, wobble.localRotation);

                // when it goes, the ring, the dome and the pillar are back as they were
                Assert.True(game.RunUntil(() => !quake.gameObject.activeSelf, 5), "the quake ends");
                AssertWithin(Vector3.one, ring.localScale, 0.001f);
                AssertWithin(Vector3.one, dome.localScale, 0.001f);
                Assert.True(Quaternion.Angle(Quaternion.identity, pillar.localRotation) < 0.01f);
                Assert.True(Quaternion.Angle(Quaternion.identity, wobble.localRotation) < 0.01f);
            }
        }

        [Fact]
        public void Look_skills_the_golem_s_crystal_skin_glows_on_his_body_its_trails_sparks_and_statue_play_and_all_reset_when_it_goes()
        {
            using (var game = new Game())
            {
                StartGolemLevel(game, out Hero knight, out Enemy golem);
                // the battle at double speed: the sparks keep to real time
                UICamera.Notify(game.Find(Play + "SpeedUp"), "OnClick", null);
                Assert.Equal(2f, Time.timeScale);
                MeshRenderer body = golem.transform.Find("Body").GetComponent<MeshRenderer>();
                CharacterSkillSlot slot = golem.characterSkill.skillSlots[5];

                // Skill_Colossus_6: the gather glow shows at his body for 0.3 s; his body takes level 1 of his rim settings while it lasts
                SkillBase crystal = CastGolemSkill(game, golem, 5, knight);
                // Both the scaled and the unscaled cast times are kept: the sparks are checked
                // against real time.
                float cast = Time.time, realCast = Time.unscaledTime;
                GameObject gather = slot.gatherEffect;
                Assert.True(gather.activeSelf);
                // His body's rim settings at level 1 while the skill lasts.
                Material skin = body.material;
                Assert.Equal(new Color(1f, 0.6f, 0.2f, 1f), skin.GetColor("_RimColor"));
                Assert.Equal(2f, skin.GetFloat("_RimPower"));
                Assert.Equal(1.5f, skin.GetFloat("_TexMovePower"));
                Assert.Equal(0.5f, skin.GetFloat("_SpeedY"));
                Color rimAtEnd = Color.clear;
                float powerAtEnd = -1f;
                // The body material is read at the moment of despawn, because the checks run only
                // after it is gone.
                crystal.doSkillDespawn += () => { rimAtEnd = body.material.GetColor("_RimColor"); powerAtEnd = body.material.GetFloat("_RimPower"); };

                // the trails start afresh: the line trail is cut to nothing for 0.05 s, the streak stops for 0.1 s, the smoke emits
                TrailRenderer line = crystal.transform.Find("Trail").GetComponent<TrailRenderer>();
                Trail streak = crystal.transform.Find("Streak").GetComponent<Trail>(), smoke = crystal.transform.Find("Smoke").GetComponent<Trail>();
                // The line trail starts cut to nothing, and it is 0.5 by 0.2 s.
                Assert.Equal(0f, line.time);
                Assert.False(streak.Emit);
                Assert.True(smoke.Emit);
                ParticleSystem sparks = crystal.transform.Find("Sparks").GetComponent<ParticleSystem>();
                // The sparks stay paused while their time advances, so their time is set from
                // outside their own playback.
                Assert.True(sparks.isPaused);
                Animator statue = crystal.transform.Find("Statue").GetComponent<Animator>();
                AudioSource rumble = statue.GetComponent<AudioSource>();
                // Only the one-shots added after this count are checked.
                int rumbles = rumble.oneShots.Count;
                GameObject glint = crystal.transform.Find("Box/Glint").gameObject;
                ParticleSystem dust = crystal.transform.Find("Box/Dust").GetComponent<ParticleSystem>();
                Assert.True(glint.activeSelf);
                Assert.False(dust.enableEmission);
                Material glow = crystal.transform.Find("Glow").GetComponent<MeshRenderer>().material;

                // hurt, his body flashes with the blink material: the next frame his glow is on that too
                golem.characterHealth.Damage(1f, false, false, knight);
                Material blink = body.material;
                Assert.NotSame(skin, blink);
                game.RunUntil(() => Time.time > cast);
                Assert.Equal(new Color(1f, 0.6f, 0.2f, 1f), blink.GetColor("_RimColor"));
                Assert.Equal(2f, blink.GetFloat("_RimPower"));

                RunToGameTime(game, cast, 0.2f);
                Assert.Equal(0.5f, line.time);
                Assert.True(streak.Emit);
                // Exactly one new one-shot since the cast, and it is the rumble.
                Assert.Equal("Golem_Rumble", Assert.Single(System.Linq.Enumerable.Skip(rumble.oneShots, rumbles)).name);
                RunToGameTime(game, cast, 0.5f);
                Assert.False(gather.activeSelf);
                // the glow's rim and texture move as their curves go, over 1 s
                Assert.InRange(glow.GetFloat("_RimPower"), 1.4f, 1.9f);
                Assert.InRange(glow.GetFloat("_AllPower"), 0.4f, 0.6f);
                // the sparks run in real time, half the game's
                Assert.True(sparks.isPaused);
                // At double speed, real time is half of game time: 0.5 s of game time gives 0.25 s
                // of sparks.
                Assert.Equal(Time.unscaledTime - realCast, sparks.time, 3);
                Assert.InRange(sparks.time, (Time.time - cast) * 0.5f - 0.01f, (Time.time - cast) * 0.5f + 0.01f);
                RunToGameTime(game, cast, 0.9f);
                // The statue is still idle at 0.9 s. Its 0.5 s crumble starts at 1.0 s so that it
                // ends with the 1.5 s skill.
                Assert.True(statue.GetCurrentAnimatorStateInfo(0).IsName("idle0"));
                RunToGameTime(game, cast, 1.1f);
                // By 1.1 s the 1 s curves have ended, so these are their final values.
                Assert.Equal(3f, glow.GetFloat("_RimPower"), 3);
                Assert.Equal(2f, glow.GetFloat("_TexMovePower"), 3);
                Assert.Equal(1f, glow.GetFloat("_SpeedX"), 3);
                Assert.Equal(new Color(0f, 0f, 1f, 1f), glow.GetColor("_RimColor"));
                Assert.Equal(new Color(1f, 0.5f, 0f, 1f), glow.GetColor("_TexMoveTint"));
                Assert.Equal(0f, glow.GetFloat("_AllPower"), 3);
                // the statue crumbles so that its 0.5 s clip ends with the skill's 1.5 s
                Assert.True(statue.GetCurrentAnimatorStateInfo(0).IsName("crumble"));

                // at 1.5 s it goes: his body back to level 0, the box effect reset, the streak stopped, the shards fly and are gone 0.5 s later
                Assert.True(game.RunUntil(() => !crystal.gameObject.activeSelf, 5), "the crystal skin ends");
                // Black with no power at despawn is level 0 of his rim settings.
                Assert.Equal(new Color(0f, 0f, 0f, 1f), rimAtEnd);
                Assert.Equal(0f, powerAtEnd);
                Assert.False(glint.activeSelf);
                Assert.True(dust.enableEmission);
                Assert.False(streak.Emit);
                // The shards are looked up afresh on each call, so the result turns null once they
                // are destroyed.
                System.Func<EffectAutoDespawn> shards = () => System.Linq.Enumerable.FirstOrDefault(Object.FindObjectsOfType<EffectAutoDespawn>(), e => e.name == "Effect_Golem_Shards");
                Assert.NotNull(shards());
                AssertWithin(crystal.transform.position, shards().transform.position, 0.001f);
                float end = Time.time;
                Assert.True(game.RunUntil(() => shards() == null, 5), "the shards vanish");
                // 0.5 s of life, plus up to a frame either way.
                Assert.InRange(Time.time - end, 0.45f, 0.6f);
            }
        }

        [Fact]
        public void Screen_skills_the_golem_s_footsteps_sound_and_his_earthquake_shakes_the_camera_flashes_the_screen_red_sends_a_shock_wave_and_zooms_in_and_out()
        {
            using (var game = new Game())
            {
                StartGolemLevel(game, out Hero knight, out Enemy golem);
                Camera cam = Camera.main;
                // The field of view must come back exactly to this after the zoom.
                float fov = cam.fieldOfView;
                AudioSource voice = golem.GetComponent<AudioSource>();
                CharacterSkillSlot slot = golem.characterSkill.skillSlots[4];

                // hurt by the knight, he runs at him: his heavy steps are heard
                bool ran = false;
                // Run is recorded on any frame before the first step sound, because the state can
                // change between checks.
                Assert.True(game.RunUntil(() =>
                {
                    ran |= golem.characterState.IsCurrentState(CharacterFSM.State.Run);
                    return voice.oneShots.Count > 0;
                }, 5), "his steps");
                Assert.True(ran);
                Assert.All(voice.oneShots, c => Assert.Equal("Golem_Step", c.name));

                // Skill_Colossus_5: he stamps (a footstep in the cast, heard), then the quake comes
                SkillBase quake = null;
                Vector3 wave = Vector3.zero;
                // The viewport point is taken at spawn, before the shake moves the camera.
                golem.characterSkill.OnSkillSpawned += sb =>
                {
                    if (quake == null && sb.name == "Skill_Colossus_5")
                    {
                        quake = sb;
                        // where the main camera of the moment (the skill asks it too) shows the quake
                        wave = Camera.main.WorldToViewportPoint(sb.transform.position);
                    }
                };
                // The count is reset every frame, so a stamp must be a step newly added while he
                // is in his Skill state.
                int heard = voice.oneShots.Count;
                bool stamped = false;
                Assert.True(game.RunUntil(() =>
                {
                    if (quake == null && slot.Useable && !golem.characterState.IsCurrentState(CharacterFSM.State.Skill))
                    {
                        golem.characterAttack.AttackTarget(knight);
                        golem.characterSkill.UseSkill(4, knight.transform.position, true);
                    }
                    if (voice.oneShots.Count > heard && golem.characterState.IsCurrentState(CharacterFSM.State.Skill)
                        && voice.oneShots[voice.oneShots.Count - 1].name == "Golem_Step")
                        stamped = true;
                    heard = voice.oneShots.Count;
                    return quake != null;
                }, 10), "the earthquake");
                Assert.True(stamped, "a footstep in the cast");
                float cast = Time.time;

                // a shock wave from where the quake is on the screen, for 1 s
                Assert.Contains(MFExplosionPostFX.ins.waveCenters, c => Vector2.Distance(c, wave) < 0.05f);
                // the screen is tinted toward red for 0.5 s, a shock ring spreads to twice the screen in 0.5 s
                var tint = OBROBEXScreenColorMultiHolder.ins;
                Assert.True(tint.enabled && tint.multiEffectCom.enabled);
                Assert.True(OBROBEXScreenExplore.ins.enabled);
                Assert.NotNull(cam.GetComponent<ThinksquirrelSoftware.Utilities.CameraShake>());
                // Red is read as the lowest green the tint reaches, starting from 1.
                float reddest = 1f, ring = 0f, zoom = fov, shake = 0f, shakeLater = 0f, still = 0f;
                Vector3 at = cam.transform.position;
                Assert.True(game.RunUntil(() =>
                {
                    // Camera movement is measured per frame. The windows are the first shake
                    // (0–0.3 s), the second (0.55–0.9 s) and rest (after 1.2 s). The gaps skip the
                    // changeovers.
                    float moved = Vector3.Distance(at, cam.transform.position);
                    at = cam.transform.position;
                    float t = Time.time - cast;
                    if (t < 0.3f) shake = Mathf.Max(shake, moved);
                    else if (t > 0.55f && t < 0.9f) shakeLater = Mathf.Max(shakeLater, moved);
                    else if (t > 1.2f) still = Mathf.Max(still, moved);
                    if (tint.multiEffectCom.enabled) reddest = Mathf.Min(reddest, tint.multiEffectCom.color.g);
                    ring = Mathf.Max(ring, OBROBEXScreenExplore.ins.range);
                    zoom = Mathf.Min(zoom, cam.fieldOfView);
                    // Here both 0.5 s effects are over, and the ring's range is back to 0.
                    if (t > 0.65f && t < 0.75f)
                    {
                        Assert.False(tint.enabled || tint.multiEffectCom.enabled);
                        Assert.False(OBROBEXScreenExplore.ins.enabled);
                        Assert.Equal(0f, OBROBEXScreenExplore.ins.range);
                    }
                    return t >= 1.5f;
                }, 10));
                Assert.InRange(reddest, 0.2f, 0.35f);
                // The ring reaches twice the screen. Sampling can stop a little short.
                Assert.InRange(ring, 1.7f, 2f);
                // the view zooms to 40 degrees and back in 1 s
                Assert.InRange(zoom, 40f, 41f);
                Assert.Equal(fov, cam.fieldOfView);
                // the camera shakes at once and again 0.5 s later, then rests
                Assert.True(shake > 0.05f, "shakes: " + shake);
                Assert.True(shakeLater > 0.05f, "shakes again: " + shakeLater);
                Assert.True(still < 0.02f, "rests: " + still);
                // The 1 s shock wave has left no centres behind.
                Assert.Empty(MFExplosionPostFX.ins.waveCenters);
                Assert.False(golem.characterState.IsCurrentState(CharacterFSM.State.Skill), "the cast is over");
            }
        }
    }
}
