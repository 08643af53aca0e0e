/*
 * Drives one breach-ticket slot, showing the owned amount and how many are picked. It turns
 * clicks, held presses and the cut button into calls on the add and subtract delegates supplied by
 * ArtifactBreachDialog. The delegates return the tier's new picked count, which is kept in count.
 * The label only changes when UpdateData runs, which SetIconData triggers and which the dialog
 * calls every frame. Holding a press starts a repeating add after a delay, and releasing cancels
 * it.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 符文精魄按钮
    /// </summary>
    public class ArtifactBreachIcon : MonoBehaviour 
    {
        /// <summary>
        /// 符文精魄图标
        /// </summary>
        public CommonItemIcon itemIcon;

        /// <summary>
        /// 符文精魄操作按钮
        /// </summary>
        public EnchantItemCutButton cutButton;

        /// <summary>
        /// 符文精魄物品信息
        /// </summary>
        private GameClient.ItemData itemInfo;

        /// <summary>
        /// 物品使用数量变化速度
        /// </summary>
        private float speed = 15;

        /// <summary>
        /// Picked count for this tier, copied from the counter's return value; it is reset to 0 on
        /// enable.
        /// </summary>
        private int count;

        /// <summary>
        /// 物品增加函数
        /// </summary>
        private ArtifactCountFunc addCountFunc;

        /// <summary>
        /// 物品减少函数
        /// </summary>
        private ArtifactCountFunc subCountFunc;

        public ArtifactBreachIcon()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public void Start()
        {
            if (__Hotfix0_Start != null)
            {
                __Hotfix0_Start(this);
                return;
            }
            
            // The cut button removes one ticket of this tier. Start runs once per component, so
            // this subscribes once.
            cutButton.cutAction += SubAmount;
        }

        public void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            
            count = 0;
        }

        /// <summary>
        /// 绑定增减函数
        /// </summary>
        /// <param name="_addCountFunc">增加道具数量</param>
        /// <param name="_subCountFunc">减少道具数量</param>
        public void SetCountFunc(ArtifactCountFunc _addCountFunc, ArtifactCountFunc _subCountFunc)
        {
            if (__Hotfix0_SetCountFunc != null)
            {
                __Hotfix0_SetCountFunc(this, _addCountFunc, _subCountFunc);
                return;
            }
            
            // Both delegates must be set before any click, because AddAmount and SubAmount call
            // them without a null check.
            addCountFunc = _addCountFunc;
            subCountFunc = _subCountFunc;
        }

        /// <summary>
        /// 设置物品图标
        /// </summary>
        /// <param name="_itemData"></param>
        public void SetIconData(GameClient.ItemData _itemData)
        {
            if (__Hotfix0_SetIconData != null)
            {
                __Hotfix0_SetIconData(this, _itemData);
                return;
            }
            
            itemInfo = _itemData;
            UpdateData();
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void UpdateData()
        {
            if (__Hotfix0_UpdateData != null)
            {
                __Hotfix0_UpdateData(this);
                return;
            }
            
            itemIcon.SetItemIconData(itemInfo, itemInfo.NowAmount);
            // Reads picked/owned when any are picked (for example 2/5), and otherwise just the
            // owned amount (for example 5). The label is hidden when none are owned.
            itemIcon.labAmount.text = (count > 0 ? count + "/" : string.Empty) + itemInfo.NowAmount;
            itemIcon.labAmount.gameObject.SetActive(itemInfo.NowAmount > 0);
            // The cut button only appears once at least one ticket is picked.
            cutButton.gameObject.SetActive(count > 0);

            // Tickets the player owns none of are drawn gray.
            itemIcon.sprIcon.color = itemInfo.NowAmount <= 0 ? UIData.Gray : Color.white;
            itemIcon.sprFrame.color = itemInfo.NowAmount <= 0 ? UIData.Gray : Color.white;
        }

        /// <summary>
        /// 增加物品数量
        /// </summary>
        private void AddAmount()
        {
            if (__Hotfix0_AddAmount != null)
            {
                __Hotfix0_AddAmount(this);
                return;
            }

            // The counter decides whether the add is allowed (by the total cap and the owned
            // amount), so count may come back unchanged.
            count = addCountFunc();
        }

        /// <summary>
        /// 减少物品数量
        /// </summary>
        private void SubAmount()
        {
            if (__Hotfix0_SubAmount != null)
            {
                __Hotfix0_SubAmount(this);
                return;
            }
            
            count = subCountFunc();
        }

        private void AddPressButton()
        {
            if (__Hotfix0_AddPressButton != null)
            {
                __Hotfix0_AddPressButton(this);
                return;
            }
            
            // Starts repeated adds every 1/15 s (about 0.067 s) after a further 0.5 s. With the
            // 0.5 s delay in OnPress, the first repeat lands 1 s after the press.
            InvokeRepeating("AddAmount", 0.5f, 1f / speed);
        }

        private void OnPress(bool isPressed)
        {
            if (__Hotfix0_OnPress != null)
            {
                __Hotfix0_OnPress(this, isPressed);
                return;
            }
            
            if (isPressed)
            {
                // A press released within 0.5 s cancels AddPressButton before it runs, so no
                // repeat starts.
                Invoke("AddPressButton", 0.5f);
            }
            else
            {
                // CancelInvoke with no argument stops both a pending AddPressButton and a running
                // AddAmount repeat.
                CancelInvoke();
            }
        }

        private void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick(this);
                return;
            }
            
            AddAmount();
        }
        
        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks; while one is null, the matching method runs its own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Start = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable = null;
		private static XLua.__Gen_Hotfix_Delegate18 __Hotfix0_SetCountFunc = null;
		private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetIconData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_UpdateData = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_AddAmount = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SubAmount = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_AddPressButton = null;
		private static XLua.__Gen_Hotfix_Delegate66 __Hotfix0_OnPress = null;
		private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick = null;
#pragma warning restore 1591
		#endregion
    }
}
