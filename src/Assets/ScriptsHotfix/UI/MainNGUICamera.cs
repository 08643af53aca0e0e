/*
 * Registers itself as a static instance in Awake and wraps the NGUI camera used for the menus.
 * IfTouchUI casts a ray from the mouse or touch position through that camera and reports whether
 * any collider on the camera's event layers is hit. Start reads the design height and width from
 * the first UIRoot found and caches them for the two size properties.
 */
using UnityEngine;
using UI;

namespace UI
{
    /// <summary>
    /// 将NGUI的相机，做为主菜单的相机
    /// 所有的菜单，都是在NGUI实现的
    /// </summary>
    public class MainNGUICamera : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so when several instances exist the one that woke last is the one
        /// referenced.
        /// </summary>
        public static MainNGUICamera instance;

        [SerializeField]
        private UICamera nguiCamera;


        /// <summary>
        /// Stays 0 until Start has run, and also when no UIRoot exists in the scene.
        /// </summary>
        private float nguiHeight;
        private float nguiWidth;

        void Awake()
        {
            instance = this;
        }
        void Start()
        {
            CalculateNGUISize();
        }

        /// <summary>
        /// 判断屏幕是否触摸到了UI
        /// </summary>
        /// <returns><c>true</c>, if touch UI was ifed, <c>false</c> otherwise.</returns>
        public bool IfTouchUI()
        {
            //开启一个方向从鼠标位置射向画面内部的射线，探测是否找到碰撞体。
            Ray ray = nguiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
           // The ray is limited to 1000 units and only tests layers in the NGUI camera's
           // eventReceiverMask. It reads the serialized field directly, so that field must be
           // assigned in the inspector.
           return  Physics.Raycast(ray, out hit, 1000f, (int)nguiCamera.eventReceiverMask);
        }


        public UICamera NguiCamera
        {
            get
            {
                // Falls back to a UICamera on the same GameObject when the field was not assigned.
                if (nguiCamera == null)
                {
                    nguiCamera = this.GetComponent<UICamera>();
                }
                return nguiCamera;
            }
        }
        void CalculateNGUISize()
        {
            var r = GameObject.FindObjectOfType<UIRoot>();
            if (r != null)
            {
                nguiHeight = r.manualHeight;
                nguiWidth = r.manualWidth;
            }
        }

        public float NguiHeight
        {
            get
            {
                return nguiHeight;
            }
        }
        public float NguiWidth
        {
            get
            {
                return nguiWidth;
            }
        }



    }
}
