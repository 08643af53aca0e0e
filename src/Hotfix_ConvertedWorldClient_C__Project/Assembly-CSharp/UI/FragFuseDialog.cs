/*
 * A dialog that fuses rune-stone fragments into their parent item. OnEnable loads the item from
 * UIInfo.ShowItemInfo.Data. SetData accepts only a RuneStoneFrag with at least one parent; it
 * stores that item and shows the owned versus required count, gold cost and icons, and for any
 * other item it clears the stored field. The fuse button checks the parent's fuse state and then
 * either sends the fuse or shows a tip. A successful fuse redraws the dialog from the same item
 * and refreshes the package board.
 */
using GameClient;
using System;
using UnityEngine;
using XLua;
namespace UI
{
    public class FragFuseDialog : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        /// <summary>
        /// Set in Awake so FragFuseOKButton can reach the dialog.
        /// </summary>
        public static FragFuseDialog instance;
        public UILabel labTitle;
        public UILabel labAmount;
        public UILabel labName;
        public UILabel labNoticeText;
        public UILabel labCost;
        public UISprite[] sprIcon;
        public UISprite[] sprFrame;
        private ItemData data;
        /// <summary>
        /// Tip texts by outcome: 0 success, 1 not enough fragments, 2 not enough gold, 3 fuse
        /// failed.
        /// </summary>
        private string[] strFuseTip;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Awake;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetData;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_FragFuseButton;
        private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnFuseResult;
        public FragFuseDialog()
        {
            this.strFuseTip = new string[]
			{
				"合成成功",
				"碎片不足，无法合成",
				"金币不足，无法合成",
				"合成失败"
			};
            if (FragFuseDialog._c__Hotfix0_ctor != null)
            {
                FragFuseDialog._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void Awake()
        {
            if (FragFuseDialog.__Hotfix0_Awake != null)
            {
                FragFuseDialog.__Hotfix0_Awake.Invoke(this);
                return;
            }
            FragFuseDialog.instance = this;
        }
        private void OnEnable()
        {
            if (FragFuseDialog.__Hotfix0_OnEnable != null)
            {
                FragFuseDialog.__Hotfix0_OnEnable.Invoke(this);
                return;
            }
            this.SetData(UIInfo.ShowItemInfo.Data);
        }
        public void SetData(ItemData _data)
        {
            if (FragFuseDialog.__Hotfix0_SetData != null)
            {
                FragFuseDialog.__Hotfix0_SetData.Invoke(this, _data);
                return;
            }
            UnityEngine.Debug.Log("Data : " + _data.ItemType);
            // Only the first parent and its first required sub-item amount are used. A fragment
            // that feeds several items is shown against ParentList[0] alone.
            if (_data.ItemType == ItemType.RuneStoneFrag && _data.ParentList.Count > 0)
            {
                this.data = _data;
                this.labTitle.text = "合成" + _data.ParentList[0].Name;
                string text = string.Empty;
                // Example: owning 7 of 10 required adds the orange colour prefix, shows the notice
                // and yields "7[-]/10", where [-] closes the NGUI colour span. With 10 or more,
                // the prefix stays empty and the notice is hidden.
                if (_data.NowAmount < _data.ParentList[0].SubItemAmount[0])
                {
                    text = UIData.StrColorOrange;
                    this.labNoticeText.gameObject.SetActive(true);
                }
                else
                {
                    this.labNoticeText.gameObject.SetActive(false);
                }
                this.labAmount.text = string.Concat(new object[]
				{
					text,
					_data.NowAmount,
					"[-]/",
					_data.ParentList[0].SubItemAmount[0]
				});
                this.labName.text = _data.ParentList[0].Name;
                this.labCost.text = _data.ParentList[0].FusionGoldCost.ToString();
                // Every icon sprite shows the fragment's own atlas and sprite.
                for (int i = 0; i < this.sprIcon.Length; i++)
                {
                    this.sprIcon[i].atlas = UIData.GetUIAtlas(_data.Icon.Content.AtlasName);
                    this.sprIcon[i].spriteName = _data.Icon.Content.SpriteName;
                }
                // The two frames append the item's rating to two different base names, the chip
                // frame first and the rune-stone frame second. sprFrame therefore needs at least
                // two entries.
                this.sprFrame[0].spriteName = UIData.ChipFrameName + _data.Rating;
                this.sprFrame[1].spriteName = UIData.RuneStoneFrameName + _data.Rating;
            }
            else
            {
                // With data cleared, FragFuseButton only logs instead of fusing.
                this.data = null;
                UnityEngine.Debug.LogWarning("物品类型：" + _data.ItemType + "，可合成物品数：" + _data.ParentList.Count);
            }
        }
        public void FragFuseButton()
        {
            if (FragFuseDialog.__Hotfix0_FragFuseButton != null)
            {
                FragFuseDialog.__Hotfix0_FragFuseButton.Invoke(this);
                return;
            }
            if (this.data != null)
            {
                // The first parent's fuse state decides the action. Only CanBeFused sends a
                // request, the two shortfall states show tips, and any other state does nothing.
                switch (this.data.ParentList[0].GetFuseState())
                {
                    case ItemFuseState.CanBeFused:
                        this.data.ParentList[0].Fuse(new Action<bool>(this.OnFuseResult));
                        return;
                    case ItemFuseState.NeedSubItem:
                        DialogRootController.instance.ShowTipDialog(this.strFuseTip[1]);
                        return;
                    case ItemFuseState.NoGold:
                        DialogRootController.instance.ShowTipDialog(this.strFuseTip[2]);
                        break;
                    default:
                        return;
                }
            }
            else
            {
                // Logs from UIInfo.ShowItemInfo.Data, because the data field is null on this path.
                UnityEngine.Debug.LogWarning("物品类型：" + UIInfo.ShowItemInfo.Data.ItemType + "，可合成物品数：" + UIInfo.ShowItemInfo.Data.ParentList.Count);
            }
        }
        private void OnFuseResult(bool ret)
        {
            if (FragFuseDialog.__Hotfix0_OnFuseResult != null)
            {
                FragFuseDialog.__Hotfix0_OnFuseResult.Invoke(this, ret);
                return;
            }
            if (ret)
            {
                DialogRootController.instance.ShowTipDialog(this.strFuseTip[0]);
                // Calling SetData again with the same item redraws the counts from whatever the
                // item reports after the fuse.
                this.SetData(this.data);
                PackageBoard.instance.UpdatePackage();
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(this.strFuseTip[3]);
            }
        }
    }
}
