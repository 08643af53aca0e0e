/*
 * Drives one cell in the list of artifacts the player can pick to field. OnSetItemData stores the
 * ArtifactInfo, and RefreshData draws its icon plus a highlight when it is the player's current
 * artifact. A click hands the artifact to ArtifactBoard.instance.UpdateInfo, so the board decides
 * what happens next, not this item. Each method defers to its static hook when one is assigned.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 出战符文选择列表元素
    /// </summary>
    public class ArtifactBoardSelectItem : BaseListItem
    {
        /// <summary>
        /// 符文图标
        /// </summary>
        public CommonArtifactIcon Icon;

        /// <summary>
        /// 符文背景
        /// </summary>
        public GameObject goActive;

        /// <summary>
        /// 符文信息
        /// </summary>
        public GameClient.ArtifactInfo info;

        public ArtifactBoardSelectItem()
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

            // The highlight shows only when this info is the player's current Client.Me.Artifact,
            // compared with == on the ArtifactInfo type.
            goActive.gameObject.SetActive(info == GameClient.Client.Me.Artifact);

            Icon.SetData(info);
        }

        /// <summary>
        /// 选中按钮点击事件
        /// </summary>
        public void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick(this);
                return;
            }
            
            // No state of this item changes here; in this class the highlight is only redrawn by
            // the next RefreshData.
            ArtifactBoard.instance.UpdateInfo(info);
        }
        
        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks shared by all instances; while one is null, the matching method runs its
		/// own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate14 __Hotfix0_OnSetItemData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RefreshData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick = null;
#pragma warning restore 1591
		#endregion
    }
}
