/*
 * Subscribes an empty handler to one affect event of the owning skill, so receiving that event
 * does nothing here.
 */
using UnityEngine;

namespace Game
{
    //pvp模式中的额外buff
    public class SkillPVPBuffDespawn : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;


        private void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
        }

        void HandledoSkillAffect(CharacterCom character)
        {
        }
    }

}
