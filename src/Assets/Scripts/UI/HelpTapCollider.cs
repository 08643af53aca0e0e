/*
 * Each frame while the left mouse button is held, casts a ray from the NGUI camera through the
 * pointer and records whether the first hit on the chosen layers carries the SkillRange tag. A
 * joystick confirm press also sets the flag. IsIn exposes that flag, which keeps its last value
 * while the button is up.
 */
using UnityEngine;

namespace UI
{
    public class HelpTapCollider : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so with several of these components the one that woke last is the one
        /// reached here.
        /// </summary>
        public static HelpTapCollider instance;

        public LayerMask thisLayer = new LayerMask();
        private bool isIn = false;
        private bool press = false;

        void Awake()
        {
            instance = this;
        }

        void Update()
        {
            if (Input.GetMouseButton(0))
            {
                Ray ray = MainNGUICamera.instance.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Only colliders on the layers in thisLayer and within 1000 units count; a miss
                // clears the flag.
                if (Physics.Raycast(ray, out hit, 1000, thisLayer))
                {
                    if (hit.collider != null)
                    {
                        if (hit.collider.gameObject.tag.Equals("SkillRange"))
                        {
                            isIn = true;
                        }
                        else
                        {
                            isIn = false;
                        }
                    }
                    else
                    {
                        isIn = false;
                    }
                }
                else
                {
                    isIn = false;
                }
 
            }
            // Checked after the raycast, so a held confirm button sets the flag to true even when
            // the pointer missed in the same frame.
            if (Singleton<JoystickInputController.JoystickController>.Ins.IsConfirmDown)
            {
                isIn =true;
            }
        }

        void OnPress(bool isPress)
        {
            press = isPress;
        }

        public bool IsIn
        {
            get
            {
                return isIn;
            }
        }
    }
}
