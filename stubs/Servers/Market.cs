// Stand-in for the trading server's market: assets, symbols whose prices move by a random walk on a timer,
// the ticks they leave and the one-minute trend bars, tick bars, range bars and renko bricks built from them.
using Core.Protobuf.JavaMirror.Messages;
using Core.Protobuf.Server.Common;

namespace Servers;

public sealed class MarketAsset(long id, string name, int digits, long assetClassId)
{
	public long Id { get; } = id;
	public string Name { get; } = name;
	public int Digits { get; } = digits;
	public long AssetClassId { get; } = assetClassId;
	/// <summary>The asset's type follows its class (Forex, Metals, Crypto, Indices).</summary>
	public ProtoAsset ToProto() => new()
	{
		AssetId = Id, Name = Name, DisplayName = Name, Digits = Digits,
		AssetType = AssetClassId switch { 2 => ProtoCHAssetType.Metals, 3 => ProtoCHAssetType.Crypto, 4 => ProtoCHAssetType.Indices, _ => ProtoCHAssetType.Currency },
	};
}

/// <summary>A bar in server quote units (1/100000); Time is its start in Unix milliseconds.</summary>
public sealed class Bar(long time, long price)
{
	public long Time { get; } = time;
	public long Open { get; } = price;
	public long High { get; set; } = price;
	public long Low { get; set; } = price;
	public long Close { get; set; } = price;
	public long Volume { get; set; } = 1;

	public void Add(long price)
	{
		High = Math.Max(High, price);
		Low = Math.Min(Low, price);
		Close = price;
		Volume++;
	}
}

public readonly record struct Tick(long Time, long Bid, long Ask);

public sealed class MarketSymbol
{
	private const int MaxTicks = 20000, MaxBars = 4 * 1440;
	private readonly double _volatility;

	public MarketSymbol(long id, string name, MarketAsset baseAsset, MarketAsset quoteAsset, int digits, double price, int spreadPoints, double volatility)
	{
		Id = id; Name = name; Base = baseAsset; Quote = quoteAsset; Digits = digits; SpreadPoints = spreadPoints; _volatility = volatility;
		Bid = Round(price);
		Ask = Bid + SpreadPoints * PointUnits;
	}

	public long Id { get; }
	public string Name { get; }
	public MarketAsset Base { get; }
	public MarketAsset Quote { get; }
	public int Digits { get; }
	public int SpreadPoints { get; }
	public string Description { get; set; }
	/// <summary>When set, the market is closed between these two times (Unix ms): the schedule leaves them out.</summary>
	public (long From, long To)? Closed { get; set; }
	/// <summary>Whether a stop loss on the symbol may be guaranteed.</summary>
	public bool GuaranteedStopLoss { get; set; }
	/// <summary>Volumes in hundredths of a unit, as the trading server counts them: 1 lot = 100000 units.</summary>
	public long LotSize { get; } = 100000 * 100;
	public long MinVolume { get; } = 1000 * 100;
	public long StepVolume { get; } = 1000 * 100;
	public long MaxVolume { get; } = 10_000_000L * 100;
	public long Bid { get; private set; }
	public long PreviousBid { get; private set; }
	public long Ask { get; private set; }
	public long LastTime { get; private set; }
	public long TickCount { get; private set; }
	/// <summary>The current UTC day's bar of bids; null before the first price.</summary>
	public Bar Day { get; private set; }
	public List<Tick> Ticks { get; } = [];
	public List<Bar> Minutes { get; } = [];
	/// <summary>One server quote unit per point: a 5-digit symbol moves by 1, a 2-digit one by 1000.</summary>
	public long PointUnits => (long)Math.Pow(10, 5 - Digits);
	/// <summary>A pip (the unit of range and renko heights) in server quote units, at the symbol's pip position.</summary>
	public long PipUnits => PointUnits * (Digits is 5 or 3 ? 10 : 1);
	public double BidPrice => Bid / 100000d;
	public double AskPrice => Ask / 100000d;

	public ProtoSymbol ToProto()
	{
		var symbol = new ProtoSymbol
		{
			SymbolId = Id, Name = Name, BaseAssetId = Base.Id, QuoteAssetId = Quote.Id, SymbolCategoryId = Base.AssetClassId,
			Digits = Digits, MinStake = MinVolume, MaxStake = MaxVolume, StepStake = StepVolume, LotSize = LotSize, GuaranteedStopLoss = GuaranteedStopLoss, Description = Description,
			// A pip is the fourth (second for yen) decimal of a 5 (3) digit price, else the last digit.
			PipPosition = Digits is 5 or 3 ? Digits - 1 : Digits,
		};
		// Open the whole week, so that a run on any day can trade, but for a closed period.
		symbol.Schedule.AddRange(Schedule());
		return symbol;
	}

