/*
 * Gives a decrement button hold-to-repeat behavior. A click calls cutAction once. Holding for 0.5
 * s schedules CutPressButton, which waits another 0.5 s and then calls CutButton every 1/15 s.
 * Releasing the button or disabling the object cancels all pending invokes.
 */
using UnityEngine;

namespace UI
{
    public class ComboSkillItemCutButton : MonoBehaviour
    {
        public System.Action cutAction;

        /// <summary>
        /// Repeats per second during a hold; 15 gives about 0.067 s between calls.
        /// </summary>
        float speed = 15f;

        void OnClick()
        {
            CutButton();
        }

        void OnDisable()
        {
            // Stops any repeating started by a hold when the object is deactivated.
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
            InvokeRepeating("CutButton", 0.5f, 1 / speed);
        }

        void CutButton()
        {
           if(cutAction != null)
           {
               cutAction();
           }
        }
    }
}
