/*
 * A decrement button runs cutAction once per click. When held, it waits 0.5 s and then another 0.5
 * s, then fires 15 times per second until release or disable.
 */
using UnityEngine;

namespace UI
{
    public class EnchantItemCutButton : MonoBehaviour
    {
        public System.Action cutAction;

        private float speed = 15;

        void OnClick()
        {
            CutButton();
        }

        void OnDisable()
        {
            // Stops both the pending hold and any repeating calls.
            CancelInvoke();
        }

        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                Invoke("CutPressButton", 0.5f);
            }
            else
            {
                CancelInvoke();
            }
        }

        void CutPressButton()
        {
            InvokeRepeating("CutButton", 0.5f, 1f / speed);
        }

        void CutButton()
        {
            if (cutAction != null)
            {
                cutAction();
            }
        }
    }
}
