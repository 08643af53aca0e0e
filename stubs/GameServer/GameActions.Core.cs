// Stand-in for the game's servers: the core actions (redeem codes, buying stamina, the scan-code download address, the ban of a cheating player).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // RewardCodeState on the client
        private const int CodeSuccess = 0, CodeNotExist = 1, CodeAlreadyUsed = 2, CodeUsedOut = 3, CodeLimited = 4;

        private static void AddCore(Dictionary<string, Func<Session, JsonArray, JsonArray>> map, ServerState state)
        {
            // P = [activityID]; Msg = [url]: the download address a scan-code activity shows as a QR code
            // (the activity's DownloadURL, with the player's ID so the download is credited to them)
            map["Activity.ScanCode"] = (s, p) =>
            {
                foreach (var activity in state.Root["Activities"]?.AsArray() ?? new JsonArray())
                {
                    if ((int)activity["ID"] == (int)p[0] && activity["DownloadURL"] != null)
                        return new JsonArray(activity["DownloadURL"] + "?from=" + s.UserID);
                }
                throw new ActionError("活动不存在");
            };
            // the client found its protected values tampered with: the player is banned (the client then quits)
            map["System.BanPlayerID"] = (s, p) =>
            {
                Me(s)["Banned"] = true;
                return new JsonArray();
            };
            // P = [code]; Msg = [state] or, on success, [state, [[itemID, amount], ...], [[itemID, bagAmount], ...]].
            // RewardCodes.<code> = {Type, Count (uses left, -1 no limit), Items}; a player takes one code of a type.
            map["System.UseRewardCode"] = (s, p) =>
            {
                var player = Me(s);
                var code = Obj(state.Root, "RewardCodes")[p[0]?.ToString() ?? string.Empty]?.AsObject();
                if (code == null)
                    return new JsonArray(CodeNotExist);
                var used = Obj(player, "RewardCodes");
                if (used[p[0].ToString()] != null)
                    return new JsonArray(CodeAlreadyUsed);
                string type = code["Type"]?.ToString();
                foreach (var kv in used)
                {
                    if (kv.Value?.ToString() == type)
                        return new JsonArray(CodeLimited);
                }
                int count = (int?)code["Count"] ?? -1;
                if (count == 0)
                    return new JsonArray(CodeUsedOut);
                if (count > 0)
                    code["Count"] = count - 1;
                used[p[0].ToString()] = type;
                var items = code["Items"].DeepClone().AsArray();
                return new JsonArray(CodeSuccess, items, AddItems(player, items.DeepClone().AsArray()));
            };

            // Msg = [today's buy times, gem, stamina value, stamina time]: the client's Misc Stamina.Recharge* rows, the buys
            // a day its VIP row's LimitBuyStamina
            map["Stamina.BuyStamina"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                int times = (int?)today["BuyStamina"] ?? 0;
                if (times >= (int)Vip(state, player, "LimitBuyStamina"))
                    throw new ActionError("今日购买次数不足");
                int cost = (int)Math.Min(int.Parse(state.Misc("Stamina.RechargeGemCost_Max")),
                    int.Parse(state.Misc("Stamina.RechargeGemCost_a")) * Math.Pow(2, times / int.Parse(state.Misc("Stamina.RechargeGemCost_b"))));
                var bag = Obj(player, "Bag");
                string gemID = FindItemByType(state, ItemTypeGem);
                int gem = (int?)bag[gemID] ?? 0;
                if (gem < cost)
                    throw new ActionError("钻石不足");
                bag[gemID] = gem - cost;
                today["BuyStamina"] = times + 1;
                var stamina = Stamina(state, player);
                stamina["Value"] = (int)stamina["Value"] + int.Parse(state.Misc("Stamina.RechargeAmount"));
                return new JsonArray(times + 1, gem - cost, (int)stamina["Value"], (long)stamina["Time"]);
            };
        }
    }
}
