/*
 * Displays one altar card: title, currency icons, single and ten-call prices, ten-call discount
 * and free-call status. SetData fills the card and points both AltarButtons at the same altar with
 * different call types. Update works out the free-call text again every frame, so countdowns and
 * free status stay current without another SetData. ShowItemList opens a list of the altar's
 * displayable items.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;


    public class AltarItem : MonoBehaviour
    {
        public GameObject goActive;
        public UISprite sprIcon;
        public UISprite sprCoinIcon1;
        public UISprite sprCoinIcon10;
        public UILabel labTitle;            // 名称
        public UILabel labPrice1;           // 召唤1个消费
        public UILabel labPrice10;          // 召唤10个消费
        public UILabel labNextTime;         // 下一次免费倒计时
        public UILabel labCall10Tip;
        public AltarButton butCall1;
        public AltarButton butCall10;
        public UILabel labDiscountTag10;        
        public UILabel labDiscountCost10;
       

        /// <summary>
        /// Titles used in hidden-altar mode, picked by Data.Index, so that mode needs Index values
        /// from 0 to 2.
        /// </summary>
        public static string[] titleName = new string[] { "经验试剂", "经验药水", "经验圣水" };
        AltarInfo info;

        public void SetData(AltarInfo _info)
        {
            if (_info == null)
                return;
            info = _info;
            sprCoinIcon1.spriteName = UIData.GetIconName(info.Data.Currency.ItemType);
            sprCoinIcon10.spriteName = UIData.GetIconName(info.Data.Currency.ItemType);

            labTitle.text = Client.Altar.HideAltar?titleName[info.Data.Index]:info.Data.Name;
            labPrice1.text = info.Data.Call_1.CallCost.ToString();
            labPrice10.text = info.Data.Call_10.CallCost.ToString();
            labCall10Tip.text = info.Data.Call_10_Tip;
            // The free status is checked in this order: no free chance gives empty text; a free
            // call now shows free as the price, plus remaining/limit when FreeLimit is above zero
            // (2 left of 5 shows 2/5); a cooldown shows a countdown; otherwise it shows that
            // today's free calls are used up.
            if (!info.HasFreeChance)
            {
                labNextTime.text = string.Empty;
            }
            else if (info.CanFreeCall)
            {
                labPrice1.text = "免费";
                if (info.Data.FreeLimit > 0)
                {
                    

                    labNextTime.text = "（今日免费次数：" + info.RemainFreeTimes + "/" + info.Data.FreeLimit + "）";
                }
                else
                    labNextTime.text = string.Empty;
            }
            else if (info.FreeCDTime > 0)
            {
                labNextTime.text ="（"+ CommonUtil.GetDayOrTime(info.FreeCDTime) + "后免费）";
            }
            else
            {
                labNextTime.text = "（今日免费次数已用完）";
            }
            // The tag's parent and the discounted cost are shown only when Discount is above zero,
            // but their text is set either way.
            labDiscountTag10.transform.parent.gameObject.SetActive(info.Data.Call_10.Discount>0);
            labDiscountTag10.text = CommonUtil.GetChineseNum(info.Data.Call_10.Discount) + "折";
            labDiscountCost10.gameObject.SetActive(info.Data.Call_10.Discount>0);
            labDiscountCost10.text = info.Data.Call_10.GetDiscountCost().ToString();
            butCall1.info = info;
            butCall1.type = AltarCallType.Call1;
            butCall10.info = info;
            butCall10.type = AltarCallType.Call10;
            // In hidden-altar mode the buttons' child labels are relabelled as buying one or ten.
            if (Client.Altar.HideAltar)
            {
                butCall1.GetComponentInChildren<UILabel>().text = "购买一个";
                butCall10.GetComponentInChildren<UILabel>().text = "购买十个";
            }
        }

        void Update()
        {
            if (info != null)
            {
                if (!info.HasFreeChance)
                {
                    labNextTime.text = string.Empty;
                }
                else if (info.CanFreeCall)
                {
                    labPrice1.text = "免费";
                    if (info.Data.FreeLimit > 0)
                    {
                        

                        labNextTime.text = "（今日免费次数：" + info.RemainFreeTimes + "/" + info.Data.FreeLimit + "）";
                    }
                    else
                        labNextTime.text = string.Empty;
                }
                else if (info.FreeCDTime > 0)
                {
                    labNextTime.text = "（" + CommonUtil.GetDayOrTime(info.FreeCDTime) + "后免费）";
                    // Once the free call is gone, the paid price replaces the free label that an
                    // earlier frame may have set.
                    labPrice1.text = info.Data.Call_1.CallCost.ToString();
                }
                else
                {
                    labNextTime.text = "（今日免费次数已用完）";
                    labPrice1.text = info.Data.Call_1.CallCost.ToString();
                }
            }
            
        }

        public void ShowItemList()
        {
            // 点击图片查看内含的物品
            if (info != null)
            {
                // Nothing opens until SetData has given this card an altar.
                AltarItemListDialog.Show(info.GetDisplayItemList());
            }
        }
    }
}
