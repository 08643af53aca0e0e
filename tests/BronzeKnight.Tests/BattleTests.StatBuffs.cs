/*
 * Checks stat-changing skills and buffs in battle: timed buffs a skill puts on its caster or on
 * nearby heroes, passive stats that last while a unit lives, attribute skills that scale a unit's
 * stats, and a player buff written into the server state before entering the game. Each test
 * builds a Game in a using block, starts a level, snapshots stats, casts or kills, lets play run
 * through RunUntil, and compares the live stats to the snapshots. StartDrummerLevel hands level
 * 206 to StartDuelLevel. HudShows scans the floating HUD texts for a label.
 */
using Game;
using UnityEngine;
using Xunit;

namespace BronzeKnight.Tests
{
    public partial class BattleTests
    {
        /// <summary>
        /// Level 2-6, the drummers' camp: the knight alone against the troll drummer (hurt at half his life); the seer and his apprentice come next.
        /// </summary>
        private static void StartDrummerLevel(Game game, out Hero knight, out Enemy drummer) => StartDuelLevel(game, 206, out knight, out drummer);

        /// <summary>
        /// True when any HUDText active in the hierarchy has a child UILabel with exactly this
        /// text; inactive ones are skipped, so a label that is already hidden does not count.
        /// </summary>
        private static bool HudShows(string text) =>
            System.Array.Exists(Object.FindObjectsOfType<HUDText>(), hud => hud.gameObject.activeInHierarchy && hud.GetComponentInChildren<UILabel>().text == text);

