/*
 * Draws one trial level in the scrolling list and handles clicks on it. OnSetItemData stores the
 * TrialInfo and redraws the name, the icon and the locked tint. A click checks the level's enter
 * state. It then either shows a tip, or stores the level in UIInfo.BattleLevel and opens the level
 * info dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class TrialsLevelItem : BaseListItem
    {
        public UISprite sprIcon;           
        public UILabel labTitle;
        public UISprite[] sprStars;

        private TrialInfo info;

        #region 数据刷新

        //刷新选项数据
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // This compares references. A different TrialInfo is drawn directly. The same object
            // goes through RefreshData, which runs the base refresh before redrawing.
            if (info != (TrialInfo)obj)
            {
                info = (TrialInfo)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        //刷新关卡状态
        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

        #endregion

        #region  表现处理

        //设置选项数据
        private void SetItemData()
        {
            labTitle.text = info.Data.MapName;
            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            sprIcon.spriteName = info.Data.Icon.SpriteName;
            CampaignEnterState state = info.GetEnterState();
            // Only the Locked state grays the icon. Every other state keeps it white, including
            // states that block entry.
            sprIcon.color = state == CampaignEnterState.Locked ? UIData.Gray : Color.white;
        }

        //评级表现
        private void StarLayout(int _count)
        {
            for (int i = 0; i < sprStars.Length; i++)
            {
                if (i < _count)
                {
                    sprStars[i].gameObject.SetActive(true);
                    sprStars[i].transform.localPosition = new Vector3(-((_count - 1) * sprStars[i].width / 2) + i * sprStars[i].width, sprStars[i].transform.localPosition.y, sprStars[i].transform.localPosition.z);
                }
                else
                {
                    sprStars[i].gameObject.SetActive(false);
                }
            }
        }

        #endregion

        #region 按钮点击

        //选项点击事件
        private void OnClick()
        {
            CampaignEnterState state = info.GetEnterState();
            switch (state)
            {
                case CampaignEnterState.Locked:
                    // Locked shows the team level that the level requires, read from
                    // info.Data.EnterLevel.
                    DialogRootController.instance.ShowTipDialog("团队等级到达" + info.Data.EnterLevel.ToString() + "级后解锁");
                    return;
                case CampaignEnterState.RequireLevel:
                case CampaignEnterState.Limited:
                case CampaignEnterState.NeedStamina:
                    // These three states are passed to CampaignEnterMsg.ShowEnterState, which
                    // shows their message.
                    CampaignEnterMsg.ShowEnterState(state);
                    return;
                default:
                    {
                        UIInfo.BattleLevel = info;
                        DialogRootController.instance.ShowDialog(DialogType.GameLevelInfo, false);
                    }
                    return;
            }
        }

        #endregion
    }
}
