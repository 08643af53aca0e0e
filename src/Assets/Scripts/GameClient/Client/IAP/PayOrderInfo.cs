/*
 * Models one purchasable order and runs its purchase chain. Pay first checks GetPayState, then
 * asks the server for an order through RequestOrder, hands the resulting PayOrderReq to the IAP
 * pay plugin, and finally asks the IAP module for rewards before reporting back. PaiedTimes and
 * the parent order's visibility decide whether the order is offered at all.
 */
using System;
using XPlugin.Data.Json;

namespace GameClient
{
    public class PayOrderInfo
    {
        public PayOrderData Data;
        public int PaiedTimes;

        public PayOrderInfo(PayOrderData data)
        {
            Data = data;
        }

        /// <summary>
        /// An order with a visible parent stays hidden; BuyLimit 0 means unlimited; otherwise, e.g.
        /// with BuyLimit 3, the order shows for PaiedTimes 0 to 2 and hides at 3.
        /// </summary>
        public bool IsShow
        {
            get
            {
                //如果有父订单，并且父订单显示，则子订单不显示
                if (Data.ParentOrder != null && Data.ParentOrder.MyInfo.IsShow)
                    return false;

                if (Data.BuyLimit == 0)
                    return true;

                return PaiedTimes < Data.BuyLimit;
            }
        }

        /// <summary>
        /// Checks run in priority order, so a hidden order reports NotAvaliable even while another
        /// payment is in progress; NotEnabled applies only when ordering is off and the bag's
        /// cash-ticket check fails for this price.
        /// </summary>
        public PayState GetPayState()
        {
            PayState ret;
            if (!IsShow)
                ret = PayState.NotAvaliable;
            else if (Client.IAP.PayPlugin.IsPaying)
                ret = PayState.IsPaying;
            else if (!Client.Config.IsOrderEnable && !Client.Bag.CheckCashTicket(Data.Price))
                ret = PayState.NotEnabled;
            else 
                ret = PayState.CanPay;

            return ret;
        }

        void RequestOrder(Action<bool, PayOrderReq> onDone)
        {
            var item = new PackItem
            {
                M = "Pay",
                A = "RequestOrder",
                P = new JArray { Data.ID },
                CallBack = pack =>
                    {
                        PayOrderReq req = null;
                        if(pack.Success)
                        {
                            // The reply carries the order ID, the server's price and optional
                            // extra data at positions 0 to 2; the count is fixed at 1.
                            var cpOrderID = pack.Msg[0].AsString();
                            var price = pack.Msg[1].AsFloat();
                            var ext = pack.Msg[2].OptObject();

                            req = new PayOrderReq(Data, cpOrderID, 1, price, ext);
                        }

                        if(onDone != null)
                            onDone(pack.Success, req);
                    }
            };

            WsClient.Ins.AddPack(item);
        }

        public void Pay(Action<bool, bool> onDone = null)
        {
            if (GetPayState() != PayState.CanPay)
            {
                if (onDone != null)
                    onDone(false, false);

                return;
            }

            RequestOrder((ret, req) =>
            {
                if (!ret)
                {
                    if (onDone != null)
                        onDone(false, false);

                    return;
                }

                Client.IAP.PayPlugin.Pay(req, success => 
                {
                    if (!success && onDone != null)
                        onDone(false, false);

                    // Rewards are requested after the plugin answers, and onDone receives the
                    // plugin's success flag plus the reward result.
                    Client.IAP.GetReward((ret1, getReward) =>
                    {
                        if(onDone != null)
                            onDone(success, getReward);
                    } );
                });
            });
        }
    }
    
    public class PayOrderReq
    {
        public PayOrderData Data;
        public string CpOrderID;
        public int Count;
        public float Price;
        public JObject Ext;

        public PayOrderReq(PayOrderData data, string cpOrderID, int count, float price, JObject ext)
        {
            Data = data;
            CpOrderID = cpOrderID;
            Count = count;
            Price = price;
            Ext = ext;
        }
    }
}