        /// <summary>
        /// The phases run in order on one drummer: buffs on himself, debuffs on the knight, their
        /// expiry, then a heal over time, and each phase relies on the one before having ended.
        /// </summary>
        [Fact]
        public void Timed_stat_buff_skills_the_drummer_s_war_drum_lifts_his_stats_his_dirge_lowers_the_knight_s_until_the_time_is_up_and_his_mending_heals_by_its_own_earning()
        {
            // The game is disposed when the block ends, also when an assert throws.
            using (var game = new Game())
            {
                StartDrummerLevel(game, out Hero knight, out Enemy drummer);
                // The components are kept so later asserts read the same objects after the casts;
                // the floats below are the pre-cast values each buff is measured against.
                CharacterAttack attack = drummer.characterAttack;
                CharacterHealth health = drummer.characterHealth;
                CharacterBuff buff = drummer.characterBuff;
                float magicPower = attack.magicPower, magicCritical = attack.magicCritical, physicsCritical = attack.physicsCritical;
                float dodge = health.dodge, recover = health.HPRecover, hpMax = health.HPMax, vampire = health.magicVampire;

                // Skill_Drummer_1: for 3 s +50% attack speed, +20 magic and physics critical, +15 dodge, +100% life regen, +200 max life, +50% magic power, +10 magic life steal
                Cast(game, drummer, 0, knight);
                // The magic critical buff marks that the war drum has landed; the other buffs are
                // then checked in the same frame.
                Assert.True(game.RunUntil(() => buff.buffMagicCritical.isAffect, 2), "drummed");
                Assert.True(buff.buffAttackSpeed.isAffect);
                // buffAttackSpeed.value holds the added amount, not the total: with an origin
                // attack speed of 1.2 it must read 0.6.
                Assert.Equal(attack.originAttackSpeed * 0.5f, buff.buffAttackSpeed.value, 2);
                Assert.Equal(magicCritical + 20f, attack.magicCritical, 2);
                Assert.Equal(physicsCritical + 20f, attack.physicsCritical, 2);
                Assert.Equal(dodge + 15f, health.dodge, 2);
                // +100% life regen adds the whole origin regen to the current one, e.g. 5 + 5 =
                // 10.
                Assert.Equal(recover + health.originHPRecover, health.HPRecover, 2);
                Assert.Equal(hpMax + 200f, health.HPMax, 2);
                // The 50% is taken from originMagicPower, not from the current value, so a passive
                // already counted in magicPower is not compounded.
                Assert.Equal(magicPower + attack.originMagicPower * 0.5f, attack.magicPower, 2);
                Assert.Equal(vampire + 10f, health.magicVampire, 2);
                // Each listed HUD label must be showing while the buffs last; the text itself
                // serves as the assertion message.
                foreach (string text in new[] { "攻速提升", "魔爆提升", "物爆提升", "闪避提升", "攻击提升" })
                    Assert.True(HudShows(text), text);

                // Skill_Drummer_2: the heroes within 8 for 3 s: -30% attack speed, -10 physics and magic critical, -10 dodge, -50% life regen, -10% max life, -20% physics power
                CharacterAttack kAttack = knight.characterAttack;
                CharacterHealth kHealth = knight.characterHealth;
                // The knight's stats are snapshotted before the dirge so each decrease is measured
                // from them.
                float kCritical = kAttack.physicsCritical, kMagicCritical = kAttack.magicCritical, kDodge = kHealth.dodge, kRecover = kHealth.HPRecover, kHpMax = kHealth.HPMax, kPower = kAttack.physicsPower;
                Cast(game, drummer, 1, knight);
                // The dodge debuff on the knight marks that the dirge has reached him.
                Assert.True(game.RunUntil(() => knight.characterBuff.buffDodge.isAffect, 5), "the dirge");
                // A negative value is a reduction: an origin attack speed of 1.0 gives -0.3.
                Assert.Equal(-kAttack.originAttackSpeed * 0.3f, knight.characterBuff.buffAttackSpeed.value, 2);
                Assert.Equal(kCritical - 10f, kAttack.physicsCritical, 2);
                Assert.Equal(kMagicCritical - 10f, kAttack.magicCritical, 2);
                Assert.Equal(kDodge - 10f, kHealth.dodge, 2);
                Assert.Equal(kRecover - kHealth.originHPRecover * 0.5f, kHealth.HPRecover, 2);
                // Max life drops by 10% of originHPMax, e.g. 200 less out of 2000; the next line
                // requires current life not to exceed the lowered maximum.
                Assert.Equal(kHpMax - kHealth.originHPMax * 0.1f, kHealth.HPMax, 2);
                Assert.True(kHealth.HP <= kHealth.HPMax);
                Assert.Equal(kPower - kAttack.originPhysicsPower * 0.2f, kAttack.physicsPower, 2);
                foreach (string text in new[] { "攻速下降", "物爆下降", "魔爆下降", "闪避下降", "攻击下降" })
                    Assert.True(HudShows(text), text);

                // the time is up: all back as they were
                Assert.True(game.RunUntil(() => !buff.buffAttackSpeed.isAffect && !knight.characterBuff.buffDodge.isAffect, 5), "worn off");
                // The regen, max life and life steal buffs must have ended as well, not only the
                // two the wait was on.
                Assert.False(buff.BuffRecover.isAffect || buff.buffMaxHp.isAffect || buff.BuffMagicVampire.isAffect);
                // Back to zero, so no leftover bonus stays in the attack speed buff.
                Assert.Equal(0f, buff.buffAttackSpeed.value);
                Assert.Equal(magicCritical, attack.magicCritical, 2);
                Assert.Equal(physicsCritical, attack.physicsCritical, 2);
                Assert.Equal(dodge, health.dodge, 2);
                Assert.Equal(recover, health.HPRecover, 2);
                Assert.Equal(hpMax, health.HPMax, 2);
                Assert.Equal(magicPower, attack.magicPower, 2);
                Assert.Equal(vampire, health.magicVampire, 2);
                Assert.Equal(0f, knight.characterBuff.buffAttackSpeed.value);
                Assert.Equal(kCritical, kAttack.physicsCritical, 2);
                Assert.Equal(kMagicCritical, kAttack.magicCritical, 2);
                Assert.Equal(kDodge, kHealth.dodge, 2);
                Assert.Equal(kRecover, kHealth.HPRecover, 2);
                Assert.Equal(kHpMax, kHealth.HPMax, 2);
                Assert.Equal(kPower, kAttack.physicsPower, 2);

                // Skill_Drummer_3: 50 + 2.0 x his magic power back to him every second for 3 s (the earning is the skill's own argument)
                var cures = new System.Collections.Generic.List<float>();
                // Subscribed before the cast so every tick of the mending is recorded with its
                // power.
                health.doCure += (power, curer) => cures.Add(power);
                // Computed after the war drum has worn off, so it uses his magic power with only
                // his passives, at 2.0 earning and a base of 50.
                float mend = GameFormula.CalcCure(drummer, 2f, 50f, drummer, true);
                Cast(game, drummer, 2, knight);
                // Two matching heals within 0.01 show that the heal repeats over its time rather
                // than landing once.
                Assert.True(game.RunUntil(() => cures.FindAll(p => Mathf.Abs(p - mend) < 0.01f).Count >= 2, 4), "mended twice");
            }
        }

