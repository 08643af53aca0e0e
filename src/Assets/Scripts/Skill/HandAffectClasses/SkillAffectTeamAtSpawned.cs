/*
 * On spawn, applies one affect to every living character in the skill's affect union; the virtual
 * handler lets subclasses change when the sweep runs.
 */
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 在生成时对阵营进行伤害
    /// </summary>
    public class SkillAffectTeamAtSpawned : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;

        protected virtual void Awake()
        {
            skillBase.doSkillSpawned += HandleOnSkillSpawned;
        }

        protected virtual void HandleOnSkillSpawned()
        {
            TrueHandle();
        }

        protected void TrueHandle()
        {
            // Characters come grouped by union, so both levels of the dictionary are walked, and
            // dead ones are skipped.
            Dictionary<CharacterUnion, List<CharacterCom>> charaDic = CharacterManager.GetAllInUnion(skillBase.skillInfo.affectUnion);

            foreach (List<CharacterCom> charaList in charaDic.Values)
            {
                foreach (CharacterCom item in charaList)
                {
                    if (item.characterHealth.isAlive)
                        skillBase.Affect(affectIndex, item, false);
                }
            }
        }
    }
}
