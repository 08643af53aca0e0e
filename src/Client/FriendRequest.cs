/*
 * Represents a received friend request built from server JSON and sends the player's answer to it.
 * The same JSON fills both the requester's PlayerInfo and the request Time. Accept and Refuse each
 * queue a "Friend" pack with the requester's PlayerID. Only on success do they set State, remove
 * this request from Client.Friend.RequestList and refresh the request notification.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;

namespace GameClient
{
    public class FriendRequest
    {
        public PlayerInfo Player;
        public long Time;
        /// <summary>
        /// Keeps its default value until a successful Accept or Refuse sets it.
        /// </summary>
        public FriendRequestState State;

        public FriendRequest(JObject json)
        {
            Player = new PlayerInfo();
            Player.InitInfo(json);
            this.Time = json["Time"].AsLong();
        }

        /// <summary>
        /// 接受
        /// </summary>
        public void Accept(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "Accept",
                P = new JArray(this.Player.PlayerID),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.State = FriendRequestState.Accepted;
                        // The request leaves the list before CheckRequestNotify runs, so that
                        // check sees the list without it.
                        Client.Friend.RequestList.Remove(this);
                        Client.Friend.CheckRequestNotify();
                    }
                }
            });
        }
        /// <summary>
        /// 拒绝
        /// </summary>
        public void Refuse(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Friend",
                A = "Refuse",
                P = new JArray(this.Player.PlayerID),
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        this.State = FriendRequestState.Refuced;
                        Client.Friend.RequestList.Remove(this);
                        Client.Friend.CheckRequestNotify();
                    }
                }
            });
        }
    }
}
