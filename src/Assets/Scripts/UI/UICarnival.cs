/*
 * Holds the NGUI behaviours for the carnival feature: a list item for one carnival day, a tab that
 * forwards its index, and the main-menu entry button. Red points follow NotifyMark.OnChange
 * events. The list item subscribes when data is bound and unsubscribes on disable, while the entry
 * button subscribes on enable and unsubscribes on disable. Day and tab clicks go to
 * CarnivalDialog.instance, which must already exist when items are bound or clicked. The entry
 * button asks Client.Carnival for fresh data before it opens the dialog.
 */
using GameClient;
using XLua;

namespace UI
{
    /// <summary> 开服狂欢日签 </summary>
    public class CarnivalItem : BaseListItem
    {
        /// <summary> 保证生命周期的一个按钮 </summary>
        public CommonButton BtnThis;
        /// <summary> 红点 </summary>
        public UISprite sprRedPoint;
        /// <summary> 名称 </summary>
        public UILabel[] labTitle;
        /// <summary> 按钮 </summary>
        public UIToggle toggle;
        /// <summary> 持有的数据 </summary>
        private CarnivalDayActivity mNotice;
        /// <summary>
        /// The setter moves the OnChange handler from the old day to the new one, so a reused list
        /// item reacts only to the day it currently shows. A null value would fail on the += line,
        /// which SetItemData avoids by checking first.
        /// </summary>
        private CarnivalDayActivity notice
        {
            get { return mNotice; }
            set
            {
                if (mNotice != null)
                {
                    mNotice.NotifyMark.OnChange -= SetRedPoint;
                }
                mNotice = value;
                mNotice.NotifyMark.OnChange += SetRedPoint;
            }
        }
        /// <summary> 反注册红点监听 </summary>
        private void OnDisable()
        {
            if (this.notice != null)
            {
                // Once removed here, the handler returns only when notice is assigned again.
                // Removing a handler that is not attached does nothing in C#, so the setter's -=
                // remains harmless afterwards.
                this.notice.NotifyMark.OnChange -= SetRedPoint;
            }
        }
        /// <summary> 设置红点 </summary>
        private void SetRedPoint(bool isShow)
        {
            this.sprRedPoint.gameObject.SetActive(isShow);
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A null obj casts to null and is reported in SetItemData; an object of any other type
            // throws on this cast.
            this.SetItemData((CarnivalDayActivity)obj);
        }

        private void SetItemData(CarnivalDayActivity _notice)
        {
            if (_notice == null)
            {
                UnityEngine.Debug.LogError("======= 无狂欢日信息 ======");
            }
            else
            {
                notice = _notice;
                // The dot starts from the current IsNotify value, so it is correct before any
                // OnChange event arrives.
                this.SetRedPoint(notice.NotifyMark.IsNotify);
                // The item can be clicked only when both this day and the whole carnival activity
                // have begun.
                this.BtnThis.IsEnable = CanShow();
                for (int i = 0; i < this.labTitle.Length; i++)
                {
                    labTitle[i].text = notice.Name;
                }
                // The toggle is checked only for the day the dialog is currently showing.
                toggle.Set(CarnivalDialog.instance.info.Day == notice.Day);
            }
        }

        public void OnClick()
        {
            // Clicking the day already on display does nothing.
            if (CarnivalDialog.instance.info.Day != notice.Day)
            {
                CarnivalDialog.instance.ShowDay(notice);
            }
        }

        private bool CanShow()
        {
            // 该天已开始 且 活动已开始 可以点击
            if (notice.IsBegin && Client.Carnival.Activity.IsBegin)
            {
                return true;
            }
            return false;
        }
    }
    //---> ↓ 切换 
    /// <summary> 返回左右原因切换按钮 </summary>
    public class CarnivalToggle : UnityEngine.MonoBehaviour
    {
        /// <summary> 自己 </summary>
        public UnityEngine.GameObject goThis;
        /// <summary> 红点 </summary>
        public UnityEngine.GameObject goRedPoint;
        /// <summary> 自己 </summary>
        public UIToggle togThis;
        /// <summary> 名称 </summary>
        public UILabel txtName;
        /// <summary> 索引 </summary>
        public int togIndex;
        /// <summary> 设置红点 </summary>
        public void SetRedPoint(bool isShow)
        {
            if (this.goRedPoint != null)
            {
                goRedPoint.SetActive(isShow);
            }
        }

        private void OnClick()
        {
            CarnivalDialog.instance.TogActivity(this.togIndex);
        }
    }
    //---> ↑ 切换 
    /// <summary> 显示开服活动入口 </summary>
    public class ShowCarnivalButton : UnityEngine.MonoBehaviour
    {
        /// <summary> 红点 </summary>
        public UISprite sprRedPoint;

        private void Awake()
        {
            // OnBack is subscribed for the object's whole lifetime, unlike the red point, so a
            // hidden button can still reactivate itself.
            MainNGUIController.Instance.OnBack += OnBack;
        }

        private void OnDestroy()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        private void OnEnable()
        {
            Client.Carnival.NotifyMark.OnChange += SetRedPoint;
            SetActive();
        }

        private void OnDisable()
        {
            Client.Carnival.NotifyMark.OnChange -= SetRedPoint;
        }

        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            // Visibility is rechecked only when returning to the main menu with no dialog open.
            if (now.menu == MenuType.Main && now.dialog == DialogType.None)
            {
                SetActive();
            }
        }
        /// <summary> 显示 </summary>
        private void SetActive()
        {
            if (Client.Carnival.CanShow)
            {
                // The activeSelf checks matter because SetActive(true) runs OnEnable, which calls
                // this method again; the nested call sees the object already active and does not
                // toggle it a second time.
                if (!this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(true);
                }
            }
            else
            {
                if (this.gameObject.activeSelf)
                {
                    this.gameObject.SetActive(false);
                }
            }
            // The top board is updated on every call, whether or not visibility changed.
            MainMidTopBoard.ins.UpdateInfo();
        }
        /// <summary> 设置红点 </summary>
        private void SetRedPoint(bool isShow)
        {
            this.sprRedPoint.gameObject.SetActive(isShow);
        }

        private void OnClick()
        {
            // The dialog opens only if the fetch succeeds and CanShow is still true; every other
            // outcome shows a tip.
            Client.Carnival.GetCarnival(delegate (bool isSuccess)
            {
                if (isSuccess && Client.Carnival.CanShow)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Carnival, false);
                }
                else
                {
                    DialogRootController.instance.ShowTipDialog("未获取到开服狂欢活动");
                }
            });
        }
    }
}
