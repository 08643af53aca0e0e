/*
 * Drives the tip layer, where each tip type maps to GameObjects that are switched on or off
 * together. A tip shown as blocking is recorded in blockTips and narrows the camera's event mask
 * to TipLayer. Closing removes it again, and when the last blocking tip closes, MainNGUIController
 * is asked to turn clicks back on. ShowErrorTip queues notice data in UIInfo before showing the
 * blocking Notice tip.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// 提示类型与其物体
    /// </summary>
    [Serializable]
    public class TipContainer
    {
        public TipType type;
        public GameObject[] items;
    }

    /// <summary>
    /// 提示层(等待、通知、消息、广播、广告)
    /// </summary>
    public class TipRootController : MonoBehaviour
    {
        /// <summary>
        /// 提示列表
        /// </summary>
        public TipContainer[] tips;

        /// <summary>
        /// NGUI相机
        /// </summary>
        public UICamera NGUICamera;

        /// <summary>
        /// 阻断时的事件掩码(只有提示层可点击)
        /// </summary>
        public LayerMask TipLayer;

        /// <summary>
        /// 控制器实例
        /// </summary>
        public static TipRootController instance;

        /// <summary>
        /// 正在阻断点击的提示
        /// </summary>
        private List<TipType> blockTips = new List<TipType>();

        void Awake()
        {
            instance = this;
            NGUICamera = NGUITools.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<UICamera>();
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isBlock">是否阻断其他界面的点击</param>
        public void ShowTip(TipType type, bool isBlock = false)
        {
            if (isBlock)
            {
                // Each type is recorded only once, so showing the same blocking tip twice needs
                // only one close.
                if (!blockTips.Contains(type))
                {
                    blockTips.Add(type);
                }
                NGUICamera.eventReceiverMask = TipLayer;
            }
            // Every container with this type is shown, not only the first.
            for (int i = 0; i < tips.Length; i++)
            {
                if (tips[i].type == type)
                {
                    SetTipActive(tips[i], true);
                }
            }
        }

        /// <summary>
        /// 关闭提示
        /// </summary>
        /// <param name="type"></param>
        public void CloseTip(TipType type)
        {
            for (int i = 0; i < tips.Length; i++)
            {
                if (tips[i].type == type)
                {
                    SetTipActive(tips[i], false);
                }
            }
            // Clicks come back only when a blocking tip was actually removed and none are left;
            // closing a non-blocking tip leaves input alone. If Wait and Notice both block,
            // closing Wait keeps blocking until Notice also closes.
            if (blockTips.Remove(type) && blockTips.Count == 0)
            {
                MainNGUIController.Instance.SetClick(true);
            }
        }

        /// <summary>
        /// 提示是否正在显示
        /// </summary>
        public bool IsShowTip(TipType type)
        {
            for (int i = 0; i < tips.Length; i++)
            {
                if (tips[i].type == type)
                {
                    // A type counts as showing if any of its non-null objects is active.
                    for (int j = 0; j < tips[i].items.Length; j++)
                    {
                        if (tips[i].items[j] != null && tips[i].items[j].activeSelf)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 显示通知提示(排队显示，按钮回调)
        /// </summary>
        public void ShowErrorTip(string text, Action okAction, Action noAction = null, int buttonCount = 1, string strButtonOK = "确定", string strButtonNO = "取消")
        {
            // The data is queued before the tip appears, and the tip is always shown as blocking.
            UIInfo.ShowNoticeTipData.Add(new NoticeTip.NoticeTipData(text, okAction, noAction, buttonCount, strButtonOK, strButtonNO));
            ShowTip(TipType.Notice, true);
        }

        private void SetTipActive(TipContainer tip, bool isActive)
        {
            for (int i = 0; i < tip.items.Length; i++)
            {
                // Empty slots are skipped.
                if (tip.items[i] != null && tip.items[i].activeSelf != isActive)
                {
                    tip.items[i].SetActive(isActive);
                }
            }
        }
    }
}
