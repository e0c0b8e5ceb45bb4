// Stand-in for the state both servers share: users of the account server (CId) with their passwords,
// their trading accounts, the tokens that link a login to a trading session, price alerts, the activity feed filter,
// the chat with the broker, the chart store, and the market.
using System.Security.Cryptography;
using System.Text.Json;
using Core.Protobuf.Common;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Common;

namespace Servers;

public sealed class User
{
	public long Id { get; init; }
	public string Email { get; init; }
	public string Nickname { get; init; }
	public string Password { get; set; }
	public long Registered { get; init; } = World.Now;
	/// <summary>Seed users have confirmed their e-mail; users who sign up have not.</summary>
	public bool IsEmailConfirmed { get; set; } = true;
	/// <summary>Seed users have accepted the terms (EULA); users who sign up accept them in the app.</summary>
	public bool EulaAccepted { get; set; } = true;
	/// <summary>The token of the last password reset e-mail.</summary>
	public string PasswordResetToken { get; set; }
	/// <summary>The one-time tokens issued for the account's web pages.</summary>
	public List<string> OneTimeTokens { get; } = [];
	public List<TraderAccount> Accounts { get; } = [];
	public List<ProtoCHPriceAlert> PriceAlerts { get; } = [];
	/// <summary>The accounts' alert settings: one per account and alert type (the id is the type), e-mail and push on at first.</summary>
	public List<ProtoCHNotification> Notifications { get; } = [];
	/// <summary>The accounts' margin-call levels as the app last set them (the app's defaults until then).</summary>
	public List<ProtoCHMarginCall> MarginCalls { get; } = [];
	/// <summary>The activity feed filter as the app last saved it (no kind excluded at first).</summary>
	public Core.Protobuf.Blotter.ProtoBlotterFilter BlotterFilter { get; set; } = new();
	/// <summary>The chat with the broker, oldest first (the stand-in's broker does not write).</summary>
	public List<ProtoCIDMessage> ChatMessages { get; } = [];
	/// <summary>The user's hub cloud objects (watchlists and their order), each with the index it was stored under.</summary>
	public List<(ProtoHubCloudObject Item, List<ProtoHubCloudFilter> Index)> CloudObjects { get; } = [];
	/// <summary>The user's charts and workspaces (the chart store).</summary>
	public ChartStore Charts { get; } = new();
	/// <summary>The profile's preferred language (two-letter code) and time offset in milliseconds, as the app last saved them.</summary>
	public string PreferredLanguage { get; set; }
	/// <summary>The algorithms (Social) the user was granted access to, and the nickname of the partner who invited the user (null: none).</summary>
	public List<long> AlgoAccess { get; } = [];
	public string Partner { get; set; }
	public long? TimezoneShift { get; set; }
	public bool Matches(string login) =>
		string.Equals(login, Email, StringComparison.OrdinalIgnoreCase) || string.Equals(login, Nickname, StringComparison.OrdinalIgnoreCase);
	/// <summary>The password as typed, or its MD5 in hex.</summary>
	public bool Accepts(string password) =>
		password == Password || string.Equals(password, Convert.ToHexString(MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Password))), StringComparison.OrdinalIgnoreCase);
}

public sealed class World
{
	private long _nextId = 1000;
	private readonly List<TradingSession> _tradingSessions = [];
	private readonly List<AccountSession> _accountSessions = [];

	public World(SeedData seed)
	{
		Market = new Market(seed.RandomSeed);
		foreach (var s in seed.Symbols)
		{
			var symbol = Market.Add(s.Name, s.Base, s.Quote, s.Digits, s.Price, s.SpreadPoints, s.Volatility, s.AssetClass);
			(symbol.Description, symbol.GuaranteedStopLoss) = (s.Description, s.GuaranteedStopLoss);
		}
		foreach (var u in seed.Users) AddUser(u);
		foreach (var shared in Users.SelectMany(u => u.Accounts).Where(a => a.SharedWith != null).ToList())
			Users.Find(u => u.Matches(shared.SharedWith))?.Accounts.Add(shared);
		Copy = new CopyTrading(this, seed.Strategies);
		Social = new Social(this, seed.Algos);
		Market.BuildHistory(Now);
	}

