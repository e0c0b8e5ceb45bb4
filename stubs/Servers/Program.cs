// Stand-ins for the trading server and the account server (CId) that the app talks to, plus the proxy lists that
// point it at them.
//
// Usage: dotnet run --project stubs/Servers -- [--listen 0.0.0.0:5034] [--plist-listen 0.0.0.0:443] [--public-host HOST]
//        [--cert-out /tmp/servers-cert.pem] [--seed users.json] [--user LOGIN:PASSWORD[:WITH]] (--help lists every option).
// One secure WebSocket port (5034, fixed in the app's WebSocketSslStream) serves both servers: a client asking for the
// sub-protocol uproxy-hub-v1 gets the account server, any other the trading server. Each binary WebSocket message is one
// ProtoMessage envelope (payloadType, payload, clientMsgId) of Core.Protobuf. The proxy lists answer at /cs/broker/plist
// (trading) and /cid/broker/plist (account) over HTTPS and name --public-host; reports and contact forms are taken at /obdavia/,
// plugin reports at /api/v1/report_webview_plugin. The TLS certificate is made at start,
// self-signed, and written as PEM to --cert-out so a run can trust it. State lives in memory: users and passwords, their
// trading accounts (balance, leverage), symbols whose prices move on a timer, positions, orders, deals, price alerts.
// Default user: demo@example.com (nickname demo), password demo1234, with a demo and a live account.
using System.Net;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Servers;

ServerOptions options;
try { options = ServerOptions.Parse(args); }
catch (Exception ex) when (ex is ArgumentException or FormatException)
{
	Console.Error.WriteLine(ex.Message);
	Console.Error.WriteLine(ServerOptions.Usage);
	return 2;
}
if (options.Help)
{
	Console.WriteLine(ServerOptions.Usage);
	return 0;
}

var seed = World.LoadSeed(options.Seed);
foreach (var (login, password, sharedWith) in options.Users)
	seed.Users.Add(new SeedUser { Email = login.Contains('@') ? login : $"{login}@example.com", Nickname = login, Password = password, Accounts = [new SeedAccount { SharedWith = sharedWith }] });
BrokerSettings.FollowerConfirmation = options.FollowerConfirmation;
if (options.PlistListen != null) WebPages.Base = $"https://{options.PublicHost}:{options.PlistListen.Port}/web";
var world = new World(seed) { TokenFile = options.TokenFile, MinimumAppVersion = options.MinimumAppVersion ?? "" };
if (options.Closed is var (closedSymbol, closedFor))
	world.Market.Find(closedSymbol).Closed = (World.Now, World.Now + closedFor * 1000L);
world.LoadTokens();
world.KeepCharts();
world.Copy.LoadKept();
var certificate = SelfSignedCertificate.Create(options.CertNames, options.CertOut);

var builder = WebApplication.CreateSlimBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(kestrel =>
{
	void Listen(IPEndPoint endPoint) => kestrel.Listen(endPoint, o => { o.Protocols = HttpProtocols.Http1; o.UseHttps(certificate); });
	Listen(options.Listen);
	if (options.TradingListen != null) Listen(options.TradingListen);
	if (options.PlistListen != null) Listen(options.PlistListen);
});
var app = builder.Build();
app.UseWebSockets();
app.MapGet("/cs/broker/plist", (HttpContext c) => Results.Text(ProxyLists.Json(options.PublicHost, "Trading stand-in", c.Connection.RemoteIpAddress), "application/json"));
app.MapGet("/cid/broker/plist", (HttpContext c) => Results.Text(ProxyLists.Json(options.PublicHost, "CId stand-in", c.Connection.RemoteIpAddress), "application/json"));
WebPages.Map(app, seed.Algos);
app.MapGet("/public_settings_mobile_broker.json", () => Results.Text(BrokerSettings.Json, "application/json"));
AccountPages.Map(app, world);
var started = DateTimeOffset.UtcNow;
// The maintenance period the app reads once (Unix seconds, as 012's MaintenancePeriodInfo); {} when none is announced.
app.MapGet("/broker-maintenance.json", () => Results.Json(options.Maintenance is var (start, length)
	? new { maintenanceStart = started.AddSeconds(start).ToUnixTimeSeconds(), maintenanceEnd = started.AddSeconds(start + length).ToUnixTimeSeconds() }
	: new { }));
