/*
 * Stacks physical-immunity overlays, each carrying a damage-reduction amount as user data. It
 * keeps the strongest immunity level and the strongest reduction among the active overlays. The
 * static entry goes through the character's own buff instance, and UpdateValues rescans every
 * overlay before calling OnUpdateValues.
 */
using UnityEngine;

namespace Game {
    public class BuffImmunityPhysics : BuffBaseOverlayWithEffect {
        public float reduceDamage;

        public static void ImmunityPhysics(CharacterCom character, float time, float immunityLevel, float reduceDamage, string effectObject) {
            BuffImmunityPhysics immunityPhysics = character.characterBuff.buffImmunityPhysics;
            immunityPhysics.TrueStart(time, immunityLevel, reduceDamage, effectObject);
        }

        public void TrueStart(float time, float immunityLevel, float reduceDamage, string effect) {
            character.characterBuff.buffImmunityPhysics.Start(time, immunityLevel, effect, reduceDamage);
        }

        /// <summary>
        /// Both fields reset to zero and then take the maximum across overlays, so overlapping
        /// casts never add up. Example: overlays (level 1, 0.3) and (level 2, 0.1) give value 2 and
        /// reduceDamage 0.3. With no overlays both stay 0.
        /// </summary>
        protected override void UpdateValues()
        {
            value = 0f;
            reduceDamage = 0;
            foreach (BuffOverlayInfo overlayInfo in overlayInfos)
            {
                // The reduction comes back out of UserData, where TrueStart passed it as the last
                // argument to the base Start.
                float tempReduceDamage = (float)overlayInfo.UserData;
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
