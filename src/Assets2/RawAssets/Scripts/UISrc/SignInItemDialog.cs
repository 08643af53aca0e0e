/*
 * When enabled, shows one day's sign-in reward from UIInfo.ShowSignInData: icon, name, count
 * owned, selling price, description and the sign-in number that grants it.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class SignInItemDialog : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public UILabel labName;
        public UILabel labAmount;
        public UILabel labPrice;
        public UILabel labDestription;
        public UILabel labTip;

        void OnEnable()
        {
            SetData(UIInfo.ShowSignInData);
        }

        void SetData(SignInData _data)
        {
            if (_data == null)
            {
                Debug.Log("*****SignInData = null*****");
            }
            itemIcon.SetItemIconData(_data.Reward.Data);
            labName.text = _data.Reward.Data.Name;
            labAmount.text = UIData.StrColorBisque + "拥有 " + UIData.StrColorOrange + _data.Reward.Data.NowAmount + "[-] 件";
            labPrice.text = _data.Reward.Data.SellingPrice.ToString(); ;
            // A price of zero or less keeps its text but makes the label fully transparent.
            labPrice.alpha = _data.Reward.Data.SellingPrice <= 0 ? 0 : 1;
            labDestription.text = _data.Reward.Data.GetDescription();
            labTip.text = "本月第" + _data.Day + "次签到可领取此奖励";

            //英雄卡奖励的信息栏无次数信息
            if (_data.Reward.Data.ItemType == ItemType.RewardHero)
            {
                labAmount.text = string.Empty;
            }
        }
    }
}
