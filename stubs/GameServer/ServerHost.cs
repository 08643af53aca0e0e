// Stand-in for the game's servers: starts them on a loopback URL, in-process (tests) or from Program.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class ServerHost
    {
        /// <summary>
        /// Starts the servers on <paramref name="url"/> (e.g. "http://127.0.0.1:0" for a free port)
        /// with the state seeded from <paramref name="seedPath"/> (default: seed.json beside the program).
        /// </summary>
        public static ServerHandle Start(string url, string seedPath = null)
        {
            var state = new ServerState(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            GameSocket game;
            var app = Run(url, state, out game);
            var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>();
            return new ServerHandle(app, state, game, addresses.Addresses.First());
        }

        internal static WebApplication Run(string url, ServerState state, out GameSocket game)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            game = new GameSocket(state);
            app.UseWebSockets();
            AccountServer.Map(app, state);
            app.Map("/ws", game.Accept);
            app.Start();
            return app;
        }
    }

    public class ServerHandle
    {
        private WebApplication app;
        private GameSocket game;

        /// <summary>The bound address, e.g. "http://127.0.0.1:54321".</summary>
        public readonly string Url;
        public readonly ServerState State;

        internal ServerHandle(WebApplication app, ServerState state, GameSocket game, string url)
        {
            this.app = app;
            this.State = state;
            this.game = game;
            this.Url = url;
        }

        /// <summary>Pushes the RPC <paramref name="name"/> ("Module.Name") to every session of the user.</summary>
        public void Push(int userID, string name, JsonArray args)
        {
            game.Push(userID, name, args);
        }

        /// <summary>Drops every client's connection, as a network loss does (the clients connect again).</summary>
        public void DropConnections()
        {
            game.CloseAll();
        }

        private bool stopped;

        /// <summary>Closes the server (once; a second call does nothing).</summary>
        public void Stop()
        {
            if (stopped)
                return;
            stopped = true;
            game.CloseAll();
            app.StopAsync().Wait();
            ((IDisposable)app).Dispose();
        }

        /// <summary>Brings a stopped server back on the same address with the state it had, as a server that was down comes back.</summary>
        public void Restart()
        {
            if (!stopped)
                return;
            app = ServerHost.Run(Url, State, out game);
            stopped = false;
        }

        internal void WaitForShutdown()
        {
            app.WaitForShutdown();
        }
    }
}
