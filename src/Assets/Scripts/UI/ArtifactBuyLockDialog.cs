/*
 * Runs the dialog for buying talent locks with gems. On enable it resets the quantity to 1 and
 * shows the lock item and how many the player holds. ChangeBuyAmount keeps the quantity between 1
 * and the lock's MaxAmount, then redraws the quantity and total price. UseButton checks gems and
 * warns when the purchase would exceed the carry limit; DoBuyTalentLock then sends the purchase,
 * refreshes ArtifactBoard if present and closes the dialog. Awake stores the last awakened dialog
 * in instance.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 购买天赋锁对话框
    /// </summary>
    public class ArtifactBuyLockDialog : MonoBehaviour 
    {
        /// <summary>
        /// 单例
        /// </summary>
        public static ArtifactBuyLockDialog instance;
        
        /// <summary>
        /// 天赋锁图标
        /// </summary>
        public CommonItemIcon itemIcon;

        /// <summary>
        /// 拥有数量
        /// </summary>
        public UILabel txtHasAmount;

        /// <summary>
        /// 总价
        /// </summary>
        public UILabel txtTotalPrice;

        /// <summary>
        /// 购买数量
        /// </summary>
        public UILabel txtBuyAmount;

        /// <summary>
        /// 购买数量
        /// </summary>
        private int chipAmount = 1;

        /// <summary>
        /// 回退成功时候的执行方法
        /// </summary>
        private static System.Action<bool> ResultCallBack;

        public ArtifactBuyLockDialog()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        private void Awake()
        {
            if (__Hotfix0_Awake != null)
            {
                __Hotfix0_Awake(this);
                return;
            }
            
            instance = this;
        }

        void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            
            chipAmount = 1;
            itemIcon.SetItemIconData(GameClient.Client.Me.TalentLock.Data);
            txtHasAmount.text = "拥有 " + UIData.StrColorDarkGreen + GameClient.Client.Me.TalentLock.Amount + UIData.StrColorEnd + " 件";
            // A change of 0 just applies the clamp and draws the initial quantity and price.
            ChangeBuyAmount(0);
        }

        /// <summary>
        /// 改变购买数量
        /// </summary>
        /// <param name="_amount">修改的数值</param>
        /// <param name="_isMax">是否是最小\大值</param>
        public void ChangeBuyAmount(int _amount, bool _isMax = false)
        {
            if (__Hotfix0_ChangeBuyAmount != null)
            {
                __Hotfix0_ChangeBuyAmount(this, _amount, _isMax);
                return;
            }
            
            if (!_isMax)
            {
                // Example with MaxAmount 10: from 6, adding 5 gives 10 and subtracting 10 gives 1.
                chipAmount = Mathf.Clamp(chipAmount + _amount, 1, (int)GameClient.Client.Me.TalentLock.Data.MaxAmount);
            }
            else
            {
                // When _isMax is set, _amount is ignored and the quantity jumps straight to
                // MaxAmount.
                chipAmount = (int)GameClient.Client.Me.TalentLock.Data.MaxAmount;
            }

            txtBuyAmount.text = chipAmount.ToString();
            // The total price is the quantity times Client.Artifact.LockPrice, the same product
            // UseButton checks against gems.
            txtTotalPrice.text = (chipAmount * GameClient.Client.Artifact.LockPrice).ToString();
        }

        /// <summary>
        /// 支付按钮点击事件
        /// </summary>
        public void UseButton()
        {
            if (__Hotfix0_UseButton != null)
            {
                __Hotfix0_UseButton(this);
                return;
            }
            
            if (GameClient.Client.Me.Gem.Amount < chipAmount * GameClient.Client.Artifact.LockPrice)
            {
                UIInfo.ShowNoGemTip();
                return;
            }

            // Example: holding 8 with MaxAmount 10, buying 3 makes 11. A confirm notice is then
            // shown, with DoBuyTalentLock as its confirm action, instead of buying at once.
            if ((int)GameClient.Client.Me.TalentLock.Amount + chipAmount > (int)GameClient.Client.Me.TalentLock.Data.MaxAmount)
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice, "超出携带上限的天赋锁将丢失，是否继续？", DoBuyTalentLock, null, 2, "确 定", "取 消");
                return;
            }

            DoBuyTalentLock();
        }

        private void DoBuyTalentLock()
        {
            if (__Hotfix0_DoBuyTalentLock != null)
            {
                __Hotfix0_DoBuyTalentLock(this);
                return;
            }
            
            // The reply flag is not read, so the board refresh and close run on any reply. The
            // null check skips the board refresh when ArtifactBoard.instance is null.
            GameClient.Client.Artifact.BuyTalentLock(chipAmount, (ret) =>
            {
                if (ArtifactBoard.instance != null)
                {
                    ArtifactBoard.instance.UpdateLockInfo();
                }

                DialogRootController.instance.CloseDialog();
            });
        }
        
        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks; while one is null, the matching method runs its own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Awake = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable = null;
		private static XLua.__Gen_Hotfix_Delegate708 __Hotfix0_ChangeBuyAmount = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UseButton = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_DoBuyTalentLock = null;
#pragma warning restore 1591
		#endregion
    }
}
