/*
 * Works like simple damage but adds a flat append value. On the direct percentage path, the amount
 * is the user's percentage of the target's max HP, and append and damageSeparate are both skipped.
 * Otherwise the CalcDamage result for the matching earning gets append added, and the sum is
 * divided by damageSeparate. The result is applied with the user as source.
 */
using UnityEngine;

namespace Game
{
/// <summary>
/// 基础伤害
/// </summary>
[AddComponentMenu("sgl/Skill/Damage Simple Append(带额外属性伤害)")]
public class SkillDamageSimpleAppend : SkillBaseAssist
{
    public SkillAffectIndex affectIndex;
    public int damageSeparate = 1;
    public SkillArg damagePower;
    public SkillArg append;

	public SkillDamageSimpleAppend()
    {

	}
	
	void Awake()
    {
        skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
	}
	
	void HandledoSkillAffect (CharacterCom character)
    {
        DamageObjectOnce (character);
    }
	/// <summary>
	/// 进入碰撞区域时作用一次
	/// </summary>
	public virtual void DamageObjectOnce(CharacterCom character)
    {
        float affectValue = 0;	
        if(skillBase.skillInfo.DirectDamagePercentage)
        {			
            // Neither append nor damageSeparate affects this path.
            affectValue = skillBase.skillInfo.user.characterAttack.DirectDamagePercentage*character.characterHealth.HPMax;
        }
        else
        {
            if (skillBase.skillInfo.isMagicDamage)
            {
                affectValue = GameFormula.CalcDamage (skillBase.skillInfo.user, skillBase.skillInfo.magicEarning, 
                    damagePower.Value(skillBase), 
                    character, skillBase.skillInfo.isMagicDamage);
            }
            else
            {
                affectValue = GameFormula.CalcDamage (skillBase.skillInfo.user, skillBase.skillInfo.physicsEarning, 
                    damagePower.Value(skillBase), 
                    character, skillBase.skillInfo.isMagicDamage);
            }
            // Append is added before the split: a formula result of 600 plus 90, with
            // damageSeparate 3, deals 230 per call.
            affectValue += append.Value(skillBase);
            affectValue /= damageSeparate;
        }

        character.characterHealth.Damage(affectValue, 
            skillBase.skillInfo.isMagicDamage, 
            false, 
            skillBase.skillInfo.user.characterHealth);
    }
}
}
