// Stand-in for the game's servers: the game server's WebSocket endpoint and its dispatch by "M.A".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>
    /// Wire: client → server text frame {"Id":n,"M":"System","A":"Login","P":[...]};
    /// reply {"Id":n,"Code":0,"Msg":[...]} or {"Id":n,"Code":1,"Msg":"error text"};
    /// push {"Id":0,"R":"Module.Name","P":[...]}.
    /// </summary>
    public class GameSocket
    {
        private readonly ServerState state;
        private readonly Dictionary<string, Func<Session, JsonArray, JsonArray>> actions;
        private readonly List<Session> sessions = new List<Session>();

        public GameSocket(ServerState state)
        {
            this.state = state;
            this.actions = GameActions.Create(state);
            state.Push = Push;
        }

        public async Task Accept(HttpContext ctx)
        {
            if (!ctx.WebSockets.IsWebSocketRequest)
            {
                ctx.Response.StatusCode = 400;
                return;
            }
            var session = new Session(await ctx.WebSockets.AcceptWebSocketAsync());
            lock (sessions) sessions.Add(session);
            try
            {
                string text;
                while ((text = await session.Receive()) != null)
                {
                    await session.Send(Dispatch(session, text));
                }
                await session.Socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
            }
            catch (Exception e) when (e is WebSocketException || e is IOException || e is OperationCanceledException)
            {
            }
            finally
            {
                lock (sessions) sessions.Remove(session);
            }
        }

        private JsonObject Dispatch(Session session, string text)
        {
            var request = JsonNode.Parse(text).AsObject();
            var reply = new JsonObject { ["Id"] = request["Id"]?.DeepClone() ?? 0 };
            string name = request["M"] + "." + request["A"];
            var p = request["P"];
            var args = p is JsonArray ? p.DeepClone().AsArray() : p == null ? new JsonArray() : new JsonArray(p.DeepClone());
            Func<Session, JsonArray, JsonArray> action;
            if (!actions.TryGetValue(name, out action))
            {
                reply["Code"] = 1;
                reply["Msg"] = "unknown action " + name;
                return reply;
            }
            try
            {
                reply["Code"] = 0;
                lock (state.Sync)
                {
                    // a request after the day line starts the player's new day
                    if (session.Player != null)
                        GameActions.NewDay(state, session.Player);
                    reply["Msg"] = action(session, args);
                }
            }
            catch (ActionError e)
            {
                reply["Code"] = e.Code;
                reply["Msg"] = e.Message;
            }
            return reply;
        }

        /// <summary>Drops every connection (on stop).</summary>
        public void CloseAll()
        {
            lock (sessions)
            {
                foreach (var session in sessions)
                    session.Socket.Abort();
            }
        }

        public void Push(int userID, string name, JsonArray args)
        {
            var push = new JsonObject { ["Id"] = 0, ["R"] = name, ["P"] = args };
            List<Session> targets;
            lock (sessions) targets = sessions.FindAll(s => s.UserID == userID);
            foreach (var session in targets)
                session.Send(push.DeepClone().AsObject()).Wait();
        }
    }

    public class Session
    {
        public readonly WebSocket Socket;
        public int UserID;
        /// <summary>The ID of the server (zone) the session logged in to.</summary>
        public int ServerID;
        public JsonObject Player;
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        public Session(WebSocket socket)
        {
            Socket = socket;
        }

        /// <summary>Next text message, or null when the client closed.</summary>
        public async Task<string> Receive()
        {
            var buffer = new byte[8192];
            using (var data = new MemoryStream())
            {
                WebSocketReceiveResult result;
                do
                {
                    result = await Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                        return null;
                    data.Write(buffer, 0, result.Count);
                } while (!result.EndOfMessage);
                return Encoding.UTF8.GetString(data.ToArray());
            }
        }

        public async Task Send(JsonObject message)
        {
            var bytes = Encoding.UTF8.GetBytes(message.ToJsonString(ServerState.JsonOptions));
            await sendLock.WaitAsync();
            try
            {
                await Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            finally
            {
                sendLock.Release();
            }
        }
    }

    public class ActionError : Exception
    {
        public readonly int Code;

        public ActionError(string message, int code = 1) : base(message)
        {
            Code = code;
        }
    }
}
