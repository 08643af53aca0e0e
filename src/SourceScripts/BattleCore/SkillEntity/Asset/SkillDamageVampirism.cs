/*
 * Extends simple damage so that the user heals after a hit. The damage amount is computed the same
 * way as in the base class and applied to the target. The user is then cured by a flat VampValue
 * plus VampPct percent of that computed amount.
 */
using UnityEngine;

namespace Game
{
/// <summary>
/// 基础吸血伤害
/// </summary>
[AddComponentMenu("sgl/Skill/Damage Vampirism(吸血伤害)")]
public class SkillDamageVampirism : SkillDamageSimple
{
    public SkillArg VampPct;
    public SkillArg VampValue;

    public SkillDamageVampirism()
    {

    }

    public override void DamageObjectOnce(CharacterCom character)
    {       
        float value = 0f;
        if (skillBase.skillInfo.DirectDamagePercentage)
        {
            value = skillBase.skillInfo.user.characterAttack.DirectDamagePercentage * (float)character.characterHealth.HPMax;
        }
        else
        {
            if (skillBase.skillInfo.isMagicDamage)
            {
                value = GameFormula.CalcDamage(skillBase.skillInfo.user, skillBase.skillInfo.magicEarning,
                    damagePower.Value(skillBase),
                    character, skillBase.skillInfo.isMagicDamage);
            }
            else
            {
                value = GameFormula.CalcDamage(skillBase.skillInfo.user, skillBase.skillInfo.physicsEarning,
                    damagePower.Value(skillBase),
                    character, skillBase.skillInfo.isMagicDamage);
            }
            value /= damageSeparate;
        }
        character.characterHealth.Damage(value,
            skillBase.skillInfo.isMagicDamage,
            false,
            skillBase.skillInfo.user.characterHealth);

        float cureValue = VampValue.Value(skillBase);
        // Example: VampValue 10, VampPct 20 and a value of 500 heal 10+100 = 110. The heal is
        // based on the amount computed here.
        cureValue += VampPct.Value(skillBase) / 100 * value;
        // The cure runs after Damage on every call, so VampValue still heals when the computed
        // damage is zero.
        skillBase.skillInfo.user.characterHealth.Cure(cureValue, skillBase.skillInfo.user);
    }
}
}
