/*
 * Timed overlay buff on maximum HP. It rewrites HPMax from originHPMax plus the combined overlay
 * value, then keeps current HP within the new cap.
 */
namespace Game
{
    public class BuffMaxHP : BuffBaseOverlayWithEffect
    {
        public static void ChangeMaxHP(CharacterCom character, float time, float value, string effectObject)
        {
            character.characterBuff.buffMaxHp.Start(time, value, effectObject);
        }

        public void Start(float time, float value, string effectObject)
        {
            TrueStart(time, value, effectObject);
        }
        
        public void TrueStart(float time, float value, string effect)
        {
            Start(time, value, effect, null);
        }

        /// <summary>
        /// Sealed, so subclasses cannot replace this method and skip the HP clamp that follows the
        /// HPMax change.
        /// </summary>
        sealed protected override void OnUpdateValues()
        {
            character.characterHealth.HPMax = character.characterHealth.originHPMax + value;
            // Lowering the cap can leave HP above it. For example, HP 120 with HPMax dropping from
            // 150 to 100 sets HP to 100. Raising the cap leaves HP as it is.
            if (character.characterHealth.HP > character.characterHealth.HPMax)
            {
                character.characterHealth.HP = character.characterHealth.HPMax;
            }
        }
    }
}
