/*
 * Deals damage equal to a percentage of the target's current or maximum HP, as damageMaxHP
 * chooses, to each character reached by the chosen affect event. The result is clamped between
 * zero and maxDamage. It is then applied with the skill's magic flag and the user as source.
 */
using UnityEngine;
namespace Game
{
/// <summary>
/// 等比例伤害
/// </summary>
[AddComponentMenu("sgl/Skill/Damage Percent(等比例伤害)")]
public class SkillDamagePercent : SkillBaseAssist
{
    public bool damageMaxHP;
    public SkillAffectIndex affectIndex;    
    public SkillArg damagePercent;
	public SkillArg maxDamage;

	public SkillDamagePercent()
    {

    }
    void Awake()
    {
        skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
    }
    void HandledoSkillAffect(CharacterCom character)
    {
        DamageObjectOnce(character);
    }
    /// <summary>
    /// 进入碰撞区域时作用一次
    /// </summary>
    public virtual void DamageObjectOnce (CharacterCom character)
    {       
        float finalDamage = 0f;
        if(damageMaxHP)
        {
            // Example: HPMax 8000 and damagePercent 5 give 400.
            finalDamage = ((float)character.characterHealth.HPMax) * damagePercent.Value(skillBase) / 100;
        }
        else
        {
            finalDamage = (character.characterHealth.HP) * damagePercent.Value(skillBase) / 100;
        }
        // maxDamage is the upper bound: 400 against a cap of 300 deals 300, and a cap of 0 deals
        // nothing.
        finalDamage = Mathf.Clamp(finalDamage, 0, maxDamage.Value(skillBase));
        character.characterHealth.Damage(finalDamage, 
                                         skillBase.skillInfo.isMagicDamage,
                                         false,
                                         skillBase.skillInfo.user.characterHealth);
    }
}
}
