/*
 * Knocks back each character reached by the chosen affect event. When enableLevelControl is on,
 * GameFormula decides from hitLevel and hitRate whether the control lands. On a hit, the push runs
 * from this skill object or from the skill user toward the target. BuffRepel then applies it for
 * repelTime at repelSpeed.
 */
using UnityEngine;

namespace Game
{
/// <summary>
/// 技能效果： 击退
/// </summary>
[AddComponentMenu("sgl/Skill/Buff Repel(击退)")]
public class SkillBuffRepel : SkillBaseAssist
{
    public SkillAffectIndex affectIndex;
    public RepelDirType repelDirType;
	public SkillArg repelTime;
	public float repelSpeed = 10f;
    public bool enableLevelControl = true;
    public SkillArg hitLevel;
    public SkillArg hitRate;

	public SkillBuffRepel()
    {

	}
	
	void Awake()
    {
        skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
	}
    private void HandleOnSkillAffect(CharacterCom character)
    {
        bool hit = true;
        // With level control off, every affected character is pushed.
        if(enableLevelControl)
        {
            hit = GameFormula.CalcControlSkillHit(character, hitLevel.Value(skillBase), hitRate.Value(skillBase));
        }

        if(hit)
        {
            Vector3 repelDir = Vector3.zero;
            // Any repelDirType other than FromSkill or FromUser leaves the direction at zero.
            if (repelDirType == RepelDirType.FromSkill)
            {
                // Both points go through HigherPosition with the same 1.2 argument, so the
                // difference points from the source to the target.
                repelDir =  TransformExtensionMethods.HigherPosition(character.transform, 1.2f) -  TransformExtensionMethods.HigherPosition(transform, 1.2f);
            }
            else if (repelDirType == RepelDirType.FromUser)
            {
                repelDir =  TransformExtensionMethods.HigherPosition(character.transform, 1.2f) -  TransformExtensionMethods.HigherPosition(skillBase.skillInfo.user.transform, 1.2f);
            }
            BuffRepel.Repel(character, repelTime.Value(skillBase), repelSpeed, repelDir);
        }
    }
}
}
