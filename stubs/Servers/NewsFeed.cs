// Stand-in for the account server's news: the activity feed's items (news with and without an image, economic calendar
// events, broker messages), made at the start with times around it, the short-term trading signal of each symbol of the
// user's feed filter's Trading Central list (as TradingSignals answers the chart), the opening of each of the user's trading
// accounts that the user's feed filter does not hide (the filter lists every other account of the user as shown), and the user's
// own events as they happened (copying a strategy created, started and stopped, hidden with the account it copies into or from;
// each sign-in to the user's account), paged newest first by time, kind and count as the item list request asks; and the
// economic calendar (events of each currency over the days around the start) that the calendar request reads by time and currency.
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.JavaMirror.Messages;
using ProtoBuf;

namespace Servers;

public sealed class NewsFeed
{
	private readonly List<ProtoBlotterItem> _items = [];
	private readonly List<ProtoCIDNews> _calendar = [];
	/// <summary>Each user's own events, with the login of the trading account each belongs to (0: none); their ids count from
	/// 2 000 000, clear of the other items' (and the world's ids are left to the accounts and trades).</summary>
	private readonly Dictionary<User, List<(long Login, ProtoBlotterItem Item)>> _own = [];
	private long _ownCount;
	/// <summary>The session data of each user's last sign-in.</summary>
	private readonly Dictionary<User, ProtoCIDSessionDataReq> _sessions = [];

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

	/// <summary>Notes in the user's feed that copying a strategy was created, started or stopped: the follower's sub-account, the
	/// strategy, the funds invested (cents) and the return on them so far (percent). The three items have the same
	/// fields, so one message serves them.</summary>
	public void Following(User user, ProtoBlotterItemType type, ProtoJMFollower follower, TraderAccount sub, long invested, long roi) =>
		Own(user, sub.Login, type, new ProtoFollowingStartedItem
		{
			TraderLogin = sub.Login, StrategyFollowerId = follower.StrategyFollowerId, StrategyProviderName = follower.StrategyProviderName,
			DepositCurrency = sub.DepositAsset.Name, Investment = invested, AllTimeTWRoi = roi, MoneyDigits = TraderAccount.MoneyDigits,
		});

	/// <summary>Notes a sign-in to the user's account in the user's feed: the application, device and address that the connection's
	/// session data named (no city or place: the stand-ins' network has no geo-IP). The app sends its session data once a run, so a
	/// connection without it is the app that signed in last.</summary>
	public void SignedIn(User user, ProtoCIDSessionDataReq session)
	{
		if (session != null) _sessions[user] = session;
		else session = _sessions.GetValueOrDefault(user);
		Own(user, 0, ProtoBlotterItemType.CsUserLogin, new ProtoBlotterUserLoginItem
		{
			AppName = $"{session?.ApplicationType} {session?.ApplicationVersion}".Trim(), DeviceName = session?.MachineId ?? "", ClientIp = session?.Ip ?? "",
		});
	}

	private void Own<T>(User user, long login, ProtoBlotterItemType type, T payload)
	{
		if (!_own.TryGetValue(user, out var items)) _own[user] = items = [];
		items.Add((login, Item(2_000_000 + ++_ownCount, type, World.Now, payload)));
	}

	/// <summary>Whether the user's feed filter hides the account, or the account whose copying sub-account it is.</summary>
	private static bool Hidden(User user, long login)
	{
		var parent = user.Accounts.Find(a => a.CtidTraderAccountId == user.Accounts.Find(s => s.Login == login)?.SubaccountOf);
		return user.BlotterFilter.TradingAccountBlackList.Any(l => l.TraderLogin == login || l.TraderLogin == parent?.Login);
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
		var own = _own.GetValueOrDefault(user, []).Where(o => o.Login == 0 || !Hidden(user, o.Login)).Select(o => o.Item);
		var matching = _items.Concat(opened).Concat(own).Concat(signals).Where(i => request.ItemType.Count == 0 || request.ItemType.Contains(i.ItemType))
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
