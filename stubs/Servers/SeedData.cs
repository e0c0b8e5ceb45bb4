// Stand-in data for the servers: the users, trading accounts and symbols they start with (a JSON file given by --seed,
// or the built-in demo set below).
namespace Servers;

public sealed class SeedAccount
{
	public bool Live { get; set; }
	public double Balance { get; set; } = 10000;
	public int Leverage { get; set; } = 100;
	public string Currency { get; set; } = "USD";
}

public sealed class SeedUser
{
	public string Email { get; set; }
	public string Nickname { get; set; }
	public string Password { get; set; }
	public List<SeedAccount> Accounts { get; set; } = [];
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
}

public sealed class SeedData
{
	public int RandomSeed { get; set; } = 7;
	public List<SeedUser> Users { get; set; } = [];
	public List<SeedSymbol> Symbols { get; set; } = [];

	public static SeedData Default() => new()
	{
		Users =
		[
			new SeedUser
			{
				Email = "demo@example.com", Nickname = "demo", Password = "demo1234",
				Accounts = [new SeedAccount { Live = false, Balance = 10000, Leverage = 100 }, new SeedAccount { Live = true, Balance = 500, Leverage = 30 }],
			},
		],
		Symbols =
		[
			new SeedSymbol { Name = "EURUSD", Base = "EUR", Quote = "USD", Digits = 5, Price = 1.08500, SpreadPoints = 8 },
			new SeedSymbol { Name = "GBPUSD", Base = "GBP", Quote = "USD", Digits = 5, Price = 1.27100, SpreadPoints = 12 },
			new SeedSymbol { Name = "USDJPY", Base = "USD", Quote = "JPY", Digits = 3, Price = 151.500, SpreadPoints = 10 },
			new SeedSymbol { Name = "AUDUSD", Base = "AUD", Quote = "USD", Digits = 5, Price = 0.65500, SpreadPoints = 10 },
			new SeedSymbol { Name = "USDCHF", Base = "USD", Quote = "CHF", Digits = 5, Price = 0.88000, SpreadPoints = 12 },
			new SeedSymbol { Name = "XAUUSD", Base = "XAU", Quote = "USD", Digits = 2, Price = 2350.00, SpreadPoints = 30, Volatility = 0.00015, AssetClass = 2 },
			new SeedSymbol { Name = "BTCUSD", Base = "BTC", Quote = "USD", Digits = 2, Price = 65000.00, SpreadPoints = 2500, Volatility = 0.0004, AssetClass = 3 },
			new SeedSymbol { Name = "US500", Base = "US500", Quote = "USD", Digits = 1, Price = 5200.0, SpreadPoints = 5, Volatility = 0.00012, AssetClass = 4 },
		],
	};
}
