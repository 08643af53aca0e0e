using System.Linq;
using System.Text.Json.Nodes;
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
        /// A floating buff text shows this label.
        /// </summary>
        private static bool Shows(string label) =>
            Object.FindObjectsOfType<HUDText>().Any(hud => hud.gameObject.activeInHierarchy && hud.GetComponentInChildren<UILabel>().text == label);

        /// <summary>
        /// Level 2-7, the stone gallery (the levels before it cleared): the team against the golem (as StartDuelLevel, for any team).
        /// </summary>
        private static void StartGolemLevel(Game game, out Hero knight, out Enemy golem, params (int id, int rating)[] team)
        {
            // Team order sets the hero order, so the first (id, rating) pair becomes
            // Hero.heros[0]. Auto casting is turned off so that only the skills the test casts are
            // used.
            StartClearedLevel(game, 207, team);
            // the heroes cast only what the test casts
            if (GameManager.ins.AutoUseSkill)
                UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
            knight = Hero.heros[0];
            golem = Enemy.enemies[0];
        }

        /// <summary>
        /// Cast, unless the unit's own AI cast that skill a moment ago.
        /// </summary>
        private static void CastUnlessJustCast(Game game, CharacterCom caster, int slot, CharacterCom target)
        {
            // currentCD counts down from CD. At or above CD - 0.5 the skill went off under 0.5 s
            // ago. With CD 10, a currentCD of 9.7 means it was cast 0.3 s ago, so it is skipped; a
            // ready skill at 0 is cast.
            CharacterSkillSlot skill = caster.characterSkill.skillSlots[slot];
            if (skill.currentCD < skill.CD - 0.5f)
                Cast(game, caster, slot, target);
        }

        [Fact]
        public void Armour_and_immunity_skills_the_golem_s_stone_armour_and_spell_ward_blunt_blows_and_his_stone_shot_and_corrosion_strike_the_knight()
        {
            using (var game = new Game())
            {
                // the knight alone (his charge not yet learnt) against the golem
                StartGolemLevel(game, out Hero knight, out Enemy golem, (1001, 1));
                CharacterHealth health = golem.characterHealth;
                CharacterBuff buff = golem.characterBuff;

                // Skill_Golem_5 (passive): +50% magic armour, 10 less armour, physics damage 20% less and then 2 less
                Assert.Equal(health.originMagicArmor * 1.5f, health.MagicArmor, 2);
                Assert.Equal(health.originPhysicsArmor - 10f, health.PhysicsArmor, 2);
                // A value of 20 means physics damage is cut by 20%, and reduceDamage then takes a
                // flat 2 off.
                Assert.Equal(20f, buff.buffImmunityPhysics.value);
                Assert.Equal(2f, buff.buffImmunityPhysics.reduceDamage);

                // his skills come ready together and he casts them (or his own AI does, at the same moment)
                Cast(game, golem, 0, knight);
                // The knight's armours are read before slots 2 and 1, so they are the baseline for
                // the armour loss checked below.
                float magicArmor = knight.characterHealth.MagicArmor, armor = knight.characterHealth.PhysicsArmor;
                foreach (int slot in new[] { 2, 1 })
                    CastUnlessJustCast(game, golem, slot, knight);
                // HurtsBy and the hurt handler are set up before slot 3, so both stone shot hits
                // are caught.
                var hurts = HurtsBy(golem, knight);
                var struck = new System.Collections.Generic.List<Vector3>();
                Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, sufferer, damage, critical, magic, direct, args) =>
                {
                    // This records where the hit shows on the knight: his position raised 1.2. The
                    // hit effects are matched against it below.
                    if (sufferer.gameObject == knight.gameObject) struck.Add(knight.transform.position + Vector3.up * 1.2f);
                };
                // The expected damage is worked out after the armour loss has landed on the
                // knight, because CalcDamage reads his current armour.
                float shot = GameFormula.CalcDamage(golem, 1f, 30f, knight), chips = GameFormula.CalcDamage(golem, 1f, 10f, knight);
                CastUnlessJustCast(game, golem, 3, knight);

                // Skill_Golem_1: for 5 s both armours +20% and 10 more, physics damage 50% less and then 5 less
                Assert.True(game.RunUntil(() => buff.buffChangeMagicDefense.overlayInfos.Count == 2, 2), "stone armour");
                // Percentages of the origin value add rather than multiply. The passive's 50% and
                // the stone armour's 20% give 1.7, plus the flat 10.
                Assert.Equal(health.originMagicArmor * 1.7f + 10f, health.MagicArmor, 2);
                // For physics armour the passive takes 10 and the stone armour adds 10, so only
                // the 20% is left: origin × 1.2.
                Assert.Equal(health.originPhysicsArmor * 1.2f, health.PhysicsArmor, 2);
                Assert.True(Shows("魔抗提升") && Shows("护甲提升") && Shows("物理减伤"));
                float hp = health.HP;
                health.Damage(100f, false, false, knight);
                // 100 is halved to 50, then 5 comes off, leaving 45. The passive's 20% and 2 are
                // not added on top of this.
                Assert.Equal(hp - 45f, health.HP, 2);

                // Skill_Golem_3: 2 s immune to magic, magic damage 30% less for 5 s
                Assert.Equal(100f, buff.buffImmunityMagic.value);
                Assert.True(Shows("魔法免疫") && Shows("魔法减伤"));
                hp = health.HP;
                health.Damage(100f, true, false, knight);
                // While the immunity is 100, magic damage leaves HP unchanged.
                Assert.Equal(hp, health.HP);

                // Skill_Golem_2: for 5 s the knight's magic armour and armour 10% less and 5 less
                Assert.Equal(magicArmor - knight.characterHealth.originMagicArmor * 0.1f - 5f, knight.characterHealth.MagicArmor, 2);
                Assert.Equal(armor - knight.characterHealth.originPhysicsArmor * 0.1f - 5f, knight.characterHealth.PhysicsArmor, 2);
                Assert.True(Shows("魔抗下降") && Shows("护甲下降"));

                // Skill_Golem_4: a stone shot, 30 power at the knight (the hit shown on him) and its chips 10 more (shown where it hits)
                Assert.True(game.RunUntil(() => hurts.Exists(d => Mathf.Abs(d - shot) < 0.01f) && hurts.Exists(d => Mathf.Abs(d - chips) < 0.01f), 3), "the shot hits");
                var hits = Object.FindObjectsOfType<EffectAutoDespawn>().Where(e => e.gameObject.activeInHierarchy && e.name.StartsWith("Hit_Golem")).ToList();
                // Exactly two hit effects are expected. One sits on a recorded knight position,
                // and the other, from the chips, does not.
                Assert.Equal(2, hits.Count);
                Assert.Contains(hits, e => struck.Exists(p => Vector3.Distance(p, e.transform.position) < 0.001f));
                Assert.Contains(hits, e => !struck.Exists(p => Vector3.Distance(p, e.transform.position) < 0.001f));

                // The immunity drops from 100 to 30 and does not go to 0: the 30% ward outlasts
                // the 2 s immunity.
                Assert.True(game.RunUntil(() => buff.buffImmunityMagic.value == 30f, 3), "the immunity wears off, the ward stays");
                hp = health.HP;
                health.Damage(100f, true, false, knight);
                // 100 magic damage less 30% is 70.
                Assert.Equal(hp - 70f, health.HP, 2);
                // Only the passive's overlay is left and the knight's debuff has gone, about 5 s
                // after the casts.
                Assert.True(game.RunUntil(() => buff.buffChangeMagicDefense.overlayInfos.Count == 1 && !knight.characterBuff.buffChangeMagicDefense.isAffect, 4), "all wear off");
                Assert.Equal(health.originMagicArmor * 1.5f, health.MagicArmor, 2);
                Assert.Equal(20f, buff.buffImmunityPhysics.value);
                Assert.Equal(magicArmor, knight.characterHealth.MagicArmor, 2);
                Assert.Equal(armor, knight.characterHealth.PhysicsArmor, 2);

                // his passive leaves him when he falls
                health.Damage(health.HP, false, false, knight, true);
                Assert.False(health.isAlive);
                // Dying removes the passive's overlay and its physics cut as well.
                Assert.Empty(buff.buffChangeMagicDefense.overlayInfos);
                Assert.Equal(0f, buff.buffImmunityPhysics.value);
            }
        }

        [Fact]
        public void Halo_skills_the_warden_s_aura_shields_every_hero_for_a_while_and_his_dread_aura_weakens_every_enemy_even_those_who_come_later()
        {
            using (var game = new Game())
            {
                // The knight is heros[0] and the warden heros[1].
                SetTeam(game, (1001, 1), (1122, 1));
                StartChapterTwoLevel(game, 204);
                if (GameManager.ins.AutoUseSkill)
                    UICamera.Notify(game.Find(Play + "Auto"), "OnClick", null);
                Hero knight = Hero.heros[0], warden = Hero.heros[1];

                // Skill_Warden_3 (passive): immune to magic and physics damage, 5 less magic armour
                Assert.Equal(100f, warden.characterBuff.buffImmunityMagic.value);
                Assert.Equal(100f, warden.characterBuff.buffImmunityPhysics.value);
                Assert.Equal(warden.characterHealth.originMagicArmor - 5f, warden.characterHealth.MagicArmor, 2);
                Assert.True(Shows("魔法免疫") && Shows("物理免疫"));

                // Skill_Warden_2 (passive): every enemy, the troll too who comes after it, has 8 less armour and magic armour and 10% less life and physics power
                Enemy troll = Enemy.enemies[0];
                CharacterHealth trollHealth = troll.characterHealth;
                Assert.Equal(trollHealth.originPhysicsArmor - 8f, trollHealth.PhysicsArmor, 2);
                Assert.Equal(trollHealth.originMagicArmor - 8f, trollHealth.MagicArmor, 2);
                Assert.Equal(trollHealth.originHPMax * 0.9f, trollHealth.HPMax, 2);
                Assert.Equal(troll.characterAttack.originPhysicsPower * 0.9f, troll.characterAttack.physicsPower, 2);

                // Skill_Warden_1: for 3 s every hero gets +20% and 10 more armour and magic armour, +10% life and magic power,
                // magic damage halved and no physics damage
                var heroes = new[] { knight, warden };
                // The baseline is taken after the passives, so the deltas measure only
                // Skill_Warden_1. The indices are: 0 physics armour, 1 magic armour, 2 HPMax, 3
                // magic power.
                var before = heroes.Select(h => new[] { h.characterHealth.PhysicsArmor, h.characterHealth.MagicArmor, h.characterHealth.HPMax, h.characterAttack.magicPower }).ToArray();
                Cast(game, warden, 0, troll);
                // The knight's physics immunity turning on is the sign that the aura has reached
                // him.
                Assert.True(game.RunUntil(() => knight.characterBuff.buffImmunityPhysics.isAffect, 5), "the aura");
                // The time is taken once the aura is seen, to check below how long it lasts.
                float cast = Time.time;
                for (int i = 0; i < 2; i++)
                {
                    CharacterHealth health = heroes[i].characterHealth;
                    Assert.Equal(before[i][0] + health.originPhysicsArmor * 0.2f + 10f, health.PhysicsArmor, 2);
                    Assert.Equal(before[i][1] + health.originMagicArmor * 0.2f + 10f, health.MagicArmor, 2);
                    Assert.Equal(before[i][2] + health.originHPMax * 0.1f, health.HPMax, 2);
                    Assert.Equal(before[i][3] + heroes[i].characterAttack.originMagicPower * 0.1f, heroes[i].characterAttack.magicPower, 2);
                    // The warden already has 100 from his passive, so this check only proves
                    // something for the knight.
                    Assert.Equal(100f, heroes[i].characterBuff.buffImmunityPhysics.value);
                }
                // This is checked on the knight only, since the warden's magic immunity is 100
                // from his passive.
                Assert.Equal(50f, knight.characterBuff.buffImmunityMagic.value);
                float hp = knight.characterHealth.HP;
                knight.characterHealth.Damage(100f, false, false, troll);
                Assert.Equal(hp, knight.characterHealth.HP);

                Assert.True(game.RunUntil(() => !knight.characterBuff.buffImmunityPhysics.isAffect, 4), "the aura fades");
                // A margin under the 3 s allows for frame steps and the wait in the aura check.
                Assert.True(Time.time - cast > 2.5f);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(before[i][0], heroes[i].characterHealth.PhysicsArmor, 2);
                    Assert.Equal(before[i][1], heroes[i].characterHealth.MagicArmor, 2);
                    Assert.Equal(before[i][2], heroes[i].characterHealth.HPMax, 2);
                    Assert.Equal(before[i][3], heroes[i].characterAttack.magicPower, 2);
                }
                // The knight has no magic immunity of his own, so the aura's 50 must be gone
                // entirely.
                Assert.False(knight.characterBuff.buffImmunityMagic.isAffect);

                // when the warden falls his dread aura leaves the enemies
                warden.characterHealth.Damage(100000f, false, false, troll, true);
                Assert.Equal(trollHealth.originPhysicsArmor, trollHealth.PhysicsArmor, 2);
                Assert.Equal(trollHealth.originMagicArmor, trollHealth.MagicArmor, 2);
                Assert.Equal(trollHealth.originHPMax, trollHealth.HPMax, 2);
                Assert.Equal(troll.characterAttack.originPhysicsPower, troll.characterAttack.physicsPower, 2);
            }
        }

        [Fact]
        public void Artifact_skill_the_artifact_button_strikes_the_nearest_enemy_stuns_him_when_not_outnumbered_shields_and_heals_the_hero_and_finishes_off_the_weak()
        {
            using (var game = new Game())
            {
                // the bronze sword (level 1), its main skill the golem's heart
                lock (game.Server.State.Sync)
                {
                    // The server state is shared with the server's thread, so it is edited only
                    // under Sync.
                    var player = game.Server.State.Players["10001"];
                    var relic = JsonNode.Parse("{\"ID\":1,\"Index\":0,\"Level\":1,\"Exp\":0,\"MainSkill\":12221,\"Skill\":[1,2,3]}");
                    // A JsonNode can have only one parent, so the list holds a deep clone and the
                    // equipped slot holds the original.
                    player["Artifacts"] = new JsonArray(relic.DeepClone());
                    player["Player"]["Artifact"] = relic;
                }
                // the knight and the ranger against the golem
                StartGolemLevel(game, out Hero knight, out Enemy golem, (1001, 1), (1002, 1));
                Hero ranger = Hero.heros[1];
                // The expected values below are all derived from the stats of this artifact.
                PrimaryAttr attr = Client.Game.GetAllyArtifact(knight.characterState.union).Attr;

                GameObject button = game.Find(Play + "Artifact");
                Assert.True(button.activeInHierarchy);
                CharacterSkillSlot relicSkill = button.GetComponent<SkillButton>().skillInfo;
                Assert.True(game.RunUntil(() => relicSkill.currentCD <= 0f, 5), "the artifact is ready");
                var hurts = HurtsBy(knight, golem);
                var cures = new System.Collections.Generic.List<float>();
                knight.characterHealth.doCure += (power, curer) => cures.Add(power);
                // The knight is wounded first so he is below full life when the heal comes.
                knight.characterHealth.Damage(300f, false, false, golem, true);
                // Magic armour is taken before the cast, as the base for the armour rise.
                float magicArmor = knight.characterHealth.MagicArmor;

                // the skill at level 1: 20 + the artifact's physics attack and 30 + its magic attack to the nearest enemy,
                // 50 + half its life back to the hero, 1 s immune to all damage, then for 3 s 30% less damage and a tenth of its
                // physics attack less, magic armour up by half its armours; no stun: two heroes against one enemy
                UICamera.Notify(button, "OnPress", true);
                UICamera.Notify(button, "OnPress", false);
                // The physics and magic hits arrive as separate damages: 20 + PAttack and 30 +
                // MAttack.
                Assert.Contains(hurts, d => Mathf.Abs(d - (20f + attr.PAttack)) < 0.01f);
                Assert.Contains(hurts, d => Mathf.Abs(d - (30f + attr.MAttack)) < 0.01f);
                // Two living heroes against one enemy means no stun.
                Assert.False(golem.characterBuff.buffFaint.isAffect);
                // the hit shown on the golem and where the skill stands, at the knight
                var hits = Object.FindObjectsOfType<EffectAutoDespawn>().Where(e => e.gameObject.activeInHierarchy && e.name.StartsWith("Hit_Golem")).ToList();
                // The effect positions are the unit positions raised 1.2.
                Assert.Contains(hits, e => Vector3.Distance(e.transform.position, golem.transform.position + Vector3.up * 1.2f) < 0.001f);
                Assert.Contains(hits, e => Vector3.Distance(e.transform.position, knight.transform.position + Vector3.up * 1.2f) < 0.001f);
                // The heal is 50 plus half the artifact's Life.
                Assert.Contains(cures, p => Mathf.Abs(p - (50f + attr.Life * 0.5f)) < 0.01f);
                Assert.Equal(100f, knight.characterBuff.buffImmunityPhysics.value);
                // The flat cut is a tenth of PAttack, compared to 3 decimals.
                Assert.Equal(attr.PAttack * 0.1f, knight.characterBuff.buffImmunityPhysics.reduceDamage, 3);
                Assert.Equal(100f, knight.characterBuff.buffImmunityMagic.value);
                // Magic armour rises by half the sum of both of the artifact's armours.
                Assert.Equal(magicArmor + (attr.PArmor + attr.MArmor) * 0.5f, knight.characterHealth.MagicArmor, 2);
                Assert.True(new[] { "完全免疫", "减少伤害", "魔法免疫", "魔法减伤", "物理免疫", "物理减伤", "魔法护甲提升" }.All(Shows));
                Assert.True(relicSkill.currentCD > 0f);
                // After 0.1 s the button stops taking presses while on cooldown.
                game.RunUntil(() => false, 0.1f);
                Assert.False(button.GetComponent<BoxCollider>().enabled);
                // After the 1 s full immunity, both immunities settle at the lasting 30% cut.
                Assert.True(game.RunUntil(() => knight.characterBuff.buffImmunityMagic.value == 30f && knight.characterBuff.buffImmunityPhysics.value == 30f, 2), "the full immunity wears off");

                // the ranger falls: one against one now; the golem at a quarter of his life is stunned and finished off
                ranger.characterHealth.Damage(100000f, false, false, golem, true);
                CharacterHealth health = golem.characterHealth;
                // This brings the golem to exactly a quarter of HPMax, the level at which the
                // skill finishes him.
                health.Damage(health.HP - health.HPMax * 0.25f, false, false, knight, true);
                Assert.True(game.RunUntil(() => relicSkill.currentCD <= 0f, 5), "the artifact is ready again");
                UICamera.Notify(button, "OnPress", true);
                Assert.True(Shows("晕眩"));
                Assert.False(health.isAlive);
                // The golem was the level's enemy, so his death ends it in victory.
                Assert.True(game.RunUntil(() => MainNGUIController.Instance.CurrentMenuType == MenuType.Victory, 10), "victory");
            }
        }
    }
}