	/// <summary>The trading intervals in seconds from the week's start (Sunday 00:00 UTC).</summary>
	private IEnumerable<ProtoInterval> Schedule()
	{
		const int week = 7 * 24 * 3600;
		if (Closed is not var (from, to)) return [new ProtoInterval { StartSecond = 0, EndSecond = week }];
		var day = DateTimeOffset.FromUnixTimeMilliseconds(from).UtcDateTime;
		var weekStart = new DateTimeOffset(day.Date.AddDays(-(int)day.DayOfWeek)).ToUnixTimeMilliseconds();
		int close = (int)((from - weekStart) / 1000), open = (int)((to - weekStart) / 1000);
		return open <= week
			? [new ProtoInterval { StartSecond = 0, EndSecond = close }, new ProtoInterval { StartSecond = open, EndSecond = week }]
			: [new ProtoInterval { StartSecond = open - week, EndSecond = close }];
	}

	public ProtoLightSymbol ToLightProto(int sortingNumber) => new()
	{
		SymbolId = Id, SymbolName = Name, Enabled = true, BaseAssetId = Base.Id, QuoteAssetId = Quote.Id,
		SymbolCategoryId = Base.AssetClassId, SortingNumber = sortingNumber, IsInPopularMarkets = true, Description = Description,
	};

	public long Round(double price) => (long)Math.Round(price * 100000 / PointUnits) * PointUnits;

	/// <summary>One random-walk step at the given time; the bid never falls below ten points.</summary>
	public void Step(Random random, long time) => Set(Walk(random, Bid), time);

	private long Walk(Random random, long from)
	{
		var gauss = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
		var bid = Math.Max(Round(from / 100000d * Math.Exp(_volatility * gauss)), 10 * PointUnits);
		return bid == from ? bid + (gauss >= 0 ? 1 : -1) * PointUnits : bid;
	}

	private void Set(long bid, long time)
	{
		PreviousBid = Bid;
		Bid = bid;
		Ask = bid + SpreadPoints * PointUnits;
		LastTime = time;
		TickCount++;
		Ticks.Add(new Tick(time, Bid, Ask));
		if (Ticks.Count > MaxTicks) Ticks.RemoveRange(0, Ticks.Count - MaxTicks);
		var minute = time - time % 60000;
		if (Minutes.Count > 0 && Minutes[^1].Time == minute) Minutes[^1].Add(bid);
		else Minutes.Add(new Bar(minute, bid));
		if (Minutes.Count > MaxBars) Minutes.RemoveRange(0, Minutes.Count - MaxBars);
		var day = time - time % 86_400_000;
		if (Day?.Time == day) Day.Add(bid);
		else Day = new Bar(day, bid);
	}

	/// <summary>Fills the bars and ticks of the past hours by running the same walk from the start price.</summary>
	public void BuildHistory(Random random, long now, TimeSpan span, int ticksPerMinute)
	{
		var steps = (long)span.TotalMinutes * ticksPerMinute;
		var start = now - (long)span.TotalMilliseconds;
		for (long i = 0; i < steps; i++) Step(random, start + i * (long)span.TotalMilliseconds / steps);
	}

	/// <summary>
	/// Fills the bars of the days before the history, one bar every barMinutes: a walk of its own, run back in time from
	/// the price where the history starts (called before BuildHistory, while that is still the bid).
	/// </summary>
	public void BuildOlderHistory(Random random, long end, TimeSpan span, int barMinutes, int ticksPerMinute)
	{
		var period = barMinutes * 60000L;
		var bid = Bid;
		var prices = new long[barMinutes * ticksPerMinute];
		for (var time = end - end % period - period; time >= end - (long)span.TotalMilliseconds; time -= period)
		{
			for (var i = prices.Length - 1; i >= 0; i--) (prices[i], bid) = (bid, Walk(random, bid));
			var bar = new Bar(time, prices[0]);
			foreach (var price in prices.Skip(1)) bar.Add(price);
			Minutes.Insert(0, bar);
		}
	}

