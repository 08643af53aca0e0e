/*
 * Plays open and close animations for a dialog object and blocks UI clicks while they run. Awake
 * builds default scale and alpha tweens when none are assigned. OnEnable starts the open
 * animation, and callers request the close through PlayUIAnimation. Each tween's finish callback
 * lands in OnFinished, which releases the click lock, then fires onDone after an open or
 * deactivates the object after a close. The flags isDoneFinish and hasSetClick are shared by these
 * paths, so the completion work and the click release each happen once per animation.
 */
using UnityEngine;
using System;
using XLua;

namespace UI
{
    public class UIEffectDialog : MonoBehaviour
    {
        /// <summary>
        /// Sets which directions animate. A direction that is not covered plays no tweens: with
        /// Open only, a close deactivates the object at once, and with Close only, an open calls
        /// onDone at once.
        /// </summary>
        public enum UIAnimationMode
        {
            None,
            Open,
            Close,
            Both,
            
        }
        public enum UIAnimationType
        {
            None,
            OpenDialog,
            CloseDialog,
        }
        /// <summary>
        /// Picks which built-in tweens a direction uses. The extra moreOpen and moreClose tweeners
        /// play whatever this is set to.
        /// </summary>
        public enum UIAnimationClass
        {
            None,
            Scale,
            Alpha,
            Both,

        }
        public UIWidget target;
        public UIEffectDialog.UIAnimationMode mode = UIAnimationMode.Both;
        public UIEffectDialog.UIAnimationType type;
        public UIEffectDialog.UIAnimationClass openClass = UIAnimationClass.Both;
        public UIEffectDialog.UIAnimationClass closeClass = UIAnimationClass.Both;
        public TweenScale tweScale;
        public TweenAlpha tweAlpha;
        public UITweener[] moreOpen;
        public UITweener[] moreClose;
        public EventDelegate.Callback onScaleFinish;
        public EventDelegate.Callback onAlphaFinish;
        /// <summary>
        /// Runs once an open animation finishes, or right away (and is then cleared) when opens are
        /// not animated. OnDisable also clears it.
        /// </summary>
        public Action onDone;
        /// <summary>
        /// Receives every assignment to IsPlaying: true when an animation starts and false in
        /// OnFinished.
        /// </summary>
        public Action<bool> onPlay;
        /// <summary>
        /// Both before-callbacks run at the start of each request, ahead of the mode check, so they
        /// fire even when no animation plays.
        /// </summary>
        public Action beforClose;
        public Action beforOpen;
        /// <summary>
        /// True from the start of an animation until the first OnFinished call. When scale and
        /// alpha both run, each tween may call OnFinished, and only the first call does the work.
        /// </summary>
        private bool isPlaying;
        private bool isDoneFinish;


        /// <summary>
        /// Records whether this dialog holds the grouped click lock. The matching SetClick(true,
        /// clickGroup) then runs only once, from either OnFinished or OnDisable.
        /// </summary>
        private bool hasSetClick = false;

        public bool CheckClick;

        /// <summary>
        /// The group passed to both the lock call and the release call; it is empty when CheckClick
        /// is off.
        /// </summary>
        private string clickGroup
        {
            get
            {
                return CheckClick ? "DialogEffect" : string.Empty;
            }
        }
        /// <summary>
        /// The attribute lets Awake, and so CheckComponent, be run from the component's context
        /// menu in the editor.
        /// </summary>
        [ContextMenu("Execute")]

        private void Awake()
        {
            CheckComponent();
        }

        private void OnEnable()
        {
            // Every activation plays the open animation. Awake has already built the tweens it
            // uses.
            PlayUIAnimation(UIEffectDialog.UIAnimationType.OpenDialog);
        }

        private void OnDisable()
        {
            // Clears the per-showing callbacks, so the next activation starts without them unless
            // they are set again.
            onDone = null;
            onPlay = null;
            // Releases the grouped lock if the object is disabled mid-animation, or during the
            // deactivation that OnFinished itself performs.
            if (hasSetClick)
            {
                hasSetClick = false;
                MainNGUIController.Instance.SetClick(true, clickGroup);
            }
        }

        /// <summary>
        /// The last requested type. In mode Both a tween is rewound only when the same type
        /// repeats, so an open after a close plays forward from wherever the reverse left it.
        /// </summary>
        private UIEffectDialog.UIAnimationType lastType = UIAnimationType.None;

