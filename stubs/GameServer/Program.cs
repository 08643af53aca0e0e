// Stand-in for the game's servers, on 127.0.0.1 (port from --urls).
using Microsoft.AspNetCore.Builder;
var app = WebApplication.CreateBuilder(args).Build();
app.Run();
