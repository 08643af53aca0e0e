/*
 * Stackable buff that sets PhysicsArmor to originPhysicsArmor plus the sum of all layer values.
 */
namespace Game
{
    public class BuffChangePhysicsDefense : BuffBaseOverlayWithEffect
    {
        public static void ChangeDefense(CharacterCom character, float value, float time, string effectObject)
        {
            // The parameter order is value then time, while Start takes time then value.
            character.characterBuff.buffChangePhysicsDefense.Start(time, value, effectObject, null);
        }

        protected override void OnUpdateValues()
        {
            character.characterHealth.PhysicsArmor = character.characterHealth.originPhysicsArmor + value;
        }
    }
}
