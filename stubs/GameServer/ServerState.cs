// Stand-in for the game's servers: the in-memory state, seeded from seed.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>
    /// All the stand-in knows: accounts, notices, servers, the players' game data and the lists the
    /// game server hands out. Lock <see cref="Sync"/> around reads and changes made from outside.
    /// </summary>
    public partial class ServerState
    {
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public readonly object Sync = new object();
        public readonly JsonObject Root;
        public readonly Dictionary<string, int> Tokens = new Dictionary<string, int>();
        /// <summary>Pushes the RPC ("Module.Name") to every session of a user; set by the game server.</summary>
        public Action<int, string, JsonArray> Push = (userID, name, args) => { };

        public ServerState(string seedPath)
        {
            Root = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
        }

        public JsonObject Config { get { return Root["Config"].AsObject(); } }
        public JsonArray Accounts { get { return Root["Accounts"].AsArray(); } }
        public JsonArray Notices { get { return Root["Notices"].AsArray(); } }
        public JsonArray Servers { get { return Root["Servers"].AsArray(); } }
        public JsonObject Players { get { return Root["Players"].AsObject(); } }

        public JsonObject FindAccount(string key, string value)
        {
            foreach (var node in Accounts)
            {
                if (string.Equals(node[key]?.ToString(), value, StringComparison.Ordinal))
                    return node.AsObject();
            }
            return null;
        }

        public JsonObject AddAccount(string username, string passwordMD5, string openid, int channel, int ptype)
        {
            int userID = 10001;
            foreach (var node in Accounts)
                userID = Math.Max(userID, (int)node["user_id"] + 1);
            // a seeded player has no account: its id is not free
            while (Players[userID.ToString()] != null)
                userID++;
            var account = new JsonObject
            {
                ["user_id"] = userID,
                ["username"] = username ?? "guest" + userID,
                ["password"] = passwordMD5,
                ["account"] = 0,
                ["openid"] = openid ?? string.Empty,
                ["channel"] = channel,
                ["ptype"] = ptype,
                ["is_test"] = false,
                ["is_gm"] = false,
            };
            Accounts.Add(account);
            return account;
        }

        public string IssueToken(int userID)
        {
            string token = Guid.NewGuid().ToString("N");
            Tokens[token] = userID;
            return token;
        }

        public bool CheckToken(int userID, string token)
        {
            int owner;
            return token != null && Tokens.TryGetValue(token, out owner) && owner == userID;
        }

        public JsonObject FindServer(string uuid)
        {
            foreach (var node in Servers)
            {
                if (node["UUID"]?.ToString() == uuid)
                    return node.AsObject();
            }
            return null;
        }

        /// <summary>The game data of a user (the login JSON's shape), made from "NewPlayer" on first use.</summary>
        public JsonObject Player(int userID)
        {
            string key = userID.ToString();
            var player = Players[key]?.AsObject();
            if (player == null)
            {
                player = Root["NewPlayer"].DeepClone().AsObject();
                player["Player"]["ID"] = key;
                player["Player"]["CreateAt"] = Now;
                Players[key] = player;
            }
            return player;
        }

        /// <summary>How far the stand-in's clock runs from the machine's, in seconds (a test session sets it).</summary>
        public static long ClockShift;

        public static long Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockShift; }
        }

        /// <summary>The stand-in's clock as the machine's local time.</summary>
        public static DateTime LocalNow
        {
            get { return DateTimeOffset.FromUnixTimeSeconds(Now).LocalDateTime; }
        }

        public static string MD5(string text)
        {
            var bytes = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }
    }
}
