/*
 * Animates a list item when it becomes active and when a close is requested, blocking UI clicks
 * meanwhile. Unlike the dialog version, it initialises lazily through the inited flag so
 * PlayUIAnimation works even before Awake, it uses the ungrouped click lock, and it offers no
 * completion callbacks. A UIButtonScale on the same object stays disabled until OnFinished, which
 * also deactivates the object after a close. OnDisable cleans up an animation cut short and
 * releases the lock that OnFinished would otherwise release.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class UIEffectListItem : MonoBehaviour
    {
        public enum UIAnimationMode
        {
            None,
            Open,
            Close,
            Both,
        }

        /// <summary>
        /// 动效类型
        /// </summary>
        public enum UIAnimationType
        {
            None,
            Open,
            Close,
        }

        /// <summary>
        /// 动效类名
        /// </summary>
        public enum UIAnimationClass
        {
            None,
            Scale,
            Alpha,
            Both,

        }
        public UIWidget target;

        /// <summary>
        /// Defaults to Open, so by default a Close request deactivates the object immediately.
        /// </summary>
        public UIEffectListItem.UIAnimationMode mode = UIEffectListItem.UIAnimationMode.Open;

        public UIEffectListItem.UIAnimationType type;

        public UIEffectListItem.UIAnimationClass openClass = UIEffectListItem.UIAnimationClass.Both;

        public UIEffectListItem.UIAnimationClass closeClass = UIEffectListItem.UIAnimationClass.Both;

        public TweenScale effTweScale;

        public TweenAlpha effTweAlpha;

        public UITweener[] moreOpen;

        public UITweener[] moreClose;

        public UIButtonScale butScale;

        public EventDelegate.Callback onScaleFinish;

        public EventDelegate.Callback onAlphaFinish;

        /// <summary>
        /// Set at the end of CheckComponent. Awake and PlayUIAnimation both check it, so the
        /// components are built once, whichever of them runs first.
        /// </summary>
        private bool inited;

        private bool isPlaying;

        /// <summary>
        /// True from the start of an animation until the first OnFinished call, which filters out
        /// the second tween's finish.
        /// </summary>
        private bool isDoneFinish;

        /// <summary>
        /// The last requested type. In mode Both a tween is rewound only when the same type
        /// repeats.
        /// </summary>
        private UIEffectListItem.UIAnimationType lastType = UIEffectListItem.UIAnimationType.None;

        /// <summary>
        /// The attribute lets Awake be run from the component's context menu in the editor.
        /// </summary>
        [ContextMenu("Execute")]
        private void Awake()
        {
            if (!this.inited)
            {
                this.CheckComponent();
            }
        }

        private void OnEnable()
        {
            // Every activation plays the open animation.
            this.PlayUIAnimation(UIEffectListItem.UIAnimationType.Open);
        }

        private void OnDisable()
        {
            // The press-scale effect stays off until OnFinished turns it back on after the next
            // animation completes.
            if (this.butScale != null)
            {
                this.butScale.enabled = false;
            }
            // Only an animation interrupted by disabling reaches this branch with isPlaying true.
            // OnFinished clears isPlaying before its own deactivation and then releases the lock
            // itself.
            if (this.isPlaying)
            {
                this.isDoneFinish = false;
                this.isPlaying = false;
                this.type = UIEffectListItem.UIAnimationType.None;
                MainNGUIController.Instance.SetClick(true);
            }
        }

        public bool IsPlaying
        {
            get
            {
                return this.isPlaying;
            }
        }

        /// <summary>
        /// Builds the default tweens only where a class needs them and none is assigned, grabs any
        /// UIButtonScale, and marks the item initialised.
        /// </summary>
        private void CheckComponent()
        {
            if (this.target == null)
            {
                this.target = base.gameObject.GetComponent<UIWidget>();
            }
            if (this.mode != UIEffectListItem.UIAnimationMode.None)
            {
                if (openClass == UIAnimationClass.Scale || openClass == UIAnimationClass.Both
                    || closeClass == UIAnimationClass.Scale || closeClass == UIAnimationClass.Both)
                {
                    if (this.effTweScale == null)
                    {
                        this.effTweScale = base.gameObject.AddComponent<TweenScale>();
                        this.effTweScale.enabled = false;
                        // The same overshooting curve as the dialog, over a smaller range. From
                        // 0.8 to 1, the peak value of 1.1 gives 0.8 + 0.2 × 1.1 = 1.02 scale at
                        // 0.105 s of 0.15 s.
                        this.effTweScale.animationCurve = new AnimationCurve(new Keyframe[]
                        {
                            new Keyframe(0f, 0f, 0f, 1f),
                            new Keyframe(0.7f, 1.1f),
                            new Keyframe(1f, 1f, 0f, 0f)
                        });
                        this.effTweScale.from = new Vector3(0.8f, 0.8f, 0.8f);
                        this.effTweScale.to = Vector3.one;
                        this.effTweScale.duration = 0.15f;
                        this.effTweScale.tweenGroup = 1;

                        onScaleFinish = new EventDelegate.Callback(OnFinished);
                        this.effTweScale.SetOnFinished(onScaleFinish);
                    }
                }
            }
            if (this.mode != UIEffectListItem.UIAnimationMode.None)
            {
                if (openClass == UIAnimationClass.Alpha || openClass == UIAnimationClass.Both
                    || closeClass == UIAnimationClass.Alpha || closeClass == UIAnimationClass.Both)
                {
                    if (this.effTweAlpha == null)
                    {
                        this.effTweAlpha = base.gameObject.AddComponent<TweenAlpha>();
                        this.effTweAlpha.enabled = false;
                        this.effTweAlpha.animationCurve = new AnimationCurve(new Keyframe[]
                        {
                            new Keyframe(0f, 0f, 0f, 1f),
                            new Keyframe(1f, 1f, 1f, 0f)
                        });
                        this.effTweAlpha.from = 0f;
                        this.effTweAlpha.to = 1f;
                        this.effTweAlpha.duration = 0.15f;
                        this.effTweAlpha.tweenGroup = 1;

                        // Unlike the dialog, the alpha tween always registers OnFinished. With
                        // Both, each tween calls it and isDoneFinish lets only the first call
                        // through.
                        onAlphaFinish = new EventDelegate.Callback(OnFinished);
                        this.effTweAlpha.SetOnFinished(onAlphaFinish);
                    }
                }

            }
            // Starts disabled and is enabled only in OnFinished.
            this.butScale = base.GetComponent<UIButtonScale>();
            if (this.butScale != null)
            {
                this.butScale.enabled = false;
            }
            this.inited = true;
        }

        /// <summary>
        /// Completion handler shared by both tweens. It returns early unless an animation is
        /// pending.
        /// </summary>
        public void OnFinished()
        {
            if (!isDoneFinish)
            {
                return;
            }
            isDoneFinish = false;
            this.isPlaying = false;
            if (this.type == UIEffectListItem.UIAnimationType.Close)
            {
                // Deactivation runs OnDisable at once, which disables butScale. Because isPlaying
                // is already false, OnDisable does not release the lock. The lines below still
                // run, releasing it and re-enabling butScale on the now inactive object.
                base.gameObject.SetActive(false);
            }

            MainNGUIController.Instance.SetClick(true);
            this.type = UIEffectListItem.UIAnimationType.None;
            if (this.butScale != null && this.butScale.enabled == false)
            {
                this.butScale.enabled = true;
            }
        }



        /// <summary>
        /// Starts the Open or Close animation according to mode. Unlike the dialog, the click lock
        /// is taken only when an animation actually plays, and a non-animated Open only updates
        /// lastType.
        /// </summary>
        public void PlayUIAnimation(UIEffectListItem.UIAnimationType _type)
        {
            if (!this.inited)
            {
                this.CheckComponent();
            }
            switch (_type)
            {
                case UIEffectListItem.UIAnimationType.Open:
                    {
                        if (this.mode == UIEffectListItem.UIAnimationMode.Both || this.mode == UIEffectListItem.UIAnimationMode.Open)
                        {
                            this.type = _type;
                            isDoneFinish = true;
                            this.isPlaying = true;
                            MainNGUIController.Instance.SetClick(false);
                            if (openClass == UIAnimationClass.Both || openClass == UIAnimationClass.Scale)
                            {
                                if (this.mode == UIEffectListItem.UIAnimationMode.Both)
                                {

                                    // Example: an Open after a Close continues forward from the
                                    // tween's current point, while a repeated Open restarts from
                                    // scale 0.8.
                                    if (lastType == _type)
                                    {
                                        this.effTweScale.ResetToBeginning();
                                    }
                                    this.effTweScale.PlayForward();
                                }
                                else
                                {
                                    // In mode Open the tween always restarts from its beginning.
                                    this.effTweScale.ResetToBeginning();
                                    this.effTweScale.PlayForward();
                                }
                            }
                            if (openClass == UIAnimationClass.Both || openClass == UIAnimationClass.Alpha)
                            {
                                if (this.mode == UIEffectListItem.UIAnimationMode.Both)
                                {

                                    if (lastType == _type)
                                    {
                                        this.effTweAlpha.ResetToBeginning();
                                    }
                                    this.effTweAlpha.PlayForward();
                                }
                                else if (this.mode == UIEffectListItem.UIAnimationMode.Open)
                                {
                                    this.effTweAlpha.ResetToBeginning();
                                    this.effTweAlpha.PlayForward();
                                }
                            }
                            // The extra tweeners restart and play forward on every animated open,
                            // whatever openClass is.
                            if (moreOpen != null)
                            {
                                foreach (var item in moreOpen)
                                {
                                    item.ResetToBeginning();
                                    item.PlayForward();
                                }
                            }
                        }

                        lastType = _type;
                    }
                    break;

                case UIEffectListItem.UIAnimationType.Close:
                    {
                        if (this.mode == UIEffectListItem.UIAnimationMode.Both || this.mode == UIEffectListItem.UIAnimationMode.Close)
                        {
                            this.type = _type;
                            isDoneFinish = true;
                            this.isPlaying = true;
                            MainNGUIController.Instance.SetClick(false);
                            if (closeClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Scale)
                            {
                                if (this.mode == UIEffectListItem.UIAnimationMode.Both)
                                {

                                    if (lastType == _type)
                                    {
                                        this.effTweScale.ResetToBeginning();
                                    }
                                    // Closing plays the tweens in reverse, scale 1 back to 0.8 and
                                    // alpha 1 back to 0.
                                    this.effTweScale.PlayReverse();
                                }
                                else if (this.mode == UIEffectListItem.UIAnimationMode.Close)
                                {
                                    this.effTweScale.ResetToBeginning();
                                    this.effTweScale.PlayReverse();
                                }
                            }
                            if (closeClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Alpha)
                            {
                                if (this.mode == UIEffectListItem.UIAnimationMode.Both)
                                {

                                    if (lastType == _type)
                                    {
                                        this.effTweAlpha.ResetToBeginning();
                                    }
                                    this.effTweAlpha.PlayReverse();
                                }
                                else if (this.mode == UIEffectListItem.UIAnimationMode.Close)
                                {
                                    this.effTweAlpha.ResetToBeginning();
                                    this.effTweAlpha.PlayReverse();
                                }
                            }
                            // The extra close tweeners are rewound and played forward, not
                            // reversed, so their own from and to values define the closing motion.
                            if (moreClose != null)
                            {
                                foreach (var item in moreClose)
                                {
                                    item.ResetToBeginning();
                                    item.PlayForward();
                                }
                            }
                        }
                        else
                        {
                            // Not animated for closing, so the object is deactivated at once and
                            // OnDisable disables butScale.
                            base.gameObject.SetActive(false);
                        }
                        lastType = _type;
                    }
                    break;
            }
        }
    }

}
