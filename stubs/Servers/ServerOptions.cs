// Stand-in servers' command line: listen addresses, the host the proxy lists announce, certificate output, seed data, timers.
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Servers;

public sealed class ServerOptions
{
	public IPEndPoint Listen { get; private set; } = new(IPAddress.Any, 5034);
	public IPEndPoint TradingListen { get; private set; }
	public IPEndPoint PlistListen { get; private set; } = new(IPAddress.Any, 443);
	public string PublicHost { get; private set; }
	public string CertOut { get; private set; } = Path.Combine(Path.GetTempPath(), "servers-cert.pem");
	public List<string> CertNames { get; } = ["localhost", "127.0.0.1", "splist.platform-cloud.example", "plist.platform-cloud.example", "plist.platform.example"];
	public string Seed { get; private set; }
	public string TokenFile { get; private set; }
	public List<(string Login, string Password, string SharedWith)> Users { get; } = [];
	public int TickMs { get; private set; } = 500;
	public int HeartbeatSeconds { get; private set; } = 10;
	public bool Help { get; private set; }
	/// <summary>The announced maintenance: its start and length in seconds from the stand-ins' start, if any.</summary>
	public (int In, int For)? Maintenance { get; private set; }
	/// <summary>A symbol whose market is closed from the stand-ins' start for a number of seconds, if any.</summary>
	public (string Symbol, int For)? Closed { get; private set; }
	public bool FollowerConfirmation { get; private set; }
	/// <summary>The lowest app version that the account server allows, if any.</summary>
	public string MinimumAppVersion { get; private set; }
	/// <summary>The trading account (its login) whose access becomes close-only, and when: seconds from the stand-ins' start.</summary>
	public (string Login, int In)? CloseOnly { get; private set; }
	/// <summary>The strategy whose provider stops it, and when: seconds from the stand-ins' start.</summary>
	public (string Name, int In)? StopStrategy { get; private set; }
	/// <summary>The strategy that every user marks a favourite elsewhere (another device), and when: seconds from the stand-ins' start.</summary>
	public (string Name, int In)? MarkFavorite { get; private set; }

	public const string Usage = """
		Stand-ins for the trading server and the account server (CId), with the proxy lists.
		Usage: dotnet run --project stubs/Servers -- [options]
		  --listen ADDR:PORT          secure WebSocket for both servers (default 0.0.0.0:5034); sub-protocol
		                              uproxy-hub-v1 reaches the account server, any other the trading server
		  --trading-listen ADDR:PORT  an extra secure WebSocket that always serves the trading server
		  --plist-listen ADDR:PORT    HTTPS proxy lists /cs/broker/plist and /cid/broker/plist (default 0.0.0.0:443; 'off')
		  --public-host HOST          host or IPv4 the proxy lists announce (default: first non-loopback IPv4 here)
		  --cert-out PATH             where the self-signed certificate is written as PEM (default $TMPDIR/servers-cert.pem)
		  --cert-name NAME            one more DNS name or IP in the certificate (repeatable)
		  --seed PATH                 JSON with users (email, nickname, password, accounts) and symbols (default: built-in demo set;
		                              also the environment's STANDINS_SEED)
		  --token-file PATH           keeps the login tokens issued (for "keep me logged in") in this file, read at start; the charts beside it
		  --user LOGIN:PASSWORD[:WITH] one more user with a 10000 USD demo account, 1:100, shared with the user WITH
		                              (nickname or e-mail) if given (repeatable; also the environment's STANDINS_USERS,
		                              space separated)
		  --tick-ms N                 price step period in milliseconds (default: the environment's
		                              STANDINS_TICK_MS, else 500)
		  --heartbeat-s N             heartbeat event period in seconds (default 10)
		  --maintenance IN:FOR        announce a maintenance at /broker-maintenance.json (the app's MOBILE_MAINTENANCE_URL)
		                              from IN seconds after the start, lasting FOR seconds (default: the environment's
		                              STANDINS_MAINTENANCE, else none)
		  --closed SYMBOL:FOR         that symbol's market is closed from the start for FOR seconds (default: the
		                              environment's STANDINS_CLOSED, else none)
		  --follower-confirmation     the broker settings ask live accounts to confirm a start of copying (also when the
		                              environment's STANDINS_FOLLOWER_CONFIRMATION is set)
		  --stop-strategy NAME:IN     the provider of strategy NAME stops it IN seconds after the start (default: the
		                              environment's STANDINS_STOP_STRATEGY, else never)
		  --minimum-app-version V     the account server allows app versions from V on (default: the environment's
		                              STANDINS_MINIMUM_APP_VERSION, else any)
		  --close-only LOGIN:IN       IN seconds after the start the trading account LOGIN may only close (its owner's
		                              sessions get the account's update; default: STANDINS_CLOSE_ONLY, else never)
		  --mark-favorite NAME:IN     every user marks strategy NAME a favourite elsewhere IN seconds after the start (default:
		                              the environment's STANDINS_MARK_FAVORITE, else never)
		  --help                      this text
		""";

