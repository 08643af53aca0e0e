// Stand-in for the analytics SDK (TalkingData-like) behind AnalyticsMgr: each call is one log line, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AnalyticsMgr
{
    static void Log(string text)
    {
        Debug.Log("[Analytics] " + text);
    }

    public static void OnStart() { Log("OnStart"); }

    public static void OnUpdate() { }

    public static void OnEnd() { Log("OnEnd"); }

    public static void SetAccountID(string accountID) { Log("SetAccountID " + accountID); }

    public static void SetAccountName(string accountName) { Log("SetAccountName " + accountName); }

    public static void SetServer(string server) { Log("SetServer " + server); }

    public static void SetLevel(int level) { Log("SetLevel " + level); }

    public static void Event(string eventID, Dictionary<string, object> param, double value = 0)
    {
        string args = param == null ? string.Empty : string.Join(",", param.Select(p => p.Key + "=" + p.Value));
        Log("Event " + eventID + " {" + args + "} " + value);
    }

    public static void Pay(string orderID, double price, double gem) { Log("Pay " + orderID + " " + price + " " + gem); }

    public static void Purchase(string item, int count, double price) { Log("Purchase " + item + " x" + count + " " + price); }

    public static void Reward(double gem, string reason) { Log("Reward " + gem + " " + reason); }

    public static void Use(string item, double count) { Log("Use " + item + " " + count); }

    public static void GameStart(string level) { Log("GameStart " + level); }

    public static void GameWin(string level) { Log("GameWin " + level); }

    public static void GameFail(string level, string reason) { Log("GameFail " + level + " " + reason); }
}
