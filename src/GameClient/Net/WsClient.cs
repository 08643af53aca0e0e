/*
 * Keeps a WebSocket connection to the game server and an ordered list of request packs. A
 * background task receives frames and queues them tagged with a generation number. Update, on the
 * main thread, drains that queue, dispatches pushes and replies, schedules reconnects, sends
 * unsent packs and fires batch callbacks. Each Disconnect or StartConnect bumps the generation, so
 * events from an old socket are dropped. Replies are matched to packs by an increasing ID. A
 * failed reply marks any later batch markers as failed. The waiting overlay is raised or lowered
 * only when its needed state changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 游戏服务器 WebSocket 客户端：包队列、回复回调（主线程 Update 中执行）、服务器推送 RPC、断线重连
    /// 发送 {"Id":n,"M":"..","A":"..","P":[..]}，回复 {"Id":n,"Code":0,"Msg":[..]} 或 {"Id":n,"Code":错误码,"Msg":"错误信息"}，
    /// 推送 {"Id":0,"R":"Module.Name","P":[..]}
    /// </summary>
    public class WsClient : MonoBehaviour
    {
        /// <summary>
        /// The receive task reports events through this type instead of touching state directly,
        /// because it runs off the main thread.
        /// </summary>
        private enum IncomingKind { Connected, Message, Closed }

        private class Incoming
        {
            public int Generation;
            public IncomingKind Kind;
            public string Text;
        }

        /// <summary>
        /// failTimes counts closures since the last successful connect. Closures 1 to 3 each
        /// schedule a retry RetryDelay seconds later; the 4th shows OnShowError instead.
        /// </summary>
        private const int MaxRetryTimes = 3;        // 自动重连次数
        private const float RetryDelay = 1f;        // 重连间隔（秒）

        private static WsClient ins;
        /// <summary>
        /// Returns a scene instance if one exists, otherwise creates a persistent GameObject that
        /// survives scene loads.
        /// </summary>
        public static WsClient Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = FindObjectOfType<WsClient>();
                    if (ins == null)
                    {
                        var obj = new GameObject("WsClient");
                        DontDestroyOnLoad(obj);
                        ins = obj.AddComponent<WsClient>();
                    }
                }
                return ins;
            }
        }

        public bool IsShowWating;                   // 发包时是否显示等待
        public string Url { get; private set; }     // 当前服务器地址

        public event Action OnShowWaiting;
        public event Action OnCloseWaiting;
        public event Action<string> OnShowTip;                                      // 服务器返回错误
        /// <summary>
        /// The arguments are the message, the confirm text, the retry action, the cancel text and
        /// the cancel action; OnClosed passes an empty cancel text and a null cancel action.
        /// </summary>
        public event Action<string, string, Action, string, Action> OnShowError;    // 连接失败：信息，确定，重试，取消，null

        /// <summary>
        /// Holds requests in send order, with batch markers mixed in. A sent pack stays in the list
        /// until its reply removes it.
        /// </summary>
        private readonly List<PackItem> packs = new List<PackItem>();
        private readonly Dictionary<string, Action<JArray>> rpcs = new Dictionary<string, Action<JArray>>();
        /// <summary>
        /// Concurrent because Receive enqueues from a worker thread while Update dequeues on the
        /// main thread.
        /// </summary>
        private readonly ConcurrentQueue<Incoming> incoming = new ConcurrentQueue<Incoming>();
        private ClientWebSocket socket;
        /// <summary>
        /// Incoming items carrying any other value belong to a superseded socket and are ignored.
        /// </summary>
        private int generation;
        private bool connected;
        private bool connecting;
        private bool waitingShown;
        private int nextID;
        private int failTimes;
        /// <summary>
        /// A value of -1 means no reconnect is scheduled; otherwise it is the unscaledTime at which
        /// Update reconnects.
        /// </summary>
        private float reconnectTime = -1;

        /// <summary>
        /// 连接服务器（已连上同一地址则不动），断线后自动重连
        /// </summary>
        public void Connect(string url)
        {
            // Connecting again to the same URL while connected or connecting does nothing; any
            // other call drops the current socket first.
            if (url == Url && (connected || connecting))
                return;
            Disconnect();
            Url = url;
            failTimes = 0;
            StartConnect();
        }

        /// <summary>
        /// 断开连接并清空包队列
        /// </summary>
        public void Close()
        {
            Disconnect();
            Url = null;
            reconnectTime = -1;
            // Dropped packs never get CallBack or OnDone.
            packs.Clear();
            UpdateWaiting();
        }

        /// <summary>
        /// 加入发包队列；first 为真时排在队首（重连验证）
        /// </summary>
        public void AddPack(PackItem pack, bool first = false)
        {
            // Clears reply state, so a re-added pack is sent again with a new ID.
            pack.Sent = false;
            pack.Success = false;
            pack.Msg = null;
            if (first)
                packs.Insert(0, pack);
            else
                packs.Add(pack);
        }

        /// <summary>
        /// 之前加入的包全部完成后回调，参数为是否全部成功
        /// </summary>
        public void AddBatchCallback(Action<bool> onDone)
        {
            if (onDone == null)
                return;
            // The marker starts with Success true; a failed reply ahead of it flips it to false.
            // Example: with packs A and B followed by this marker, if B fails the callback gets
            // false.
            packs.Add(new PackItem() { IsBatch = true, Success = true, OnDone = onDone });
        }

        /// <summary>
        /// 发送所有等待中（NotAutoSend）的包
        /// </summary>
        public void AddAllWait()
        {
            foreach (var pack in packs)
                pack.NotAutoSend = false;
        }

        public PackItem Find(Predicate<PackItem> match)
        {
            // Batch markers are excluded, so callers only match real requests.
            return packs.Find(el => !el.IsBatch && match(el));
        }

        public int RemoveAll(Predicate<PackItem> match)
        {
            return packs.RemoveAll(el => !el.IsBatch && match(el));
        }

        public void RegisterRPC(string name, Action<JArray> callback)
        {
            rpcs[name] = callback;
        }

        public void RemoveRPC(string name)
        {
            rpcs.Remove(name);
        }

        void Update()
        {
            Incoming item;
            while (incoming.TryDequeue(out item))
            {
                // Skips events from a socket that Disconnect or StartConnect has already replaced.
                if (item.Generation != generation)
                    continue;
                switch (item.Kind)
                {
                    case IncomingKind.Connected:
                        connected = true;
                        connecting = false;
                        failTimes = 0;
                        Client.EventMgr.SendEvent(EventEnum.System_WsClientConnected);
                        break;
                    case IncomingKind.Message:
                        OnMessage(item.Text);
                        break;
                    case IncomingKind.Closed:
                        OnClosed(item.Text);
                        break;
                }
            }
            // Fires only for a scheduled reconnect; Close and the final failure both set
            // reconnectTime to -1, which blocks it.
            if (!connected && !connecting && Url != null && reconnectTime >= 0 && Time.unscaledTime >= reconnectTime)
                StartConnect();
            if (connected)
                SendPacks();
            // A marker fires only once it reaches the front, that is, once every pack added before
            // it has been answered or removed.
            while (packs.Count > 0 && packs[0].IsBatch)
            {
                var batch = packs[0];
                packs.RemoveAt(0);
                InvokePack(batch);
            }
            UpdateWaiting();
        }

        void OnDestroy()
        {
            Disconnect();
        }

        private void StartConnect()
        {
            // The generation, socket and URL are captured in locals, so the task keeps working on
            // its own connection even if the fields change later.
            int gen = ++generation;
            var ws = new ClientWebSocket();
            string url = Url;
            socket = ws;
            connecting = true;
            reconnectTime = -1;
            Task.Run(() => Receive(ws, gen, url));
        }

        private async Task Receive(ClientWebSocket ws, int gen, string url)
        {
            // Stays "closed" when the server ends with a Close frame; otherwise it becomes the
            // exception message.
            string error = "closed";
            try
            {
                await ws.ConnectAsync(new Uri(url), CancellationToken.None);
                incoming.Enqueue(new Incoming() { Generation = gen, Kind = IncomingKind.Connected });
                var buffer = new byte[16384];
                var data = new MemoryStream();
                // A text message can arrive in several frames; they are collected in data until
                // EndOfMessage, then decoded as UTF-8.
                while (true)
                {
                    var result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                        break;
                    data.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        incoming.Enqueue(new Incoming() { Generation = gen, Kind = IncomingKind.Message, Text = Encoding.UTF8.GetString(data.ToArray()) });
                        data.SetLength(0);
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            // Every path ends with a Closed event, so the main thread always learns that this
            // socket finished.
            incoming.Enqueue(new Incoming() { Generation = gen, Kind = IncomingKind.Closed, Text = error });
        }

        private void Disconnect()
        {
            // Bumping the generation here makes events still queued from the aborted socket get
            // ignored.
            generation++;
            if (socket != null)
            {
                socket.Abort();
                socket.Dispose();
                socket = null;
            }
            connected = false;
            connecting = false;
            // Unanswered packs are marked unsent, so after reconnecting SendPacks sends them again
            // with new IDs.
            foreach (var pack in packs)
                pack.Sent = false;
        }

        private void OnClosed(string error)
        {
            Debug.LogWarning("[WsClient] Disconnected from " + Url + ": " + error);
            Disconnect();
            if (++failTimes <= MaxRetryTimes)
            {
                reconnectTime = Time.unscaledTime + RetryDelay;
                return;
            }
            reconnectTime = -1;
            if (OnShowError != null)
            {
                // The retry button resets the counter, so another three automatic retries follow
                // if this attempt also fails.
                OnShowError("网络连接失败，请检查网络设置！", "重试", () =>
                {
                    failTimes = 0;
                    if (Url != null && !connected && !connecting)
                        StartConnect();
                }, string.Empty, null);
            }
        }

        private void SendPacks()
        {
            for (int i = 0; i < packs.Count; i++)
            {
                var pack = packs[i];
                if (pack.IsBatch || pack.Sent || pack.NotAutoSend)
                    continue;
                // nextID is never reset, so a late reply to an old ID cannot match a pack that was
                // re-sent.
                pack.ID = ++nextID;
                pack.Sent = true;
                pack.SendTimes++;
                // M and A are serialized as JSON tokens, so they are written as JSON values rather
                // than spliced in raw; a null P is sent as an empty array.
                string text = "{\"Id\":" + pack.ID + ",\"M\":" + ((JToken)pack.M).ToString() + ",\"A\":" + ((JToken)pack.A).ToString()
                    + ",\"P\":" + (pack.P != null ? pack.P.ToString() : "[]") + "}";
                if (Client.Config.IsLogEnable)
                    Debug.Log("[WsClient] Send " + pack.M + "." + pack.A);
                try
                {
                    socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                }
                catch (Exception e)
                {
                    // A send failure goes through the same path as a closed socket; the loop stops
                    // because Disconnect has just cleared the socket.
                    OnClosed(e.Message);
                    return;
                }
            }
        }

        private void OnMessage(string text)
        {
            JObject json;
            try
            {
                json = JObject.Parse(text);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }

            // 服务器推送
            if (json.ContainsKey("R"))
            {
                Action<JArray> rpc;
                if (rpcs.TryGetValue(json["R"].AsString(), out rpc))
                {
                    try
                    {
                        rpc(ToArray(json.ContainsKey("P") ? json["P"] : null));
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                return;
            }

            int id = json["Id"].AsInt();
            // Only packs already sent can match, and a reply with an unknown ID is ignored.
            int index = packs.FindIndex(el => el.Sent && el.ID == id);
            if (index < 0)
                return;
            var pack = packs[index];
            packs.RemoveAt(index);
            pack.Success = json["Code"].AsInt() == 0;
            // Msg is always made into an array; an error string such as "x" becomes ["x"], which
            // ErrorMsg reads from index 0.
            pack.Msg = ToArray(json.ContainsKey("Msg") ? json["Msg"] : null);
            if (!pack.Success)
            {
                string error = pack.Msg.Count > 0 ? pack.Msg[0].ToString() : string.Empty;
                if (pack.Msg.Count > 0 && pack.Msg[0].Type == JType.String)
                    error = pack.Msg[0].AsString();
                Debug.LogWarning("[WsClient] " + pack.M + "." + pack.A + " failed: " + error);
                // Starts at index, which after the removal is the first pack added after the
                // failed one, so only markers queued later are marked failed.
                for (int i = index; i < packs.Count; i++)
                {
                    if (packs[i].IsBatch)
                        packs[i].Success = false;
                }
                if (OnShowTip != null)
                    OnShowTip(error);
            }
            InvokePack(pack);
        }

        private static JArray ToArray(JToken token)
        {
            if (token != null && token.Type == JType.Array)
                return token.AsArray();
            var array = new JArray();
            if (token != null)
                array.Add(token);
            return array;
        }

        private void InvokePack(PackItem pack)
        {
            // 批量回调不是服务器的包
            PackItem.NowInvokingPack = pack.IsBatch ? null : pack;
            try
            {
                if (pack.CallBack != null)
                    pack.CallBack(pack);
                if (pack.OnDone != null)
                    pack.OnDone(pack.Success);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                PackItem.NowInvokingPack = null;
            }
        }

        private void UpdateWaiting()
        {
            // The overlay counts both sent and unsent real packs, but not those with
            // NotShowWaiting or NotAutoSend; the events fire only on a change.
            bool need = IsShowWating && packs.Exists(el => !el.IsBatch && !el.NotShowWaiting && !el.NotAutoSend);
            if (need == waitingShown)
                return;
            waitingShown = need;
            if (need)
            {
                if (OnShowWaiting != null)
                    OnShowWaiting();
            }
            else
            {
                if (OnCloseWaiting != null)
                    OnCloseWaiting();
            }
        }
    }
}
