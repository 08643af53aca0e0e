/*
 * Renders one activity entry in the announcement list. BaseListItem hands it an ActivityInfo
 * through OnSetItemData, and it shows the title, optional subtitle, state text coloured by
 * activity state, and icon. It listens to the activity's NotifyMark to toggle the red point,
 * moving the handler when the entry gets a new activity and removing it on disable. The toggle is
 * set by comparing IDs with AnnouncementDialog.instance.info, and a click asks the dialog to show
 * this activity.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 活动子项组件
    /// </summary>
    public class AnnouncementItem : BaseListItem
    {
        public UISprite sprIcon;                            //活动图标
        public UISprite sprRedPoint;                        //活动提示
        public UILabel labTitle;                            //活动标题
        public UILabel labTitleTip;                         //活动子标题
        public UILabel labLimitTime;                        //活动时限
        public UISprite sprSelectedTag;                     //活动选中背景
        public UIToggle toggle;

        private ActivityInfo mNotice;                       //活动信息

        /// <summary>
        /// The setter moves the SetRedPoint handler from the old activity to the new one, so a
        /// reused entry reacts only to the activity it currently shows.
        /// </summary>
        private ActivityInfo notice
        {
            get
            {
                return mNotice;
            }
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

        /// <summary>
        /// 重置
        /// </summary>
        void OnDisable()
        {
            if (notice != null)
            {
                notice.NotifyMark.OnChange -= SetRedPoint;
            }
        }

        /// <summary>
        /// 设置提示
        /// </summary>
        void SetRedPoint(bool isShow)
        {
            sprRedPoint.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="obj"></param>
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // obj must be an ActivityInfo; the dialog's UpdateList fills the list with
            // ActivityInfo objects.
            SetItemData((ActivityInfo)obj);
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        /// <param name="_notice"></param>
        void SetItemData(ActivityInfo _notice)
        {
            if (_notice == null)
            {
                Debug.LogError("======= 无公告信息 ======");
                return;
            }

            //赋值
            notice = _notice;

            //公告Id
            gameObject.name = notice.ID.ToString();

            //设置标题
            labTitle.text = notice.Title;

            //设置子标题
            if (!string.IsNullOrEmpty(notice.TitleTip))
            {
                labTitleTip.text = notice.TitleTip;
                labTitleTip.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                labTitleTip.transform.parent.gameObject.SetActive(false);
            }
            labLimitTime.text = notice.GetStateDesc();

            //设置截止时间颜色
            switch (notice.GetState())
            {
                // Any state other than the three listed falls back to grey, the same as Ended.
                case ActivityState.Before:
                    labLimitTime.color = UIData.ComDarkGreen;
                    break;
                case ActivityState.Started:
                    labLimitTime.color = UIData.ComDarkRed;
                    break;
                case ActivityState.Ended:
                    labLimitTime.color = Color.grey;
                    break;
                default:
                    labLimitTime.color = Color.grey;
                    break;
            }
            //标题图标
            if (notice.Icon != null)
            {
                // Without an Icon, the sprite keeps whatever this reused entry showed before.
                sprIcon.atlas = UIData.GetUIAtlas(notice.Icon.AtlasName);
                sprIcon.spriteName = notice.Icon.SpriteName;
            }

            // Reads the dialog's info, which UpdateList sets to the entry to show before filling
            // this list, so that entry starts toggled on.
            if (AnnouncementDialog.instance.info.ID == notice.ID)
            {
                toggle.Set(true);
            }
            else
            {
                toggle.Set(false);
            }
        }

        /// <summary>
        /// 标题点击
        /// </summary>
        void OnClick()
        {
            // NGUI sends OnClick to the entry; ShowContent swaps the detail pane and records this
            // activity in info.
            AnnouncementDialog.instance.ShowContent(notice);
        }
    }
}
