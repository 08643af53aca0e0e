/*
 * Stackable attack-speed buff. Its layers' summed value is added to the character's
 * originAttackSpeed.
 */
using UnityEngine;

namespace Game
{
    public class BuffAttackSpeed : BuffBaseOverlayWithEffect
    {
        public static void ChangeAttackSpeed(CharacterCom character, float time, float value, string effectObject)
        {
            character.characterBuff.buffAttackSpeed.Start(time, value, effectObject, null);
        }

        protected override void OnUpdateValues()
        {
            CharacterAttack attack = character.characterAttack;
            // Floored at 0.1. For example, a base of 1.0 with stacks summing to -1.5 gives 0.1
            // rather than a negative speed.
            attack.ChangeAttackSpeed(Mathf.Max(0.1f, attack.originAttackSpeed + value));
        }
    }
}
