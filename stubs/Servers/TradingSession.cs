// Stand-in for the trading server, one connection: session data, token authentication (3500 → 3999), account,
// group, symbols (full and light lists), assets, asset classes and symbol categories, spot subscriptions with pushed quotes (and spot timestamp subscriptions), depth subscriptions with pushed levels,
// the symbols' aliases, tick data, tick bars, range bars, renko bricks and trend bars, orders, positions, a position's details with its deals, deals, the closing deals of a range, the account's balance history,
// the bonus history, trade statistics per symbol and day (TradeStatistics.cs), the statements-by-e-mail switch, ping.
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;

namespace Servers;

/// <summary>
/// Serves one client connection of a simulated trading server over a ProtoChannel. Handle takes
/// every inbound message under the world's lock and answers session, ping, version, time and
/// token-authentication requests at once. Every other request is refused until a token has set
/// Account, and is then dispatched by HandleAuthorized. Spot, depth, tick-bar and PnL subscriptions
/// are per-connection sets that OnPrices, called after prices move, reads to decide what to push.
/// Trading requests go through TraderAccount, and Reply publishes the resulting execution events to
/// every session of the account.
/// </summary>
public sealed class TradingSession(World world, ProtoChannel channel)
{
	private readonly HashSet<long> _spots = [];
	private readonly HashSet<long> _depths = [];
	private readonly HashSet<(long Symbol, ProtoTickbarPeriod Period)> _tickBars = [];
	private bool _pnl;

	public ProtoChannel Channel { get; } = channel;
	public TraderAccount Account { get; private set; }

	/// <summary>Called under the world lock after prices moved.</summary>
	public void OnPrices(List<MarketSymbol> moved)
	{
		foreach (var symbol in moved)
		{
			if (_spots.Contains(symbol.Id)) Channel.Post(Spot(symbol));
			if (_depths.Contains(symbol.Id)) Channel.Post(Depth(symbol));
			foreach (var (id, period) in _tickBars.Where(t => t.Symbol == symbol.Id))
			{
				var spot = new ProtoSpotEvent { SymbolId = id };
				spot.Tickbar.Add(symbol.CurrentTickBar(period));
				Channel.Post(spot);
			}
		}
		if (_pnl && Account != null && Account.Positions.Count > 0 && moved.Any(m => Account.Positions.Values.Any(p => p.Symbol == m)))
		{
			var pnl = Account.ToCents(Account.NetUnrealizedPnL(world.Market));
			Channel.Post(new ProtoPnLChangedEvent { GrossUnrealizedPnL = pnl, NetUnrealizedPnL = pnl, MoneyDigits = TraderAccount.MoneyDigits });
		}
	}

	private static ProtoSpotEvent Spot(MarketSymbol symbol)
	{
		var spot = new ProtoSpotEvent { SymbolId = symbol.Id, Bid = symbol.Bid, Ask = symbol.Ask, Timestamp = symbol.LastTime };
		if (symbol.Day is { } day)
		{
			spot.DailyOpen = day.Open;
			spot.DailyHigh = day.High;
			spot.DailyLow = day.Low;
		}
		return spot;
	}

	/// <summary>Five levels a side, a point apart from the bid and ask; each level keeps its id, so a new event replaces it.</summary>
	private static ProtoDepthEvent Depth(MarketSymbol symbol)
	{
		// The levels are built from the current bid and ask, with sizes of 500,000 times the level
		// number, and are not read from any order book, unlike a live server, whose depth reflects
		// the liquidity actually quoted.
		var depth = new ProtoDepthEvent { SymbolId = symbol.Id };
		for (var level = 0; level < 5; level++)
		{
			var size = (ulong)(level + 1) * 500_000;
			depth.NewQuotes.Add(new ProtoDepthQuote { Id = (ulong)level + 1, Size = size, Bid = symbol.Bid - level * symbol.PointUnits });
			depth.NewQuotes.Add(new ProtoDepthQuote { Id = (ulong)level + 6, Size = size, Ask = symbol.Ask + level * symbol.PointUnits });
		}
		return depth;
	}