        [Fact]
        public void Passive_stat_skills_the_drummer_s_frenzy_and_focus_change_his_powers_critical_and_dodge_for_as_long_as_he_lives()
        {
            using (var game = new Game())
            {
                // The drummer's passives are in force from the start, so no cast is needed before
                // checking them.
                StartDrummerLevel(game, out Hero knight, out Enemy drummer);
                CharacterAttack attack = drummer.characterAttack;
                CharacterHealth health = drummer.characterHealth;

                // Skill_Drummer_4: +30% magic power, 5 less physics power
                Assert.Equal(attack.originMagicPower * 1.3f, attack.magicPower, 2);
                // The 5 is subtracted from the origin value, e.g. an origin physics power of 40
                // must read 35.
                Assert.Equal(attack.originPhysicsPower - 5f, attack.physicsPower, 2);
                // Skill_Drummer_5: +15 magic critical, 5 less physics critical, 8 less dodge
                Assert.Equal(attack.originMagicCritical + 15f, attack.magicCritical, 2);
                Assert.Equal(attack.originPhysicsCritical - 5f, attack.physicsCritical, 2);
                // Dodge is lowered by 8 from originDodge, e.g. from 20 to 12.
                Assert.Equal(health.originDodge - 8f, health.dodge, 2);

                // they end with him
                health.Damage(100000f, false, false, knight, true);
                // The huge damage guarantees death; from here every passive change must be undone,
                // leaving each stat at its origin value.
                Assert.False(health.isAlive);
                Assert.Equal(attack.originMagicPower, attack.magicPower, 2);
                Assert.Equal(attack.originPhysicsPower, attack.physicsPower, 2);
                Assert.Equal(attack.originMagicCritical, attack.magicCritical, 2);
                Assert.Equal(attack.originPhysicsCritical, attack.physicsCritical, 2);
                Assert.Equal(health.originDodge, health.dodge, 2);
            }
        }

