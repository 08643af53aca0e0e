// Stand-in for the game's servers: the guild actions (list, search, join, create, members, notice, settings, salary, event log, take over, leave, dismiss).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private const int GuildMaster = 4, GuildElder = 2, GuildMember = 1;
        private const int JoinEveryOne = 0, JoinNeedAccept = 1;

        // "Guilds": {id: {ID, Name, Notice, Level, Exp, Prestige, IconID, JoinPolicy, RequireLevel, Members {playerID: duty},
        // Requests {playerID: time}}}; a member's "Player" holds Guild {ID, Name}.
        private static void AddGuild(Dictionary<string, Func<Session, JsonArray, JsonArray>> map, ServerState state)
        {
            // Msg = [my guild with Members, or null; new join requests?]
            map["Guild.GetMyGuildInfo"] = (s, p) =>
            {
                var guild = MyGuild(state, s);
                if (guild == null)
                    return new JsonArray(null, false);
                bool requests = GuildDuty(guild, s) >= GuildElder && Obj(guild, "Requests").Count > 0;
                return new JsonArray(GuildFull(state, guild, s), requests);
            };
            // Msg = [[guild, ...]]
            map["Guild.FindGuildList"] = (s, p) =>
            {
                var list = new JsonArray();
                foreach (var kv in Obj(state.Root, "Guilds"))
                    list.Add(GuildSummary(kv.Value.AsObject(), s));
                return new JsonArray(list);
            };
            // P = [guild ID or name]; Msg = [[guild, ...]]
            map["Guild.FindGuild"] = (s, p) =>
            {
                string key = p[0]?.ToString() ?? string.Empty;
                var list = new JsonArray();
                foreach (var kv in Obj(state.Root, "Guilds"))
                {
                    if (kv.Key == key || kv.Value["Name"].ToString().Contains(key))
                        list.Add(GuildSummary(kv.Value.AsObject(), s));
                }
                return new JsonArray(list);
            };
            // P = [guildID]; Msg = [joined now (open guild) or else requested]
            map["Guild.RequestJoinGuild"] = (s, p) =>
            {
                if (MyGuild(state, s) != null)
                    throw new ActionError("你已经在公会中");
                var guild = Obj(state.Root, "Guilds")[p[0]?.ToString() ?? string.Empty]?.AsObject();
                if (guild == null)
                    throw new ActionError("公会不存在");
                if ((int)Me(s)["Player"]["Level"] < ((int?)guild["RequireLevel"] ?? 0))
                    throw new ActionError("团队等级不足");
                int policy = (int?)guild["JoinPolicy"] ?? JoinEveryOne;
                if (policy == JoinEveryOne)
                {
                    JoinGuild(state, guild, s.UserID.ToString(), GuildMember);
                    AddGuildLog(guild, 4, s);
                    return new JsonArray(true);
                }
                if (policy != JoinNeedAccept)
                    throw new ActionError("该公会不可加入");
                Obj(guild, "Requests")[s.UserID.ToString()] = ServerState.Now;
                return new JsonArray(false);
            };
            // P = [name, iconID, notice]; Msg = [gem, guildID]
            map["Guild.CreateGuild"] = (s, p) =>
            {
                if (MyGuild(state, s) != null)
                    throw new ActionError("你已经在公会中");
                if ((int)Me(s)["Player"]["Level"] < int.Parse(state.Misc("Guild.CreateRequireLevel")))
                    throw new ActionError("团队等级不足");
                string name = p[0]?.ToString();
                if (string.IsNullOrEmpty(name))
                    throw new ActionError("请输入公会名称");
                var guilds = Obj(state.Root, "Guilds");
                foreach (var kv in guilds)
                {
                    if (kv.Value["Name"].ToString() == name)
                        throw new ActionError("公会名称已存在");
                }
                var bag = Obj(Me(s), "Bag");
                string gemID = FindItemByType(state, ItemTypeGem);
                int gem = ((int?)bag[gemID] ?? 0) - int.Parse(state.Misc("Guild.CreateGemCost"));
                if (gem < 0)
                    throw new ActionError("钻石不足");
                bag[gemID] = gem;
                int id = 1001;
                while (guilds[id.ToString()] != null)
                    id++;
                var guild = new JsonObject
                {
                    ["ID"] = id.ToString(), ["Name"] = name, ["Notice"] = p[2]?.ToString() ?? string.Empty,
                    ["Level"] = 1, ["Exp"] = 0, ["Prestige"] = 0, ["IconID"] = (int)p[1],
                    ["JoinPolicy"] = JoinEveryOne, ["RequireLevel"] = 0,
                    ["Members"] = new JsonObject(), ["Requests"] = new JsonObject()
                };
                guilds[id.ToString()] = guild;
                JoinGuild(state, guild, s.UserID.ToString(), GuildMaster);
                AddGuildLog(guild, 1, s);
                return new JsonArray(gem, id.ToString());
            };
            // P = [notice]
            map["Guild.ChangeNotice"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (GuildDuty(guild, s) < GuildElder)
                    throw new ActionError("此操作需要更高权限");
                guild["Notice"] = p[0]?.ToString() ?? string.Empty;
                AddGuildLog(guild, 2, s);
                return new JsonArray();
            };
            map["Guild.LeaveGuild"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (GuildDuty(guild, s) == GuildMaster)
                    throw new ActionError("职位太高");
                LeaveGuild(state, guild, s.UserID.ToString());
                AddGuildLog(guild, 7, s);
                return new JsonArray();
            };
            map["Guild.DismissGuild"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (GuildDuty(guild, s) != GuildMaster)
                    throw new ActionError("此操作需要更高权限");
                if (Obj(guild, "Members").Count > 1)
                    throw new ActionError("公会还有其他成员，不能解散哦");
                LeaveGuild(state, guild, s.UserID.ToString());
                Obj(state.Root, "Guilds").Remove(guild["ID"].ToString());
                return new JsonArray();
            };
            // P = [index 1..]; Msg = [today's donations, cost currency amount now, [[itemID, amount now] or
            // [guild prestige item, guild exp, guild level], ...]]: the donation of the guild level's row (GuildLevel
            // Currency<index>_*, PrayReward1_ID/PrayReward1<index>_Amount, PrayReward2_*); the guild rises by the rows' Exp
            map["Guild.GuildDonate"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var today = Obj(Me(s), "Today");
                int times = (int?)today["GuildDonateTime"] ?? 0;
                if (times >= int.Parse(state.Misc("Guild.DonateTime")))
                    throw new ActionError("公会捐赠已达上限");
                var row = state.Row("GuildLevel", "Level", guild["Level"]);
                string index = p[0].ToString();
                if (row?["Currency" + index + "_ID"] == null)
                    throw new ActionError("捐赠不存在");
                var bag = Obj(Me(s), "Bag");
                string costID = row["Currency" + index + "_ID"].ToString();
                int left = ((int?)bag[costID] ?? 0) - (int)row["Currency" + index + "_Amount"];
                if (left < 0)
                    throw new ActionError("数量不足");
                bag[costID] = left;
                today["GuildDonateTime"] = ++times;
                var items = new JsonArray();
                var changed = new JsonArray();
                foreach (var item in new[] { new JsonArray((int)row["PrayReward1_ID"], (int)row["PrayReward1" + index + "_Amount"]),
                    new JsonArray((int)row["PrayReward2_ID"], (int)row["PrayReward2" + index + "_Amount"]) })
                {
                    if (item[0].ToString() == FindItemByType(state, ItemTypeRewardGuildExp))
                    {
                        int exp = (int)guild["Exp"] + (int)item[1];
                        guild["Exp"] = exp;
                        guild["Prestige"] = ((int?)guild["Prestige"] ?? 0) + (int)item[1];
                        AddGuildLog(guild, 11, s)["Exp"] = (int)item[1];
                        int level = (int)guild["Level"];
                        while (state.Row("GuildLevel", "Level", level + 1) != null && exp >= (int)state.Row("GuildLevel", "Level", level)["Exp"])
                        {
                            guild["Level"] = ++level;
                            AddGuildLog(guild, 12, s)["Level"] = level;
                        }
                        changed.Add(new JsonArray((int)item[0], exp, level));
                    }
                    else
                        items.Add(item.DeepClone());
                }
                foreach (var item in AddItems(Me(s), items))
                    changed.Add(item.DeepClone());
                return new JsonArray(times, left, changed);
            };
            // Msg = [[guild + Ranking, ...] by level, then exp; my guild's ranking or null]
            map["Guild.GetLeaderBoard"] = (s, p) =>
            {
                var guilds = new List<JsonObject>();
                foreach (var kv in Obj(state.Root, "Guilds"))
                    guilds.Add(kv.Value.AsObject());
                guilds.Sort((a, b) =>
                {
                    int c = ((int)b["Level"]).CompareTo((int)a["Level"]);
                    return c != 0 ? c : ((int)b["Exp"]).CompareTo((int)a["Exp"]);
                });
                var mine = MyGuild(state, s);
                var list = new JsonArray();
                JsonNode myRanking = null;
                for (int i = 0; i < guilds.Count; i++)
                {
                    var info = GuildSummary(guilds[i], s);
                    info["Ranking"] = i + 1;
                    list.Add(info);
                    if (guilds[i] == mine)
                        myRanking = i + 1;
                }
                return new JsonArray(list, myRanking);
            };
            // Msg = [[card + Time, ...]] of the players asking to join (Elder or above)
            map["Guild.GetRequestJoinList"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (GuildDuty(guild, s) < GuildElder)
                    throw new ActionError("此操作需要更高权限");
                var list = new JsonArray();
                foreach (var kv in Obj(guild, "Requests"))
                {
                    var card = Card(state, kv.Key);
                    card["Time"] = kv.Value.DeepClone();
                    list.Add(card);
                }
                return new JsonArray(list);
            };
            // P = [playerID]; Msg = [the new member (card + Duty)]; the player is told (Guild.OnAccept)
            map["Guild.AcceptJoin"] = (s, p) =>
            {
                var guild = RequestOf(state, s, p[0]?.ToString());
                string id = p[0].ToString();
                if (Other(state, id)["Player"]["Guild"] != null)
                {
                    Obj(guild, "Requests").Remove(id);
                    throw new ActionError("对方已加入其他公会");
                }
                JoinGuild(state, guild, id, GuildMember);
                AddGuildLog(guild, 5, s, state, id);
                var card = Card(state, id);
                card["Duty"] = GuildMember;
                var master = Obj(guild, "Members").FirstOrDefault(kv => (int)kv.Value == GuildMaster).Key;
                state.Push(int.Parse(id), "Guild.OnAccept", new JsonArray(guild["ID"].ToString(), guild["Name"].ToString(),
                    master == null ? string.Empty : Other(state, master)["Player"]["Nickname"].ToString()));
                return new JsonArray(card);
            };
            // P = [playerID]; the player is told (Guild.OnRefuse [reason, guildID, guildName])
            map["Guild.RefuceJoin"] = (s, p) =>
            {
                var guild = RequestOf(state, s, p[0]?.ToString());
                Obj(guild, "Requests").Remove(p[0].ToString());
                state.Push(int.Parse(p[0].ToString()), "Guild.OnRefuse", new JsonArray(0, guild["ID"].ToString(), guild["Name"].ToString()));
                return new JsonArray();
            };
            // P = [playerID, duty]: only to a duty below mine, for a member below me; the member is told (Guild.OnDutyChange)
            map["Guild.ChangeDuty"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                string id = p[0]?.ToString();
                int mine = GuildDuty(guild, s), old = MemberDuty(guild, id), duty = (int)p[1];
                if (duty < GuildMember || duty >= mine || old >= mine)
                    throw new ActionError("此操作需要更高权限");
                Obj(guild, "Members")[id] = duty;
                AddGuildLog(guild, 6, s, state, id)["Duty"] = duty;
                state.Push(int.Parse(id), "Guild.OnDutyChange", new JsonArray(id, Other(state, id)["Player"]["Nickname"].ToString(),
                    old, duty, Me(s)["Player"]["Nickname"]?.ToString() ?? string.Empty));
                return new JsonArray();
            };
            // P = [playerID]: the master hands over and becomes an elder; the new master is told (Guild.OnMasterChange)
            map["Guild.ChangeMaster"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                string id = p[0]?.ToString();
                if (GuildDuty(guild, s) != GuildMaster || MemberDuty(guild, id) == 0 || id == s.UserID.ToString())
                    throw new ActionError("此操作需要更高权限");
                Obj(guild, "Members")[id] = GuildMaster;
                Obj(guild, "Members")[s.UserID.ToString()] = GuildElder;
                AddGuildLog(guild, 9, s, state, id);
                state.Push(int.Parse(id), "Guild.OnMasterChange", new JsonArray(id, Other(state, id)["Player"]["Nickname"].ToString(),
                    s.UserID.ToString(), Me(s)["Player"]["Nickname"]?.ToString() ?? string.Empty));
                return new JsonArray();
            };
            // P = [playerID]: a member below me leaves the guild; they are told (Guild.OnKickout)
            map["Guild.KickoutMember"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                string id = p[0]?.ToString();
                int duty = MemberDuty(guild, id);
                if (duty == 0)
                    throw new ActionError("该玩家不是公会成员");
                if (duty >= GuildDuty(guild, s))
                    throw new ActionError("此操作需要更高权限");
                LeaveGuild(state, guild, id);
                AddGuildLog(guild, 8, s, state, id);
                state.Push(int.Parse(id), "Guild.OnKickout", new JsonArray(Me(s)["Player"]["Nickname"]?.ToString() ?? string.Empty));
                return new JsonArray();
            };
            // Msg = [new join requests?]
            map["Guild.IsNewRequest"] = (s, p) =>
            {
                var guild = MyGuild(state, s);
                return new JsonArray(guild != null && GuildDuty(guild, s) >= GuildElder && Obj(guild, "Requests").Count > 0);
            };
            // Msg = [[[itemID, bagAmount], ...]]: today's salary of the guild's level (GuildLevel Reward_ID_*/Reward_Amount_*)
            map["Guild.GetDailyReward"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var today = Obj(Me(s), "Today");
                if ((bool?)today["GetGuildReward"] ?? false)
                    throw new ActionError("今日已领取俸禄");
                today["GetGuildReward"] = true;
                AddGuildLog(guild, 10, s);
                var row = state.Row("GuildLevel", "Level", guild["Level"]);
                var salary = new JsonArray();
                for (int i = 1; i <= 3; i++)
                {
                    if (row["Reward_ID_" + i] != null)
                        salary.Add(new JsonArray((int)row["Reward_ID_" + i], (int)row["Reward_Amount_" + i]));
                }
                return new JsonArray(AddItems(Me(s), salary));
            };
            // Msg = [[{Type, Time, Executor, Player, Duty, Exp, Level}, ...]] the guild's events, newest first
            map["Guild.GetEventLog"] = (s, p) =>
            {
                var logs = new JsonArray();
                foreach (var log in Arr(MyGuildOrError(state, s), "Logs").Reverse())
                    logs.Add(log.DeepClone());
                return new JsonArray(logs);
            };
            // P = [iconID, joinPolicy, requireLevel]: an elder or above sets the guild's icon and join condition
            map["Guild.ChangeSetting"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (GuildDuty(guild, s) < GuildElder)
                    throw new ActionError("此操作需要更高权限");
                guild["IconID"] = (int)p[0];
                guild["JoinPolicy"] = (int)p[1];
                guild["RequireLevel"] = (int)p[2];
                AddGuildLog(guild, 3, s);
                return new JsonArray();
            };
            // Msg = [gem left]: a member takes the place of a master who has not logged in for Misc Guild.NotOnline days,
            // for Misc Guild.ApplyMasterCost gems; the master becomes a member
            map["Guild.GuildApplyMaster"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                string master = null;
                foreach (var kv in Obj(guild, "Members"))
                {
                    if ((int)kv.Value == GuildMaster)
                        master = kv.Key;
                }
                if (master == s.UserID.ToString())
                    throw new ActionError("您已经是会长了");
                if (master != null && ((long?)Other(state, master)["Today"]?["LoginTime"] ?? 0) > ServerState.Now - int.Parse(state.Misc("Guild.NotOnline")) * 86400L)
                    throw new ActionError("会长仍在活跃");
                var bag = Obj(Me(s), "Bag");
                string gemID = FindItemByType(state, ItemTypeGem);
                int gem = ((int?)bag[gemID] ?? 0) - int.Parse(state.Misc("Guild.ApplyMasterCost"));
                if (gem < 0)
                    throw new ActionError("钻石不足");
                bag[gemID] = gem;
                Obj(guild, "Members")[s.UserID.ToString()] = GuildMaster;
                if (master != null)
                {
                    Obj(guild, "Members")[master] = GuildMember;
                    AddGuildLog(guild, 13, s, state, master);
                }
                return new JsonArray(gem);
            };
            // Msg = [chapter or -1 when the guild campaign is not open, ...]
            map["GuildCampaign.GetProgress"] = (s, p) =>
                MyGuildOrError(state, s)["Campaign"]?.DeepClone().AsArray() ?? new JsonArray(-1);
        }

        private static JsonObject MyGuild(ServerState state, Session s)
        {
            string id = Me(s)["Player"]["Guild"]?["ID"]?.ToString();
            return id == null ? null : Obj(state.Root, "Guilds")[id]?.AsObject();
        }

        private static JsonObject MyGuildOrError(ServerState state, Session s)
        {
            var guild = MyGuild(state, s);
            if (guild == null)
                throw new ActionError("你当前不在公会中");
            return guild;
        }

        private static JsonObject RequestOf(ServerState state, Session s, string playerID)
        {
            var guild = MyGuildOrError(state, s);
            if (GuildDuty(guild, s) < GuildElder)
                throw new ActionError("此操作需要更高权限");
            if (playerID == null || Obj(guild, "Requests")[playerID] == null)
                throw new ActionError("请求已处理");
            return guild;
        }

        private static int MemberDuty(JsonObject guild, string playerID)
        {
            return playerID == null ? 0 : (int?)Obj(guild, "Members")[playerID] ?? 0;
        }

        private static int GuildDuty(JsonObject guild, Session s)
        {
            return (int?)Obj(guild, "Members")[s.UserID.ToString()] ?? 0;
        }

        /// <summary>
        /// A join (by the open policy, an accepted request or the creation), refused when the guild has the MemberLimit of its
        /// GuildLevel row.
        /// </summary>
        private static void JoinGuild(ServerState state, JsonObject guild, string playerID, int duty)
        {
            if (Obj(guild, "Members").Count >= (int)state.Row("GuildLevel", "Level", guild["Level"])["MemberLimit"])
                throw new ActionError("公会人数已满");
            Obj(guild, "Members")[playerID] = duty;
            Obj(guild, "Requests").Remove(playerID);
            Other(state, playerID)["Player"]["Guild"] = new JsonObject { ["ID"] = guild["ID"].ToString(), ["Name"] = guild["Name"].ToString() };
        }

        private static void LeaveGuild(ServerState state, JsonObject guild, string playerID)
        {
            Obj(guild, "Members").Remove(playerID);
            Other(state, playerID)["Player"].AsObject().Remove("Guild");
        }

        private static JsonObject GuildSummary(JsonObject guild, Session s)
        {
            var info = guild.DeepClone().AsObject();
            info.Remove("Members");
            info.Remove("Requests");
            info.Remove("Campaign");
            info.Remove("Logs");
            info["CurrentMembers"] = Obj(guild, "Members").Count;
            info["Apply"] = Obj(guild, "Requests")[s.UserID.ToString()] != null;
            return info;
        }

        private static JsonObject GuildFull(ServerState state, JsonObject guild, Session s)
        {
            var info = GuildSummary(guild, s);
            var members = new JsonObject();
            foreach (var kv in Obj(guild, "Members"))
            {
                var card = Card(state, kv.Key);
                card["Duty"] = (int)kv.Value;
                members[kv.Key] = card;
            }
            info["Members"] = members;
            return info;
        }
        /// <summary>
        /// A guild event (GuildLogType) done by the session's player, to the player of that ID if one is given; the log.
        /// </summary>
        private static JsonObject AddGuildLog(JsonObject guild, int type, Session s, ServerState state = null, string playerID = null)
        {
            var log = new JsonObject
            {
                ["Type"] = type, ["Time"] = ServerState.Now, ["Executor"] = Me(s)["Player"]["Nickname"]?.ToString() ?? string.Empty
            };
            if (playerID != null)
                log["Player"] = Other(state, playerID)["Player"]["Nickname"]?.ToString();
            Arr(guild, "Logs").Add(log);
            return log;
        }
    }
}