	public void Handle(ProtoMessage message)
	{
		var id = message.ClientMsgId;
		lock (world.Gate)
		{
			switch ((ProtoCSPayloadType)message.PayloadType)
			{
				case ProtoCSPayloadType.PROTO_SESSION_DATA_REQ:
					ProtoChannel.Read<ProtoSessionDataReq>(message);
					Channel.Post(new ProtoSessionDataRes(), id);
					return;
				case ProtoCSPayloadType.PROTO_PROXY_PING_REQ:
					Channel.Post(new ProtoProxyPingRes(), id);
					return;
				case ProtoCSPayloadType.PROTO_VERSION_REQ:
					// The version is a fixed string here, unlike a live server, which reports the
					// version it runs.
					Channel.Post(new ProtoVersionRes { Version = "stand-in 1.0" }, id);
					return;
				case ProtoCSPayloadType.PROTO_SERVER_TIME_REQ:
					Channel.Post(new ProtoServerTimeRes { Timestamp = World.Now }, id);
					return;
				case ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_REQ:
					Authenticate(ProtoChannel.Read<ProtoCSv1TraderAuthTokenReq>(message), id);
					return;
				case ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_REQ:
					var legacy = ProtoChannel.Read<ProtoTraderAuthTokenReq>(message);
					if (legacy.Token == null || !world.TradingTokens.TryGetValue(legacy.Token, out var account) || account.Login != legacy.Login)
						Channel.Post(new ProtoTraderAuthTokenErrorRes { ErrorCode = ProtoResultCode.RET_TOKEN_REVOKED }, id);
					else
					{
						Account = account;
						Channel.Post(new ProtoTraderAuthTokenRes { ServerTimeOffs = 0, ServerTimeZone = "UTC", Live = account.Live }, id);
					}
					return;
			}
			if ((ProtoPayloadType)message.PayloadType == ProtoPayloadType.EvtHeartbeat) return;
			if (Account == null)
			{
				Channel.Post(new ProtoErrorRes { ErrorCode = ProtoCSErrorCode.UNAUTHORIZED.ToString(), Description = "Authenticate with a trading token first" }, id);
				return;
			}
			HandleAuthorized(message, id);
		}
	}

	private void Authenticate(ProtoCSv1TraderAuthTokenReq request, string id)
	{
		if (request.Token == null || !world.TradingTokens.TryGetValue(request.Token, out var account))
		{
			Channel.Post(new ProtoErrorRes { ErrorCode = "RET_TOKEN_REVOKED", Description = "Unknown trading token" }, id);
			return;
		}
		Account = account;
		var market = world.Market;
		var requested = request.SubscribedToSymbolId ?? [];
		var notFound = requested.Where(s => market.Find(s) == null).ToArray();
		foreach (var s in requested.Except(notFound)) _spots.Add(s);
		var response = new ProtoCSv1TraderAuthTokenRes
		{
			ServerTimeZone = "UTC", TimeInMillis = World.Now, Live = account.Live, Balance = account.Balance,
			NetUnrealizedPnL = account.ToCents(account.NetUnrealizedPnL(market)), Equity = account.ToCents(account.Equity(market)),
			MoneyDigits = TraderAccount.MoneyDigits, DepositAssetDigits = (uint)account.DepositAsset.Digits, DepositAssetDisplayName = account.DepositAsset.Name,
		};
		if (notFound.Length > 0) response.NotFoundSymbolId = notFound;
		Channel.Post(response, id);
		foreach (var s in requested.Except(notFound)) Channel.Post(Spot(market.Find(s)));
	}