	/// <summary>One lock for all state; timers and sessions take it before reading or changing anything.</summary>
	public object Gate { get; } = new();
	public Market Market { get; }
	public NewsFeed News { get; } = new(Now);
	/// <summary>The copy-trading strategies and the users' followers.</summary>
	public CopyTrading Copy { get; }
	/// <summary>The algorithms, the users' access to them and their partners.</summary>
	public Social Social { get; }
	/// <summary>The lowest app version the account server allows; empty for no minimum.</summary>
	public string MinimumAppVersion { get; set; } = "";
	/// <summary>The brokers' GUI settings that the account server gives: sections as JSON under their type names (BrokerGuiSettings), and their version.</summary>
	public byte[] GuiSettings { get; set; } = BrokerGuiSettings.Json;
	public string GuiSettingsVersion { get; set; } = "1";
	public List<User> Users { get; } = [];
	public Dictionary<string, User> UserTokens { get; } = [];
	/// <summary>The file that keeps the issued login tokens (a token and its user's e-mail a line), so that a restarted stand-in knows them; null: memory only.</summary>
	public string TokenFile { get; set; }
	public Dictionary<string, TraderAccount> TradingTokens { get; } = [];
	public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	public long NextId() => Interlocked.Increment(ref _nextId);
	public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant();

	public User AddUser(SeedUser seed)
	{
		var user = new User { Id = NextId(), Email = seed.Email, Nickname = seed.Nickname, Password = seed.Password, Partner = seed.Partner };
		user.AlgoAccess.AddRange(seed.AlgoAccess);
		foreach (var a in seed.Accounts)
		{
			var account = AddAccount(user, a.Live, a.Balance, a.Leverage, a.Currency);
			account.SharedWith = a.SharedWith;
			AccountHistorySeed.Apply(this, account, a);
		}
		user.ChatMessages.Add(new ProtoCIDMessage { MessageId = NextId(), Text = $"Welcome, {user.Nickname}! Write to us here whenever you need help.", FromBroker = true, UtcCreateTimestamp = Now });
		Users.Add(user);
		return user;
	}

