// Stand-in for the game's servers: the game server's actions, answering from and changing the state.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        public static Dictionary<string, Func<Session, JsonArray, JsonArray>> Create(ServerState state)
        {
            var map = new Dictionary<string, Func<Session, JsonArray, JsonArray>>();

            // P = [serverUUID, userID, token, version, access, ptype]; Msg = [login JSON]
            map["System.Login"] = (s, p) =>
            {
                Bind(state, s, p);
                var player = s.Player;
                var today = player["Today"]?.AsObject();
                if (today == null)
                    player["Today"] = today = new JsonObject();
                today["LoginTime"] = ServerState.Now;
                return new JsonArray(player.DeepClone());
            };
            // P = [serverUUID, userID, token]
            map["System.ReConnect"] = (s, p) =>
            {
                Bind(state, s, p);
                return new JsonArray();
            };
            map["System.TimeStamp"] = (s, p) => new JsonArray(ServerState.Now);
            map["System.SetScriptValue"] = (s, p) =>
            {
                Obj(Me(s), "ScriptValue")[p[0].ToString()] = p[1]?.DeepClone();
                return new JsonArray();
            };

            // P = [name]; Msg = [gem]
            map["Player.ChangeName"] = (s, p) =>
            {
                var info = Me(s)["Player"];
                string name = p[0]?.ToString();
                if (string.IsNullOrEmpty(name))
                    throw new ActionError("名字不能为空");
                var bag = Obj(s.Player, "Bag");
                string gemID = state.Config["GemItemID"].ToString();
                int gem = (int?)bag[gemID] ?? 0;
                if (!string.IsNullOrEmpty(info["Nickname"]?.ToString()))
                {
                    int cost = (int)state.Config["RenameGemCost"];
                    if (gem < cost)
                        throw new ActionError("钻石不足");
                    gem -= cost;
                    bag[gemID] = gem;
                }
                info["Nickname"] = name;
                return new JsonArray(gem);
            };
            // P = [avatarID]
            map["Player.ChangeAvatar"] = (s, p) =>
            {
                Me(s)["Player"]["AvatarID"] = (int)p[0];
                return new JsonArray();
            };

            // P = [version, year, month]; Msg = [] unchanged, [null] none, [list]
            map["SignIn.GetData"] = (s, p) =>
            {
                Me(s);
                var list = state.Root["SignIn"]?.DeepClone().AsObject();
                if (list == null)
                    return new JsonArray((JsonNode)null);
                var now = DateTime.Now;
                list["Year"] = now.Year;
                list["Month"] = now.Month;
                if ((int)p[0] == (int)list["Version"] && (int)p[1] == now.Year && (int)p[2] == now.Month)
                    return new JsonArray();
                return new JsonArray(list);
            };
            // Msg = [month, signInCount, normalSigned, vipSigned]
            map["SignIn.RefreshSignIn"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                return new JsonArray(DateTime.Now.Month, (int?)Obj(player, "SignIn")["Count"] ?? 0,
                    (bool?)today["SignIn_Normal"] ?? false, (bool?)today["SignIn_VIP"] ?? false);
            };

            // P = [shopID]; Msg = [lastRefreshTime]
            map["Shop.GetLastRefreshTime"] = (s, p) =>
                new JsonArray((long?)Obj(Me(s), "ShopRefresh")[p[0].ToString()] ?? 0L);

            // Msg = [hasNewMail]
            map["Mail.CheckNewMail"] = (s, p) =>
            {
                bool hasNew = false;
                foreach (var mail in Arr(Me(s), "Mail"))
                    hasNew |= !((bool?)mail["IsRead"] ?? false);
                return new JsonArray(hasNew);
            };

            // Msg = [hasNewRequest]
            map["Guild.IsNewRequest"] = (s, p) => new JsonArray((bool?)Me(s)["GuildNewRequest"] ?? false);
            // Msg = [{bossID: time}, nextCanOpenTime, currentBossID or null, closeTime]
            map["GuildBoss.GetBossState"] = (s, p) =>
            {
                var boss = Obj(Me(s), "GuildBoss");
                return new JsonArray(Obj(boss, "History").DeepClone(), (long?)boss["NextCanOpenTime"] ?? 0L,
                    boss["BossID"]?.DeepClone(), (long?)boss["CloseTime"] ?? 0L);
            };

            // Msg = [[mercenary, ...]]
            map["Mercenary.GetState"] = (s, p) => new JsonArray(Arr(Me(s), "Mercenary").DeepClone());

            // P = [[[id, version(, true)], ...]]; Msg = [{id: activity or null}, {id: task state}]
            map["Activity.QueryActivity"] = (s, p) =>
                new JsonArray(SyncList(state.Root["Activities"]?.AsArray(), p[0]?.AsArray()), Obj(Me(s), "ActivityTasks").DeepClone());
            // P = [activityID, key, value]
            map["Activity.SetTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Me(s), "ActivityTasks"), p[0].ToString()), "Stat"), p[1].ToString(), p[2]);
            map["Activity.SetDailyTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Obj(Me(s), "Today"), "Activity"), p[0].ToString()), "Stat"), p[1].ToString(), p[2]);

            // P = [] or [id, version]; Msg = [] unchanged, [null] none, [info]
            map["Mall.InitLimitHero"] = (s, p) =>
            {
                Me(s);
                var info = state.Root["LimitHero"];
                if (info == null)
                    return new JsonArray((JsonNode)null);
                if (p.Count >= 2 && (int)p[0] == (int)info["ID"] && (int)p[1] == (int)info["Version"])
                    return new JsonArray();
                return new JsonArray(info.DeepClone());
            };

            // P = [[] or [id, version(, true)]]; Msg = [carnival or {} if unchanged, {Stat, Reward}, exists]
            map["Carnival.GetCarnival"] = (s, p) =>
            {
                var player = Me(s);
                var carnival = state.Root["Carnival"];
                if (carnival == null)
                    return new JsonArray(new JsonObject(), new JsonObject(), false);
                var known = p[0]?.AsArray();
                bool same = known != null && known.Count == 2 && (int)known[0] == (int)carnival["ID"] && (int)known[1] == (int)carnival["Version"];
                return new JsonArray(same ? new JsonObject() : carnival.DeepClone(), Obj(player, "CarnivalTasks").DeepClone(), true);
            };
            // P = [carnivalID, day, key, value]
            map["Carnival.SetTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Me(s), "CarnivalTasks"), "Stat"), p[1].ToString()), p[2].ToString(), p[3]);

            // P = [[[id, version], ...]]; Msg = [{id: shop or null}]
            map["ActivityShop.QueryShop"] = (s, p) =>
            {
                Me(s);
                return new JsonArray(SyncList(state.Root["ActivityShops"]?.AsArray(), p[0]?.AsArray()));
            };

            // P = [[[id, version], ...]]; Msg = [{id: package or null}, {id: buy times}]
            map["GiftPackage.GetList"] = (s, p) =>
                new JsonArray(SyncList(state.Root["GiftPackages"]?.AsArray(), p[0]?.AsArray()), Obj(Me(s), "GiftBuyTimes").DeepClone());

            // Msg = [canSync]
            map["Judge.GetState"] = (s, p) => new JsonArray((bool?)Me(s)["JudgeState"] ?? false);
            map["Judge.SyncInfo"] = (s, p) =>
            {
                Me(s)["JudgeState"] = true;
                return new JsonArray();
            };

            AddSocial(map, state);
            return map;
        }

        private static void Bind(ServerState state, Session s, JsonArray p)
        {
            if (p.Count < 3 || state.FindServer(p[0]?.ToString()) == null)
                throw new ActionError("服务器不存在");
            int userID;
            if (!int.TryParse(p[1]?.ToString(), out userID) || !state.CheckToken(userID, p[2]?.ToString()))
                throw new ActionError("登录验证失败，请重新登录", 4);
            s.UserID = userID;
            s.Player = state.Player(userID);
        }

        private static JsonObject Me(Session s)
        {
            if (s.Player == null)
                throw new ActionError("未登录", 4);
            return s.Player;
        }

        private static JsonObject Obj(JsonObject parent, string key)
        {
            var node = parent[key]?.AsObject();
            if (node == null)
                parent[key] = node = new JsonObject();
            return node;
        }

        private static JsonArray Arr(JsonObject parent, string key)
        {
            var node = parent[key]?.AsArray();
            if (node == null)
                parent[key] = node = new JsonArray();
            return node;
        }

        private static JsonArray SetStat(JsonObject stats, string key, JsonNode value)
        {
            stats[key] = value?.DeepClone();
            return new JsonArray();
        }

        /// <summary>
        /// The versioned-list answer: each item ("ID", "Version") the client lacks or has in another
        /// version (or asks for with a third element), and null for each id the server no longer has.
        /// </summary>
        private static JsonObject SyncList(JsonArray items, JsonArray known)
        {
            var versions = new Dictionary<int, int>();
            var full = new HashSet<int>();
            foreach (var idVersion in known ?? new JsonArray())
            {
                versions[(int)idVersion[0]] = (int)idVersion[1];
                if (idVersion.AsArray().Count > 2)
                    full.Add((int)idVersion[0]);
            }
            var result = new JsonObject();
            foreach (var item in items ?? new JsonArray())
            {
                int id = (int)item["ID"];
                int version;
                if (!versions.TryGetValue(id, out version) || version != (int)item["Version"] || full.Contains(id))
                    result[id.ToString()] = item.DeepClone();
                versions.Remove(id);
            }
            foreach (var id in versions.Keys)
                result[id.ToString()] = null;
            return result;
        }
    }
}