// The report service (ObdaViaUrl): a report or contact form is printed, its fields one a line (long ones cut).
app.MapPost("/obdavia/{**kind}", async (HttpContext c) =>
{
	foreach (var field in (await c.Request.ReadFormAsync()).Where(f => f.Key != "log"))
		Console.WriteLine($"[report {c.Request.RouteValues["kind"]}] {field.Key}: {field.Value.ToString()[..Math.Min(200, field.Value.ToString().Length)]}");
	return Results.Text("OK");
});
// The plugin report service (WebViewPluginReportSendUrl): a signed-in user's report of a web plugin is kept (Social.Reports) and printed.
app.MapPost("/api/v1/report_webview_plugin", async (HttpContext c) =>
{
	var form = await c.Request.ReadFormAsync();
	lock (world.Gate)
	{
		if (!world.UserTokens.TryGetValue(form["AuthToken"].ToString(), out var user)) return Results.Unauthorized();
		if (!long.TryParse(form["PluginId"], out var pluginId) || world.Social.Report(user, pluginId, form["Reason"]) is not { } count) return Results.NotFound();
		Console.WriteLine($"[plugin report] plugin {pluginId} by {user.Email}: {form["Reason"]} (that plugin's report {count})");
		return Results.Text("OK");
	}
});
app.Use(async (context, next) =>
{
	if (!context.WebSockets.IsWebSocketRequest)
	{
		await next(context);
		return;
	}
	var protocols = context.WebSockets.WebSocketRequestedProtocols;
	var protocol = protocols.FirstOrDefault();
	var isTradingPort = options.TradingListen != null && context.Connection.LocalPort == options.TradingListen.Port;
	var account = !isTradingPort && protocols.Contains(AccountSession.Protocol);
	using var socket = await context.WebSockets.AcceptWebSocketAsync(account ? AccountSession.Protocol : protocol);
	var name = $"{(account ? "account" : "trading")} {context.Connection.RemoteIpAddress}:{context.Connection.RemotePort}";
	var channel = new ProtoChannel(socket, name);
	Console.WriteLine($"[{name}] connected");
	var heartbeat = TimeSpan.FromSeconds(options.HeartbeatSeconds);
	if (account)
	{
		var session = new AccountSession(world, channel);
		world.Attach(session);
		try { await channel.RunAsync(session.Handle, heartbeat, context.RequestAborted); }
		finally { world.Detach(session); }
	}
	else
	{
		var session = new TradingSession(world, channel);
		world.Attach(session);
		try { await channel.RunAsync(session.Handle, heartbeat, context.RequestAborted); }
		finally { world.Detach(session); }
	}
	Console.WriteLine($"[{name}] closed");
});

_ = world.RunPricesAsync(TimeSpan.FromMilliseconds(options.TickMs), app.Lifetime.ApplicationStopping);
if (options.StopStrategy is var (stoppedName, stopIn))
	_ = Task.Delay(TimeSpan.FromSeconds(stopIn)).ContinueWith(_ => { lock (world.Gate) world.Copy.StopStrategy(stoppedName); });
if (options.CloseOnly is var (closeOnlyLogin, closeOnlyIn))
	_ = Task.Delay(TimeSpan.FromSeconds(closeOnlyIn)).ContinueWith(_ => { lock (world.Gate) world.MakeCloseOnly(long.Parse(closeOnlyLogin)); });
if (options.MarkFavorite is var (favoriteName, markIn))
	_ = Task.Delay(TimeSpan.FromSeconds(markIn)).ContinueWith(_ => { lock (world.Gate) world.Copy.MarkFavorite(favoriteName); });
try { await app.StartAsync(); }
catch (IOException ex)
{
	Console.Error.WriteLine($"Cannot listen: {ex.Message} (a port below 1024 needs root or CAP_NET_BIND_SERVICE; see --plist-listen)");
	return 1;
}
Console.WriteLine($"Servers: WebSocket wss://{options.Listen} (account: sub-protocol {AccountSession.Protocol}; trading: any other)" +
                  (options.TradingListen != null ? $", trading wss://{options.TradingListen}" : ""));
if (options.PlistListen != null) Console.WriteLine($"Proxy lists: https://{options.PlistListen}/cs/broker/plist and /cid/broker/plist announce {options.PublicHost}");
Console.WriteLine($"Certificate (PEM): {Path.GetFullPath(options.CertOut)}");
lock (world.Gate)
	foreach (var user in world.Users)
		Console.WriteLine($"User {user.Email} / {user.Nickname}, password {user.Password}: accounts " +
		                  string.Join(", ", user.Accounts.Select(a => $"{a.CtidTraderAccountId} (login {a.Login}, {a.Environment}, {a.ToMoney(a.Balance):0.00} {a.DepositAsset.Name}, 1:{a.Leverage})")));
Console.WriteLine($"Symbols: {string.Join(", ", world.Market.Symbols.Select(s => $"{s.Id} {s.Name}"))}");
await app.WaitForShutdownAsync();
return 0;