	public TraderAccount AddAccount(User user, bool live, double balance, int leverage, string currency)
	{
		var account = new TraderAccount
		{
			CtidTraderAccountId = NextId(), TraderId = NextId(), Login = 3_000_000 + NextId(), UserId = user.Id, Live = live,
			DepositAsset = Market.Asset(currency), Leverage = leverage, Registered = Now, InitialBalance = (long)Math.Round(balance * 100),
		};
		account.Name = $"{(live ? "Live" : "Demo")} {account.Login}";
		account.ChangeBalance(this, account.InitialBalance, Now);
		foreach (var type in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 61, 62, 63 })
			user.Notifications.Add(new ProtoCHNotification { Id = type, CtidTraderAccountId = account.CtidTraderAccountId, SendEmail = true, SendPush = true, UtcLastUpdateTimestamp = Now });
		user.Accounts.Add(account);
		return account;
	}

	public void LoadTokens()
	{
		if (TokenFile == null || !File.Exists(TokenFile)) return;
		foreach (var line in File.ReadAllLines(TokenFile).Select(l => l.Split(' ', 2)).Where(l => l.Length == 2))
			if (Users.FirstOrDefault(u => u.Matches(line[1])) is { } user) UserTokens[line[0]] = user;
	}

	/// <summary>With a token file, each user's charts are kept beside it, so that a restarted stand-in has them.</summary>
	public void KeepCharts()
	{
		if (TokenFile != null) foreach (var user in Users) user.Charts.Keep($"{TokenFile}-charts-{user.Id}.json");
	}

	public void SaveTokens()
	{
		if (TokenFile != null) File.WriteAllLines(TokenFile, UserTokens.Select(t => $"{t.Key} {t.Value.Email}"));
	}

	public TraderAccount FindAccount(long ctidTraderAccountId) =>
		Users.SelectMany(u => u.Accounts).FirstOrDefault(a => a.CtidTraderAccountId == ctidTraderAccountId);

	public void Attach(TradingSession session) { lock (Gate) _tradingSessions.Add(session); }
	public void Detach(TradingSession session) { lock (Gate) _tradingSessions.Remove(session); }
	public void Attach(AccountSession session) { lock (Gate) _accountSessions.Add(session); }
	public void Detach(AccountSession session) { lock (Gate) _accountSessions.Remove(session); }
	public IEnumerable<AccountSession> AccountSessionsOf(User user) => _accountSessions.Where(s => s.User == user).ToList();

	/// <summary>The traders' sentiment of a symbol: the buying share (0 to 1) of all open positions' volume in it; even (0.5) while none is open.</summary>
	public double BuySentiment(string symbolName)
	{
		var positions = Users.SelectMany(u => u.Accounts).SelectMany(a => a.Positions.Values).Where(p => p.Symbol.Name == symbolName).ToList();
		var total = positions.Sum(p => p.Volume);
		return total == 0 ? 0.5 : (double)positions.Where(p => p.Side == ProtoTradeSide.BUY).Sum(p => p.Volume) / total;
	}

	/// <summary>Sends an event to every account session the user is signed in on (the hub cloud's create, update and remove events).</summary>
	public void Publish(User user, IHasPayloadType e)
	{
		foreach (var session in _accountSessions.Where(s => s.User == user)) session.Channel.Post(e);
	}

	/// <summary>Price alerts whose condition the watched price (bid or ask) meets fire once: the triggered event, then the removal, to the user's account sessions.</summary>
	private void FireAlerts(MarketSymbol symbol)
	{
		foreach (var user in Users)
		{
			foreach (var alert in user.PriceAlerts.Where(a => string.Equals(a.SymbolName, symbol.Name, StringComparison.OrdinalIgnoreCase)).ToList())
			{
				var price = symbol.Round(alert.Price);
				var watched = alert.QuoteType == ProtoCHPriceAlertQuoteType.ASK ? symbol.Ask : symbol.Bid;
				if (alert.ConditionType == ProtoCHPriceAlertConditionType.LESS_OR_EQUAL ? watched > price : watched < price) continue;
				user.PriceAlerts.Remove(alert);
				PublishAlert(user, alert, ProtoCHNotificationSubscriptionUpdateAction.NOTIFICATION_SUBSCRIPTION_TRIGGERED);
				PublishAlert(user, alert, ProtoCHNotificationSubscriptionUpdateAction.NOTIFICATION_SUBSCRIPTION_REMOVED);
			}
		}
	}

	/// <summary>Tells the user's account sessions that a price alert was made, changed, removed or fired.</summary>
	public void PublishAlert(User user, ProtoCHPriceAlert alert, ProtoCHNotificationSubscriptionUpdateAction action) =>
		PublishToUser(user, new ProtoCHPriceAlertUpdateEvent { CtidTraderAccountId = alert.CtidTraderAccountId, PriceAlert = alert, Action = action });

	/// <summary>The account may only close from now on; its owner's account sessions get its update.</summary>
	public void MakeCloseOnly(long login)
	{
		var account = Users.SelectMany(u => u.Accounts).First(a => a.Login == login);
		account.CloseOnly = true;
		foreach (var session in _accountSessions.Where(s => s.User?.Id == account.UserId))
			session.Channel.Post(new ProtoCHTraderAccountUpdateEvent { Action = ProtoCHTraderAccountUpdateAction.Modified, CtidTraderAccount = session.ToProto(account) });
	}

	/// <summary>Sends an event to every account session of the user.</summary>
	public void PublishToUser(User user, IHasPayloadType payload)
	{
		foreach (var session in _accountSessions.Where(s => s.User == user)) session.Channel.Post(payload);
	}

	/// <summary>Sends an account's events to every trading session logged into it; the asking session gets its clientMsgId on execution events.</summary>
	public void Publish(TraderAccount account, IEnumerable<IHasPayloadType> events, TradingSession origin = null, string clientMsgId = null)
	{
		var list = events.ToList();
		foreach (var session in _tradingSessions.Where(s => s.Account == account))
			foreach (var e in list) session.Channel.Post(e, session == origin && e is ProtoExecutionEvent ? clientMsgId : null);
	}

	/// <summary>The price timer: moves prices, pushes spots to subscribers, then lets every account react.</summary>
	public async Task RunPricesAsync(TimeSpan period, CancellationToken cancellationToken)
	{
		using var timer = new PeriodicTimer(period);
		while (await timer.WaitForNextTickAsync(cancellationToken))
		{
			lock (Gate)
			{
				var now = Now;
				var moved = Market.Step(now);
				foreach (var session in _tradingSessions) session.OnPrices(moved);
				foreach (var symbol in moved) FireAlerts(symbol);
				Copy.StopOnEquityStopLoss();
				foreach (var account in Users.SelectMany(u => u.Accounts).Distinct())
				{
					if (account.Positions.Count == 0 && account.Orders.Count == 0) continue;
					var events = account.OnPrices(this, now);
					if (events.Count > 0) Publish(account, events);
				}
			}
		}
	}

	/// <summary>The seed file, or the built-in demo set; a file without symbols gets the built-in symbols.</summary>
	public static SeedData LoadSeed(string path)
	{
		if (path == null) return SeedData.Default();
		var seed = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
		if (seed.Symbols.Count == 0) seed.Symbols = SeedData.Default().Symbols;
		return seed;
	}
}
