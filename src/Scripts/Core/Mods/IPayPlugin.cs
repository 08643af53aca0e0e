using System;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 充值插件：ModIAP通过它下单，并取回、消耗已支付的订单
    /// </summary>
    public interface IPayPlugin
    {
        /// <summary>
        /// 是否正在充值
        /// </summary>
        bool IsPaying { get; }

        /// <summary>
        /// 充值，onDone(是否支付成功)
        /// </summary>
        void Pay(PayOrderReq req, Action<bool> onDone = null);

        /// <summary>
        /// 重置
        /// </summary>
        void ResetState();

        /// <summary>
        /// 获取已支付的订单（JSON数组文本，没有时为空串）
        /// </summary>
        string GetPaidOrder();

        /// <summary>
        /// 消耗掉支付的订单
        /// </summary>
        void ConsumeOrder(JObject result);
    }
}
