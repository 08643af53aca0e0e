/*
 * This payment plugin settles a purchase either with a cash ticket from the bag or through the
 * native SDK order flow. Pay stores the order data and completion callback, then picks a path.
 * Both paths end in InvokeCallback: either directly from the ticket consumption result, or when
 * _IAPCallback receives the SDK's success or failure code. InvokeCallback clears the stored state
 * before invoking the callback, so each callback fires at most once. GetPaidOrder and ConsumeOrder
 * pass through to the SDK only when it supports them.
 */
using System;
using GameClient;
using XPlugin.Data.Json;
using UnityEngine;
using UI;

// SDK充值
public class SDKPay : MonoBehaviour, IPayPlugin
{
    // 正在充值的数据
    private PayOrderData orderData = null;
    // 充值回调
    private Action<bool> callback = null;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start () {
        // Registers _IAPCallback, addressed by this GameObject's name, to receive order results
        // from the native side.
        SDKManager.SetOrderCallback(this, "_IAPCallback");
	}

    /// <summary>
    /// 重置
    /// </summary>
    public void ResetState()
    {
        orderData = null;
        callback = null;
    }

    /// <summary>
    /// 是否正在充值
    /// </summary>
    public bool IsPaying
    {
        // This always returns false, so the guard in Pay never rejects a request, and each new Pay
        // replaces any stored callback.
        get { return false; }
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void Pay(PayOrderReq req, Action<bool> onDone = null)
    {
        if (IsPaying)
        {
            if (onDone != null) 
                onDone(false);
            return;
        }
        orderData = req.Data;
        callback = onDone;

        // 检查点券
        if (Client.Bag.CheckCashTicket((int)req.Price))
        {
            CachTicket_Pay(req);
        }
        else
        {
            SDK_Pay(req);
        }
    }

    /// <summary>
    /// 点券充值
    /// </summary>
    private void CachTicket_Pay(PayOrderReq req)
    {
        Client.IAP.ConsumeCashTicket(req.CpOrderID, (ret) => { InvokeCallback(ret); });
    }

    /// <summary>
    /// SDK充值
    /// </summary>
    private void SDK_Pay(PayOrderReq req)
    {
        // With ordering disabled, the caller gets false at once and no waiting indicator is shown.
        if (!Client.Config.IsOrderEnable)
        {
            InvokeCallback(false);
            return;
        }

        JObject payInfo = new JObject();
        payInfo["CpOrder_Id"] = req.CpOrderID;
        payInfo["Order_Ext"] = req.Ext.ToString();
        payInfo["Product_Id"] = req.Data.ID.ToString();
        payInfo["Product_Name"] = req.Data.Name;
        payInfo["Product_Desc"] = req.Data.Description;
        payInfo["Product_Price"] = req.Price.ToString();
        payInfo["Product_Count"] = req.Count.ToString();
        payInfo["Server_Id"] = Client.Network.NowServer.UUID.ToString();
        payInfo["Server_Name"] = Client.Network.NowServer.Name;
        payInfo["Open_Id"] = LoginManager.Ins.OpenUID;
        payInfo["Role_Id"] = Client.Me.PlayerID.ToString();
        // A missing nickname or guild is sent as the text null. SelfPay defaults to true when
        // absent from FuncConfig and is sent as a string.
        payInfo["Role_Name"] = !string.IsNullOrEmpty(Client.Me.Nickname) ? Client.Me.Nickname : "null";
        payInfo["Role_Level"] = Client.Me.Level.ToString();
        payInfo["Role_Balance"] = Client.Me.Gem.Amount.ToString();
        payInfo["Role_VIP"] = Client.Me.VIPLevel.ToString();
        payInfo["Role_Guild"] = Client.Me.Guild != null ? Client.Me.Guild.Name : "null";
        payInfo["SelfPay"] = Client.FuncMgr.FuncConfig["SelfPay"].OptBool(true).ToString();
        // This waiting indicator is closed by PayCallback or by a CloseWaiting code from the SDK.
        Client.Network.ShowWaiting();
        SDKManager.Order(payInfo);
    }

    private void _IAPCallback(string msg)
    {
        JObject json = JObject.Parse(msg);
        OrderResultCode code = json["code"].OptEnum<OrderResultCode>(OrderResultCode.None);
        string data = json["msg"].OptString();
        Debug.Log("_IAPCallback code=" + code + ", msg=" + data);
        switch (code)
        {
            case OrderResultCode.NotSupport:              // 不支持的功能
                break;
            case OrderResultCode.OrderInitSuccess:        // 初始化成功
            case OrderResultCode.OrderInitFailed:         // 初始化失败
                break;
            case OrderResultCode.OrderSuccess:           // 支付成功
                // Only success and failure codes settle the order. Init and NotSupport codes leave
                // it pending until one of them arrives.
                PayCallback(true);
                break;
            case OrderResultCode.OrderFailed:            // 支付取消或失败
                PayCallback(false);
                break;
            case OrderResultCode.ShowWaiting:             // 显示菊花
                Client.Network.ShowWaiting();
                break;
            case OrderResultCode.CloseWaiting:            // 关闭菊花
                Client.Network.CloseWaiting();
                break;
        }
    }

    private void PayCallback(bool success)
    {
        Client.Network.CloseWaiting();
        InvokeCallback(success);
    }

    private void InvokeCallback(bool success)
    {
        if (callback != null)
        {
            // The fields are cleared before the call, so a callback that starts another Pay keeps
            // that new state, and a repeated result code finds no callback and does nothing.
            Action<bool> call = callback;
            callback = null;
            orderData = null;
            call(success);
        }
    }

    /// <summary>
    /// 获取已支付的订单
    /// </summary>
    public string GetPaidOrder()
    {
        if (SDKManager.IsSupport("GetPaidOrder"))
            return SDKManager.GetPaidOrder();
        // An empty string is returned when the SDK does not support fetching paid orders.
        return string.Empty;
    }

    /// <summary>
    /// 消耗掉支付的订单
    /// </summary>
    public void ConsumeOrder(JObject result)
    {
        if (SDKManager.IsSupport("ConsumeOrder"))
            SDKManager.ConsumeOrder(result);
    }
}
