/*
 * Stackable buff that sets MagicArmor to originMagicArmor plus the sum of all layer values.
 */
namespace Game
{
    public class BuffChangeMagicDefense : BuffBaseOverlayWithEffect
    {
        public static void ChangeMagicDefense(CharacterCom character, float value, float time, string effectObject)
        {
            // The parameter order is value then time, while Start takes time then value.
            character.characterBuff.buffChangeMagicDefense.Start(time, value, effectObject, null);
        }

        protected override void OnUpdateValues()
        {
            character.characterHealth.MagicArmor = character.characterHealth.originMagicArmor + value;
        }
    }
}
