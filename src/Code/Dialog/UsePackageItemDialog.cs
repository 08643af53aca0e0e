/*
 * Lets the player choose how many of the item in UIInfo.ShowItemInfo to use. Each enable reloads
 * the item and resets the count to 1. ChangeUseAmount moves the count within 1..maxCount, and
 * UseButton closes the dialog, uses that many, and refreshes the package board on success.
 */
using GameClient;
using UnityEngine;
using XLua;

/// <summary>
/// 背包物品使用界面
/// </summary>
namespace UI
{
    public class UsePackageItemDialog : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null whenever no dialog exists.
        /// </summary>
        public static UsePackageItemDialog instance;

        public CommonItemIcon itemIcon;
        public UILabel labNowAmount;
        public UILabel labUseAmount;

        ItemData data;
        int chipAmount = 1;
        int maxCount = 1;

        void Awake()
        {
            instance = this;
        }
        void OnEnable()
        {
            SetData();
        }
        void OnDestroy()
        {
            instance = null;
        }

        void SetData()
        {
            this.data = UIInfo.ShowItemInfo.Data;
            // The upper bound comes from the info's Amount, while the owned-count label shows
            // data.NowAmount.
            this.maxCount = (int)UIInfo.ShowItemInfo.Amount;
            this.chipAmount = 1;

            itemIcon.SetItemIconData(data);

            labNowAmount.text = UIData.StrColorDarkRed + "拥有 " + UIData.ColorText(data.NowAmount.ToString(), UIData.ComDarkGreen) + " 件" + UIData.StrColorEnd;
            labUseAmount.text = UIData.StrColorGreen + chipAmount + UIData.StrColorEnd + "/" + maxCount;
        }

        public void ChangeUseAmount(int _amount, bool _isMax = false)
        {
            if (_isMax == false)
            {
                // Example: with maxCount 5, a count of 4 stepped by +3 becomes 5, and a count of 1
                // stepped by -1 stays 1.
                chipAmount = Mathf.Clamp(chipAmount + _amount, 1, maxCount);
            }
            else
            {
                chipAmount = maxCount;
            }

            labUseAmount.text = UIData.StrColorGreen + chipAmount + UIData.StrColorEnd + "/" + maxCount;
        }

        public void UseButton()
        {
            DialogRootController.instance.CloseDialog();
            UIInfo.ShowItemInfo.Use(chipAmount, null, (_isSuccess) =>
            {
                if (_isSuccess == true)
                {
                    PackageBoard.instance.UpdatePackage();
                }
            });
        }
    }
}