	public static ServerOptions Parse(string[] args)
	{
		var options = new ServerOptions();
		for (var i = 0; i < args.Length; i++)
		{
			string Value() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
			switch (args[i])
			{
				case "--help" or "-h" or "-?": options.Help = true; break;
				case "--listen": options.Listen = EndPoint(Value()); break;
				case "--trading-listen": options.TradingListen = EndPoint(Value()); break;
				case "--plist-listen": var plist = Value(); options.PlistListen = plist == "off" ? null : EndPoint(plist); break;
				case "--public-host": options.PublicHost = Value(); break;
				case "--cert-out": options.CertOut = Value(); break;
				case "--cert-name": options.CertNames.Add(Value()); break;
				case "--seed": options.Seed = Value(); break;
				case "--token-file": options.TokenFile = Value(); break;
				case "--user": options.AddUser(Value()); break;
				case "--stop-strategy": options.StopStrategy = Stop(Value()); break;
				case "--mark-favorite": options.MarkFavorite = Stop(Value(), "--mark-favorite"); break;
				case "--tick-ms": options.TickMs = Math.Max(10, int.Parse(Value())); break;
				case "--heartbeat-s": options.HeartbeatSeconds = Math.Max(1, int.Parse(Value())); break;
				case "--maintenance": options.Maintenance = Period(Value()); break;
				case "--closed": options.Closed = Closing(Value()); break;
				case "--follower-confirmation": options.FollowerConfirmation = true; break;
				case "--minimum-app-version": options.MinimumAppVersion = Value(); break;
				case "--close-only": options.CloseOnly = Stop(Value()); break;
				default: throw new ArgumentException($"Unknown argument {args[i]}");
			}
		}
		if (options.Seed == null && Environment.GetEnvironmentVariable("STANDINS_SEED") is { Length: > 0 } seedPath)
			options.Seed = seedPath;
		if (options.Maintenance == null && Environment.GetEnvironmentVariable("STANDINS_MAINTENANCE") is { Length: > 0 } maintenance)
			options.Maintenance = Period(maintenance);
		if (options.Closed == null && Environment.GetEnvironmentVariable("STANDINS_CLOSED") is { Length: > 0 } closed)
			options.Closed = Closing(closed);
		if (options.CloseOnly == null && Environment.GetEnvironmentVariable("STANDINS_CLOSE_ONLY") is { Length: > 0 } closeOnly)
			options.CloseOnly = Stop(closeOnly);
		options.MinimumAppVersion ??= Environment.GetEnvironmentVariable("STANDINS_MINIMUM_APP_VERSION");
		options.FollowerConfirmation |= Environment.GetEnvironmentVariable("STANDINS_FOLLOWER_CONFIRMATION") is { Length: > 0 };
		foreach (var user in Environment.GetEnvironmentVariable("STANDINS_USERS")?.Split(' ', StringSplitOptions.RemoveEmptyEntries) ?? [])
			options.AddUser(user);
		if (options.StopStrategy == null && Environment.GetEnvironmentVariable("STANDINS_STOP_STRATEGY") is { Length: > 0 } stop)
			options.StopStrategy = Stop(stop);
		if (!args.Contains("--tick-ms") && Environment.GetEnvironmentVariable("STANDINS_TICK_MS") is { Length: > 0 } tickMs)
			options.TickMs = Math.Max(10, int.Parse(tickMs));
		if (options.MarkFavorite == null && Environment.GetEnvironmentVariable("STANDINS_MARK_FAVORITE") is { Length: > 0 } favorite)
			options.MarkFavorite = Stop(favorite, "--mark-favorite");
		options.PublicHost ??= LocalAddress();
		options.CertNames.Add(options.PublicHost);
		return options;
	}

	private void AddUser(string text)
	{
		var user = text.Split(':', 3);
		if (user.Length < 2 || user[0].Length == 0) throw new ArgumentException("--user takes LOGIN:PASSWORD[:WITH]");
		Users.Add((user[0], user[1], user.Length == 3 ? user[2] : null));
	}

	private static (string, int) Stop(string text, string option = "--stop-strategy") =>
		text.LastIndexOf(':') is var colon and > 0 ? (text[..colon], int.Parse(text[(colon + 1)..])) : throw new ArgumentException($"{option} takes NAME:IN (seconds)");

	private static (int, int) Period(string text) =>
		text.Split(':') is [var start, var length] ? (int.Parse(start), int.Parse(length)) : throw new ArgumentException("--maintenance takes IN:FOR (seconds)");

	private static (string, int) Closing(string text) =>
		text.Split(':') is [var symbol, var length] ? (symbol, int.Parse(length)) : throw new ArgumentException("--closed takes SYMBOL:FOR (seconds)");

	private static IPEndPoint EndPoint(string text)
	{
		var colon = text.LastIndexOf(':');
		if (colon < 0) return new IPEndPoint(IPAddress.Any, int.Parse(text));
		var host = text[..colon].Trim('[', ']');
		return new IPEndPoint(host is "" or "*" ? IPAddress.Any : host == "localhost" ? IPAddress.Loopback : IPAddress.Parse(host), int.Parse(text[(colon + 1)..]));
	}

	private static string LocalAddress() =>
		NetworkInterface.GetAllNetworkInterfaces()
			.Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
			.SelectMany(n => n.GetIPProperties().UnicastAddresses)
			.Select(a => a.Address)
			.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))?.ToString() ?? "127.0.0.1";
}