        public bool IsPlaying
        {
            get
            {
                return this.isPlaying;
            }
            // The setter notifies onPlay on every assignment, even when the value does not change.
            protected set
            {
                this.isPlaying = value;
                if (this.onPlay != null)
                {
                    this.onPlay(value);
                }
            }
        }

        /// <summary>
        /// Fills in what is missing: target from the same object, and a scale or alpha tween only
        /// when some direction's class needs it and none is assigned. Tweens assigned in the
        /// inspector keep their own settings and callbacks.
        /// </summary>
        private void CheckComponent()
        {
            if (this.target == null)
            {
                this.target = base.gameObject.GetComponent<UIWidget>();
            }
            if (this.mode != UIEffectDialog.UIAnimationMode.None)
            {
                if (openClass == UIAnimationClass.Scale || openClass == UIAnimationClass.Both 
                    || closeClass == UIAnimationClass.Scale || closeClass == UIAnimationClass.Both)
                {
                    if (this.tweScale == null)
                    {
                        this.tweScale = base.gameObject.AddComponent<TweenScale>();
                        // Disabled so the new tween does not start by itself before
                        // PlayUIAnimation drives it.
                        this.tweScale.enabled = false;
                        // The curve overshoots: the value reaches 1.1 at 70% of the time, then
                        // settles at 1. With from zero, to one and 0.3 s, the dialog is at 110%
                        // size after 0.21 s.
                        this.tweScale.animationCurve = new AnimationCurve(new Keyframe[]
	                {
		                new Keyframe(0f, 0f, 0f, 1f),
		                new Keyframe(0.7f, 1.1f),
		                new Keyframe(1f, 1f, 0f, 0f)
	                });
                        this.tweScale.from = Vector3.zero;
                        this.tweScale.to = Vector3.one;
                        this.tweScale.duration = 0.3f;

                        onScaleFinish = new EventDelegate.Callback(OnFinished);
                        this.tweScale.SetOnFinished(onScaleFinish);
                    }
                }
            }
            if (this.mode != UIEffectDialog.UIAnimationMode.None)
            {
                if (openClass == UIAnimationClass.Alpha || openClass == UIAnimationClass.Both
                    || closeClass == UIAnimationClass.Alpha || closeClass == UIAnimationClass.Both)
                {
                    if (this.tweAlpha == null)
                    {
                        this.tweAlpha = base.gameObject.AddComponent<TweenAlpha>();
                        this.tweAlpha.enabled = false;
                        this.tweAlpha.animationCurve = new AnimationCurve(new Keyframe[]
	                {
		                new Keyframe(0f, 0f, 0f, 1f),
		                new Keyframe(1f, 1f, 1f, 0f)
	                });
                        this.tweAlpha.from = 0f;
                        this.tweAlpha.to = 1f;
                        this.tweAlpha.duration = 0.3f;
                        // onAlphaFinish is built only when a class is exactly Alpha. Otherwise its
                        // current value is registered, and completion is left to the scale tween's
                        // callback.
                        if (openClass == UIAnimationClass.Alpha || closeClass == UIAnimationClass.Alpha)
                        {
                            onAlphaFinish = new EventDelegate.Callback(OnFinished);
                        }
                        this.tweAlpha.SetOnFinished(onAlphaFinish);
                    }
                }

            }
        }

        /// <summary>
        /// Completion handler for the tweens. It returns early unless an animation is pending, so
        /// the second of two finishing tweens does nothing.
        /// </summary>
        public void OnFinished()
        {
            if (!isDoneFinish)
            {
                return;
            }
            isDoneFinish = false;
            this.IsPlaying = false;
            if (this.type == UIEffectDialog.UIAnimationType.CloseDialog)
            {
                // Deactivating runs OnDisable immediately. That releases the click lock and clears
                // onDone and onPlay, so the check below then finds hasSetClick false.
                base.gameObject.SetActive(false);
            }
            else if (this.type == UIAnimationType.OpenDialog)
            {
                if (onDone != null)
                {
                    this.onDone();
                }
            }
            if (hasSetClick)
            {
                hasSetClick = false;
                MainNGUIController.Instance.SetClick(true, clickGroup);
            }
            this.type = UIEffectDialog.UIAnimationType.None;
        }

