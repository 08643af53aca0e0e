/*
 * Shows the target only while its world y lies inside the vertical clip area of the UIScrollView
 * panel above this object, widened by the top and bottom margins. The panel lookup is delayed by
 * 0.01 s after enabling, and LateUpdate does nothing until a scroll view is found.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// UI特效面板裁剪
    /// </summary>
    public class UIEffectPanelCut : MonoBehaviour
    {
        //需要被裁剪的目标物体
        public GameObject target;

        public float top;
        public float bottom;

        private UIScrollView scroll;
        private UIPanel panel;

        void OnEnable()
        {
            Invoke("CheckPanel", 0.01f);
        }

        void CheckPanel()
        {
            if (scroll == null)
            {
                panel = GetComponentInParent<UIPanel>();
                if (panel != null)
                {
                    scroll = panel.GetComponent<UIScrollView>();
                }
            }
        }

        void LateUpdate()
        {
            if (scroll != null)
            {
                float lossy = panel.transform.lossyScale.y;
                // min is the clip region's top edge and max its bottom edge in world y: the panel
                // centre offset plus or minus half the base height, times the panel's lossy y
                // scale.
                float min = panel.transform.position.y + (panel.finalClipRegion.y + (panel.baseClipRegion.w / 2f)) * lossy;
                float max = panel.transform.position.y + (panel.finalClipRegion.y - (panel.baseClipRegion.w / 2f)) * lossy;

                // Margins are scaled by this object's own lossy y scale and push both edges
                // outward.
                min = min - (top * this.transform.lossyScale.y);
                max = max + (bottom * this.transform.lossyScale.y);
                target.SetActive(target.transform.position.y < min && target.transform.position.y > max);
            }
        }
    }
}
