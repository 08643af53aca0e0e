/*
 * Stackable magic immunity whose layers are combined by taking the maximum instead of summing.
 * Each layer carries its own fixed damage reduction in UserData.
 */
namespace Game
{
    /// <summary>
    /// 魔法免疫：value 为免疫百分比(100 为完全免疫)，reduceDamage 为每次固定减伤，均取各层最大值
    /// </summary>
    public class BuffImmunityMagic : BuffBaseOverlayWithEffect
    {
        public float reduceDamage;

        public static void ImmunityMagic(CharacterCom character, float time, float immunityLevel, float reduceDamage, string effectObject)
        {
            // reduceDamage travels as boxed float userData, which UpdateValues unboxes.
            character.characterBuff.buffImmunityMagic.Start(time, immunityLevel, effectObject, reduceDamage);
        }

        protected override void UpdateValues()
        {
            value = 0f;
            reduceDamage = 0;
            foreach (BuffOverlayInfo overlayInfo in overlayInfos)
            {
                // UserData must box a float for the cast to succeed, and null counts as 0. Both
                // maxima start at 0, so negative layers contribute nothing. For example, layers
                // (50, 10) and (100, 0) give value 100 and reduceDamage 10.
                float tempReduceDamage = overlayInfo.UserData == null ? 0f : (float)overlayInfo.UserData;
                if (tempReduceDamage > reduceDamage)
                {
                    reduceDamage = tempReduceDamage;
                }
                if (overlayInfo.value > value)
                {
                    value = overlayInfo.value;
                }
            }
            OnUpdateValues();
        }
    }
}
