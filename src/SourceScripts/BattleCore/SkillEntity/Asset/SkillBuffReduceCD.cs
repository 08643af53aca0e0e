/*
 * Each character reached by the chosen affect event gets a timed cooldown buff whose fraction is
 * pct divided by 100, negated unless add is set.
 */
using UnityEngine;

namespace Game
{
[AddComponentMenu("sgl/Skill/Buff ReduceCD(降低冷却)")]
public class SkillBuffReduceCD : SkillBaseAssist
{
    public SkillAffectIndex acceptAffectIndex;
	public SkillArg time;
    public bool add = false;
	public SkillArg pct;
    [CheckResourceAttr]
    public string buffEffect;
	public SkillBuffReduceCD()
    {

	}

	void Awake()
    {
        skillBase.doSkillAffectDic[acceptAffectIndex] += OnSkillAffect;
    }
    private void OnSkillAffect(CharacterCom character)
    {
        // Only a fraction is passed, with no flat part: pct 30 becomes 0.3, or -0.3 when add is
        // false.
        float changeCD = pct.Value(skillBase) / 100;
        if(!add)
        {
            changeCD = -changeCD;
        }
        BuffReduceCD.ReduceCD(character, time.Value(skillBase), buffEffect, changeCD);
    }
}
}
