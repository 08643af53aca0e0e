/*
 * Stackable buff that sets dodge to originDodge plus the sum of all layer values.
 */
namespace Game
{
    public class BuffDodge : BuffBaseOverlayWithEffect
    {
        public static void ChangeDodge(CharacterCom character, float time, float value, string effectObject)
        {
            // The parameter order is time then value, which matches Start.
            character.characterBuff.buffDodge.Start(time, value, effectObject, null);
        }

        protected override void OnUpdateValues()
        {
            character.characterHealth.dodge = character.characterHealth.originDodge + value;
        }
    }
}
