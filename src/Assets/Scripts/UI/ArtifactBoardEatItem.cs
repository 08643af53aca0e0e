/*
 * Drives one cell in the list of artifacts that can be picked for consumption by
 * ArtifactIntensifierDialog. The list calls OnSetItemData with an ArtifactInfo, which is stored
 * and drawn through RefreshData. The selected marker is worked out each time by searching the
 * dialog's shared useArtifactList, so the dialog's list holds the selection, not this item. A
 * click adds this artifact to that list or removes it, then redraws the marker. Each method first
 * defers to its static hook when one is assigned, and then skips its own body.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 神器吞噬背包列表元素
    /// </summary>
    public class ArtifactBoardEatItem : BaseListItem
    {
        /// <summary>
        /// 符文图标
        /// </summary>
        public CommonArtifactIcon Icon;

        /// <summary>
        /// 选中状态
        /// </summary>
        public GameObject goSelected;

        /// <summary>
        /// 符文信息
        /// </summary>
        public GameClient.ArtifactInfo info;

        /// <summary>
        /// Runs the constructor hook if one is set; no fields are initialised here.
        /// </summary>
        public ArtifactBoardEatItem()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="obj"></param>
        public override void OnSetItemData(int index, object obj)
        {
            if (__Hotfix0_OnSetItemData != null)
            {
                __Hotfix0_OnSetItemData(this, index, obj);
                return;
            }
            
            base.OnSetItemData(index, obj);

            // This is a reference comparison. An object that is not an ArtifactInfo becomes null
            // through the as cast, and RefreshData then stops after the base refresh, leaving the
            // icon as it was.
            if ((object)info != obj)
            {
                info = obj as GameClient.ArtifactInfo;

                RefreshData();
            }
            else
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public override void RefreshData()
        {
            if (__Hotfix0_RefreshData != null)
            {
                __Hotfix0_RefreshData(this);
                return;
            }
            
            base.RefreshData();
            if (info == null)
            {
                return;
            }

            Icon.SetData(info);
            EnableSelected();
        }

        /// <summary>
        /// 判断是否被选中
        /// </summary>
        /// <returns></returns>
        public bool IsUsing()
		{
            if (__Hotfix0_IsUsing != null)
            {
                return __Hotfix0_IsUsing(this);
            }

            // The match is by reference, so a different ArtifactInfo object with the same contents
            // counts as not selected.
            foreach (GameClient.ArtifactInfo used in ArtifactIntensifierDialog.instance.useArtifactList)
            {
                if ((object)used == (object)info)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        public void EnableSelected()
        {
            if (__Hotfix0_EnableSelected != null)
            {
                __Hotfix0_EnableSelected(this);
                return;
            }
            
            goSelected.SetActive(IsUsing());
        }

        /// <summary>
        /// 选择按钮点击事件
        /// </summary>
        public void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick(this);
                return;
            }
            
            // Toggles the selection. An unselected artifact is added only if the dialog's
            // CanAddThisArtifact allows it; a refused add leaves the list unchanged, so the marker
            // redraw below still shows it unselected.
            if (!IsUsing())
            {
                if (ArtifactIntensifierDialog.instance.CanAddThisArtifact(info))
                {
                    ArtifactIntensifierDialog.instance.AddArtifact(info);
                }
            }
            else
            {
                ArtifactIntensifierDialog.instance.RemoveArtifact(info);
            }

            EnableSelected();
        }
        
        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks shared by all instances. Each starts null, and while it is null the
		/// matching method runs its own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate14 __Hotfix0_OnSetItemData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RefreshData = null;
		private static XLua.__Gen_Hotfix_Delegate10 __Hotfix0_IsUsing = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_EnableSelected = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick = null;
#pragma warning restore 1591
		#endregion
    }
}