	/// <summary>Bars of periodMinutes built from the one-minute bars, between from and to (Unix ms).</summary>
	public List<Bar> Bars(int periodMinutes, long from, long to, int max)
	{
		var period = periodMinutes * 60000L;
		var result = new List<Bar>();
		foreach (var minute in Minutes)
		{
			if (minute.Time < from - period || minute.Time > to) continue;
			var start = periodMinutes >= 10080 ? WeekStart(minute.Time) : minute.Time - minute.Time % period;
			if (result.Count == 0 || result[^1].Time != start)
			{
				var bar = new Bar(start, minute.Open) { High = minute.High, Low = minute.Low, Close = minute.Close, Volume = minute.Volume };
				result.Add(bar);
			}
			else
			{
				var bar = result[^1];
				bar.High = Math.Max(bar.High, minute.High); bar.Low = Math.Min(bar.Low, minute.Low); bar.Close = minute.Close; bar.Volume += minute.Volume;
			}
		}
		result.RemoveAll(bar => bar.Time + period <= from);
		return result.Count > max ? result.GetRange(result.Count - max, max) : result;
	}

	private static long WeekStart(long time)
	{
		var day = DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime.Date;
		return new DateTimeOffset(day.AddDays(-(((int)day.DayOfWeek + 6) % 7)), TimeSpan.Zero).ToUnixTimeMilliseconds();
	}

	/// <summary>Tick bars of ticksPerBar bid ticks, counted from the first kept tick; the last one may still be forming.</summary>
	public List<ProtoTickbar> TickBars(ProtoTickbarPeriod period, long from, long to, int max)
	{
		var size = (int)period;
		var result = new List<ProtoTickbar>();
		var skip = (int)((TickCount - Ticks.Count) % size);
		for (var i = skip == 0 ? 0 : size - skip; i < Ticks.Count; i += size)
		{
			var chunk = Ticks.Skip(i).Take(size).ToList();
			if (chunk[0].Time < from || chunk[0].Time > to) continue;
			result.Add(ToTickbar(period, chunk));
		}
		return result.Count > max ? result.GetRange(result.Count - max, max) : result;
	}

	public ProtoTickbar CurrentTickBar(ProtoTickbarPeriod period)
	{
		var size = (int)period;
		var inBar = (int)Math.Min((TickCount - 1) % size + 1, Ticks.Count);
		return ToTickbar(period, Ticks.GetRange(Ticks.Count - inBar, inBar));
	}

	/// <summary>
	/// Range bars of height from the kept bid ticks, as the app's aggregator goes on with them: a bar closes at its low
	/// plus the height (or its high less it) once a bid passes that, and the next opens at that bid; the last one, still
	/// forming, has no close. Those opened between from and to.
	/// </summary>
	public List<ProtoRangebar> RangeBars(long height, long from, long to)
	{
		var result = new List<ProtoRangebar>();
		ProtoRangebar bar = null;
		foreach (var tick in Ticks)
		{
			if (bar != null && (tick.Bid > bar.Low + height || tick.Bid < bar.High - height))
			{
				if (tick.Bid > bar.Low + height) bar.Close = bar.High = bar.Low + height;
				else bar.Close = bar.Low = bar.High - height;
				bar = null;
			}
			if (bar == null) result.Add(bar = new ProtoRangebar { OpenTime = tick.Time, OpenPrice = tick.Bid, High = tick.Bid, Low = tick.Bid });
			bar.High = Math.Max(bar.High, tick.Bid);
			bar.Low = Math.Min(bar.Low, tick.Bid);
		}
		return result.Where(b => b.OpenTime >= from && b.OpenTime <= to).ToList();
	}

	/// <summary>
	/// Renko bricks of height from the kept bid ticks, as the app's aggregator builds them from a base brick (the first
	/// bid its low): a bid a full height above the brick, or more than one below it, completes bricks. Returns the bids
	/// that completed bricks opened between from and to, each with the base brick's low and open time before it.
	/// </summary>
	public List<(ProtoRenkoBid Bid, long Low, long OpenTime)> RenkoBids(long height, long from, long to)
	{
		var result = new List<(ProtoRenkoBid, long, long)>();
		if (Ticks.Count == 0) return result;
		long low = Ticks[0].Bid, openTime = Ticks[0].Time;
		foreach (var tick in Ticks)
		{
			var newLow = low;
			while (tick.Bid >= newLow + 2 * height) newLow += height;
			while (tick.Bid < newLow - height) newLow -= height;
			if (newLow == low) continue;
			if (openTime >= from && openTime <= to) result.Add((new ProtoRenkoBid { Timestamp = tick.Time, Price = tick.Bid }, low, openTime));
			(low, openTime) = (newLow, tick.Time);
		}
		return result;
	}

