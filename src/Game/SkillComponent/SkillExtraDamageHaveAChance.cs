/*
 * Makes the extra damage conditional on a percentage roll per affected character.
 */
using UnityEngine;

namespace Game
{
    public class SkillExtraDamageHaveAChance : SkillExtraDamage
    {
        //会概率释放的伤害，需要传一个Chance 百分比参数

        public SkillArg Chance;

        public override void DamageObjectOnce(CharacterCom character)
        {
            // The int overload of Random.Range returns 0 to 99, so a Chance of 25 passes on 25 of
            // the 100 values.
            if (Random.Range(0, 100) < Chance.Value(skillBase))
            {
                base.DamageObjectOnce(character);
            }
        }

    }
}
