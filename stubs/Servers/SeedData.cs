// Stand-in data for the servers: the users, trading accounts, copy strategies and symbols they start with (a JSON file given by --seed,
// or the built-in demo set below).
using JM = Core.Protobuf.JavaMirror.Messages;

namespace Servers;

public sealed class SeedAccount
{
	public bool Live { get; set; }
	public double Balance { get; set; } = 10000;
	public int Leverage { get; set; } = 100;
	public string Currency { get; set; } = "USD";
	/// <summary>The note the broker wrote on the first deposit, if any.</summary>
	public string DepositNote { get; set; }
	/// <summary>The nickname or e-mail of a user the owner shares the account with.</summary>
	public string SharedWith { get; set; }
	/// <summary>What the account holds from the start (AccountHistorySeed.cs makes it): open positions, pending orders, earlier closed trades, bonus operations.</summary>
	public List<SeedTrade> Positions { get; set; } = [];
	public List<SeedTrade> Orders { get; set; } = [];
	public List<SeedTrade> ClosedTrades { get; set; } = [];
	public List<SeedBonus> Bonuses { get; set; } = [];
}

/// <summary>A position (opened at Price), a pending order (LIMIT or STOP at Price) or a closed trade (Price to ClosePrice), HoursAgo before the start.</summary>
public sealed class SeedTrade
{
	public string Symbol { get; set; }
	public string Side { get; set; } = "BUY";
	public string Type { get; set; } = "LIMIT";
	public double Units { get; set; } = 10000;
	public double Price { get; set; }
	public double ClosePrice { get; set; }
	public double HoursAgo { get; set; } = 1;
	public double ClosedHoursAgo { get; set; }
}

/// <summary>A bonus credited (or, negative, taken back) HoursAgo before the start.</summary>
public sealed class SeedBonus
{
	public double Amount { get; set; }
	public double HoursAgo { get; set; } = 1;
}

public sealed class SeedUser
{
	public string Email { get; set; }
	public string Nickname { get; set; }
	public string Password { get; set; }
	public List<SeedAccount> Accounts { get; set; } = [];
	/// <summary>The ids of the algorithms the user was granted (Social), and the nickname of the partner who invited the user.</summary>
	public List<long> AlgoAccess { get; set; } = [];
	public string Partner { get; set; }
}

public sealed class SeedSymbol
{
	public string Name { get; set; }
	public string Base { get; set; }
	public string Quote { get; set; }
	public int Digits { get; set; } = 5;
	public double Price { get; set; }
	public int SpreadPoints { get; set; } = 10;
	/// <summary>Standard deviation of one step's relative move.</summary>
	public double Volatility { get; set; } = 0.0001;
	public long AssetClass { get; set; } = 1;
	/// <summary>The plain description the symbol description request answers with.</summary>
	public string Description { get; set; }
	/// <summary>Whether a stop loss on the symbol may be guaranteed.</summary>
	public bool GuaranteedStopLoss { get; set; }
}

public sealed class SeedData
{
	public int RandomSeed { get; set; } = 7;
	public List<SeedUser> Users { get; set; } = [];
	public List<SeedSymbol> Symbols { get; set; } = [];
	public List<SeedStrategy> Strategies { get; set; } = [];
	public List<SeedAlgo> Algos { get; set; } = [];

	/// <summary>The demo user's account with three open positions, two pending orders, three closed trades and two bonuses, trades of the given units.</summary>
	private static SeedAccount Traded(SeedAccount account, double units)
	{
		account.Positions =
		[
			new SeedTrade { Symbol = "EURUSD", Side = "BUY", Units = units, Price = 1.08420, HoursAgo = 5 },
			new SeedTrade { Symbol = "GBPUSD", Side = "SELL", Units = 2 * units, Price = 1.27250, HoursAgo = 3 },
			new SeedTrade { Symbol = "USDJPY", Side = "BUY", Units = units, Price = 151.300, HoursAgo = 2 },
		];
		account.Orders =
		[
			new SeedTrade { Symbol = "EURUSD", Side = "BUY", Type = "LIMIT", Units = units, Price = 1.07800, HoursAgo = 4 },
			new SeedTrade { Symbol = "GBPUSD", Side = "SELL", Type = "STOP", Units = units, Price = 1.26000, HoursAgo = 2 },
		];
		account.ClosedTrades =
		[
			new SeedTrade { Symbol = "EURUSD", Side = "BUY", Units = units, Price = 1.08100, ClosePrice = 1.08350, HoursAgo = 50, ClosedHoursAgo = 48 },
			new SeedTrade { Symbol = "USDCHF", Side = "SELL", Units = units, Price = 0.88400, ClosePrice = 0.88150, HoursAgo = 30, ClosedHoursAgo = 28 },
			new SeedTrade { Symbol = "GBPUSD", Side = "BUY", Units = units, Price = 1.27400, ClosePrice = 1.27150, HoursAgo = 8, ClosedHoursAgo = 6 },
		];
		account.Bonuses = [new SeedBonus { Amount = units / 100, HoursAgo = 70 }, new SeedBonus { Amount = units / 200, HoursAgo = 20 }];
		return account;
	}

