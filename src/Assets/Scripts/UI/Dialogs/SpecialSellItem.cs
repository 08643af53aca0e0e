/*
 * List entry for one special-sale activity. It binds an ActivityInfo, shows its title, and turns
 * its toggle on when that activity is the one SpecialSellDialog shows. A click switches the dialog
 * to this activity and refreshes the list so every toggle updates.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 特卖活动列表项：显示活动标题，点击后在特卖界面显示该活动
    /// </summary>
    public class SpecialSellItem : BaseListItem
    {
        public UILabel labTitle;
        public UIToggle toggle;

        private ActivityInfo info;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Data that is not an ActivityInfo leaves info null, and RefreshData then stops after
            // the base call.
            info = obj as ActivityInfo;
            RefreshData();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            if (info == null)
            {
                return;
            }
            // The object is named after the activity ID.
            gameObject.name = info.ID.ToString();
            labTitle.text = info.Title;
            toggle.Set(SpecialSellDialog.instance.info == info);
        }

        void OnClick()
        {
            SpecialSellDialog.instance.ShowContent(info);
            // Refreshing the whole list re-runs RefreshData on each item, moving the toggle to the
            // clicked entry.
            SpecialSellDialog.instance.scrollContent.RefreshItemData();
        }
    }
}
