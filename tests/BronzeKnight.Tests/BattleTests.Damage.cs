/*
 * Drives real battles through the Game harness and checks skill numbers against GameFormula. Each
 * test starts a level, either through StartQueenLevel or through the world boss menus, and casts
 * skills with Cast. It records blows through HurtsBy or through its own onCharacterHurt handlers.
 * Expected damage is recomputed with the game's own formula and compared within 0.01. Handlers
 * added to the GameEvent singleton stay attached for the rest of the test, so each one filters by
 * attacker and sufferer game objects.
 */
using System.Collections.Generic;
using System.Linq;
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
        /// Level 2-9, the mirror lake (the levels before it cleared): the given heroes against the mirror queen, at full life.
        /// </summary>
        private static Enemy StartQueenLevel(Game game, params (int id, int rating)[] team)
        {
            StartClearedLevel(game, 209, team);
            // Clicking Auto toggles it, so the check only turns auto-skill off when it is on. This
            // leaves every cast to the test's own Cast calls and keeps the skill order and
            // expected numbers fixed.
            if (GameManager.ins.AutoUseSkill)
                UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
            // The tests take the level's first enemy as the queen.
            return Enemy.enemies[0];
        }

        /// <summary>
        /// True if any value lies within 0.01 of the expected one. For example, values {59.996, 12}
        /// against 60 give true. Searching whole lists is needed because the count and order of
        /// hits vary with frames.
        /// </summary>
        private static bool Near(IEnumerable<float> values, float expected) => values.Any(d => Mathf.Abs(d - expected) < 0.01f);

        [Fact]
        public void Damage_skills_the_queen_s_mirror_dance_adds_to_her_blows_her_mirror_blade_strikes_three_times_and_the_elf_s_dance_makes_each_blow_harder()
        {
            using (var game = new Game())
            {
                Enemy queen = StartQueenLevel(game, (1142, 1));
                Hero elf = Hero.heros[0];
                // Waiting up to 10 s for her Attack state makes sure she is fighting before her
                // hurts on the elf are collected.
                Assert.True(game.RunUntil(() => queen.characterState.IsCurrentState(CharacterFSM.State.Attack), 10), "the queen fights the elf");
                var hurts = HurtsBy(queen, elf);

                // Skill_Queen_1: for 4 s her blows are mirror blades, 50 more than her plain power (0)
                CharacterAttackSlot blow = queen.characterAttack.AttackSlots[0];
                Cast(game, queen, 0, elf);
                // The slot's skill object is already swapped right after the cast, so the check
                // needs no wait.
                Assert.Equal("Attack_Queen", blow.skillObject.name);
                // The blade is her plain physics damage (0 base power) plus a flat 50. For
                // example, a plain 37.2 gives 87.2.
                float blade = GameFormula.CalcDamage(queen, queen.characterAttack.physicsEarning, 0f, elf) + 50f;
                Assert.True(game.RunUntil(() => Near(hurts, blade), 4), "a mirror blade");
                // Attack_Troll is her usual attack object, so the swap must end within 4 s.
                Assert.True(game.RunUntil(() => blow.skillObject.name == "Attack_Troll", 4), "her own blows again");

                // Skill_Queen_4: 30 power at 1.0 magic earning and 20 more, 50% of the power as extra damage, and the power again, 10% more at each strike she has dealt
                float strike = GameFormula.CalcDamage(queen, 1f, 30f, elf, true);
                Cast(game, queen, 3, elf);
                // The exponent is her current DamageGrow count minus one. For example, a count of
                // 3 gives strike × 1.1² = 1.21 × strike. It is a lambda so each poll reads the
                // live count.
                System.Func<float> grownStrike = () => strike * Mathf.Pow(1.1f, queen.characterState.GetCustomValue<int>("DamageGrow", 0) - 1);
                // All three parts must appear: the strike plus 20, half the strike, and the grown
                // strike.
                Assert.True(game.RunUntil(() => Near(hurts, strike + 20f) && Near(hurts, strike * 0.5f) && Near(hurts, grownStrike()), 3), "struck three times");

                // a scripted battle (GameLuaInterface.OpenEnemyDirectDamage) makes her blade and its growing strike take 2% of the target's life instead
                GameLuaInterface.OpenEnemyDirectDamage(0, 0.02f);
                // The count and the list length are taken first, so the checks below see only the
                // second cast.
                int strikes = queen.characterState.GetCustomValue<int>("DamageGrow", 0), from = hurts.Count;
                Cast(game, queen, 3, elf);
                // A rise in the count together with a half-strike marks the second cast as landed;
                // the half share still follows from power.
                Assert.True(game.RunUntil(() => queen.characterState.GetCustomValue<int>("DamageGrow", 0) > strikes && Near(hurts.Skip(from), strike * 0.5f), 4), "struck again");
                // The 2% share of the elf's max life replaces the +20 blade. For example, 1500 max
                // life gives 30.
                Assert.True(Near(hurts.Skip(from), elf.characterHealth.HPMax * 0.02f));
                Assert.False(Near(hurts.Skip(from), strike + 20f));
                // Sets the queen's DirectDamage back to false before the elf's part begins.
                queen.characterAttack.DirectDamage = false;

                // Skill_Elf_2: for 5 s each of his blows (his power at 1.0 earning) is 20% harder than the one before, without bounds outside boss fights
                var grows = new List<(float damage, int count)>();
                // Keeps only the elf's non-direct blows on the queen, each paired with his
                // DamageGrow count at that moment. A critical blow is divided by 1.5 to get its
                // plain value back.
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    if (murderer.gameObject == elf.gameObject && sufferer.gameObject == queen.gameObject && !direct)
                        grows.Add((critical ? damage / 1.5f : damage, elf.characterState.GetCustomValue<int>("DamageGrow", 0)));
                };
                CharacterAttackSlot elfBlow = elf.characterAttack.AttackSlots[0];
                Cast(game, elf, 1, queen);
                Assert.Equal("Attack_Elf", elfBlow.skillObject.name);
                float plain = GameFormula.CalcDamage(elf, elf.characterAttack.physicsEarning, 0f, queen);
                // A blow counts as grown when its count is positive and it matches plain ×
                // 1.2^(count−1). Count 1 is plain; count 3 is 1.44 × plain.
                System.Func<(float damage, int count), bool> grown = g => g.count > 0 && Mathf.Abs(g.damage - plain * Mathf.Pow(1.2f, g.count - 1)) < 0.01f;
                // Three distinct counts among matching blows prove growth over at least three
                // blows.
                Assert.True(game.RunUntil(() => grows.Where(grown).Select(g => g.count).Distinct().Count() >= 3, 5), "three ever harder blows");
                // A matching blow above 10 shows there is no cap outside a boss fight, unlike in
                // the world boss test.
                Assert.Contains(grows, g => grown(g) && g.damage > 10f);
                // Attack_Knight is his attack object again once the 5 s dance ends.
                Assert.True(game.RunUntil(() => elfBlow.skillObject.name == "Attack_Knight", 5), "his own blows again");
            }
        }

        [Fact]
        public void Revive_and_execute_skills_the_queen_grows_harder_as_she_weakens_rises_once_from_the_elf_s_execution_and_the_elf_rises_once_too()
        {
            using (var game = new Game())
            {
                Enemy queen = StartQueenLevel(game, (1142, 1));
                Hero elf = Hero.heros[0];
                CharacterHealth health = queen.characterHealth;
                // Skill slot 1 holds her stage skill; isActive tells whether any stage is up.
                CharacterSkillSlot stages = queen.characterSkill.skillSlots[1];

                // Skill_Queen_2: below 60%, 40% and 20% of her life she spawns one more stage each (+10, +20, +40 armor), and drops them as she heals
                float armor = health.originPhysicsArmor;
                Assert.Equal(armor, health.PhysicsArmor, 2);
                // Losing half her max life leaves her at 50%. That passes only the 60% mark, so
                // one stage gives +10.
                health.Damage(health.HPMax * 0.5f, false, false, elf, true);
                Assert.True(game.RunUntil(() => stages.isActive, 1), "the first stage");
                Assert.Equal(armor + 10f, health.PhysicsArmor, 2);
                // 35% more leaves her at 15%, past all three marks, so the armor rises by 10 + 20
                // + 40 = 70.
                health.Damage(health.HPMax * 0.35f, false, false, elf, true);
                // The wait uses > armor + 69 to allow for float error before the exact check.
                Assert.True(game.RunUntil(() => health.PhysicsArmor > armor + 69f, 1), "all three stages");
                Assert.Equal(armor + 70f, health.PhysicsArmor, 2);
                Assert.Contains(Object.FindObjectsOfType<SkillBase>(), s => s.gameObject.activeInHierarchy && s.name == "Skill_Queen_7");
                // Curing 60% of max life takes her from 15% to 75%, above every mark, so every
                // stage drops and her armor returns to its origin.
                health.Cure(health.HPMax * 0.6f, queen);
                Assert.True(game.RunUntil(() => !stages.isActive, 1), "healed out of every stage");
                Assert.Equal(armor, health.PhysicsArmor, 2);
                Assert.DoesNotContain(Object.FindObjectsOfType<SkillBase>(), s => s.gameObject.activeInHierarchy && s.name == "Skill_Queen_5");

                // Skill_Elf_1 executes her; Skill_Queen_3: she rises at 50% of her life + 100, immune to physics damage for 3 s
                Cast(game, elf, 0, queen);
                // Her alreadyReborn flag marks the rise; the execution itself is not watched.
                Assert.True(game.RunUntil(() => queen.characterState.GetCustomValue("alreadyReborn", false), 5), "executed and risen");
                Assert.True(health.isAlive);
                // Her life after rising is half her max life plus 100, to one decimal. For
                // example, 2000 max gives 1100.
                Assert.Equal(health.HPMax * 0.5f + 100f, health.HP, 1);
                Assert.True(health.characterBuff.buffImmunityPhysics.isAffect);
                // The rebirth particle effect must be placed at her position.
                Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.gameObject.activeInHierarchy && p.name == "Queen_Reborn" && Vector3.Distance(p.transform.position, queen.transform.position) < 0.01f);

                // the second time she falls for good, and her stages with her
                Assert.True(game.RunUntil(() => stages.isActive, 1), "in her first stage again");
                // From 50% + 100, losing 45% leaves 5% + 100 of her max life. That is below the
                // 20% mark only while 100 is less than 15% of her max life.
                health.Damage(health.HPMax * 0.45f, false, false, elf, true);
                Assert.True(game.RunUntil(() => health.PhysicsArmor > armor + 69f, 1), "all three stages again");
                // Damage equal to her current life kills her. Her set flag stops a second rise,
                // and every Skill_Queen_ object goes inactive with her.
                health.Damage(health.HP, false, false, elf, true);
                Assert.False(health.isAlive);
                Assert.DoesNotContain(Object.FindObjectsOfType<SkillBase>(), s => s.gameObject.activeInHierarchy && s.name.StartsWith("Skill_Queen_"));

                // Skill_Elf_3: the elf rises once at 30% of his life + 50, immune for 4 s
                var elfHealth = elf.characterHealth;
                // Twice his max life kills from any life. His passive turns it into a rise at 30%
                // + 50; for example, 1000 max gives 350.
                elfHealth.Damage(elfHealth.HPMax * 2f, false, false, queen, true);
                Assert.True(elfHealth.isAlive);
                Assert.Equal(elfHealth.HPMax * 0.3f + 50f, elfHealth.HP, 1);
                Assert.True(elf.characterState.GetCustomValue("alreadyReborn", false));
                Assert.True(elf.characterBuff.buffImmunityPhysics.isAffect && elf.characterBuff.buffImmunityMagic.isAffect);

                // and the second time he falls for good too
                elfHealth.Damage(elfHealth.HPMax * 2f, false, false, queen, true);
                // The same blow now kills him, since his alreadyReborn flag is already set.
                Assert.False(elfHealth.isAlive);
            }
        }

        [Fact]
        public void Damage_cap_and_reflect_skills_the_guardian_s_ward_caps_each_blow_the_mirror_sends_every_blow_back_and_the_elf_s_thorns_a_share()
        {
            using (var game = new Game())
            {
                // Hero order follows the team order: elf, guardian, mirror.
                Enemy queen = StartQueenLevel(game, (1142, 1), (1143, 1), (1144, 1));
                CharacterHealth elf = Hero.heros[0].characterHealth, guardian = Hero.heros[1].characterHealth, mirror = Hero.heros[2].characterHealth;

                // Skill_Guardian_1: for 3 s no blow takes more than 10% of his life
                Cast(game, guardian, 0, queen);
                // The ward works through the guardian's doBeforeHurt hook.
                Assert.NotNull(guardian.doBeforeHurt);
                float hp = guardian.HP;
                guardian.Damage(guardian.HPMax * 0.5f, false, false, queen, true);
                // A blow of half his max life is cut to 10%. For example, with 1000 max, a 500
                // blow takes 100.
                Assert.Equal(hp - guardian.HPMax * 0.1f, guardian.HP, 1);
                Assert.Contains(Object.FindObjectsOfType<HUDText>(), hud => hud.gameObject.activeInHierarchy && hud.GetComponentInChildren<UILabel>().text == "伤害减免");
                hp = guardian.HP;
                // A 5-point blow is under the cap and passes whole.
                guardian.Damage(5f, false, false, queen, true);
                Assert.Equal(hp - 5f, guardian.HP, 1);
                // The hook is cleared when the ward ends. After that, a 20% blow passes whole.
                Assert.True(game.RunUntil(() => guardian.doBeforeHurt == null, 4), "the ward wears off");
                hp = guardian.HP;
                guardian.Damage(guardian.HPMax * 0.2f, false, false, queen, true);
                Assert.Equal(hp - guardian.HPMax * 0.2f, guardian.HP, 1);

                // Skill_Mirror_1: the mirror takes nothing and sends 50% + 10 back
                var mirrored = HurtsBy(mirror, queen);
                hp = mirror.HP;
                // The mirror's life stays the same, and the queen takes 100 × 0.5 + 10 = 60.
                mirror.Damage(100f, false, false, queen, true);
                Assert.Equal(hp, mirror.HP);
                Assert.Equal(new[] { 60f }, mirrored);

                // Skill_Elf_4: the elf takes the blow and sends 20% + 5 back, which is not sent back again
                var thorns = HurtsBy(elf, queen);
                hp = elf.HP;
                // The elf takes the full 100, and the queen takes 100 × 0.2 + 5 = 25.
                elf.Damage(100f, false, false, queen, true);
                Assert.Equal(hp - 100f, elf.HP, 1);
                Assert.Equal(new[] { 25f }, thorns);

                // a blow sent back is not sent back again (as between two foes who both send blows back)
                var back = HurtsBy(mirror, elf);
                // Both directions between the mirror and the elf are watched, since each sends
                // blows back.
                var thornsBack = HurtsBy(elf, mirror);
                // The elf's 100 on the mirror is recorded as 0 taken. The mirror sends 60 to the
                // elf, and that blow raises no thorns.
                mirror.Damage(100f, false, false, elf, true);
                Assert.Equal(new[] { 60f }, back);
                Assert.Equal(new[] { 0f }, thornsBack); // what the mirror took, and no thorns
                hp = mirror.HP;
                // The mirror's 100 on the elf sends 25 thorns back, and the mirror does not
                // reflect them, so it loses 25.
                elf.Damage(100f, false, false, mirror, true);
                Assert.Equal(new[] { 0f, 25f }, thornsBack);
                Assert.Equal(hp - 25f, mirror.HP, 1);

                // so the mirror falls only to a blow sent back, and its skill goes with it
                elf.Damage(mirror.HPMax * 5f, false, false, mirror, true);
                Assert.False(mirror.isAlive);
                Assert.Null(mirror.doBeforeHurt);
            }
        }

        [Fact]
        public void Damage_grow_in_a_world_boss_fight_the_elf_s_ever_harder_blows_stop_at_the_cap()
        {
            using (var game = new Game())
            {
                SetTeam(game, (1142, 1));
                // The same hero id is written into the server's world boss team under the Sync
                // lock, before EnterGame reads it.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["WorldBoss"]["Team"] = new System.Text.Json.Nodes.JsonArray(1142);
                game.EnterGame();
                // the world boss opens at noon
                System.DateTime now = System.DateTime.Now;
                // Clearing the offset first makes NowTimeStamp the real time. The next line then
                // shifts the clock to 12:10 today.
                Client.System.TimeOffset = 0;
                Client.System.TimeOffset = new System.DateTime(now.Year, now.Month, now.Day, 12, 10, 0).ToTimeStamp() - Client.System.NowTimeStamp;
                // The test waits for the main layer and for loading to finish before tapping.
                Assert.True(game.RunUntil(() => LayerManager.ins != null && !LoadingBar.instance.gameObject.activeInHierarchy));
                Game.Tap("WorldBoss");
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossBoard")));
                Launcher.Press("UI/Menu/WorldBossBoard/EnterButton");
                // A non-empty start button label marks the room as loaded.
                Assert.True(game.RunUntil(() => Launcher.IsShown("UI/Menu/WorldBossInfoBoard") && game.Text("UI/Menu/WorldBossInfoBoard/StartButton/Label") != ""), "room");
                Launcher.Press("UI/Menu/WorldBossInfoBoard/StartButton");
                // Up to 20 s is allowed for the fake world boss mode to have its boss and the
                // first hero.
                Assert.True(game.RunUntil(() => GameModeFakeWorldBoss.Ins != null && GameModeFakeWorldBoss.Ins.Boss != null && Hero.heros[0] != null, 20), "fight");
                Hero elf = Hero.heros[0];
                CharacterCom boss = GameModeFakeWorldBoss.Ins.Boss;

                // Skill_Elf_2: each blow 20% harder than the one before (each counted on him), but in a boss fight none above 10
                var grows = new List<(float damage, int count)>();
                // counted starts at the elf's current count, so only blows that change it are
                // kept.
                int counted = elf.characterState.GetCustomValue<int>("DamageGrow", 0);
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    int count = elf.characterState.GetCustomValue<int>("DamageGrow", 0);
                    // A blow is kept only when the elf hits the boss and the count differs from
                    // the last kept one. The assignment inside the tuple updates counted.
                    if (murderer.gameObject == elf.gameObject && sufferer.gameObject == boss.gameObject && count != counted)
                        grows.Add((critical ? damage / 1.5f : damage, counted = count));
                };
                CharacterAttackSlot elfBlow = elf.characterAttack.AttackSlots[0];
                Cast(game, elf, 1, boss);
                Assert.Equal("Attack_Elf", elfBlow.skillObject.name);
                float plain = GameFormula.CalcDamage(elf, elf.characterAttack.physicsEarning, 0f, boss);
                // A plain blow above 10 is needed, or the cap would not show.
                Assert.True(plain > 10f, "a plain blow is above the cap: " + plain);
                Assert.True(game.RunUntil(() => grows.Count(g => g.count > 1) >= 2, 5), "ever harder blows");
                // Every grown blow must be 10 to two decimals. For example, a plain 12 at count 2
                // would be 14.4 without the cap.
                Assert.All(grows.Where(g => g.count > 1), g => Assert.Equal(10f, g.damage, 2));
            }
        }
    }
}