        /// <summary>
        /// The seer's stats are checked as ratios of his apprentice's, which come from the same
        /// hero rows without his attribute skills.
        /// </summary>
        [Fact]
        public void Attribute_skills_the_seer_s_ancestral_gifts_multiply_his_stats_over_his_apprentice_s()
        {
            using (var game = new Game())
            {
                StartDrummerLevel(game, out Hero knight, out Enemy drummer);
                drummer.characterHealth.Damage(100000f, false, false, knight, true);
                // Killing the drummer brings the next wave; the wait ends once the seer and the
                // apprentice are the two enemies.
                Assert.True(game.RunUntil(() => Enemy.enemies.Count == 2, 10), "the seer and his apprentice");
                // The two are told apart by their hero data ID; if one is missing, Find returns
                // null and the asserts below throw.
                Enemy seer = Enemy.enemies.Find(e => e.characterState.heroInfo.Data.ID == 1112);
                Enemy apprentice = Enemy.enemies.Find(e => e.characterState.heroInfo.Data.ID == 1113);

                // the same hero rows but for the seer's passive attribute skills (level 1):
                // AddAttr|AddSkillBoost 10%, AddArmor 20%, AddPAttack|AddMAttack 30%, AddLife|AddAttackRate 50%, AddPArmor|AddMArmor|AddPCritical|AddMCritical 40%, AddDodge|AddMVampirism|AddPVampirism 60%
                Assert.Equal(apprentice.characterHealth.HPMax * 1.1f * 1.5f, seer.characterHealth.HPMax, 1);
                // Physics power scales by 1.1 × 1.3 = 1.43, e.g. 100 on the apprentice gives 143
                // on the seer.
                Assert.Equal(apprentice.characterAttack.originPhysicsPower * 1.1f * 1.3f, seer.characterAttack.originPhysicsPower, 2);
                Assert.Equal(apprentice.characterAttack.originMagicPower * 1.1f * 1.3f, seer.characterAttack.originMagicPower, 2);
                // Armor takes three factors: AddAttr 1.1, AddArmor 1.2 and AddPArmor or AddMArmor
                // 1.4, 1.848 in all.
                Assert.Equal(apprentice.characterHealth.PhysicsArmor * 1.1f * 1.2f * 1.4f, seer.characterHealth.PhysicsArmor, 2);
                Assert.Equal(apprentice.characterHealth.MagicArmor * 1.1f * 1.2f * 1.4f, seer.characterHealth.MagicArmor, 2);
                // Attack speed only gets AddAttackRate's 50%, not AddAttr's 10%.
                Assert.Equal(apprentice.characterAttack.originAttackSpeed * 1.5f, seer.characterAttack.originAttackSpeed, 2);
                // the totem in their rating suit gives both 10 of each
                Assert.Equal(10f, apprentice.characterAttack.physicsCritical, 2);
                // The apprentice has only the totem's 10; the seer's 40% critical skills raise it
                // to 14, and his 60% dodge and life steal skills raise 10 to 16.
                Assert.Equal(14f, seer.characterAttack.physicsCritical, 2);
                Assert.Equal(14f, seer.characterAttack.magicCritical, 2);
                Assert.Equal(16f, seer.characterHealth.dodge, 2);
                Assert.Equal(16f, seer.characterHealth.physicsVampire, 2);
                Assert.Equal(16f, seer.characterHealth.magicVampire, 2);
                // AddSkillBoost's 10% shortens the first slot's origin cooldown to 0.9 of the
                // apprentice's, e.g. from 10 s to 9 s.
                Assert.Equal(apprentice.characterSkill.skillSlots[0].originCD * 0.9f, seer.characterSkill.skillSlots[0].originCD, 2);
            }
        }

        [Fact]
        public void Player_buffs_the_blessing_of_courage_raises_the_heroes_stats_in_battle_and_shows_its_icon_on_the_play_board()
        {
            using (var game = new Game())
            {
                SetTeam(game, (1001, 3));
                // The player's buff list is replaced under the state's Sync lock, and before
                // EnterGame, so it is in place when the game is entered.
                lock (game.Server.State.Sync)
                    game.Server.State.Players["10001"]["Buff"] = System.Text.Json.Nodes.JsonNode.Parse("[{\"ID\": 12118, \"Level\": 2}]");
                game.EnterGame();
                GameClient.HeroInfo info = GameClient.Client.Hero[1001].MyInfo;
                // BaseAttr and PlusAttr are read before the level starts; the buff is expected to
                // scale only BaseAttr.
                GameClient.PrimaryAttr baseAttr = info.BaseAttr, plusAttr = info.PlusAttr;

                PlayLevel(game, 101);
                // AddAttr at level 2: +15% of the knight's own life, attack and armor (not of his rune stones')
                Hero knight = Hero.heros[0];
                // Example: a base life of 1000 and a plus life of 300 give 1000 × 1.15 + 300 =
                // 1450.
                Assert.Equal(baseAttr.Life * 1.15f + plusAttr.Life, knight.characterHealth.originHPMax, 1);
                Assert.Equal(baseAttr.PAttack * 1.15f + plusAttr.PAttack, knight.characterAttack.originPhysicsPower, 2);
                Assert.Equal(baseAttr.MAttack * 1.15f + plusAttr.MAttack, knight.characterAttack.originMagicPower, 2);
                Assert.Equal(baseAttr.PArmor * 1.15f + plusAttr.PArmor, knight.characterHealth.originPhysicsArmor, 2);
                Assert.Equal(baseAttr.MArmor * 1.15f + plusAttr.MArmor, knight.characterHealth.originMagicArmor, 2);
                Transform buffs = game.Find(Play + "Buffs").transform;
                // The play board's Buffs container must hold an active icon whose sprite name is
                // the buff's ID with a Skill_ prefix.
                Assert.Contains(buffs.GetComponentsInChildren<UI.BuffIcon>(), icon => icon.gameObject.activeSelf && icon.imgIcon.spriteName == "Skill_12118");
            }
        }
    }
}
