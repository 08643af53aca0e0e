/*
 * Keeps broadcast messages pushed by the server and re-announces them on a timer. Creating an
 * instance registers the two RPC handlers and a one-second update timer, so it starts listening at
 * once. System messages are kept in MsgList by ID and re-announced by Update whenever their
 * interval has passed. Other pushed messages are announced once on arrival. Announcing stamps
 * LastTime and raises BroadCast_OnMsg with the message.
 */
using System;
using XPlugin.Data.Json;
using System.Collections.Generic;

namespace GameClient
{
    public class Broadcast {
        public Dictionary<int, BroadcastMsg> MsgList = new Dictionary<int, BroadcastMsg>();
        public Broadcast() {
            WsClient.Ins.RegisterRPC("Broadcast.OnMsg", OnMsg);
            WsClient.Ins.RegisterRPC("Broadcast.RepealMsg", RepealMsg);
            Client.Timer.AddUpdateTimer(1f, Update);
        }
        public void GetMsg(Action<bool> onDone = null) {
            PackItem pack = new PackItem() {
                M = "Broadcast",
                A = "GetMsg",
                NotShowWaiting = true,
                OnDone = onDone,
                CallBack = (p) => {
                    if (p.Success) {
                        // The list is replaced only on success; a failed request keeps the old
                        // messages.
                        MsgList.Clear();
                        foreach (JToken item in p.Msg[0].AsArray()) {
                            BroadcastMsg info = new BroadcastMsg(item.AsObject());
                            MsgList[info.ID] = info;
                        }
                    }
                }
            };
            WsClient.Ins.AddPack(pack);
        }

        public void OnMsg(JArray args) {
            for (int i = 0; i < args.Count; i++) {
                BroadcastMsg msg = new BroadcastMsg(args[i].AsObject());
                if (msg.Type == BroadcastMsgType.System) {
                    // A message with an existing ID replaces the stored one, and its LastTime
                    // starts again at 0.
                    MsgList[msg.ID] = msg;
                } else {
                    msg.Broadcast();
                }
            }
        }

        public void RepealMsg(JArray args) {
            int id = args[0].AsInt();
            MsgList.Remove(id);
        }

        public void Update() {
            // IDs are collected first because removing from a Dictionary while enumerating it
            // throws.
            List<int> removeList = new List<int>();
            foreach (BroadcastMsg msg in MsgList.Values) {
                if (msg.IsOutTime) {
                    removeList.Add(msg.ID);
                } else if (msg.CanBroadcast) {
                    msg.Broadcast();
                }
            }
            foreach (int id in removeList) {
                MsgList.Remove(id);
            }
        }
    }

    public class BroadcastMsg {
        public BroadcastMsgType Type;
        public int ID;
        public string Msg;
        public int Inteval;
        public long StartTime;
        public long EndTime;
        protected long LastTime;
        public BroadcastMsg() { }
        /// <summary>
        /// Only System messages read ID, interval and time window; others keep 0 for all of them.
        /// </summary>
        public BroadcastMsg(JObject json) {
            Type = json["Type"].AsEnum<BroadcastMsgType>();
            Msg = json["Msg"].AsString();
            if (Type == BroadcastMsgType.System) {
                ID = json["ID"].AsInt();
                Inteval = json["Interval"].AsInt();
                StartTime = json["StartTime"].AsLong();
                EndTime = json["EndTime"].AsLong();
            }
        }

        public bool CanBroadcast {
            get {
                if (Type == BroadcastMsgType.System) {
                    long now = Client.System.NowTimeStamp;
                    // The window excludes both ends. LastTime starts at 0, so the first tick
                    // inside the window fires; with Inteval 60, the next announcement comes 60 or
                    // more later.
                    if (now < EndTime && now > StartTime) {
                        if (now - LastTime >= Inteval) {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool IsOutTime {
            get {
                var now = Client.System.NowTimeStamp;
                // A message expires once now reaches EndTime, or once it was last announced at or
                // after EndTime.
                if (now >= EndTime || LastTime >= EndTime) {
                    return true;
                }
                return false;
            }
        }

        public void Broadcast() {
            long now = Client.System.NowTimeStamp;
            LastTime = now;
            Client.EventMgr.SendEvent(EventEnum.BroadCast_OnMsg, this);
        }
    }
}
