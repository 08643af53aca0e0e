/*
 * Makes this object follow a target each frame. By default it copies the target's world position;
 * after isWorldSpace(true) it maps the target from the main camera's view into the NGUI camera's
 * view. Setting TargetTra snaps to the target at once and switches back to direct copying.
 */
using UnityEngine;

namespace UI
{
    public class UpdatePosition : MonoBehaviour
    {
        private Transform targetTra;
        public Transform TargetTra
        {
            set
            {
                targetTra = value;
                if (targetTra != null)
                {
                    isWorld = false;
                    this.transform.position = targetTra.position;
                }
            }
        }
        private bool isWorld = false;

        void Start()
        {

        }

        void Update()
        {
            if (targetTra != null)
            {
                if (isWorld)
                {
                    this.transform.position = GetWorldToNGUI(targetTra.position);
                }
                else
                {
                    this.transform.position = targetTra.position;
                }
            }
        }

        public void isWorldSpace(bool isWorld = false)
        {
            this.isWorld = isWorld;
        }

        private Vector3 GetWorldToNGUI(Vector3 pos)
        {
            // Viewport coordinates mean the same screen spot for both cameras, so passing through
            // them maps the main-camera position onto the UI; z is set to 0 to keep the result on
            // the UI plane.
            Vector3 temp = Camera.main.WorldToViewportPoint(pos);
            Vector3 worldPos = MainNGUICamera.instance.GetComponent<Camera>().ViewportToWorldPoint(temp);
            worldPos.z = 0;
            return worldPos;
        }
    }
}
