// Stand-in for the game's servers: the social actions (chat, like, invite).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private const int PublicChatLimit = 50;
        private const int FindLimit = 10;
        private const int LeaderBoardLimit = 50;

        private static void GiftLog(JsonObject player, JsonObject friend, int logType, JsonNode gift)
        {
            Arr(player, "GiftLog").Add(new JsonObject
            {
                ["Type"] = (int)gift["Type"], ["Time"] = ServerState.Now, ["PlayerID"] = (string)friend["Player"]["ID"],
                ["Nickname"] = (string)friend["Player"]["Nickname"], ["LogType"] = logType, ["Item"] = gift["Item"].DeepClone()
            });
        }

        // A gift (type 0 item, 1 artifact) from the player to a friend's gifts; the friend is told (Friend.OnReceiveGift)
        private static void Give(ServerState state, Session s, string id, int type, JsonNode item)
        {
            var gifts = Obj(Obj(Obj(Other(state, id), "Friends"), s.UserID.ToString()), "Gift");
            int giftID = 1;
            foreach (var kv in gifts)
                giftID = Math.Max(giftID, int.Parse(kv.Key) + 1);
            var gift = new JsonObject { ["Type"] = type, ["Time"] = ServerState.Now, ["Item"] = item };
            gifts[giftID.ToString()] = gift;
            GiftLog(Me(s), Other(state, id), 0, gift);
            state.Push(int.Parse(id), "Friend.OnReceiveGift", new JsonArray(s.UserID.ToString(), giftID, gift.DeepClone()));
        }

        // The gift (of the type) from a friend (P = [friendID, giftID]): take its item (the answer), then it leaves the
        // player's gifts for the logs and the giver is told (Friend.OnGiftGet)
        private static JsonArray TakeGift(ServerState state, Session s, JsonArray p, int type, Func<JsonNode, JsonArray> take)
        {
            string id = p[0]?.ToString();
            var gifts = Obj(Obj(Obj(Me(s), "Friends"), id ?? string.Empty), "Gift");
            var gift = gifts[p[1].ToString()];
            if (gift == null || (int)gift["Type"] != type)
                throw new ActionError("礼物不存在");
            var answer = take(gift["Item"]);
            gifts.Remove(p[1].ToString());
            GiftLog(Me(s), Other(state, id), 1, gift);
            GiftLog(Other(state, id), Me(s), 2, gift);
            state.Push(int.Parse(id), "Friend.OnGiftGet", new JsonArray(s.UserID.ToString()));
            return answer;
        }

        private static void AddSocial(Dictionary<string, Func<Session, JsonArray, JsonArray>> map, ServerState state)
        {
            AddGuild(map, state);
            AddGiftPackage(map, state);

            // P = [msg]; Msg = [{Player, Msg, Time}]
            map["Chat.SendPublicMsg"] = (s, p) =>
            {
                var msg = ChatMsg(s, p[0]);
                KeepChat(Arr(state.Root, "PublicChat"), msg);
                foreach (var kv in state.Players)
                {
                    if (kv.Key != s.UserID.ToString())
                        state.Push(int.Parse(kv.Key), "Chat.OnPublicMsg", new JsonArray(msg.DeepClone()));
                }
                return new JsonArray(msg);
            };
            // P = [msg]; Msg = [{Player, Msg, Time}], kept as the guild's "Chat" and pushed to its other members
            map["Chat.SendGuildMsg"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var msg = ChatMsg(s, p[0]);
                KeepChat(Arr(guild, "Chat"), msg);
                foreach (var kv in Obj(guild, "Members"))
                {
                    if (kv.Key != s.UserID.ToString())
                        state.Push(int.Parse(kv.Key), "Chat.OnGuildMsg", new JsonArray(msg.DeepClone()));
                }
                return new JsonArray(msg);
            };
            // P = [playerID, msg]; Msg = [{Player, Msg, Time}], kept as the other player's "PrivateChat" and pushed to him
            map["Chat.SendPrivateMsg"] = (s, p) =>
            {
                string id = p[0]?.ToString();
                if (id == s.UserID.ToString())
                    throw new ActionError("不能和自己聊天");
                var other = Other(state, id);
                var msg = ChatMsg(s, p[1]);
                KeepChat(Arr(other, "PrivateChat"), msg);
                state.Push(int.Parse(id), "Chat.OnPrivateMsg", new JsonArray(msg.DeepClone()));
                return new JsonArray(msg);
            };

            // Msg = [{IsLike, LikeURL, InviteCount}]
            map["Social.GetState"] = (s, p) =>
            {
                var social = Obj(Me(s), "Social");
                return new JsonArray(new JsonObject
                {
                    ["IsLike"] = (bool?)social["IsLike"] ?? false,
                    ["LikeURL"] = state.Config["LikeURL"]?.DeepClone(),
                    ["InviteCount"] = (int?)social["InviteCount"] ?? 0
                });
            };
            // Msg = [friends, requests]: the player's friends (card, ReceivedSta, Gift) and the requests sent to them
            // (card, Time). A player keeps Friends {id: {ReceivedSta, Gift}} and FriendRequests {id: time}.
            map["Friend.GetMyFriends"] = (s, p) =>
            {
                var friends = new JsonArray();
                foreach (var kv in Obj(Me(s), "Friends"))
                    friends.Add(FriendCard(state, kv.Key, kv.Value.AsObject()));
                var requests = new JsonArray();
                foreach (var kv in Obj(Me(s), "FriendRequests"))
                {
                    var card = Card(state, kv.Key);
                    card["Time"] = kv.Value.DeepClone();
                    requests.Add(card);
                }
                return new JsonArray(friends, requests);
            };
            // P = [name or ID, "" for anyone]; Msg = [[card, ...]]
            map["Friend.Find"] = (s, p) =>
            {
                string key = p[0]?.ToString() ?? string.Empty;
                var friends = Obj(Me(s), "Friends");
                var found = new JsonArray();
                foreach (var kv in state.Players)
                {
                    string name = kv.Value["Player"]["Nickname"]?.ToString() ?? string.Empty;
                    bool match = key.Length == 0 ? kv.Key != s.UserID.ToString() && friends[kv.Key] == null
                        : kv.Key == key || name.Contains(key);
                    if (match && found.Count < FindLimit)
                        found.Add(Card(state, kv.Key));
                }
                return new JsonArray(found);
            };
            // P = [playerID]: a request to the player, pushed to them
            map["Friend.Request"] = (s, p) =>
            {
                string me = s.UserID.ToString(), id = p[0]?.ToString();
                if (id == me)
                    throw new ActionError("不能添加自己为好友");
                if (Obj(Me(s), "Friends")[id] != null)
                    throw new ActionError("对方已在好友列表中");
                var other = Other(state, id);
                Obj(other, "FriendRequests")[me] = ServerState.Now;
                var card = Card(state, me);
                card["Time"] = ServerState.Now;
                state.Push(int.Parse(id), "Friend.OnRequest", new JsonArray(card));
                return new JsonArray();
            };
            // P = [playerID]: both become friends; both are told (Friend.OnNewFriend)
            map["Friend.Accept"] = (s, p) =>
            {
                string me = s.UserID.ToString(), id = p[0]?.ToString();
                var other = Other(state, id);
                if (!Obj(Me(s), "FriendRequests").Remove(id))
                    throw new ActionError("该申请已处理");
                var mine = new JsonObject { ["ReceivedSta"] = 0, ["Gift"] = new JsonObject() };
                var theirs = new JsonObject { ["ReceivedSta"] = 0, ["Gift"] = new JsonObject() };
                Obj(Me(s), "Friends")[id] = mine;
                Obj(other, "Friends")[me] = theirs;
                Obj(other, "FriendRequests").Remove(me);
                state.Push(s.UserID, "Friend.OnNewFriend", new JsonArray(FriendCard(state, id, mine)));
                state.Push(int.Parse(id), "Friend.OnNewFriend", new JsonArray(FriendCard(state, me, theirs)));
                return new JsonArray();
            };
            map["Friend.Refuse"] = (s, p) =>
            {
                if (!Obj(Me(s), "FriendRequests").Remove(p[0]?.ToString() ?? string.Empty))
                    throw new ActionError("该申请已处理");
                return new JsonArray();
            };
            // P = [playerID]: no longer friends; both are told (Friend.OnDelete)
            map["Friend.Delete"] = (s, p) =>
            {
                string me = s.UserID.ToString(), id = p[0]?.ToString();
                if (!Obj(Me(s), "Friends").Remove(id))
                    throw new ActionError("对方不是你的好友");
                Obj(Other(state, id), "Friends").Remove(me);
                state.Push(s.UserID, "Friend.OnDelete", new JsonArray(id));
                state.Push(int.Parse(id), "Friend.OnDelete", new JsonArray(me));
                return new JsonArray();
            };
            // P = [friendID]: once a day; the friend is told the stamina waiting for them (Friend.OnReceiveSta)
            map["Friend.SendSta"] = (s, p) =>
            {
                string me = s.UserID.ToString(), id = p[0]?.ToString();
                if (Obj(Me(s), "Friends")[id] == null)
                    throw new ActionError("对方不是你的好友");
                var today = Obj(Obj(Me(s), "Today"), "Friend");
                if ((bool?)today["SendSta_" + id] ?? false)
                    throw new ActionError("今日体力已经送过啦");
                today["SendSta_" + id] = true;
                var link = Obj(Obj(Other(state, id), "Friends"), me);
                int received = ((int?)link["ReceivedSta"] ?? 0) + int.Parse(state.Misc("Friend.SendSta"));
                link["ReceivedSta"] = received;
                state.Push(int.Parse(id), "Friend.OnReceiveSta", new JsonArray(me, received));
                return new JsonArray();
            };
            // P = [friendID]; Msg = [stamina, restore time]
            map["Friend.GetSta"] = (s, p) =>
            {
                var link = Obj(Me(s), "Friends")[p[0]?.ToString() ?? string.Empty];
                int received = (int?)link?["ReceivedSta"] ?? 0;
                if (received <= 0)
                    throw new ActionError("体力领取失败");
                link["ReceivedSta"] = 0;
                var stamina = Stamina(state, Me(s));
                stamina["Value"] = (int)stamina["Value"] + received;
                stamina["Time"] = ServerState.Now;
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"]);
            };

            // P = [friendID, itemID, amount]; Msg = [my amount left]; the friend is told (Friend.OnReceiveGift)
            map["Friend.GiveItem"] = (s, p) =>
            {
                string id = p[0]?.ToString(), itemID = p[1].ToString();
                if (Obj(Me(s), "Friends")[id] == null)
                    throw new ActionError("对方不是你的好友");
                int amount = (int)p[2];
                var bag = Obj(Me(s), "Bag");
                int left = ((int?)bag[itemID] ?? 0) - amount;
                if (amount <= 0 || left < 0)
                    throw new ActionError("物品数量不足");
                bag[itemID] = left;
                Give(state, s, id, 0, new JsonObject { ["ID"] = int.Parse(itemID), ["Amount"] = amount });
                return new JsonArray(left);
            };
            // P = [friendID, giftID]; Msg = [cost currency amount or null, [[itemID, amount now]]]; the giver is told (Friend.OnGiftGet)
            map["Friend.GetItem"] = (s, p) => TakeGift(state, s, p, 0, item =>
                new JsonArray(null, AddItems(Me(s), new JsonArray(new JsonArray((int)item["ID"], (int)item["Amount"])))));
            // P = [friendID, giftID]; Msg = [cost currency left or null, its index among mine]: a gifted artifact joins the
            // player's Artifacts for its give cost (GiveCostID, GiveCostAmount of the client's Item row of type RewardArtifact, 41,
            // whose ItemParam is the artifact); the giver is told (Friend.OnGiftGet)
            map["Friend.GetArtifact"] = (s, p) => TakeGift(state, s, p, 1, item =>
            {
                JsonNode cost = null;
                foreach (var row in state.Table("Item"))
                    if ((int)row["ItemType"] == ItemTypeRewardArtifact && (int)row["ItemParam"] == (int)item["ID"])
                        cost = row;
                int? left = cost?["GiveCostID"] == null ? null : Pay(Me(s), cost["GiveCostID"].ToString(), (int)cost["GiveCostAmount"], "领取所需货币不足");
                var artifacts = Arr(Me(s), "Artifacts");
                int index = 0;
                foreach (var a in artifacts)
                    if ((int)a["ID"] == (int)item["ID"])
                        index = Math.Max(index, ((int?)a["Index"] ?? 0) + 1);
                var artifact = item.DeepClone().AsObject();
                artifact["Index"] = index;
                artifacts.Add(artifact);
                return new JsonArray(left, index);
            });
            // P = [friendID, artifactID, index]: the artifact leaves the player for the friend's gifts (Friend.OnReceiveGift)
            map["Friend.GiveArtifact"] = (s, p) =>
            {
                string id = p[0]?.ToString();
                if (Obj(Me(s), "Friends")[id] == null)
                    throw new ActionError("对方不是你的好友");
                var artifacts = Arr(Me(s), "Artifacts");
                JsonNode artifact = null;
                foreach (var a in artifacts)
                    if ((int)a["ID"] == (int)p[1] && ((int?)a["Index"] ?? 0) == (int)p[2])
                        artifact = a;
                if (artifact == null)
                    throw new ActionError("神器不存在");
                artifacts.Remove(artifact);
                Give(state, s, id, 1, artifact);
                return new JsonArray();
            };
            // P = [friendID, giftID]: the gift is thrown away
            map["Friend.DeleteGift"] = (s, p) =>
            {
                var gifts = Obj(Obj(Obj(Me(s), "Friends"), p[0]?.ToString() ?? string.Empty), "Gift");
                if (!gifts.Remove(p[1].ToString()))
                    throw new ActionError("礼物不存在");
                return new JsonArray();
            };
            // Msg = [[{Type, Time, PlayerID, Nickname, LogType (0 given, 1 got, 2 got by the friend), Item}, ...]] oldest first
            map["Friend.GiftLog"] = (s, p) => new JsonArray(Arr(Me(s), "GiftLog").DeepClone());
            // Msg = [[{ID, Title, Sender, IconID, SendTime, ValidTime, AutoDestroy, IsRead}, ...]]; a player's
            // "Mail" holds these with Content and Attachment [[itemID, amount], ...]
            map["Mail.FetchMailList"] = (s, p) =>
            {
                var list = new JsonArray();
                foreach (var mail in Arr(Me(s), "Mail"))
                {
                    var head = mail.DeepClone().AsObject();
                    head.Remove("Content");
                    head.Remove("Attachment");
                    list.Add(head);
                }
                return new JsonArray(list);
            };
            // P = [mailID]; Msg = [content, [[itemID, amount], ...]]; a mail without attachment is read now
            map["Mail.GetMailDetail"] = (s, p) =>
            {
                var mail = FindMail(s, p[0]);
                var attachment = mail["Attachment"]?.AsArray() ?? new JsonArray();
                if (attachment.Count == 0)
                    ReadMail(s, mail);
                return new JsonArray(mail["Content"]?.ToString() ?? string.Empty, attachment.DeepClone());
            };
            // P = [mailID]; Msg = [[[itemID, amount now], ...]]
            map["Mail.GetAttachment"] = (s, p) =>
            {
                var mail = FindMail(s, p[0]);
                var attachment = mail["Attachment"]?.AsArray();
                if ((bool?)mail["IsRead"] == true || attachment == null || attachment.Count == 0)
                    throw new ActionError("附件已领取");
                ReadMail(s, mail);
                return new JsonArray(AddItems(Me(s), attachment));
            };

            // Msg = [my ranking or 0, [card + Ranking, ...]] by team level, then exp
            map["Player.GetLeaderBoard"] = (s, p) =>
            {
                var ids = new List<string>();
                foreach (var kv in state.Players)
                    ids.Add(kv.Key);
                ids.Sort((a, b) =>
                {
                    var pa = state.Players[a]["Player"];
                    var pb = state.Players[b]["Player"];
                    int c = ((int)pb["Level"]).CompareTo((int)pa["Level"]);
                    return c != 0 ? c : ((int?)pb["Exp"] ?? 0).CompareTo((int?)pa["Exp"] ?? 0);
                });
                var list = new JsonArray();
                int mine = 0;
                for (int i = 0; i < ids.Count && i < LeaderBoardLimit; i++)
                {
                    var card = Card(state, ids[i]);
                    card["Ranking"] = i + 1;
                    list.Add(card);
                    if (ids[i] == s.UserID.ToString())
                        mine = i + 1;
                }
                return new JsonArray(mine, list);
            };

            // Msg = [my invite code ("BK" + player ID), invited already?]
            map["Invite.GetState"] = (s, p) =>
                new JsonArray("BK" + s.UserID, (bool?)Obj(Me(s), "Invite")["IsInvited"] ?? false);
            // P = [code]: once per player; both players get their rewards (the client's InviteReward rows) by mail, the
            // inviter counts one more invite and gets by mail the invite page's reward (SocialInviteReward) of the count reached
            map["Invite.UseInviteCode"] = (s, p) =>
            {
                var invite = Obj(Me(s), "Invite");
                if ((bool?)invite["IsInvited"] == true)
                    throw new ActionError("已使用过邀请码");
                string code = p[0]?.ToString() ?? string.Empty;
                string inviter = code.StartsWith("BK") ? code.Substring(2) : null;
                if (inviter == s.UserID.ToString())
                    throw new ActionError("不能使用自己的邀请码");
                if (inviter == null || state.Players[inviter] == null)
                    throw new ActionError("邀请码不存在");
                invite["IsInvited"] = true;
                invite["Inviter"] = inviter;
                var social = Obj(Other(state, inviter), "Social");
                social["InviteCount"] = ((int?)social["InviteCount"] ?? 0) + 1;
                var rewards = new[] { new JsonArray(), new JsonArray(), new JsonArray() };
                foreach (var row in state.Table("InviteReward"))
                    rewards[(int)row["Type"]].Add(new JsonArray((int)row["ItemID"], (int)row["Amount"]));
                SendMail(state, s.UserID, "邀请奖励", "成功使用邀请码，获得以下奖励。", rewards[2]);
                SendMail(state, int.Parse(inviter), "邀请奖励", "您邀请的好友已加入游戏，获得以下奖励。", rewards[1]);
                foreach (var row in state.Table("SocialInviteReward"))
                {
                    if ((int)row["Count"] == (int)social["InviteCount"])
                        SendMail(state, int.Parse(inviter), "邀请奖励", "已成功邀请" + row["Count"] + "人，获得以下奖励。",
                            new JsonArray(new JsonArray((int)row["ItemID"], (int)row["Amount"])));
                }
                return new JsonArray();
            };
            // the first like sends the reward by mail (Mail.OnNewMail)
            map["Social.Like"] = (s, p) =>
            {
                var social = Obj(Me(s), "Social");
                if ((bool?)social["IsLike"] == true)
                    return new JsonArray();
                social["IsLike"] = true;
                var reward = new JsonArray();
                foreach (var row in state.Table("SocialReward"))
                    reward.Add(new JsonArray((int)row["ItemID"], (int)row["Amount"]));
                SendMail(state, s.UserID, "点赞奖励", "感谢您点赞我们的粉丝主页！", reward);
                return new JsonArray();
            };
        }

        private static JsonObject FindMail(Session s, JsonNode id)
        {
            foreach (var mail in Arr(Me(s), "Mail"))
            {
                if ((int)mail["ID"] == (int)id)
                    return mail.AsObject();
            }
            throw new ActionError("邮件不存在");
        }

        private static void SendMail(ServerState state, int userID, string title, string content, JsonArray attachment)
        {
            var mails = Arr(Other(state, userID.ToString()), "Mail");
            int id = 1;
            foreach (var mail in mails)
                id = Math.Max(id, (int)mail["ID"] + 1);
            mails.Add(new JsonObject
            {
                ["ID"] = id, ["Title"] = title, ["Sender"] = "系统", ["IconID"] = 2, ["SendTime"] = ServerState.Now,
                ["ValidTime"] = ServerState.Now + 30 * 86400, ["AutoDestroy"] = false, ["IsRead"] = false,
                ["Content"] = content, ["Attachment"] = attachment.DeepClone()
            });
            state.Push(userID, "Mail.OnNewMail", new JsonArray(id));
        }

        private static void ReadMail(Session s, JsonObject mail)
        {
            mail["IsRead"] = true;
            if ((bool?)mail["AutoDestroy"] == true)
                Arr(Me(s), "Mail").Remove(mail);
        }

        private static JsonObject ChatMsg(Session s, JsonNode text)
        {
            if (string.IsNullOrEmpty(text?.ToString()))
                throw new ActionError("请输入内容");
            return new JsonObject { ["Player"] = PlayerInfo(Me(s)), ["Msg"] = text.ToString(), ["Time"] = ServerState.Now };
        }

        private static void KeepChat(JsonArray list, JsonObject msg)
        {
            list.Add(msg.DeepClone());
            while (list.Count > PublicChatLimit)
                list.RemoveAt(0);
        }

        private static JsonObject Other(ServerState state, string id)
        {
            var player = id == null ? null : state.Players[id]?.AsObject();
            if (player == null)
                throw new ActionError("玩家不存在");
            return player;
        }

        /// <summary>What others see of a player: its "Player" info and when it last logged in.</summary>
        private static JsonObject Card(ServerState state, string id)
        {
            var player = Other(state, id);
            var card = PlayerInfo(player);
            card["LoginTime"] = (long?)player["Today"]?["LoginTime"] ?? 0L;
            return card;
        }

        private static JsonObject FriendCard(ServerState state, string id, JsonObject link)
        {
            var card = Card(state, id);
            card["ReceivedSta"] = (int?)link["ReceivedSta"] ?? 0;
            card["Gift"] = link["Gift"]?.DeepClone() ?? new JsonObject();
            return card;
        }

        private static void AddGiftPackage(Dictionary<string, Func<Session, JsonArray, JsonArray>> map, ServerState state)
        {
            // P = [packageID]; Msg = [currency left, [[itemID, bagAmount], ...], buy times]: a package bought with a currency
            map["GiftPackage.Buy"] = (s, p) =>
            {
                var player = Me(s);
                var package = FindGiftPackage(state, player, p[0]);
                if (((int?)player["Player"]["VipLevel"] ?? 0) < (int)package["VipLevel"])
                    throw new ActionError("VIP等级不足");
                var bag = Obj(player, "Bag");
                string currency = package["CurrencyID"].ToString();
                int left = ((int?)bag[currency] ?? 0) - (int)package["CurrencyAmount"];
                if (left < 0)
                    throw new ActionError("货币不足");
                bag[currency] = left;
                return new JsonArray(left, AddItems(player, package["Items"].DeepClone().AsArray()), GiftBought(player, package, 1));
            };
            // P = [packageID]; Msg = [orderID, cpOrderID, price, ext]: the mall-package order at the package's price,
            // paid only when the pay channel says so (Pay.VerifyOrder)
            map["GiftPackage.RequestOrder"] = (s, p) =>
            {
                var package = FindGiftPackage(state, Me(s), p[0]);
                foreach (var row in state.Table("IAP"))
                {
                    if ((int)row["OrderType"] != OrderTypes["MallPackage"] || (int)row["Price"] != (int)package["CurrencyAmount"])
                        continue;
                    string cpOrderID = Guid.NewGuid().ToString("N");
                    Obj(Me(s), "Orders")[cpOrderID] = new JsonObject { ["ID"] = (int)row["ID"], ["Paid"] = false, ["Package"] = (int)p[0] };
                    return new JsonArray((int)row["ID"], cpOrderID, (int)row["Price"], new JsonObject());
                }
                throw new ActionError("该价格无可用的订单");
            };
            // Msg = [[[packageID, buy times], ...], [[itemID, bagAmount], ...]] for the paid package orders not yet given
            map["GiftPackage.GetReward"] = (s, p) =>
            {
                var player = Me(s);
                var bought = new JsonArray();
                var items = new JsonArray();
                foreach (var kv in Obj(player, "Orders"))
                {
                    var order = kv.Value;
                    if (order["Package"] == null || !(bool)order["Paid"] || ((bool?)order["Rewarded"] ?? false))
                        continue;
                    order["Rewarded"] = true;
                    var package = FindGiftPackage(state, null, order["Package"]);
                    bought.Add(new JsonArray((int)package["ID"], GiftBought(player, package, 1)));
                    foreach (var item in package["Items"].AsArray())
                        items.Add(item.DeepClone());
                }
                return new JsonArray(bought, AddItems(player, items));
            };
        }

        /// <summary>
        /// A package of the mall; with a player, one the player may still buy.
        /// </summary>
        private static JsonNode FindGiftPackage(ServerState state, JsonObject player, JsonNode id)
        {
            foreach (var package in state.Root["GiftPackages"]?.AsArray() ?? new JsonArray())
            {
                if ((int)package["ID"] != (int)id)
                    continue;
                if (player != null && (int)package["TotalBuyTimes"] > 0 && GiftBought(player, package, 0) >= (int)package["TotalBuyTimes"])
                    throw new ActionError("当前礼包已售罄");
                return package;
            }
            throw new ActionError("礼包不存在");
        }

        /// <summary>
        /// The times the player bought a package, after adding some: per day ("Package_<id>" of Today) for a daily limit.
        /// </summary>
        private static int GiftBought(JsonObject player, JsonNode package, int add)
        {
            bool daily = (int)package["LimitType"] == 2;
            var times = daily ? Obj(player, "Today") : Obj(player, "GiftBuyTimes");
            string key = daily ? "Package_" + package["ID"] : package["ID"].ToString();
            int bought = ((int?)times[key] ?? 0) + add;
            times[key] = bought;
            return bought;
        }
    }
}
