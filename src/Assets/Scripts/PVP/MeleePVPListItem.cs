/*
 * Shows one melee field row. The icon, name and enter button come from the field's data when the
 * row receives it. Update redraws the play cooldown every frame and blanks it once PlayCDTime is
 * no longer positive.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MeleePVPListItem : BaseListItem
    {
        public UISprite sprIcon;
        public UILabel labLevel;
        public UILabel labTime;

        public PVPModeEnterButton butEnter;

        private MeleeInfo info;

        private void Update()
        {
            if (info.PlayCDTime > 0)
            {
                labTime.text = CommonUtil.GetSimpleFormatTime(info.PlayCDTime);
            }
            else
            {
                labTime.text = string.Empty;
            }
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            if (info != (MeleeInfo)obj)
            {
                info = (MeleeInfo)obj;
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
            // Renames the GameObject to its list index, for example "3" for the fourth row.
            this.name = itemIndex.ToString();

            sprIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.Content.AtlasName);
            sprIcon.spriteName = info.Data.Icon.Content.SpriteName;

            labLevel.text = info.Data.Name;

            // The enter button receives the whole field and draws its own state from it.
            butEnter.UpdateInfo(info);
        }
    }
}