	private static ProtoTickbar ToTickbar(ProtoTickbarPeriod period, List<Tick> ticks)
	{
		var low = ticks.Min(t => t.Bid);
		return new ProtoTickbar
		{
			Period = period, Low = (ulong)low, DeltaOpen = (ulong)(ticks[0].Bid - low), DeltaHigh = (ulong)(ticks.Max(t => t.Bid) - low),
			DeltaClose = (ulong)(ticks[^1].Bid - low), CreateTimestamp = ticks[0].Time, Volume = ticks.Count,
		};
	}
}

public sealed class Market
{
	private readonly Random _random, _olderRandom;

	public Market(int seed) { _random = new Random(seed); _olderRandom = new Random(~seed); }

	public List<MarketAsset> Assets { get; } = [];
	public List<MarketSymbol> Symbols { get; } = [];
	public static readonly (long Id, string Name)[] AssetClasses = [(1, "Forex"), (2, "Metals"), (3, "Crypto"), (4, "Indices")];
	/// <summary>One symbol category per asset class, under the asset class's id (a symbol's category is its base asset's class); each offers depth of market.</summary>
	public static readonly (long Id, string Name)[] Categories = [(1, "Majors"), (2, "Spot metals"), (3, "Coins"), (4, "Cash indices")];

	public MarketAsset Asset(string name, int digits = 2, long assetClassId = 1)
	{
		var asset = Assets.FirstOrDefault(a => a.Name == name);
		if (asset != null) return asset;
		asset = new MarketAsset(Assets.Count + 1, name, digits, assetClassId);
		Assets.Add(asset);
		return asset;
	}

	public MarketSymbol Add(string name, string baseName, string quoteName, int digits, double price, int spreadPoints, double volatility, long assetClassId)
	{
		var symbol = new MarketSymbol(Symbols.Count + 1, name, Asset(baseName, 2, assetClassId), Asset(quoteName), digits, price, spreadPoints, volatility);
		Symbols.Add(symbol);
		return symbol;
	}

	public MarketSymbol Find(long id) => Symbols.FirstOrDefault(s => s.Id == id);
	public MarketSymbol Find(string name) => Symbols.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

	/// <summary>Moves a random part of the symbols one step; returns the ones that moved.</summary>
	public List<MarketSymbol> Step(long now)
	{
		var moved = Symbols.Where(_ => _random.NextDouble() < 0.6).ToList();
		foreach (var symbol in moved) symbol.Step(_random, now);
		return moved;
	}

	public void BuildHistory(long now)
	{
		// Nine days: the last two by the walk that goes on live, the seven before them in 15-minute bars of a walk of their own.
		foreach (var symbol in Symbols) symbol.BuildOlderHistory(_olderRandom, now - (long)TimeSpan.FromDays(2).TotalMilliseconds, TimeSpan.FromDays(7), 15, 6);
		foreach (var symbol in Symbols) symbol.BuildHistory(_random, now, TimeSpan.FromDays(2), 6);
	}

	/// <summary>Converts an amount of one asset into another at the current mid prices, through a direct or inverse symbol, or through USD.</summary>
	/// <summary>The symbols that convert the first asset into the last: one that joins them, else two through USD, else none.</summary>
	public List<MarketSymbol> ConversionChain(long first, long last)
	{
		MarketSymbol Joining(long a, long b) => Symbols.FirstOrDefault(s => (s.Base.Id == a && s.Quote.Id == b) || (s.Base.Id == b && s.Quote.Id == a));
		if (first == last) return [];
		if (Joining(first, last) is { } direct) return [direct];
		var usd = Assets.FirstOrDefault(a => a.Name == "USD");
		return usd != null && Joining(first, usd.Id) is { } toUsd && Joining(usd.Id, last) is { } fromUsd ? [toUsd, fromUsd] : [];
	}

	public double Convert(double amount, MarketAsset from, MarketAsset to)
	{
		if (from.Id == to.Id) return amount;
		foreach (var symbol in Symbols)
		{
			var mid = (symbol.BidPrice + symbol.AskPrice) / 2;
			if (symbol.Base.Id == from.Id && symbol.Quote.Id == to.Id) return amount * mid;
			if (symbol.Base.Id == to.Id && symbol.Quote.Id == from.Id) return amount / mid;
		}
		var usd = Assets.FirstOrDefault(a => a.Name == "USD");
		if (usd != null && from.Id != usd.Id && to.Id != usd.Id) return Convert(Convert(amount, from, usd), usd, to);
		return amount;
	}
}