        public void PlayUIAnimation(UIEffectDialog.UIAnimationType _type)
        {
            // This ungrouped lock runs on every request, before the mode checks, whether or not an
            // animation follows.
            MainNGUIController.Instance.SetClick(false);
            switch (_type)
            {
                case UIEffectDialog.UIAnimationType.OpenDialog:
                    {
                        if (beforOpen != null)
                        {
                            beforOpen();
                        }
                        // If opening is not animated, the else branch below runs onDone and clears
                        // it right away, since no OnFinished call will come.
                        if (this.mode == UIEffectDialog.UIAnimationMode.Both || this.mode == UIEffectDialog.UIAnimationMode.Open)
                        {
                            this.type = _type;
                            isDoneFinish = true;
                            IsPlaying = true;
                            // The grouped lock is taken only if it is not already held, so a
                            // second request before completion does not lock twice.
                            if (!hasSetClick)
                            {
                                hasSetClick = true;
                                MainNGUIController.Instance.SetClick(false, clickGroup);
                            }
                            if (openClass == UIAnimationClass.Both || openClass == UIAnimationClass.Scale)
                            {
                                if (this.mode == UIEffectDialog.UIAnimationMode.Both)
                                {

                                    // Example: an Open right after a Close continues forward from
                                    // the tween's current point, while an Open after an Open first
                                    // rewinds to zero scale.
                                    if (lastType == _type)
                                    {
                                        this.tweScale.ResetToBeginning();
                                    }
                                    this.tweScale.PlayForward();
                                }
                                else
                                {
                                    // In mode Open the tween always restarts from its beginning.
                                    this.tweScale.ResetToBeginning();
                                    this.tweScale.PlayForward();
                                }
                            }
                            if (openClass == UIAnimationClass.Both || openClass == UIAnimationClass.Alpha)
                            {
                                if (this.mode == UIEffectDialog.UIAnimationMode.Both)
                                {

                                    if (lastType == _type)
                                    {
                                        this.tweAlpha.ResetToBeginning();
                                    }
                                    this.tweAlpha.PlayForward();
                                }
                                else if (this.mode == UIEffectDialog.UIAnimationMode.Open)
                                {
                                    this.tweAlpha.ResetToBeginning();
                                    this.tweAlpha.PlayForward();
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
                        else if (this.onDone != null)
                        {
                            this.onDone();
                            this.onDone = null;
                        }
                        lastType = _type;
                    }
                    break;

                case UIEffectDialog.UIAnimationType.CloseDialog:
                    {
                        if (beforClose != null)
                        {
                            beforClose();
                        }
                        // If closing is not animated, the else branch below deactivates the object
                        // at once.
                        if (this.mode == UIEffectDialog.UIAnimationMode.Both || this.mode == UIEffectDialog.UIAnimationMode.Close)
                        {
                            this.type = _type;
                            isDoneFinish = true;
                            IsPlaying = true;
                            if (!hasSetClick)
                            {
                                hasSetClick = true;
                                MainNGUIController.Instance.SetClick(false, clickGroup);
                            }
                            if (closeClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Scale)
                            {
                                if (this.mode == UIEffectDialog.UIAnimationMode.Both)
                                {
                                    if (lastType == _type)
                                    {
                                        this.tweScale.ResetToBeginning();
                                    }
                                    // Closing plays the opening tweens in reverse, for example
                                    // scale 1 back to 0 and alpha 1 back to 0.
                                    this.tweScale.PlayReverse();
                                }
                                else if (this.mode == UIEffectDialog.UIAnimationMode.Close)
                                {
                                    this.tweScale.ResetToBeginning();
                                    this.tweScale.PlayReverse();
                                }
                            }
                            if (closeClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Alpha)
                            {
                                if (this.mode == UIEffectDialog.UIAnimationMode.Both)
                                {
                                    if (lastType == _type)
                                    {
                                        this.tweAlpha.ResetToBeginning();
                                    }
                                    this.tweAlpha.PlayReverse();
                                }
                                else if (this.mode == UIEffectDialog.UIAnimationMode.Close)
                                {
                                    this.tweAlpha.ResetToBeginning();
                                    this.tweAlpha.PlayReverse();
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
                            // OnDisable then releases any held grouped lock and clears the
                            // callbacks.
                            base.gameObject.SetActive(false);
                        }
                        lastType = _type;
                    }
                    break;
            }
        }
    }
}
