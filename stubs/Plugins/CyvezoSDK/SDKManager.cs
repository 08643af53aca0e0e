// Stand-in for the Java side of the channel SDK (com.cyvezo.SDKManager: login, pay, device) that the game
// reaches through AndroidJavaObject. There is no channel account or store here: SDK login answers through the
// user callback with this device's id as the channel account (the account server's openid), logout too, and
// an order is never paid unless a test itself calls SetPaidForTests(true);
// such an order is then held as paid (getPaidOrder: [channel, {cpOrderID: productID}]) until consumed.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace com.cyvezo
{
    public class SDKManager
    {
        private static readonly SDKManager instance = new SDKManager();
        private static bool paidForTests;

        private string userObject;
        private string userMethod;
        private string orderObject;
        private string orderMethod;
        private string clipboard;
        private bool logined;
        private readonly JsonObject paidOrders = new JsonObject();

        public static SDKManager getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Only a test calls this: later orders answer as paid.
        /// </summary>
        public static void SetPaidForTests(bool paid)
        {
            paidForTests = paid;
        }

        private static void Log(string text)
        {
            Debug.Log("[SDK] " + text);
        }

        private static void Send(string objectName, string method, string code, string msg)
        {
            if (string.IsNullOrEmpty(objectName))
                return;
            GameObject go = GameObject.Find(objectName);
            if (go == null)
                return;
            string json = "{\"code\":\"" + code + "\",\"msg\":\"" + (msg ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}";
            go.SendMessage(method, json, SendMessageOptions.DontRequireReceiver);
        }

        public string getDeviceID() { return SystemInfo.deviceUniqueIdentifier; }

        public string getTDAppID() { return string.Empty; }

        public string getChannelID() { return "0"; }

        public string getChannelName() { return "Internal"; }

        public void setUserCallback(string objectName, string method)
        {
            userObject = objectName;
            userMethod = method;
        }

        public void setOrderCallback(string objectName, string method)
        {
            orderObject = objectName;
            orderMethod = method;
        }

        public bool isSupport(string method) { return method == "GetPaidOrder" || method == "ConsumeOrder"; }

        public bool isLogined() { return logined; }

        /// <summary>
        /// The key is ignored and the default always comes back, so no value set on the SDK side
        /// reaches the game.
        /// </summary>
        public string getValue(string key, string def) { return def; }

        public void login()
        {
            Log("login: the device's account");
            logined = true;
            Send(userObject, userMethod, "LoginSuccess", getDeviceID());
        }

        public void logout()
        {
            Log("logout");
            logined = false;
            Send(userObject, userMethod, "LogoutSuccess", string.Empty);
        }

        public void onLoginServer(string json) { Log("onLoginServer " + json); }

        public void onBind(bool isSuccess, bool isNew) { Log("onBind " + isSuccess + " " + isNew); }

        public void changeUser() { Log("changeUser"); }

        public void openUserCenter() { Log("openUserCenter"); }

        public void showFloatView(bool isShow) { Log("showFloatView " + isShow); }

        public void quit() { Log("quit"); }

        public void order(string json)
        {
            Log("order " + json + (paidForTests ? ": paid" : ": not paid"));
            if (paidForTests)
            {
                var order = JsonNode.Parse(json);
                paidOrders[order["CpOrder_Id"].ToString()] = order["Product_Id"]?.ToString();
            }
            Send(orderObject, orderMethod, paidForTests ? "OrderSuccess" : "OrderFailed", paidForTests ? json : "未支付");
        }

        public string getPaidOrder()
        {
            if (paidOrders.Count == 0)
                return string.Empty;
            return new JsonArray("Internal", paidOrders.DeepClone()).ToJsonString();
        }

        public void consumeOrder(string orderData)
        {
            Log("consumeOrder " + orderData);
            foreach (var kv in JsonNode.Parse(orderData).AsObject())
                paidOrders.Remove(kv.Key);
        }

        /// <summary>
        /// Battery, network name and Wi-Fi level are fixed answers here, and nothing is read from
        /// the device.
        /// </summary>
        public float getBatteryPower() { return 1f; }

        public string getNetworkName() { return "Wifi"; }

        public int getWifiLevel() { return 4; }

        public bool copeToClipboard(string content)
        {
            // The text is only kept in a private field that nothing reads, and the system
            // clipboard is not touched.
            clipboard = content;
            return true;
        }

        public string getPackMD5() { return string.Empty; }
    }
}
