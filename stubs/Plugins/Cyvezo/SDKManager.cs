// Stand-in for the channel SDK's Java class com.cyvezo.SDKManager (reached through the engine's Java bridge), its pay side.
using UnityEngine;

namespace com.cyvezo
{
    /// <summary>
    /// An order is always answered unpaid (OrderFailed) to the order callback, as UnitySendMessage does.
    /// Only a test sets <see cref="Paid"/> to have orders answered paid.
    /// </summary>
    public class SDKManager
    {
        static SDKManager ins;

        public static bool Paid;

        string orderObject;
        string orderMethod;

        public static SDKManager getInstance()
        {
            if (ins == null)
                ins = new SDKManager();
            return ins;
        }

        public void setOrderCallback(string gameObject, string method)
        {
            orderObject = gameObject;
            orderMethod = method;
        }

        public void order(string payInfo)
        {
            Debug.Log("[PaySDK] order " + payInfo);
            string code = Paid ? "OrderSuccess" : "OrderFailed";
            GameObject go = GameObject.Find(orderObject ?? string.Empty);
            if (go != null)
                go.SendMessage(orderMethod, "{\"code\":\"" + code + "\",\"msg\":\"\"}");
        }
    }
}
