/*
 * Exposes itself through a static instance set in Awake and stores a target X position through
 * ShowPosition. When it is disabled, it tells the menu background camera to show its blur.
 */
using UnityEngine;

namespace UI
{
    public class MainMenuScrollView : MonoBehaviour
    {
        public static MainMenuScrollView instance;
        private Vector3 touchBeforePoint = Vector3.zero;
        private Vector3 touchAfterPoint = Vector3.zero;
        public UIPanel ContextPanel;
        public float LeftPosX = 132f;
        public float RightPosX = 88f;
        
        public float AdjustValue = 10;

        public float SmoothTime = 0.2f;
        public float MaxOffsetX = 0.1f;
        private float offsetPosX;
        private float beforePosX;
        private float currentPosX;
        private float toPosX = 109f;
        private float currentVelocity;
        private bool isMoving;

        private Ray tempRay;
        private RaycastHit tempRayHit;

        private DisplayEntrance displayEntrance;

        private bool isButtonDown = false;


        void Awake()
        {
            // The last instance to wake replaces any earlier one.
            instance = this;
        }

        void Start()
        {
        }
        void OnDisable()
        {
            // The blur call is skipped when no background camera instance exists.
            if (MenuBackGroundCamera.instance != null)
            {
                MenuBackGroundCamera.instance.ShowBlur();
            }
        }

        public void ShowPosition(float pos)
        {
            toPosX = pos;
        }
    }
}
