/*
 * Raises or lowers physical or magic life steal for a time on each character reached by the chosen
 * affect event. isMagic chooses both the base stat that pct scales and the buff class that applies
 * the change. add decides the sign.
 */
using UnityEngine;

namespace Game
{
/// <summary>
/// 技能效果：吸血
/// </summary>
[AddComponentMenu("sgl/Skill/Buff Vampire(吸血)")]
public class SkillBuffVampire : SkillBaseAssist
{
    public SkillAffectIndex acceptAffectIndex;
    public bool isMagic = false;
    public bool add = false;
    public SkillArg time;
    public SkillArg pct;
    public SkillArg value;
    [CheckResourceAttr]
    public string buffEffect;
    public SkillBuffVampire()
    {

    }
    void Awake()
    {
        skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
    }
    private void HandleOnSkillAffect(CharacterCom c)
    {
        float initValue = isMagic ? c.characterHealth.originMagicVampire : c.characterHealth.originPhysicsVampire;
        float per = pct.Value(skillBase)/100;
        // Example: base vampire 10, pct 50 and value 2 give 0.5*10+2 = 7, or -7 when add is false.
        float changeValue = per*initValue;
        changeValue += value.Value(skillBase);
        if(!add)
        {
            changeValue = -changeValue;
        }
        if (isMagic)
        {
            BuffMagicVampire.ChangeMagicVampire(c, time.Value(skillBase), changeValue, buffEffect);
        }
        else
        {
            BuffPhysicsVampire.ChangePhysicsVampire(c, time.Value(skillBase), changeValue, buffEffect);
        }
    }
}
}
