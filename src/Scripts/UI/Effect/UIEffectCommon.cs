/*
 * Animates a UIWidget open or closed by scale, alpha or both, each frame and without tweeners.
 * PlayUIAnimation sets the start value and the target for the chosen effect type and sets
 * isPlaying. Update then eases the values toward the targets with Mathf.SmoothDamp on
 * RealTime.deltaTime until they are within 0.01. At that point it restores the original scale and,
 * for a close animation, deactivates the widget's object. Enabling the object starts the open
 * animation by itself, while PlayCloseAnimation must be called to close.
 */
using UnityEngine;

namespace UI
{
    public class UIEffectCommon : MonoBehaviour
    {
        public enum UIEffectType
        {
            None, Alpha, Scale, AlphaAndScale
        }

        public enum UIAdminationType
        {
            None, OpenDialog, CloseDialog
        }

        public UIEffectType uiEffectType;

        public UIWidget target;

        [HeavyDutyInspector.HideConditional("uiEffectType", new int[] { (int)UIEffectType.Scale, (int)UIEffectType.AlphaAndScale })]
        public float scaleMin = 0.5f;

        [HeavyDutyInspector.HideConditional("uiEffectType", new int[] { (int)UIEffectType.Scale, (int)UIEffectType.AlphaAndScale })]
        public float scaleMax = 1f;

        [HeavyDutyInspector.HideConditional("uiEffectType", new int[] { (int)UIEffectType.Alpha, (int)UIEffectType.AlphaAndScale })]
        public float alphaMin;

        [HeavyDutyInspector.HideConditional("uiEffectType", new int[] { (int)UIEffectType.Alpha, (int)UIEffectType.AlphaAndScale })]
        public float alphaMax = 1f;

        /// <summary>
        /// SmoothDamp smooth time in seconds, shared by both the scale and the alpha easing.
        /// </summary>
        public float durationTime = 0.05f;

        /// <summary>
        /// Set by PlayUIAnimation and cleared by Update once a target is reached.
        /// </summary>
        private bool isPlaying;

        //是否延迟设置物体SetActive
        private bool isSetActive;

        /// <summary>
        /// Base scale that scaleMin and scaleMax multiply, captured in Awake. With the defaults, a
        /// widget at scale 2 opens from 1 to 2 and closes from 2 to 1.
        /// </summary>
        private Vector3 iniScale = Vector3.one;
        /// <summary>
        /// SmoothDamp velocity, carried by ref from frame to frame and from one animation to the
        /// next.
        /// </summary>
        private float scaleSpeed = 1f;

        //播放缩放动画：从缩放前的0.5到1播放显示，1到0.5播放隐藏
        private float targetScale = 1f;
        private float currentScale = 1f;

        /// <summary>
        /// Velocity for the alpha SmoothDamp, kept in the same way as scaleSpeed.
        /// </summary>
        private float alphaSpeed = 1f;

        //播放透明度动画：缩放前透明度0到1显示，缩放前透明度1到0隐藏
        private float targetAlpha = 1f;

        private void Awake()
        {
            // Falls back to a UIWidget on the same object when none is assigned.
            if (target == null)
            {
                target = gameObject.GetComponent<UIWidget>();
            }

            if (target.transform.localScale != iniScale)
            {
                iniScale = new Vector3(target.transform.localScale.x, target.transform.localScale.y, target.transform.localScale.z);
            }
        }

        private void OnEnable()
        {
            PlayUIAnimation(UIAdminationType.OpenDialog);
        }

        /// <summary>
        /// 播放面板关闭特效
        /// </summary>
        public void PlayCloseAnimation()
        {
            PlayUIAnimation(UIAdminationType.CloseDialog);
        }

        /// <summary>
        /// 播放面板动画
        /// </summary>
        /// <param name="type"></param>
        public void PlayUIAnimation(UIAdminationType type)
        {
            switch (type)
            {
                case UIAdminationType.OpenDialog:
                    //打开面板的特效，取值缩放前的0.5小到缩放前的1大，透明度0到1
                    if (uiEffectType == UIEffectType.Scale || uiEffectType == UIEffectType.AlphaAndScale)
                    {
                        // The start scale is applied at once, so the widget already shows its
                        // starting size before the first Update.
                        target.transform.localScale = iniScale * scaleMin;
                        currentScale = scaleMin;
                        targetScale = scaleMax;
                    }

                    if (uiEffectType == UIEffectType.Alpha || uiEffectType == UIEffectType.AlphaAndScale)
                    {
                        target.alpha = alphaMin;
                        targetAlpha = alphaMax;
                    }

                    // An open animation leaves the object active when it ends.
                    isSetActive = false;
                    isPlaying = true;
                    break;

                case UIAdminationType.CloseDialog:
                    //关闭面板的特效，取值缩放前的1大到缩放前的0.5小，透明度1到0
                    if (uiEffectType == UIEffectType.Scale || uiEffectType == UIEffectType.AlphaAndScale)
                    {
                        target.transform.localScale = iniScale * scaleMax;
                        currentScale = scaleMax;
                        targetScale = scaleMin;
                    }

                    if (uiEffectType == UIEffectType.Alpha || uiEffectType == UIEffectType.AlphaAndScale)
                    {
                        target.alpha = alphaMax;
                        targetAlpha = alphaMin;
                    }

                    // A close animation deactivates the target's object once its target value is
                    // reached.
                    isSetActive = true;
                    isPlaying = true;
                    break;
            }
        }

        private void Update()
        {
            if (isPlaying)
            {
                // With AlphaAndScale, whichever of scale or alpha is checked as finished first
                // returns and ends the whole animation. Scale is checked first, so alpha may be
                // left short of its target.
                if (uiEffectType == UIEffectType.Scale || uiEffectType == UIEffectType.AlphaAndScale)
                {
                    //是否已经到达目标值
                    if (currentScale > targetScale - 0.01f && currentScale < targetScale + 0.01f)
                    {
                        //达到目标值，播放结束
                        currentScale = targetScale;
                        isPlaying = false;
                        //重置缩放的值
                        target.transform.localScale = iniScale;
                        //根据情况隐藏面板
                        if (isSetActive == true)
                        {
                            target.gameObject.SetActive(false);
                        }
                        return;
                    }
                    // Keeps easing until currentScale is inside the band around the target. With a
                    // target of 1 the band is 0.99 to 1.01. RealTime.deltaTime is used instead of
                    // Time.deltaTime.
                    currentScale = Mathf.SmoothDamp(currentScale, targetScale, ref scaleSpeed, durationTime, 100, RealTime.deltaTime);
                    target.transform.localScale = iniScale * currentScale;
                }

                //透明度变化
                if (uiEffectType == UIEffectType.Alpha || uiEffectType == UIEffectType.AlphaAndScale)
                {
                    // The same 0.01 band check as for scale, applied to the widget's current
                    // alpha.
                    if (target.alpha > targetAlpha - 0.01f && target.alpha < targetAlpha + 0.01f)
                    {
                        target.alpha = targetAlpha;
                        isPlaying = false;
                        if (isSetActive == true)
                        {
                            target.gameObject.SetActive(false);
                        }
                        return;
                    }
                    target.alpha = Mathf.SmoothDamp(target.alpha, targetAlpha, ref alphaSpeed, durationTime, 100, RealTime.deltaTime);
                }
            }
        }
    }
}
