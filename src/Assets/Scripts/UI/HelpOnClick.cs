/*
 * Forwards the click and press events this object receives to three assignable callbacks, so
 * another script can react to a tap, a press and a release without its own component; an unset
 * callback is skipped, and Clear drops all three.
 */
using UnityEngine;
using System;
namespace UI
{
    public class HelpOnClick : MonoBehaviour
    {

        public Action ActClick;
        public Action ActPress;
        public Action ActRelease;

        public TypewriterEffect typeWriter;
        void OnClick()
        {
            if (ActClick != null)
            {
                ActClick();
            }
        }

        /// <summary>
        /// A true isPressed runs ActPress and a false one runs ActRelease, so one press gesture
        /// reaches both callbacks in turn.
        /// </summary>
        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                if (ActPress != null)
                {
                    ActPress();
                }
            }
            else
            {
                if (ActRelease != null)
                {
                    ActRelease();
                }
            }
        }

        public void Clear()
        {
            ActClick = null;
            ActPress = null;
            ActRelease = null;
        }
    }
}
