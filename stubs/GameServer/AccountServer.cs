// Stand-in for the game's servers: account, update check and patch files, notices and server list over HTTP.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class AccountServer
    {
        public static void Map(WebApplication app, ServerState state)
        {
            MapForm(app, "/login", state, form =>
            {
                var account = state.FindAccount("username", form["username"]);
                if (account == null || !string.Equals(account["password"]?.ToString(), form["password"], StringComparison.OrdinalIgnoreCase))
                    return Fail("用户名或密码错误");
                return LoginResult(state, account);
            });
            MapForm(app, "/register", state, form =>
            {
                string username = form["username"];
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(form["password"]))
                    return Fail("用户名和密码不能为空");
                if (state.FindAccount("username", username) != null)
                    return Fail("用户名已存在");
                return LoginResult(state, state.AddAccount(username, ServerState.MD5(form["password"]), null, Int(form["cid"]), Int(form["ptype"])));
            });
            MapForm(app, "/quicklogin", state, form =>
            {
                string username = form["username"];
                if (string.IsNullOrEmpty(username))
                    return LoginResult(state, state.AddAccount(null, ServerState.MD5(Guid.NewGuid().ToString()), null, Int(form["cid"]), Int(form["ptype"])));
                var account = state.FindAccount("username", username);
                if (account == null || !string.Equals(account["password"]?.ToString(), form["password"], StringComparison.OrdinalIgnoreCase))
                    return Fail("用户名或密码错误");
                return LoginResult(state, account);
            });
            MapForm(app, "/sdklogin", state, form =>
            {
                string openid = form["args"];
                if (string.IsNullOrEmpty(openid))
                    return Fail("登陆失败");
                var account = state.FindAccount("openid", openid)
                    ?? state.AddAccount(null, ServerState.MD5(Guid.NewGuid().ToString()), openid, Int(form["cid"]), Int(form["ptype"]));
                return LoginResult(state, account);
            });
            MapForm(app, "/device", state, form => new JsonObject { ["errCode"] = 1 });
            // form: VersionCode, PatchVersionCode, User, Platform, Channel, Access; the patches' files under /patch/<Name>
            app.MapPost("/update", (RequestDelegate)(async ctx =>
            {
                IFormCollection form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
                JsonNode reply;
                lock (state.Sync)
                {
                    reply = Update(state, form, "http://" + ctx.Request.Host);
                }
                await Write(ctx, reply);
            }));
            app.MapGet("/patch/{**name}", (RequestDelegate)(ctx =>
            {
                string text = null;
                lock (state.Sync)
                {
                    foreach (var patch in state.Root["Update"]["Patches"].AsArray())
                    {
                        if (patch["Name"].ToString() == (string)ctx.Request.RouteValues["name"])
                            text = patch["Text"].ToString();
                    }
                }
                if (text == null)
                {
                    ctx.Response.StatusCode = 404;
                    return Task.CompletedTask;
                }
                return ctx.Response.WriteAsync(text);
            }));
            // form: access, cid, v, server; answer {"Config": {key: value}, "FuncConfig": {func: bool}}
            MapForm(app, "/funcconfig", state, form => state.Root["FuncConfig"].DeepClone());
            MapForm(app, "/notice", state, form =>
            {
                var known = new Dictionary<int, int>();
                foreach (var idVersion in JsonNode.Parse(string.IsNullOrEmpty(form["data"]) ? "[]" : form["data"].ToString()).AsArray())
                    known[(int)idVersion[0]] = (int)idVersion[1];
                var result = new JsonObject();
                foreach (var notice in state.Notices)
                {
                    int id = (int)notice["id"];
                    int version;
                    if (!known.TryGetValue(id, out version) || version != (int)notice["version"])
                        result[id.ToString()] = notice.DeepClone();
                    known.Remove(id);
                }
                foreach (var id in known.Keys)
                    result[id.ToString()] = null;
                return new JsonObject { ["code"] = 0, ["result"] = result };
            });
            // activity pictures (notice, loading) the activities' URLs name: a blank 1x1 PNG
            app.MapGet("/pic/{name}", (RequestDelegate)(ctx =>
            {
                ctx.Response.ContentType = "image/png";
                byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
                return ctx.Response.Body.WriteAsync(png, 0, png.Length);
            }));
            app.MapMethods("/serverlist", new[] { "GET", "POST" }, (RequestDelegate)(ctx =>
            {
                JsonArray list;
                lock (state.Sync)
                {
                    list = state.Servers.DeepClone().AsArray();
                }
                foreach (var server in list)
                    server["Url"] = "ws://" + ctx.Request.Host + "/ws";
                return Write(ctx, list);
            }));
        }

        private static void MapForm(WebApplication app, string path, ServerState state, Func<IFormCollection, JsonNode> handler)
        {
            app.MapPost(path, (RequestDelegate)(async ctx =>
            {
                IFormCollection form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
                JsonNode reply;
                lock (state.Sync)
                {
                    reply = handler(form);
                }
                await Write(ctx, reply);
            }));
        }

        private static int Int(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        private static Task Write(HttpContext ctx, JsonNode json)
        {
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(json.ToJsonString(ServerState.JsonOptions));
        }

        private static JsonObject Fail(string message)
        {
            return new JsonObject { ["errCode"] = 0, ["errMessage"] = message };
        }

        /// <summary>
        /// The update check's answer from Update = {VersionCode, Url, Info, PatchInfo, Patches: [{Name, Version, Text}], IsInReview}: an older
        /// package goes to the full package (Url); a package of this version gets the patches newer than the one it has, or
        /// none and whether the version is in review (its players log in by quick login).
        /// </summary>
        private static JsonObject Update(ServerState state, IFormCollection form, string host)
        {
            var update = state.Root["Update"];
            int version = Int(form["VersionCode"]);
            if (version < (int)update["VersionCode"])
                return new JsonObject { ["Type"] = "Main", ["Info"] = update["Info"]?.DeepClone(), ["Url"] = update["Url"]?.DeepClone() };
            var patches = new JsonArray();
            long size = 0;
            foreach (var patch in update["Patches"].AsArray())
            {
                if (version > (int)update["VersionCode"] || (int)patch["Version"] <= Int(form["PatchVersionCode"]))
                    continue;
                int bytes = Encoding.UTF8.GetByteCount(patch["Text"].ToString());
                size += bytes;
                patches.Add(new JsonObject { ["Name"] = patch["Name"].ToString(), ["Version"] = (int)patch["Version"], ["Url"] = host + "/patch/" + patch["Name"], ["Size"] = bytes });
            }
            if (patches.Count == 0)
                return new JsonObject { ["Type"] = "None", ["IsInReview"] = (bool?)update["IsInReview"] ?? false };
            return new JsonObject { ["Type"] = "Patch", ["Info"] = update["PatchInfo"]?.DeepClone(), ["Size"] = size / 1024f, ["Patches"] = patches };
        }

        private static JsonObject LoginResult(ServerState state, JsonObject account)
        {
            var result = account.DeepClone().AsObject();
            result["token"] = state.IssueToken((int)account["user_id"]);
            return new JsonObject { ["errCode"] = 1, ["result"] = result };
        }
    }
}
