/*
 * Renders and animates the conquest chest and plays the tween transitions between stages. A camera
 * draws the chest models into a render texture shown by an NGUI UITexture. SetBox loads one
 * instance per prefab name, keeps it cached, and swaps the active Animator, which the Set* methods
 * then drive by state name. The Play*Level methods hide the chest, blank the board through
 * ConquestBoard.instance, and run three NGUI tweens forward or in reverse. OnChangeLevelDone
 * replays the stored transition until its count runs out, then restores the board and runs the
 * caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 远古 宝箱
    /// </summary>
    public class ConquestBoxShow : MonoBehaviour
    {
        /// <summary>
        /// 宝箱位置
        /// </summary>
        public Transform pos;
        /// <summary>
        /// 显示背景图
        /// </summary>
        public SpriteRenderer moveBG;

        /// <summary>
        /// Alpha渐变
        /// </summary>
        public TweenAlpha tweAlpha;

        /// <summary>
        /// 位置渐变
        /// </summary>
        public TweenPosition twePos;

        /// <summary>
        /// 缩放渐变
        /// </summary>
        public TweenScale tweScale;

        /// <summary>
        /// 动画控制器
        /// </summary>
        public Animator animator;

        /// <summary>
        /// 截取动画时 摄像机
        /// </summary>
        public Camera cam;

        /// <summary>
        /// 箱子显示texture
        /// </summary>
        public UITexture show;

        /// <summary>
        /// 箱子列表
        /// </summary>
        private Dictionary<string, GameObject> boxList;

        /// <summary>
        /// The cache is created in the constructor, so it exists before Awake and before any SetBox
        /// call.
        /// </summary>
        public ConquestBoxShow()
        {
            boxList = new Dictionary<string, GameObject>();

        }

        private void Awake()
        {
            // The texture matches the UITexture's pixel size with a 24-bit depth buffer, and the
            // camera renders the chest model into it for the UI to display.
            RenderTexture renderTexture = new RenderTexture(show.width, show.height, 24, RenderTextureFormat.ARGBHalf);

            show.mainTexture = renderTexture;
            cam.targetTexture = renderTexture;
        }

        /// <summary>
        /// 设置宝箱状态
        /// </summary>
        /// <param name="prefabe"> 宝箱预设 </param>
        public void SetBox(string prefabe)
        {
            if (animator != null)
            {
                // The chest in use is recognised by its GameObject name; a match just re-activates
                // it and keeps the current Animator.
                if (animator.gameObject.name == prefabe)
                {
                    animator.gameObject.SetActive(true);
                    return;
                }
                else
                {
                    animator.gameObject.SetActive(false);
                    animator = null;
                }
            }

            #region 代码实现

            // The key is registered first with a null value, so the lookup and the lazy load below
            // share one path.
            if (!boxList.ContainsKey(prefabe))
            {
                boxList.Add(prefabe, null);
            }

            if (boxList[prefabe] == null)
            {
                // Loaded under pos only the first time a prefab name is seen; later calls reuse
                // that instance.
                boxList[prefabe] = MainNGUIController.Instance.LoadGameObject(pos, prefabe);
            }

            if (!boxList[prefabe].activeSelf)
            {
                boxList[prefabe].SetActive(true);
            }

            // Every Set* state call below plays on this Animator, so SetBox must run before any of
            // them.
            animator = boxList[prefabe].GetComponent<Animator>();

            #endregion
        }

        /// <summary>
        /// 关闭状态
        /// </summary>
        public void SetClose()
        {
            animator.Play("Close");
        }

        /// <summary>
        /// 刷新状态
        /// </summary>
        public void SetNew()
        {
            animator.Play("FallDown");
        }

        /// <summary>
        /// 通关状态
        /// </summary>
        public void SetCanOpen()
        {
            animator.Play("CanOpen");
        }

        Action onOpened;
        /// <summary>
        /// 正在开启
        /// </summary>
        public void SetOpen(Action onDone = null)
        {
            animator.Play("Open");
            onOpened = onDone;
            // The callback fires one second after the Open state starts, whatever the animation's
            // real length.
            Invoke("OnOpenDone", 1f);
        }
        void OnOpenDone()
        {
            if (onOpened != null)
            {
                onOpened();
            }
        }

        /// <summary>
        /// 已打开
        /// </summary>
        public void SetOpened()
        {
            animator.Play("Opened");
        }

        /// <summary>
        /// OnOpen
        /// </summary>
        public void OnOpened()
        {
            // Runs the same stored callback as OnOpenDone but clears it afterwards, so a second
            // call does nothing.
            if (onOpened != null)
            {
                onOpened();
                onOpened = null;
            }
        }

        #region 切换关卡动画

        Action onChangeLevel;
        Action<Action, int> morePlayAction;
        /// <summary>
        /// 切换关卡
        /// </summary>
        /// <param name="onDone"> 切换完成 </param>
        /// <param name="_time"> 播放次数 </param>
        public void PlayChangeLevel(Action onDone = null, int _time = 1)
        {
            // Stores the remaining replays: _time 3 gives morePlay 2, and each replay through
            // OnChangeLevelDone lowers it by one, for three plays in total.
            morePlay = _time - 1;
            morePlayAction = PlayChangeLevel;

            animator.gameObject.SetActive(false);
            ConquestBoard.instance.ShowLevelInfo(false);

            onChangeLevel = onDone;
            // A forward tween that has already finished is reset to its start, so a repeated
            // forward play animates again.
            if (tweAlpha.direction == AnimationOrTween.Direction.Forward)
            {
                tweAlpha.ResetToBeginning();
                twePos.ResetToBeginning();
                tweScale.ResetToBeginning();
            }
            if (!isTweenerInit)
            {
                // Setting the flag lets OnChangeLevelDone act on this play's completion.
                isTweenerInit = true;
            }

            tweAlpha.PlayForward();
            twePos.PlayForward();
            tweScale.PlayForward();
        }
        /// <summary>
        /// 切换到前一个关卡
        /// </summary>
        public void PlayLastLevel(Action onDone = null)
        {
            animator.gameObject.SetActive(false);
            ConquestBoard.instance.ShowLevelInfo(false);

            onChangeLevel = onDone;
            // Mirrors PlayChangeLevel in reverse: a finished reverse play is rewound so it can run
            // again.
            if(tweAlpha.direction == AnimationOrTween.Direction.Reverse)
            {
                tweAlpha.ResetToBeginning();
                twePos.ResetToBeginning();
                tweScale.ResetToBeginning();
            }
            else if(!isTweenerInit)
            {
                //以PlayReverse方法运行至结尾
                tweAlpha.PlayReverse();
                // In NGUI, PlayReverse switches the tween direction, so the following
                // ResetToBeginning places each tween at its forward end and the final reverse play
                // starts from there.
                twePos.PlayReverse();
                tweScale.PlayReverse();

                //再以反方式回退至开始点
                tweAlpha.ResetToBeginning();
                twePos.ResetToBeginning();
                tweScale.ResetToBeginning();


                isTweenerInit = true;
            }
            tweAlpha.PlayReverse();
            twePos.PlayReverse();
            tweScale.PlayReverse();
        }

        /// <summary>
        /// 播放关卡 重置 动画
        /// </summary>
        public void PlayResetLevel(Action onDone = null, int _time = 3)
        {
            // Uses the same countdown as PlayChangeLevel; the default of 3 plays the reset
            // transition three times.
            morePlay = _time - 1;
            morePlayAction = PlayResetLevel;

            animator.gameObject.SetActive(false);
            // The placeholder text differs from a stage change so the board shows a reset is in
            // progress.
            ConquestBoard.instance.ShowLevelInfo(false, "重置中...");

            onChangeLevel = onDone;
            if (tweAlpha.direction == AnimationOrTween.Direction.Reverse)
            {
                tweAlpha.ResetToBeginning();
                twePos.ResetToBeginning();
                tweScale.ResetToBeginning();
            }
            else if (!isTweenerInit)
            {
                //以PlayReverse方法运行至结尾
                tweAlpha.PlayReverse();
                twePos.PlayReverse();
                tweScale.PlayReverse();

                //再以反方式回退至开始点
                tweAlpha.ResetToBeginning();
                twePos.ResetToBeginning();
                tweScale.ResetToBeginning();


                isTweenerInit = true;
            }
            tweAlpha.PlayReverse();
            twePos.PlayReverse();
            tweScale.PlayReverse();
        }

        /// <summary>
        /// Tweener End attr
        /// </summary>
        public void OnChangeLevelDone()
        {
            // Completion is ignored until one of the Play methods has set the flag.
            if (!isTweenerInit) return;

            if (morePlay > 0 && morePlayAction != null)
            {
                // Replays the same transition with the remaining count and the same final
                // callback; the board stays hidden between replays.
                morePlayAction(onChangeLevel, morePlay);
                return;
            }
            else
            {
                morePlayAction = null;
            }

                // Only after the last play is the board shown again and the caller's callback run.
                ConquestBoard.instance.ShowLevelInfo(true);
            if (onChangeLevel != null)
                onChangeLevel();
        }

        int morePlay;
        bool isTweenerInit;
        #endregion

        private void OnClick()
        {
            // Clicking the chest goes through the board's GetReward checks, so the stage state
            // decides whether it opens.
            ConquestBoard.instance.GetReward();
        }
    }
}
