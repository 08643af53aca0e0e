/*
 * Shows a gift package purchase dialog and handles the buy button and the payment result. Show
 * stores the package in a static field before opening the dialog, OnEnable passes it to SetData,
 * and OnDisable clears it, so the package must be set before the dialog becomes active. BuyPackage
 * reads the package's buy state and either starts payment or shows the matching notice.
 * PayCallback then shows the rewards or offers a retry.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class GiftBuyDialog : MonoBehaviour
    {
        public UILabel txtName; // 礼包名称
        public UILabel txtPrice; // 购买价格
        public UILabel txtBuy; // 购买显示
        public UILabel txtDesc; // 描述
        public UILabel txtDiscount; // 折扣

        public UISprite sprCurrency; // 货币图标
        public AdvenceListContent scrollContent; // 道具列表

        public static GiftPackage GiftPackage; // 需要打开显示的礼包
        /// <summary>
        /// The package now on display; BuyPackage and PayCallback rely on it after the static field
        /// has been cleared.
        /// </summary>
        private GiftPackage info;

        public static GiftBuyDialog instance;

        /// <summary>
        /// 显示
        /// </summary>
        public static void Show(GiftPackage package)
        {
            GiftBuyDialog.GiftPackage = package;
            DialogRootController.instance.ShowDialog(DialogType.GiftBuy, false);
        }

        private void OnEnable()
        {
            SetData(GiftPackage);
        }

        private void OnDisable()
        {
            GiftPackage = null;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        private void SetData(GiftPackage _info)
        {
            // Enabling the dialog with no package set closes it at once.
            if (_info == null)
            {
                DialogRootController.instance.CloseDialog();
                return;
            }
            info = _info;
            info.Read();
            txtName.text = info.Name;
            // Free and RMB packages show the txtBuy label; all others show txtPrice with the raw
            // amount and the currency icon.
            txtBuy.gameObject.SetActive(info.IsFree || info.IsRMB);
            float rate = 1;
            // float.TryParse sets rate to 0 when PriceConvert is not a number, so the initial 1
            // survives only a successful parse.
            float.TryParse(Client.Config.GetValue("PriceConvert", "1"), out rate);
            // The converted price both picks a config key and forms the fallback text: with an
            // amount of 5 and a rate of 0.5, the product 2.5 is truncated to 2, so the key is
            // Order_Price_2; if that key is absent, the label reads 2.5 followed by PriceUnit,
            // which defaults to 元.
            txtBuy.text = info.IsFree ? "免费" : Client.Config.GetValue("Order_Price_" + (int)(info.Currency.Amount * rate), (info.Currency.Amount * rate) + Client.Config.GetValue("PriceUnit", "元"));
            txtPrice.gameObject.SetActive(!info.IsFree && !info.IsRMB);
            txtPrice.text = info.Currency.Amount.ToString();
            txtDesc.text = string.IsNullOrEmpty(info.Desc) ? "（购买后即可获得全部道具）" : "（" + info.Desc + "）";
            sprCurrency.spriteName = UIData.GetIconName(info.Currency.Data.ItemType);
            // The discount badge's parent is shown only for a positive discount; the label text is
            // set either way.
            txtDiscount.transform.parent.gameObject.SetActive(info.Discount > 0);
            txtDiscount.text = CommonUtil.GetChineseNum(info.Discount) + "折";
            List<ItemInfo> items = info.Items;
            // Copies the items in order into a List<object> for the scroll list.
            List<object> listItems = new List<object>();
            for (int i = 0; i < items.Count; i++)
            {
                listItems.Add(items[i]);
            }
            scrollContent.setData(listItems);
        }

        /// <summary>
        /// 购买
        /// </summary>
        public void BuyPackage()
        {
            if (info == null)
            {
                Debug.LogError("Mall Package Info is Null!");
                return;
            }

            // Only CanBuy starts a payment; the other listed states just show a notice or tip, and
            // an unlisted state does nothing.
            switch (info.GetBuyState())
            {
                case GiftPackageBuyState.CanBuy:
                    {
                        // PayCallback reads info for the reward title, so info must still refer to
                        // this package when payment finishes.
                        info.Buy(PayCallback);
                        break;
                    }
                
                case GiftPackageBuyState.NeedVipLevel:
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Notice, string.Format("该礼包VIP{0}尊享，VIP特权等级不足！", info.NeedVip),
                            () =>
                            {
                                // On confirm the notice closes first, then this dialog if it is
                                // now on top, so the VIP view opens from whatever dialog remains
                                // underneath.
                                DialogRootController.instance.CloseDialog();
                                if (MainNGUIController.Instance.CurrentDialogType == DialogType.GiftBuy)
                                    DialogRootController.instance.CloseDialog();

                                // When the diamond dialog is underneath, it is switched to its VIP
                                // page at the required level instead of opening a new VIP view.
                                if (MainNGUIController.Instance.CurrentDialogType == DialogType.Diamond)
                                {
                                    UIInfo.IsShowVIPInfo = true;
                                    UIInfo.ShowVIPIndex = (int)info.NeedVip;
                                    if (DiamondDialog.instance != null)
                                        DiamondDialog.instance.ShowVIP();
                                }
                                else
                                    UIInfo.ShowVIPInfo((int)info.NeedVip);
                            }, null, 1, "查看VIP", "取 消");

                        break;
                    }
                
                case GiftPackageBuyState.NoCurrency:
                    {
                        // The message depends on the currency type: gems offer a recharge, gold
                        // suggests alchemy, and score and all other types show a tip.
                        switch (info.Currency.Data.ItemType)
                        {
                            case ItemType.Gem:
                                {
                                    DialogRootController.instance.ShowDialog(DialogType.Notice, "钻石不足，是否充值？",
                                        () =>
                                        {
                                            DialogRootController.instance.CloseDialog();
                                            if (MainNGUIController.Instance.CurrentDialogType == DialogType.GiftBuy)
                                                DialogRootController.instance.CloseDialog();

                                            if (MainNGUIController.Instance.CurrentDialogType == DialogType.Diamond)
                                            {
                                                // Resetting the VIP flags makes the diamond dialog
                                                // show its recharge page rather than VIP info.
                                                UIInfo.IsShowVIPInfo = false;
                                                UIInfo.ShowVIPIndex = 0;
                                                if (DiamondDialog.instance != null)
                                                    DiamondDialog.instance.ShowDiamond();
                                            }
                                            else
                                                UIInfo.ShowDiamondInfo();

                                        }, null, 2, "确 定", "取 消");
                                    break;
                                }
                            case ItemType.Gold:
                                {
                                    UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
                                    break;
                                }
                            case ItemType.Score:
                                {
                                    DialogRootController.instance.ShowTipDialog("当前所需的积分不足");
                                    break;
                                }
                            default:
                                DialogRootController.instance.ShowTipDialog("当前所需的货币不足");
                                break;
                        }
                        break;
                    }
                case GiftPackageBuyState.OutDate:
                    {
                        DialogRootController.instance.ShowTipDialog("当前所售物品不在可够买时间内");
                        break;
                    }
                
                case GiftPackageBuyState.SoldOut:
                    {
                        DialogRootController.instance.ShowTipDialog("当前礼包已售罄");
                        break;
                    }
                
                case GiftPackageBuyState.PayNotEnabled:
                    {
                        DialogRootController.instance.ShowTipDialog("支付功能未开启");
                        break;
                    }
                
                case GiftPackageBuyState.IsPaying:
                    {
                        DialogRootController.instance.ShowTipDialog("正在支付中");
                        break;
                    }
                
                default:
                    break;
            }
        }

        /// <summary>
        /// 充值回调
        /// </summary>
        private void PayCallback(bool ret, List<RewardItemInfo> list)
        {
            if (ret)
            {
                // A successful payment with a reward list closes this dialog, opens the reward
                // dialog titled with the package name, and refreshes the diamond dialog's package
                // list.
                if (list != null)
                {
                    DialogRootController.instance.CloseDialog();
                    UIInfo.GetItemDialogTitle = info.Name;
                    UIInfo.ShowRewardItemInfoList = list;
                    DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    DiamondDialog.instance.RefreshPackageList();
                }
                else
                {
                    // A null list after success means no order was found; Retry calls
                    // GiftPackage.GetReward again with this same callback, so it can repeat until
                    // rewards arrive or the user cancels.
                    MainNGUIController.Instance.OnError("未查询到相应订单，请稍后重试！\n如果充值成功但未到账，请联系客服！", "重试", delegate
                    {
                        Client.GiftPackage.GetReward(PayCallback);
                    }, "取消", null);
                }
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("购买商城礼包失败");
            }
        }
    }
}
