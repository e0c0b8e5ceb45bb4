// Stand-in for the account server's news: the activity feed's items (news with and without an image, economic calendar
// events, broker messages), made at the start with times around it, the short-term trading signal of each symbol of the
// user's feed filter's Trading Central list (as TradingSignals answers the chart), and the opening of each of the user's trading
// accounts that the user's feed filter does not hide (the filter lists every other account of the user as shown), paged
// newest first by time, kind and count as the item list request asks; and the economic calendar (events of each currency
// over the days around the start) that the calendar request reads by time and currency.
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using ProtoBuf;

namespace Servers;

public sealed class NewsFeed
{
	private readonly List<ProtoBlotterItem> _items = [];
	private readonly List<ProtoCIDNews> _calendar = [];

	public NewsFeed(long now)
	{
		const long minute = 60_000, hour = 60 * minute, day = 24 * hour;
		Add(ProtoBlotterItemType.EconomicCalendarItem, now - 10 * minute, new ProtoCIDFXStreetNews
		{
			Title = "Euro steadies ahead of the ECB decision", ImageUrl = "https://news.invalid/ecb.png",
			Summary = "EUR/USD holds its range as traders wait for the rate decision.",
			Html = "<p>EUR/USD holds its range as traders wait for the rate decision on Thursday.</p>",
		});
		Add(ProtoBlotterItemType.CryptoNewsItem, now - 40 * minute, new ProtoCIDFXStreetNews
		{
			Title = "Bitcoin trades near its weekly high", Summary = "BTC/USD extends gains for a third day.",
			Html = "<p>BTC/USD extends gains for a third day on rising volumes.</p>",
		});
		Add(ProtoBlotterItemType.BrokerMessage, now - 2 * hour, new ProtoBlotterCustomMessage
		{
			Action = ProtoBlotterBrokerMessageActionTypes.OpenNews, Title = "Trading hours over the holidays",
			Description = "Markets close early on 24 and 31 December.", Body = "<p>Markets close at 18:00 UTC on 24 and 31 December.</p>",
		});
		Add(ProtoBlotterItemType.BrokerMessage, now - 5 * hour, new ProtoBlotterCustomMessage
		{
			Action = ProtoBlotterBrokerMessageActionTypes.OpenAffectedSymbols, Title = "Lower margin on EUR pairs",
			Description = "Margin requirements on EUR pairs are lowered.", Body = "<p>The margin on EUR pairs is now 2%.</p>", Symbol = "EUR",
		});
		for (var d = -3; d <= 3; d++)
		{
			foreach (var (currency, country, title, hourOfDay, importance) in new[]
			{
				("USD", "US", "Initial Jobless Claims", 13, 2), ("EUR", "EU", "ECB Interest Rate Decision", 12, 3),
				("GBP", "GB", "Retail Sales (MoM)", 7, 2), ("JPY", "JP", "Tankan Manufacturing Index", 0, 1),
				("AUD", "AU", "Employment Change", 0, 2), ("CHF", "CH", "SNB Interest Rate Decision", 8, 3),
			})
			{
				_calendar.Add(new ProtoCIDNews
				{
					NewsId = _calendar.Count + 1, Type = ProtoCIDNewsType.ECONOMIC_EVENT, Title = title,
					Timestamp = now / day * day + d * day + hourOfDay * hour, CountryCode = country, Currency = currency, Importance = importance,
					Forecast = $"{1.5 + _calendar.Count % 5 * 0.1:0.0}%", Previous = $"{1.4 + _calendar.Count % 3 * 0.1:0.0}%",
				});
			}
		}
		foreach (var past in _calendar.Where(n => n.Timestamp < now))
		{
			past.Actual = $"{1.6 + past.NewsId % 4 * 0.1:0.0}%";
		}
		foreach (var news in _calendar.Where(n => n.Importance == 3 && Math.Abs(n.Timestamp - now) < 2 * day))
		{
			Add(ProtoBlotterItemType.CsEconomicCalendar, news.Timestamp, news);
		}
	}

	private void Add<T>(ProtoBlotterItemType type, long timestamp, T payload) => _items.Add(Item(_items.Count + 1, type, timestamp, payload));

	private static ProtoBlotterItem Item<T>(long id, ProtoBlotterItemType type, long timestamp, T payload)
	{
		using var stream = new MemoryStream();
		Serializer.Serialize(stream, payload);
		return new ProtoBlotterItem { ItemId = id, ItemType = type, UtcItemTimestamp = timestamp, ItemPayload = stream.ToArray() };
	}

	/// <summary>The user's feed filter: each trading account of the user that it does not hide is in its white list.</summary>
	public static ProtoBlotterFilter FilterOf(User user)
	{
		var filter = user.BlotterFilter;
		foreach (var account in user.Accounts.Where(a => !filter.TradingAccountWhiteList.Concat(filter.TradingAccountBlackList).Any(l => l.TraderLogin == a.Login)))
			filter.TradingAccountWhiteList.Add(new ProtoBlotterTradingAccount { TraderLogin = account.Login, BrokerName = account.BrokerName, Environment = account.Environment });
		return filter;
	}

	public ProtoBlotterItemListRes Page(ProtoBlotterItemListReq request, User user, Market market, long now)
	{
		// The short-term Trading Central signal of each symbol of the user's feed filter (its alias is its name), as the chart gets it;
		// their ids fall with the symbol's, so that the feed (newest first, then the higher id) lists them in the market's order.
		var signalRequest = new ProtoCIDGetTradingCentralReq { Term = ProtoCIDAnalyticalDataTargetTerm.ShortTerm };
		signalRequest.Symbol.AddRange(user.BlotterFilter.TradingCentralSymbols);
		var signals = TradingSignals.Answer(market, signalRequest, now)
			.Data.Select(s => Item(1_000_000 - market.Find(s.Symbol).Id, ProtoBlotterItemType.TargetItem, s.Timestamp, s));
		var opened = user.Accounts.Where(a => user.BlotterFilter.TradingAccountBlackList.All(l => l.TraderLogin != a.Login))
			.Select(a => Item(a.CtidTraderAccountId, ProtoBlotterItemType.BlotterAccountCreate, a.Registered, new ProtoBlotterAccountCreateItem
			{
				TraderLogin = a.Login, Live = a.Live, DepositCurrency = a.DepositAsset.Name, LeverageInCents = a.Leverage * 100, TraderAccountType = ProtoAccountType.Hedged,
			}));
		var matching = _items.Concat(opened).Concat(signals).Where(i => request.ItemType.Count == 0 || request.ItemType.Contains(i.ItemType))
			.Where(i => !request.ShouldSerializeFromTimestamp() || i.UtcItemTimestamp >= request.FromTimestamp)
			.Where(i => !request.ShouldSerializeToTimestamp() || i.UtcItemTimestamp <= request.ToTimestamp)
			.OrderByDescending(i => i.UtcItemTimestamp)
			.ToList();
		var rows = request.MaxRows > 0 ? request.MaxRows : matching.Count;
		var response = new ProtoBlotterItemListRes { HasMore = matching.Count > rows };
		response.Item.AddRange(matching.Take(rows));
		return response;
	}

	public ProtoCIDGetCalendarRes Calendar(ProtoCIDGetCalendarReq request)
	{
		var response = new ProtoCIDGetCalendarRes();
		response.News.AddRange(_calendar.Where(n => n.Timestamp >= request.FromTimestamp && n.Timestamp <= request.ToTimestamp
			&& (request.Currency.Count == 0 || request.Currency.Contains(n.Currency))));
		return response;
	}
}
