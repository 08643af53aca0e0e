/*
 * Draws one row of the member management list and, when clicked, opens the change-post dialog for
 * that member.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildMemberManageItem : BaseListItem
    {
        public CommonPlayerIcon icon;
        public UISprite sprDuty;
        public UILabel labTime;
        public UILabel labDuty;
        public Color normalColor;
        public Color specialColor;
        string[] sprName = { "Frame_BG_Tag_0", "Frame_BG_Tag_1" };
        private GuildPlayer info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // A different object replaces the stored member and redraws the row. The same
            // reference goes through RefreshData, which also ends in SetItemData, so both paths
            // redraw.
            if ((object)info != obj)
            {
                info = (GuildPlayer)obj;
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
        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }
        public void SetItemData()
        {
            CommonIcon pic = info.Avatar;
            icon.SetData(info);
            // Time since last login is shown as GetSingleTime's text followed by the suffix
            // meaning ago.
            labTime.text = CommonUtil.GetSingleTime(info.LoginTimeBefore) + "前";
            labDuty.text = GuildCallBackMsg.GetGuildDutyName(info.Duty, true);
            // Only a Master row gets the second tag sprite and the specialColor outline. Every
            // other duty gets the first sprite and normalColor.
            if (info.Duty == GuildDuty.Master)
            {
                sprDuty.spriteName = sprName[1];
                labDuty.effectColor = specialColor;
            }
            else
            {
                sprDuty.spriteName = sprName[0];
                labDuty.effectColor = normalColor;
            }
        }

        /// <summary>
        /// OnClick
        /// 〈点击 显示操作面板〉
        /// </summary>
        private void OnClick()
        {
            // This must be set before ShowDialog, because GuildChangePostDialog reads
            // UIInfo.ShowGuildPlayer in its OnEnable.
            UIInfo.ShowGuildPlayer = info;
            DialogRootController.instance.ShowDialog(DialogType.GuildChangePost, false);
        }
    }
}
