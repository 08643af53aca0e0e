/*
 * Adjusts the sell amount in the WorldBossBuyBuffDialog singleton by changeAmount. A tap changes
 * it once. Holding the button repeats the change after a 0.5 second delay, every 1 / changeSpeed
 * seconds (0.1 at the default of 10), until release.
 */
namespace UI
{
    using UnityEngine;

    public class WorldBossBuffAddButton : MonoBehaviour
    {
        public int changeAmount;
        private float changeSpeed = 10f;

        private void ChangeSellAmount()
        {
            WorldBossBuyBuffDialog.instance.ChangeSellAmount(this.changeAmount);
        }

        private void OnClick()
        {
            this.ChangeSellAmount();
        }

        private void OnPress(bool isButtonDown)
        {
            if (isButtonDown)
            {
                // The name string must match the ChangeSellAmount method, because InvokeRepeating
                // and CancelInvoke look the method up by name.
                base.InvokeRepeating("ChangeSellAmount", 0.5f, 1f / this.changeSpeed);
            }
            else
            {
                base.CancelInvoke("ChangeSellAmount");
            }
        }
    }
}
