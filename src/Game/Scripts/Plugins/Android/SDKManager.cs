/*
 * This is a static bridge to one native Java object reached through Unity's AndroidJavaObject API.
 * Each method forwards to a named Java method and returns its result. The Java instance is fetched
 * lazily on first use and then reused, and the device ID is cached after its first lookup. Native
 * results come back asynchronously as Unity messages to the GameObject and method registered with
 * SetUserCallback and SetOrderCallback, so those must be set before login or order calls can
 * report back. InitAdAndShow and OneMaxCount make no Java call.
 */
using UnityEngine;
using GameClient;
using XPlugin.Data.Json;

/// <summary>
/// 脚本类描述：SDK管理类  
/// </summary>

public class SDKManager {

    static private AndroidJavaObject jIns;
    static private AndroidJavaObject GetJavaIns()
    {
        // The first call creates the instance through the Java class's static getInstance. Later
        // calls return the stored reference.
        if (null == jIns)
        {
            AndroidJavaClass jClass = new AndroidJavaClass("com.cyvezo.SDKManager");
            jIns = jClass.CallStatic<AndroidJavaObject>("getInstance");
        }
        return jIns;
    }

    /// <summary>
    /// 获取设备ID
    /// </summary>
    static private string _deviceID = null;
    static public string GetDeviceID()
    {
        if (null != _deviceID)
        {
            return _deviceID;
        }
        _deviceID = SystemInfo.deviceUniqueIdentifier;
        // The Java device ID takes precedence over the Unity identifier, and any spaces are
        // removed from it.
        _deviceID = GetJavaIns().Call<string>("getDeviceID");
        if (_deviceID != null)
            _deviceID = _deviceID.Replace(" ", string.Empty);
        // A null, empty or all-zero GUID from Java falls back to
        // SystemInfo.deviceUniqueIdentifier. Whichever value results is cached and returned by
        // every later call.
        if (string.IsNullOrEmpty(_deviceID) || _deviceID.Equals("00000000-0000-0000-0000-000000000000"))
        {
            _deviceID = SystemInfo.deviceUniqueIdentifier;
        }
        return _deviceID;
	}

	/// <summary>
	/// 获取统计ID
	/// </summary>
	static public string GetTDAppID()
	{
	    return GetJavaIns ().Call<string> ("getTDAppID");
	}

	/// <summary>
	/// 获取渠道ID
	/// </summary>
	static public string GetChannelID()
	{
	    return GetJavaIns().Call<string>("getChannelID");
	}

	/// <summary>
	/// 获取渠道名字
	/// </summary>
	static public string GetChannelName()
	{
        string channelName = string.Empty;
        channelName = GetJavaIns().Call<string>("getChannelName");
        // When PType is not 1 it is appended; for example, channel name abc with PType 2 gives
        // abc_2.
        if (Client.Config.PType != 1)
        {
            return channelName + "_" + Client.Config.PType;
        }
        return channelName;
	}

    /// <summary>
    /// 设置用户回调函数
    /// </summary>
    static public void SetUserCallback(MonoBehaviour gameObject, string method)
    {
        // Only the GameObject's name and the method name are passed, so the Java side addresses
        // later callbacks by name.
        GetJavaIns().Call("setUserCallback", gameObject.name, method);
    }

    /// <summary>
    /// 设置订单回调函数
    /// </summary>
    static public void SetOrderCallback(MonoBehaviour gameObject, string method)
    {
        GetJavaIns().Call("setOrderCallback", gameObject.name, method);
    }

    /// <summary>
    /// 特性是否支持
    /// </summary>
    static public bool IsSupport(string method)
    {
        return GetJavaIns().Call<bool>("isSupport", method);
    }

    /// <summary>
    /// 是否已登录
    /// </summary>
    static public bool IsLogined()
    {
        return GetJavaIns().Call<bool>("isLogined");
    }

    /// <summary>
    /// 获取Key值
    /// </summary>
    static public string GetValue(string key,string def)
    {
        return GetJavaIns().Call<string>("getValue", key, def);
    }

    /// <summary>
    /// 游戏登录
    /// </summary>
    static public void Login()
    {
        GetJavaIns().Call("login");
    }

    /// <summary>
    /// 游戏登出
    /// </summary>
    static public void Logout()
    {
        GetJavaIns().Call("logout");
    }

    /// <summary>
    /// 切换服务器登录
    /// </summary>
    static public void OnLoginServer(JObject payInfo)
    {
        // The JObject is serialized to JSON text before the call, as Order and ConsumeOrder also
        // do, because only a string is passed to Java.
        string json = payInfo.ToString();
        GetJavaIns().Call("onLoginServer", json);
    }

    /// <summary>
    /// 绑定结果
    /// </summary>
    static public void OnBind(bool isSuccess, bool isNew)
    {
        GetJavaIns().Call("onBind", isSuccess, isNew);
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    static public void ChangeUser()
    {
        GetJavaIns().Call("changeUser");
    }

    /// <summary>
    /// 打开用户中心
    /// </summary>
    static public void OpenUserCenter()
    {
        GetJavaIns().Call("openUserCenter");
    }

    /// <summary>
    /// 显示浮动窗口
    /// </summary>
    static public void ShowFloatView(bool isShow)
    {
        GetJavaIns().Call("showFloatView", isShow);
    }

    /// <summary>
    /// 游戏退出
    /// </summary>
    static public void Quit()
    {
        GetJavaIns().Call("quit");
    }

    /// <summary>
    /// 订货请求
    /// </summary>
    static public void Order(JObject payInfo)
    {
        string json = payInfo.ToString();
        GetJavaIns().Call("order", json);
    }

    /// <summary>
    /// 获取已支付订单
    /// </summary>
    static public string GetPaidOrder()
    {
        return GetJavaIns().Call<string>("getPaidOrder");
    }

    /// <summary>
    /// 消费订单
    /// </summary>
    static public void ConsumeOrder(JObject result)
    {
        string orderData = result.ToString();
        GetJavaIns().Call("consumeOrder", orderData);
    }

    static public void InitAdAndShow()
    {
        
    }

    /// <summary>
    /// 获取电池电量 返回结果：[0-100] error e
    /// </summary>
    static public float GetBatteryPower()
    {
        return GetJavaIns().Call<float>("getBatteryPower");
    }

    /// <summary>
    /// 获取网络类型 返回结果:None/2G/3G/4G/Wifi
    /// </summary>
    static public string GetNetworkName()
    {
        return GetJavaIns().Call<string>("getNetworkName");
    }

    /// <summary>
    /// 是否为Wifi网络
    /// </summary>
    static public bool IsWifi()
    {
        // The comparison is exact and case-sensitive against the Wifi value listed in
        // GetNetworkName's doc comment.
        return GetNetworkName().Equals("Wifi");
    }

    /// <summary>
    /// 获取WiFi信号强度 返回结果: 0/1/2/3/4 -1 e
    /// </summary>
    static public int GetWifiLevel()
    {
        return GetJavaIns().Call<int>("getWifiLevel");
    }

    /// <summary>
    /// 复制内容到剪切板
    /// </summary>
    static public void CopeToClipboard(string content)
    {
        // The bool returned by Java is discarded.
        GetJavaIns().Call<bool>("copeToClipboard", content);
    }

    static public string GetPackMD5()
    {
        return GetJavaIns().Call<string>("getPackMD5");
    }

    /// <summary>
    /// 获取当前设备锁支持一键绑定的最大账号数量, 不支持-----返回-1
    /// </summary>
    static public int OneMaxCount()
    {
        // This returns -1, the not-supported value from the doc comment, without calling Java.
        return -1;
    }
}