	public static SeedData Default() => new()
	{
		Users =
		[
			new SeedUser
			{
				Email = "demo@example.com", Nickname = "demo", Password = "demo1234",
				// The app opens the live account first; both hold trades (the live one, with less money, smaller ones).
				Accounts = [Traded(new SeedAccount { Live = false, Balance = 10000, Leverage = 100 }, 10000), Traded(new SeedAccount { Live = true, Balance = 500, Leverage = 30, DepositNote = "Bank transfer" }, 1000)],
				// Invited by alice, who granted a bot and two web plugins.
				AlgoAccess = [501, 502, 503], Partner = "alice",
			},
		],
		Algos =
		[
			new SeedAlgo { Id = 501, Title = "Trend Bot", Author = "alice", Description = "Trades the moving-average crossings of the major pairs." },
			new SeedAlgo { Id = 502, Title = "Position Calculator", Author = "alice", Description = "Position size from risk and stop loss.", Page = "plugin-calculator" },
			new SeedAlgo { Id = 503, Title = "Market Notes", Author = "bob", Description = "Notes on the day's markets.", Page = "plugin-notes" },
		],
		Strategies =
		[
			new SeedStrategy { Name = "Steady Trend", Provider = "alice", Live = true, Roi = 42.5, Risk = JM.ProtoJMRiskProfile.CONSERVATIVE, PerformanceFee = 20, ManagementFee = 1, VolumeFee = 5, Followers = 120, Balance = 25000, InvestorFunds = 350000, MinInvestment = 100, Description = "Trend following on the major pairs, small positions, no martingale.",
				Positions = [new SeedTrade { Symbol = "EURUSD", Side = "BUY", Units = 250000, Price = 1.08200, HoursAgo = 6 }, new SeedTrade { Symbol = "GBPUSD", Side = "SELL", Units = 150000, Price = 1.27300, HoursAgo = 4 }],
				ClosedTrades = [new SeedTrade { Symbol = "AUDUSD", Side = "BUY", Units = 200000, Price = 0.65200, ClosePrice = 0.65450, HoursAgo = 30, ClosedHoursAgo = 26 }] },
			new SeedStrategy { Name = "Gold Scalper", Provider = "bob", Live = true, Roi = 118.2, Risk = JM.ProtoJMRiskProfile.AGGRESSIVE, PerformanceFee = 30, ManagementFee = 2, VolumeFee = 10, Followers = 45, Balance = 8000, InvestorFunds = 90000, MinInvestment = 200 },
			new SeedStrategy { Name = "Euro Swing", Provider = "carol", Live = false, Roi = 15.7, Risk = JM.ProtoJMRiskProfile.MODERATE, PerformanceFee = 10, ManagementFee = 0, VolumeFee = 0, Followers = 300, Balance = 50000, InvestorFunds = 120000, MinInvestment = 50, AgeDays = 90 },
			new SeedStrategy { Name = "Index Momentum", Provider = "dave", Live = true, Roi = -4.3, Risk = JM.ProtoJMRiskProfile.MODERATE, PerformanceFee = 25, ManagementFee = 1.5, VolumeFee = 2, Followers = 12, Balance = 12000, InvestorFunds = 15000, MinInvestment = 100, AgeDays = 30 },
			new SeedStrategy { Name = "Crypto Breakout", Provider = "erin", Live = true, Roi = 73.9, Risk = JM.ProtoJMRiskProfile.AGGRESSIVE, PerformanceFee = 40, ManagementFee = 3, VolumeFee = 15, Followers = 80, Balance = 30000, InvestorFunds = 210000, MinInvestment = 500 },
		],
		Symbols =
		[
			new SeedSymbol { Name = "EURUSD", Base = "EUR", Quote = "USD", Digits = 5, Price = 1.08500, SpreadPoints = 8, Description = "Euro vs US Dollar" },
			new SeedSymbol { Name = "GBPUSD", Base = "GBP", Quote = "USD", Digits = 5, Price = 1.27100, SpreadPoints = 12, Description = "British Pound vs US Dollar", GuaranteedStopLoss = true },
			new SeedSymbol { Name = "USDJPY", Base = "USD", Quote = "JPY", Digits = 3, Price = 151.500, SpreadPoints = 10, Description = "US Dollar vs Japanese Yen" },
			new SeedSymbol { Name = "AUDUSD", Base = "AUD", Quote = "USD", Digits = 5, Price = 0.65500, SpreadPoints = 10, Description = "Australian Dollar vs US Dollar" },
			new SeedSymbol { Name = "USDCHF", Base = "USD", Quote = "CHF", Digits = 5, Price = 0.88000, SpreadPoints = 12, Description = "US Dollar vs Swiss Franc" },
			new SeedSymbol { Name = "XAUUSD", Base = "XAU", Quote = "USD", Digits = 2, Price = 2350.00, SpreadPoints = 30, Volatility = 0.00015, AssetClass = 2, Description = "Gold vs US Dollar" },
			new SeedSymbol { Name = "BTCUSD", Base = "BTC", Quote = "USD", Digits = 2, Price = 65000.00, SpreadPoints = 2500, Volatility = 0.0004, AssetClass = 3, Description = "Bitcoin vs US Dollar" },
			new SeedSymbol { Name = "US500", Base = "US500", Quote = "USD", Digits = 1, Price = 5200.0, SpreadPoints = 5, Volatility = 0.00012, AssetClass = 4, Description = "US 500 Cash Index" },
		],
	};
}
