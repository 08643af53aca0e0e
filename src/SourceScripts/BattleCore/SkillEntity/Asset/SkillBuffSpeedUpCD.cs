/*
 * Each character reached by the chosen affect event gets a timed cooldown speed-up from
 * BuffSpeedUpCD, sized pct divided by 100 and negated unless add is set.
 */
using UnityEngine;

namespace Game
{
[AddComponentMenu("sgl/Skill/Buff SpeedUpCD(加速技能冷却)")]
public class SkillBuffSpeedUpCD : SkillBaseAssist
{
    public SkillAffectIndex acceptAffectIndex;
    public SkillArg time;
    public bool add = false;
    public SkillArg pct;
    [CheckResourceAttr]
    public string buffEffect;

	public SkillBuffSpeedUpCD()
    {

	}

	void Awake()
    {
        skillBase.doSkillAffectDic[acceptAffectIndex] += OnSkillAffect;
	}
    private void OnSkillAffect(CharacterCom character)
    {
        // Only a fraction is passed, with no flat part: pct 50 gives 0.5, or -0.5 when add is
        // false.
        float changeCD = pct.Value(skillBase) / 100;
        if(!add)
        {
            changeCD = -changeCD;
        }

        BuffSpeedUpCD.SpeedUpCD(character, time.Value(skillBase), buffEffect, changeCD);
    }
}
}
