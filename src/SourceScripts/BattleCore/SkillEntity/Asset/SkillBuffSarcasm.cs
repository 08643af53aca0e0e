/*
 * Taunts characters reached by the chosen affect event and makes the skill user the taunt source
 * for the given time. The hit check runs only when enableLevelControl is set. Each character that
 * is taunted also gets a floating debuff label.
 */
using UnityEngine;

namespace Game
{
[AddComponentMenu("sgl/Skill/Buff Sarcasm(嘲讽)")]
public class SkillBuffSarcasm : SkillBaseAssist
{
    public SkillAffectIndex affectIndex;
	public SkillArg time;
    [CheckResourceAttr]
    public string buffEffect;
    public bool enableLevelControl = true;
    public SkillArg hitLevel;
    public SkillArg hitRate;

	public SkillBuffSarcasm()
    {

	}
	
	void Awake()
    {
        skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
	}
    private void HandleOnSkillAffect(CharacterCom c)
    {
        bool hit = true;
        if(enableLevelControl)
        {
            hit = GameFormula.CalcControlSkillHit(c, hitLevel.Value(skillBase), hitRate.Value(skillBase));
        }
        if (hit)
        {
            // The skill user is passed as the taunt source, and the duration comes from time.
            BuffSarcasm.Sarcasm(c, skillBase.skillInfo.user, time.Value(skillBase), buffEffect);
            HUDText.SpawnDeBuff(c, "嘲讽");
        }
    }
}
}
