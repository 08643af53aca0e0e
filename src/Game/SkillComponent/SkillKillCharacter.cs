/*
 * Kills each character reported on the chosen affect event by dealing damage equal to its HP at
 * that moment, attributed to the skill's user.
 */
using UnityEngine;

namespace Game
{
    public class Skill_KillCharacter : SkillBaseAssist
    {
        //直接杀掉角色

        [SerializeField]
        SkillAffectIndex _reciveIndex;

        private void Awake()
        {
            skillBase.doSkillAffectDic[_reciveIndex] += (character) =>
            {
                float damage = character.characterHealth.HP;

                character.characterHealth.Damage(damage, skillBase.skillInfo.isMagicDamage, false, skillBase.skillInfo.user.characterHealth, true);
            };
        }
    }
}
