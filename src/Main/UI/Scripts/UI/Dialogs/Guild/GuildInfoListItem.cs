/*
 * One row of the guild list, showing the guild icon, name, member count and required level. It
 * also hands its GuildInfo to the embedded join button. Both binding and refreshing redraw every
 * field from the stored info.
 */
namespace UI
{
    using UnityEngine;
    using GameClient;

    public class GuildInfoListItem : BaseListItem
    {
        public UISprite sprIcon;
        public UILabel labName;
        public UILabel labAmount;
        public UILabel labLevel;
        public GuildJoinButton joinButton;
        private GuildInfo info;

        #region 活动事件
        public override void OnSetItemData(int index,object obj)
        {
            base.OnSetItemData(index, obj);

            info = (GuildInfo)obj;

            SetItemData();
        }

        public override void OnStopedList()
        {
            base.OnStopedList ();
        }

        public override void RefreshData()
        {
            base.RefreshData ();

            SetItemData();
        }

        #endregion
        #region 方法

        public void SetItemData()
        {
            var icon = info.Icon;
            // The icon's atlas is set before its sprite name, so the name is looked up in the
            // right atlas.
            sprIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprIcon.spriteName = icon.Content.SpriteName;
            labName.text = info.Name;
            // For example, 12 of 30 members shows "（人数：12/30）".
            labAmount.text = "（人数：" + info.CurrentMembers + "/" + info.MembersLimit + "）";
            labLevel.text = info.RequireLevel.ToString();

            // Info is assigned before UpdateInfo, because UpdateInfo returns early while info is
            // null.
            joinButton.info = this.info;
            joinButton.UpdateInfo();
        }
        #endregion
    }
}