	private void HandleAuthorized(ProtoMessage message, string id)
	{
		var market = world.Market;
		var account = Account;
		var now = World.Now;
		switch ((ProtoCSPayloadType)message.PayloadType)
		{
			case ProtoCSPayloadType.PROTO_READY_ACCOUNT_REQ:
				Channel.Post(new ProtoReadyAccountRes { Trader = account.ToProtoTrader() }, id);
				break;
			case ProtoCSPayloadType.PROTO_READY_GROUP_REQ:
				var group = new ProtoGroup { GroupId = 1, Name = account.Live ? "Live" : "Demo", Enabled = true, HasAccess = true, MarginStopout = account.StopOutLevel };
				group.Symbol.AddRange(market.Symbols.Select(s => new ProtoGroupSymbol { SymbolId = s.Id, Enabled = true }));
				Channel.Post(new ProtoReadyGroupRes { Group = group }, id);
				break;
			case ProtoCSPayloadType.PROTO_READY_TRADES_LIST_REQ:
				var trades = new ProtoReadyTradesListRes();
				trades.Position.AddRange(account.Positions.Values.Select(account.ToProto));
				trades.PendingOrder.AddRange(account.Orders.Values.Select(TraderAccount.ToProto));
				Channel.Post(trades, id);
				foreach (var position in account.Positions.Values) Channel.Post(account.MarginChanged(market, position));
				break;
			case ProtoCSPayloadType.PROTO_SYMBOL_BY_ID_REQ:
				var ids = ProtoChannel.Read<ProtoSymbolByIdReq>(message).SymbolId ?? [];
				var symbols = new ProtoSymbolByIdRes();
				symbols.Symbol.AddRange((ids.Length == 0 ? market.Symbols : ids.Select(market.Find).Where(s => s != null)).Select(s => s.ToProto()));
				Channel.Post(symbols, id);
				break;
			case ProtoCSPayloadType.PROTO_SYMBOL_BY_NAME_REQ:
				var byName = new ProtoSymbolByNameRes();
				byName.Symbol.AddRange(ProtoChannel.Read<ProtoSymbolByNameReq>(message).SymbolName.Select(market.Find).Where(s => s != null).Select(s => s.ToProto()));
				Channel.Post(byName, id);
				break;
			case ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_REQ:
				// A symbol without a description (or an unknown one) answers with none.
				var described = market.Find(ProtoChannel.Read<ProtoGetSymbolDescriptionReq>(message).SymbolId);
				Channel.Post(new ProtoGetSymbolDescriptionRes { SymbolDescription = described?.Description == null ? null : new ProtoSymbolDescription { SymbolId = described.Id, Description = described.Description } }, id);
				break;
			case ProtoCSPayloadType.PROTO_SYMBOL_ALIAS_LIST_REQ:
				// A symbol's Trading Central alias is its name (as TradingSignals reads it); none has an Autochartist alias.
				var aliases = new ProtoSymbolAliasListRes();
				aliases.SymbolAlias.AddRange(market.Symbols.Select(s => new ProtoSymbolAlias { Name = s.Name, TradingCentralAlias = s.Name }));
				Channel.Post(aliases, id);
				break;
			case ProtoCSPayloadType.PROTO_SYMBOL_BY_AUTOCHARTIST_ALIAS_REQ:
				// The stand-in's symbols have no Autochartist aliases.
				Channel.Post(new ProtoSymbolByAutochartistAliasRes(), id);
				break;
			case ProtoCSPayloadType.PROTO_FAVORITE_LIGHT_SYMBOL_LIST_REQ:
				// The broker's popular markets: every symbol of the stand-in's market, in its order.
				var favorites = new ProtoFavoriteLightSymbolsRes();
				favorites.Symbol.AddRange(market.Symbols.Select((s, i) => s.ToLightProto(i)));
				Channel.Post(favorites, id);
				break;
			case ProtoCSPayloadType.PROTO_LIGHT_SYMBOL_LIST_REQ:
				var lightSymbols = new ProtoLightSymbolListRes();
				lightSymbols.Symbol.AddRange(market.Symbols.Select((s, i) => s.ToLightProto(i)));
				Channel.Post(lightSymbols, id);
				break;
			case ProtoCSPayloadType.PROTO_SYMBOLS_FOR_CONVERSION_REQ:
				// The symbols whose prices convert the first asset into the last (a position's profit into the deposit asset).
				var conversionRequest = ProtoChannel.Read<ProtoGetSymbolsForConversionReq>(message);
				var conversion = new ProtoGetSymbolsForConversionRes();
				conversion.Symbol.AddRange(market.ConversionChain(conversionRequest.FirstAssetId, conversionRequest.LastAssetId)
					.Select(s => new ProtoConversionSymbol { Id = s.Id, BaseAssetId = s.Base.Id, QuoteAssetId = s.Quote.Id }));
				Channel.Post(conversion, id);
				break;
			case ProtoCSPayloadType.PROTO_ASSET_LIST_REQ:
				var assets = new ProtoAssetListRes();
				assets.Asset.AddRange(market.Assets.Select(a => a.ToProto()));
				Channel.Post(assets, id);
				break;
			case ProtoCSPayloadType.PROTO_ASSET_CLASS_LIST_REQ:
				var classes = new ProtoAssetClassListRes();
				classes.AssetClass.AddRange(Market.AssetClasses.Select(c => new ProtoAssetClass { Id = c.Id, Name = c.Name }));
				Channel.Post(classes, id);
				break;
			case ProtoCSPayloadType.PROTO_CALCULATE_TRADE_STATISTICS_REQ:
				var days = ProtoChannel.Read<ProtoCalculateTradeStatisticsReq>(message);
				Channel.Post(TradeStatistics.Calculate(Account, days.FromDate, days.ToDate), id);
				break;
			case ProtoCSPayloadType.PROTO_SYMBOL_CATEGORY_LIST_REQ:
				var categories = new ProtoSymbolCategoryListRes();
				categories.SymbolCategory.AddRange(Market.Categories.Select((c, i) => new ProtoSymbolCategory { Id = c.Id, AssetClassId = c.Id, Name = c.Name, SortingNumber = i, IsDomEnabled = true }));
				Channel.Post(categories, id);
				break;
			case ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_QUOTES_REQ:
				var subscribe = ProtoChannel.Read<ProtoSubscribeSpotQuotesReq>(message).SymbolId ?? [];
				var unknown = subscribe.FirstOrDefault(s => market.Find(s) == null);
				if (unknown != 0)
				{
					Channel.Post(new ProtoErrorRes { ErrorCode = ProtoCSErrorCode.UNKNOWN_SYMBOL.ToString(), Description = $"Symbol {unknown} not found" }, id);
					break;
				}
				Channel.PostEmpty((uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_QUOTES_RES, id);
				foreach (var s in subscribe.Where(_spots.Add)) Channel.Post(Spot(market.Find(s)));
				break;
			case ProtoCSPayloadType.PROTO_UNSUBSCRIBE_SPOT_QUOTES_REQ:
				foreach (var s in ProtoChannel.Read<ProtoUnsubscribeSpotQuotesReq>(message).SymbolId ?? []) _spots.Remove(s);
				Channel.PostEmpty((uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_SPOT_QUOTES_RES, id);
				break;
			case ProtoCSPayloadType.PROTO_SUBSCRIBE_DEPTH_QUOTES_REQ:
				var depthSymbols = (ProtoChannel.Read<ProtoSubscribeDepthQuotesReq>(message).SymbolId ?? []).Where(s => market.Find(s) != null).ToList();
				Channel.PostEmpty((uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_DEPTH_QUOTES_RES, id);
				foreach (var s in depthSymbols.Where(_depths.Add)) Channel.Post(Depth(market.Find(s)));
				break;
			case ProtoCSPayloadType.PROTO_UNSUBSCRIBE_DEPTH_QUOTES_REQ:
				foreach (var s in ProtoChannel.Read<ProtoUnsubscribeDepthQuotesReq>(message).SymbolId ?? []) _depths.Remove(s);
				Channel.PostEmpty((uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_DEPTH_QUOTES_RES, id);
				break;
			case ProtoCSPayloadType.PROTO_CURRENT_TICKBAR_REQ:
				var current = ProtoChannel.Read<ProtoCurrentTickbarReq>(message);
				var barSymbol = market.Find((long)current.SymbolId) ?? throw new ArgumentException($"Symbol {current.SymbolId} not found");
				_tickBars.Add(((long)current.SymbolId, current.Period));
				var first = new ProtoSpotEvent { SymbolId = barSymbol.Id };
				first.Tickbar.Add(barSymbol.CurrentTickBar(current.Period));
				Channel.Post(first, id);
				break;
			case ProtoCSPayloadType.PROTO_GET_TICKDATA_REQ:
				var tickRequest = ProtoChannel.Read<ProtoGetTickDataReq>(message);
				var tickSymbol = market.Find(tickRequest.SymbolId) ?? throw new ArgumentException($"Symbol {tickRequest.SymbolId} not found");
				var to = tickRequest.ToTimestamp == 0 ? now : tickRequest.ToTimestamp;
				var max = tickRequest.MaxRows > 0 ? tickRequest.MaxRows : 5000;
				var ticks = tickSymbol.Ticks.Where(t => t.Time >= tickRequest.FromTimestamp && t.Time <= to).ToList();
				var tickData = new ProtoGetTickDataRes { HasMore = ticks.Count > max };
				tickData.TickData.AddRange(ticks.Skip(Math.Max(0, ticks.Count - max)).Reverse()
					.Select(t => new ProtoTickData { Timestamp = t.Time, Tick = tickRequest.Type == ProtoQuoteType.ASK ? t.Ask : t.Bid }));
				Channel.Post(tickData, id);
				break;
			case ProtoCSPayloadType.PROTO_GET_TRENDBARS_REQ:
				// Time bars from the one-minute bars of the market: from FromTimestamp, or the last Count bars, up to ToTimestamp.
				var barsRequest = ProtoChannel.Read<ProtoGetTrendbarsReq>(message);
				var barsSymbol = market.Find(barsRequest.SymbolId) ?? throw new ArgumentException($"Symbol {barsRequest.SymbolId} not found");
				var periodMinutes = TrendbarMinutes(barsRequest.Period);
				var allBars = barsSymbol.Bars(periodMinutes, barsRequest.ShouldSerializeFromTimestamp() ? barsRequest.FromTimestamp : 0, barsRequest.ToTimestamp, int.MaxValue);
				var maxBars = barsRequest.ShouldSerializeCount() && barsRequest.Count > 0 ? (int)Math.Min(barsRequest.Count, int.MaxValue) : allBars.Count;
				var trendbars = new ProtoGetTrendbarsRes { SymbolId = barsSymbol.Id, Period = barsRequest.Period, HasMore = allBars.Count > maxBars };
				trendbars.Trendbar.AddRange(allBars.Skip(allBars.Count - Math.Min(maxBars, allBars.Count)).Select(b => new ProtoTrendbar
				{
					Period = barsRequest.Period, Volume = b.Volume, Low = b.Low, DeltaOpen = (ulong)(b.Open - b.Low), DeltaHigh = (ulong)(b.High - b.Low),
					DeltaClose = (ulong)(b.Close - b.Low), UtcTimestampInMinutes = (uint)(b.Time / 60000),
				}));
				Channel.Post(trendbars, id);
				break;
			case ProtoCSPayloadType.PROTO_GET_TICKBARS_REQ:
				// Tick bars of the market's ticks: from FromTimestamp, or the last Count bars, up to ToTimestamp.
				var tickBarsRequest = ProtoChannel.Read<ProtoGetTickbarsReq>(message);
				var tickBarsSymbol = market.Find(tickBarsRequest.SymbolId) ?? throw new ArgumentException($"Symbol {tickBarsRequest.SymbolId} not found");
				var allTickBars = tickBarsSymbol.TickBars(tickBarsRequest.Period, tickBarsRequest.FromTimestamp, tickBarsRequest.ToTimestamp, int.MaxValue);
				var tickBars = new ProtoGetTickbarsRes { SymbolId = tickBarsSymbol.Id, Period = tickBarsRequest.Period };
				tickBars.Tickbar.AddRange(Last(allTickBars, tickBarsRequest.Count));
				tickBars.HasMore = allTickBars.Count > tickBars.Tickbar.Count;
				Channel.Post(tickBars, id);
				break;
			case ProtoCSPayloadType.PROTO_GET_RANGE_REQ:
				// Range bars of Height pips of the market's ticks, the last one still forming: from FromTimestamp, or the last Count bars, up to ToTimestamp.
				var rangeRequest = ProtoChannel.Read<ProtoGetRangebarReq>(message);
				var rangeSymbol = market.Find(rangeRequest.SymbolId) ?? throw new ArgumentException($"Symbol {rangeRequest.SymbolId} not found");
				var allRangeBars = rangeSymbol.RangeBars(rangeRequest.Height * rangeSymbol.PipUnits, (long)rangeRequest.FromTimestamp, (long)rangeRequest.ToTimestamp);
				var rangeBars = new ProtoGetRangebarRes();
				rangeBars.Rangebar.AddRange(Last(allRangeBars, rangeRequest.Count));
				rangeBars.HasMore = allRangeBars.Count > rangeBars.Rangebar.Count;
				Channel.Post(rangeBars, id);
				break;
			case ProtoCSPayloadType.PROTO_GET_RENKO_REQ:
				// The bids that completed renko bricks of Height pips, from the low and open time of the brick before the first; a span without one answers with none.
				var renkoRequest = ProtoChannel.Read<ProtoGetRenkoReq>(message);
				var renkoSymbol = market.Find(renkoRequest.SymbolId) ?? throw new ArgumentException($"Symbol {renkoRequest.SymbolId} not found");
				var allRenkoBids = renkoSymbol.RenkoBids(renkoRequest.Height * renkoSymbol.PipUnits, (long)renkoRequest.FromTimestamp, (long)renkoRequest.ToTimestamp);
				var renkoBids = Last(allRenkoBids, renkoRequest.Count);
				var renko = new ProtoGetRenkoRes { HasMore = allRenkoBids.Count > renkoBids.Count };
				if (renkoBids.Count > 0)
				{
					(renko.StartPrice, renko.StartTimestamp) = (renkoBids[0].Low, renkoBids[0].OpenTime);
					renko.Renkobid.AddRange(renkoBids.Select(b => b.Bid));
				}
				Channel.Post(renko, id);
				break;
			case ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_TIMESTAMP_REQ:
				// Every spot event of the stand-in carries its quote time already.
				Channel.PostEmpty((uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_TIMESTAMP_RES, id);
				break;
			case ProtoCSPayloadType.PROTO_UNSUBSCRIBE_SPOT_TIMESTAMP_REQ:
				Channel.PostEmpty((uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_SPOT_TIMESTAMP_RES, id);
				break;
			case ProtoCSPayloadType.PROTO_NEW_ORDER_REQ:
				Reply(account.NewOrder(world, ProtoChannel.Read<ProtoNewOrderReq>(message), now), id);
				break;
			case ProtoCSPayloadType.PROTO_CLOSE_POSITION_REQ:
				Reply(account.ClosePosition(world, ProtoChannel.Read<ProtoClosePositionReq>(message), now), id);
				break;
			case ProtoCSPayloadType.PROTO_CANCEL_ORDER_REQ:
				Reply(account.CancelOrder(ProtoChannel.Read<ProtoCancelOrderReq>(message), now), id);
				break;
			case ProtoCSPayloadType.PROTO_AMEND_ORDER_REQ:
				Reply(account.AmendOrder(ProtoChannel.Read<ProtoAmendOrderReq>(message), now), id);
				break;
			case ProtoCSPayloadType.PROTO_AMEND_POSITION_STOPLOSS_TAKE_REQ:
				Reply(account.AmendPosition(ProtoChannel.Read<ProtoAmendPositionStopLossLanmeTorReq>(message), now), id);
				break;
			case ProtoCSPayloadType.PROTO_XGET_ACCOUNT_HISTORY_REQ:
				// The account's balance changes (deposits, withdrawals, closed positions) in the range.
				var historyRequest = ProtoChannel.Read<ProtoXGetAccountHistoryReq>(message);
				var history = new ProtoXGetAccountHistoryRes();
				history.DepositWithdraw.AddRange(account.BalanceHistory.Where(b => b.ChangeTimestamp >= historyRequest.FromTime && b.ChangeTimestamp <= historyRequest.ToTime));
				Channel.Post(history, id);
				break;
			case ProtoCSPayloadType.PROTO_LIGHT_DEAL_LIST_REQ:
				// The deals that closed (part of) a position, executed in the range.
				var dealsRequest = ProtoChannel.Read<ProtoLightDealListReq>(message);
				var closingDeals = new ProtoLightDealListRes();
				closingDeals.ClosingDeal.AddRange(account.Deals.Where(d => d.ClosePositionDetail != null && d.ExecutionTimestamp >= dealsRequest.FromTimestamp && d.ExecutionTimestamp <= dealsRequest.ToTimestamp)
					.Select(d => new ProtoLightClosingDeal
					{
						DealId = d.DealId, PositionId = d.PositionId, SymbolId = d.SymbolId, TradeSide = d.TradeSide, FilledVolume = d.FilledVolume, ExecutionPrice = d.ExecutionPrice,
						ExecutionTimestamp = d.ExecutionTimestamp, BaseToUsdConversionRate = d.BaseToUsdConversionRate, ClosePositionDetail = new ProtoLightClosePositionDetail
						{
							EntryPrice = d.ClosePositionDetail.EntryPrice, Profit = d.ClosePositionDetail.Profit, ClosedVolume = d.ClosePositionDetail.ClosedVolume, MoneyDigits = TraderAccount.MoneyDigits,
						},
					}));
				Channel.Post(closingDeals, id);
				break;
			case ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_REQ:
				var bonusRequest = ProtoChannel.Read<ProtoBonusHistoryListReq>(message);
				var bonuses = new ProtoBonusHistoryListRes { HasMore = false };
				bonuses.BonusDepositWithdraw.AddRange(account.BonusHistory.Where(b => b.ChangeTimestamp >= bonusRequest.FromTimestamp && b.ChangeTimestamp <= bonusRequest.ToTimestamp));
				Channel.Post(bonuses, id);
				break;
			case ProtoCSPayloadType.PROTO_TRADER_GET_DEAL_REQ:
				var dealId = ProtoChannel.Read<ProtoTraderGetDealReq>(message).DealId;
				var deal = account.Deals.FirstOrDefault(d => d.DealId == dealId);
				if (deal == null) Channel.Post(new ProtoErrorRes { ErrorCode = "DEAL_NOT_FOUND", Description = $"Deal {dealId} not found" }, id);
				else Channel.Post(new ProtoTraderGetDealRes { Deal = deal }, id);
				break;
			case ProtoCSPayloadType.PROTO_POSITION_DETAILS_REQ:
				var detailsId = ProtoChannel.Read<ProtoPositionDetailsReq>(message).PositionId;
				if (!account.Positions.TryGetValue(detailsId, out var detailsPosition)) Channel.Post(new ProtoErrorRes { ErrorCode = ProtoCSErrorCode.POSITION_NOT_FOUND.ToString(), Description = $"Position {detailsId} not found" }, id);
				else
				{
					var details = new ProtoPositionDetailsRes { Position = account.ToProto(detailsPosition) };
					details.Deal.AddRange(account.Deals.Where(d => d.PositionId == detailsId));
					Channel.Post(details, id);
				}
				break;
			case ProtoCSPayloadType.PROTO_DEAL_OFFSET_LIST_REQ:
				Channel.Post(Offsets(ProtoChannel.Read<ProtoDealOffsetListReq>(message).DealId), id);
				break;
			case ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_REQ:
				Channel.Post(new ProtoGetAccountEquityRes { Equity = account.ToCents(account.Equity(market)), Balance = account.Balance, MoneyDigits = TraderAccount.MoneyDigits }, id);
				break;
			case ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_REQ:
				Channel.Post(new ProtoGetInitialBalanceRes { Balance = account.InitialBalance, MoneyDigits = TraderAccount.MoneyDigits }, id);
				break;
			case ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_REQ:
				var marginRequest = ProtoChannel.Read<ProtoCalculateExpectedMarginReq>(message);
				var marginSymbol = market.Find(marginRequest.SymbolId) ?? throw new ArgumentException($"Symbol {marginRequest.SymbolId} not found");
				var margins = new ProtoCalculateExpectedMarginRes { MoneyDigits = TraderAccount.MoneyDigits };
				foreach (var volume in marginRequest.Volume ?? [])
				{
					var margin = account.ToCents(account.Margin(market, marginSymbol, volume));
					margins.Margin.Add(new ProtoExpectedMargin { Volume = volume, BuyMargin = margin, SellMargin = margin });
				}
				Channel.Post(margins, id);
				break;
			case ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_REQ:
				account.SendOwnStatement = ProtoChannel.Read<ProtoChangeSendOwnStatementReq>(message).SendOwnStatement;
				Channel.Post(new ProtoChangeSendOwnStatementRes(), id);
				world.Publish(account, [new ProtoTraderUpdatedEvent { Trader = account.ToProtoTrader() }]);
				break;
			case ProtoCSPayloadType.PROTO_SUBSCRIBE_PNL_CHANGE_REQ:
				_pnl = true;
				Channel.Post(new ProtoSubscribePnLChangeRes(), id);
				break;
			case ProtoCSPayloadType.PROTO_UNSUBSCRIBE_PNL_CHANGE_REQ:
				_pnl = false;
				Channel.Post(new ProtoUnsubscribePnLChangeRes(), id);
				break;
			default:
				Console.WriteLine($"[{Channel.Name}] no handler for payload type {message.PayloadType}");
				Channel.Post(new ProtoErrorRes { ErrorCode = ProtoCSErrorCode.UNSUPPORTED_COMMAND.ToString(), Description = $"Payload type {message.PayloadType} is not served by the stand-in" }, id);
				break;
		}
	}

	/// <summary>The last count items (all of them for a count of 0, sent when a request gives its start instead).</summary>
	private static List<T> Last<T>(List<T> items, uint count) => count == 0 || count >= items.Count ? items : items.GetRange(items.Count - (int)count, (int)count);

	/// <summary>The length of a trend bar period in minutes (a month counts from the week it starts in).</summary>
	private static int TrendbarMinutes(ProtoTrendbarPeriod period) => period switch
	{
		ProtoTrendbarPeriod.M1 => 1, ProtoTrendbarPeriod.M2 => 2, ProtoTrendbarPeriod.M3 => 3, ProtoTrendbarPeriod.M4 => 4,
		ProtoTrendbarPeriod.M5 => 5, ProtoTrendbarPeriod.M10 => 10, ProtoTrendbarPeriod.M15 => 15, ProtoTrendbarPeriod.M30 => 30,
		ProtoTrendbarPeriod.H1 => 60, ProtoTrendbarPeriod.H4 => 240, ProtoTrendbarPeriod.H12 => 720, ProtoTrendbarPeriod.D1 => 1440,
		ProtoTrendbarPeriod.W1 => 10080, ProtoTrendbarPeriod.MN1 => 43200,
		_ => throw new ArgumentOutOfRangeException(nameof(period), period, null)
	};

	/// <summary>Execution events to every session of the account (this one with the clientMsgId), or an order error event.</summary>
	private void Reply(TradeResult result, string id)
	{
		if (result.Error != null)
		{
			var error = new ProtoOrderErrorEvent { ErrorCode = result.Error, Description = result.Error };
			if (result.OrderId != 0) error.OrderId = result.OrderId;
			if (result.PositionId != 0) error.PositionId = result.PositionId;
			Channel.Post(error, id);
			return;
		}
		world.Publish(Account, result.Events, this, id);
	}

	/// <summary>For a deal: the deals that closed (offset) it, and the opening deals it closed.</summary>
	private ProtoDealOffsetListRes Offsets(long dealId)
	{
		var deals = Account.Deals;
		var deal = deals.FirstOrDefault(d => d.DealId == dealId) ?? throw new ArgumentException($"Deal {dealId} not found");
		var samePosition = deals.Where(d => d.PositionId == deal.PositionId && d.DealId != deal.DealId).ToList();
		var opening = deals.First(d => d.PositionId == deal.PositionId);
		var result = new ProtoDealOffsetListRes();
		static ProtoDealOffset Light(ProtoDeal d) => new() { DealId = d.DealId, Volume = d.FilledVolume, ExecutionTimestamp = d.ExecutionTimestamp, ExecutionPrice = d.ExecutionPrice };
		if (deal == opening) result.OffsetBy.AddRange(samePosition.Where(d => d.TradeSide != deal.TradeSide).Select(Light));
		else result.Offsetting.Add(Light(opening));
		return result;
	}
}
