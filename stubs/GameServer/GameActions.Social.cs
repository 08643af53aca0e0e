// Stand-in for the game's servers: the social actions (chat, like, invite).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private const int PublicChatLimit = 50;

        private static void AddSocial(Dictionary<string, Func<Session, JsonArray, JsonArray>> map, ServerState state)
        {
            // P = [msg]; Msg = [{Player, Msg, Time}]
            map["Chat.SendPublicMsg"] = (s, p) =>
            {
                string text = p[0]?.ToString();
                if (string.IsNullOrEmpty(text))
                    throw new ActionError("请输入内容");
                var msg = new JsonObject
                {
                    ["Player"] = Me(s)["Player"].DeepClone(),
                    ["Msg"] = text,
                    ["Time"] = ServerState.Now
                };
                var list = Arr(state.Root, "PublicChat");
                list.Add(msg.DeepClone());
                while (list.Count > PublicChatLimit)
                    list.RemoveAt(0);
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
            // Msg = [friends, requests]: the player's friends and the friend requests sent to them
            map["Friend.GetMyFriends"] = (s, p) =>
                new JsonArray(Arr(Me(s), "Friends").DeepClone(), Arr(Me(s), "FriendRequests").DeepClone());

            map["Social.Like"] = (s, p) =>
            {
                Obj(Me(s), "Social")["IsLike"] = true;
                return new JsonArray();
            };
        }
    }
}
