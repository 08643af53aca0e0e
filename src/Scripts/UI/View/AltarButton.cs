/*
 * Handles a click on an altar summon button. A locked altar only shows its lock description.
 * Otherwise a single call uses a free call first and then a paid one, and a ten-call uses the paid
 * ten-call. On success the rewards, call type and altar are stored in UIInfo before the AltarItem
 * dialog opens, so that dialog and AltarCallAgain can read them. When no call is possible,
 * CannotBuy shows a shortage prompt chosen by currency. AltarItem.SetData sets type and info.
 */
namespace UI
{
    using GameClient;
    using System.Collections.Generic;
    using UnityEngine;

    public class AltarButton : MonoBehaviour
    {
        /// <summary>
        /// Set by AltarItem.SetData; decides whether a click makes a single call or a ten-call.
        /// </summary>
        public AltarCallType type;
        public AltarInfo info;

        void OnClick()
        {

            if (!info.GetFunc().Unlocked)
            {
                DialogRootController.instance.ShowTipDialog(info.GetFunc().Description);
                return;
            }
            // The broadcast tip is hidden before the request, and each failure callback turns it
            // back on.
            BroadcastTip.ins.gameObject.SetActive(false);
            if (type == AltarCallType.Call1)
            {
                // A free chance is checked first, so it is spent before any paid single call.
                if (info.CanFreeCall)
                {
                    info.FreeCall((result, data) =>
                    {
                        if (result)
                        {
                            // The single reward is wrapped in a list so the item dialog reads both
                            // call types the same way.
                            UIInfo.ShowAltarItemList = new List<RewardItemInfo> { data };
                            UIInfo.ShowAltarCallType = AltarCallType.Call1;
                            UIInfo.ShowAltarInfo = info;

                            DialogRootController.instance.ShowDialog(DialogType.AltarItem, false);
                        }
                        else
                        {
                            BroadcastTip.ins.gameObject.SetActive(true);
                        }

                    });

                }
                else if (info.CanCall_1)
                {
                    info.Call_1((result, data) =>
                    {
                        if (result)
                        {
                            UIInfo.ShowAltarItemList = new List<RewardItemInfo> { data };
                            UIInfo.ShowAltarCallType = AltarCallType.Call1;
                            UIInfo.ShowAltarInfo = info;

                            DialogRootController.instance.ShowDialog(DialogType.AltarItem, false);
                        }
                        else
                        {
                            BroadcastTip.ins.gameObject.SetActive(true);
                        }

                    });
                }
                else
                {
                    CannotBuy();
                }
            }
            else if (type == AltarCallType.Call10)
            {
                if (info.CanCall_10)
                    info.Call_10((result, list) =>
                    {
                        if (result)
                        {
                            UIInfo.ShowAltarItemList = list;
                            UIInfo.ShowAltarCallType = AltarCallType.Call10;
                            UIInfo.ShowAltarInfo = info;

                            DialogRootController.instance.ShowDialog(DialogType.AltarItem, false);
                        }
                        else
                        {
                            BroadcastTip.ins.gameObject.SetActive(true);
                        }

                    });
                else
                    CannotBuy();
            }
        }
        void CannotBuy()
        {
            // Gold and gem have their own prompts; any other currency gets a generic message built
            // from the currency name.
            switch (info.Data.Currency.ItemType)
            {
                case ItemType.Gold:
                    UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                    break;
                case ItemType.Gem:
                    UIInfo.ShowNoGemTip();
                    break;
                default:
                    DialogRootController.instance.ShowTipDialog("您的" + info.Data.Currency.Name + "数目不足，无法召唤");
                    break;
            }
        }
    }
}
