// Stand-in for a trading account on the trading server: balance, leverage, positions, pending orders,
// deals and balance history, with the order checks (symbol, volume limits, enough margin, stop loss options) and fills;
// a stop loss keeps its trigger side, trailing and guaranteed options, and a trailing one follows the price.
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;

namespace Servers;

public sealed class OpenPosition
{
	public long Id { get; init; }
	public MarketSymbol Symbol { get; init; }
	public ProtoTradeSide Side { get; init; }
	public long Volume { get; set; }
	public double Price { get; set; }
	public long OpenTime { get; init; }
	public double? StopLoss { get; set; }
	public double? TakeProfit { get; set; }
	public StopLossOptions StopLossOptions { get; set; } = new();
	/// <summary>A trailing stop loss's distance from the price that closes the position, kept as the price moves in its favour.</summary>
	public double TrailingDistance { get; set; }
	public long Updated { get; set; }
	public ProtoPositionStatus Status { get; set; } = ProtoPositionStatus.POSITION_STATUS_OPEN;
	public double Units => Volume / 100d;
	public int Sign => Side == ProtoTradeSide.BUY ? 1 : -1;
}

public sealed class PendingOrder
{
	public long Id { get; init; }
	public MarketSymbol Symbol { get; init; }
	public ProtoTradeSide Side { get; init; }
	public ProtoOrderType Type { get; init; }
	public long Volume { get; set; }
	public double TriggerPrice { get; set; }
	/// <summary>A stop-limit order's worst fill price: its stop price moved by the slippage the request gave.</summary>
	public double LimitPrice { get; set; }
	public ProtoTimeInForce TimeInForce { get; set; } = ProtoTimeInForce.GOOD_TILL_CANCEL;
	public long Expiration { get; set; }
	public long RelativeStopLoss { get; set; }
	public long RelativeTakeProfit { get; set; }
	public double StopLoss { get; set; }
	public double TakeProfit { get; set; }
	public StopLossOptions StopLossOptions { get; set; } = new();
	public long Created { get; init; }
	public long Updated { get; set; }
	public ProtoOrderStatus Status { get; set; } = ProtoOrderStatus.ORDER_STATUS_ACCEPTED;
}

/// <summary>How a stop loss triggers (on the closing side's price or the other's, once or on two prices in a row), whether it trails and whether it is guaranteed.</summary>
public sealed record StopLossOptions(ProtoOrderTriggerMethod TriggerMethod = ProtoOrderTriggerMethod.TRADE, bool Trailing = false, bool Guaranteed = false)
{
	public void WriteTo(ProtoPosition proto) => (proto.StopLossTriggerMethod, proto.TrailingStopLoss, proto.GuaranteedStopLoss) = (TriggerMethod, Trailing, Guaranteed);
	public void WriteTo(ProtoOrder proto) => (proto.StopLossTriggerMethod, proto.TrailingStopLoss, proto.GuaranteedStopLoss) = (TriggerMethod, Trailing, Guaranteed);
}

/// <summary>The outcome of one trading request: an error code, or the execution events it produced in order.</summary>
public sealed record TradeResult(string Error, List<IHasPayloadType> Events, long OrderId = 0, long PositionId = 0)
{
	public static TradeResult Fail(string error, long orderId = 0, long positionId = 0) => new(error, [], orderId, positionId);
}

public sealed class TraderAccount
{
	public const uint MoneyDigits = 2;
	public long CtidTraderAccountId { get; init; }
	public long TraderId { get; init; }
	public long Login { get; init; }
	public long UserId { get; init; }
	public bool Live { get; init; }
	/// <summary>The broker the stand-ins serve: the app build's own (its OriginalImmutableSimplifiedName), whose accounts the app lists.</summary>
	public string BrokerName { get; init; } = "cysarelmarkets";
	public string Name { get; set; } = "";
	public MarketAsset DepositAsset { get; init; }
	public int Leverage { get; set; } = 100;
	public long Balance { get; set; }
	public long InitialBalance { get; init; }
	public long Registered { get; set; }
	public bool Hidden { get; set; }
	/// <summary>The nickname or e-mail of the user the owner shares the account with (null: not shared); it is in that user's list too.</summary>
	public string SharedWith { get; set; }
	/// <summary>The account a copy-trading follower's sub-account belongs to.</summary>
	public long? SubaccountOf { get; set; }
	/// <summary>Whether the account's statements go out by e-mail (the settings' alerts tab switches it).</summary>
	public bool SendOwnStatement { get; set; }
	/// <summary>Its access is close-only (the account server's access rights).</summary>
	public bool CloseOnly { get; set; }
	public double StopOutLevel { get; init; } = 0.5;
	public Dictionary<long, OpenPosition> Positions { get; } = [];
	public Dictionary<long, PendingOrder> Orders { get; } = [];
	public List<ProtoDeal> Deals { get; } = [];
	public List<ProtoOrder> ClosedOrders { get; } = [];
	public List<ProtoDepositWithdraw> BalanceHistory { get; } = [];
	public List<ProtoBonusDepositWithdraw> BonusHistory { get; } = [];
	public string Environment => Live ? "live" : "demo";

	public ProtoTrader ToProtoTrader() => new()
	{
		TraderId = TraderId, Login = Login, Balance = Balance, MoneyDigits = MoneyDigits, AccountType = ProtoAccountType.GROSS, BrokerName = BrokerName,
		LeverageInCents = (uint)(Leverage * 100), AccessRights = ProtoAccessRights.FullAccess, RegistrationTimestamp = Registered,
		// Every balance change adds one history entry, so the count orders the balances; the margin check sums all positions.
		BalanceVersion = BalanceHistory.Count, MarginStopOutLevel = StopOutLevel * 100, TotalMarginCalculationType = ProtoTotalMarginCalculationType.SUM,
		// The bonuses the account holds: the sum of its bonus operations.
		ManagerBonus = BonusHistory.Sum(b => b.Delta),
		SendOwnStatement = SendOwnStatement,
	};

	// ---- money ----

	public double ToMoney(long cents) => cents / 100d;
	public long ToCents(double money) => (long)Math.Round(money * 100);

	public double UnrealizedPnL(Market market, OpenPosition position)
	{
		var exit = position.Side == ProtoTradeSide.BUY ? position.Symbol.BidPrice : position.Symbol.AskPrice;
		return market.Convert((exit - position.Price) * position.Sign * position.Units, position.Symbol.Quote, DepositAsset);
	}

	public double Margin(Market market, MarketSymbol symbol, long volume) =>
		market.Convert(volume / 100d, symbol.Base, DepositAsset) / Math.Max(Leverage, 1);

	/// <summary>A position's margin: its volume at its price, converted from the quote asset to the deposit asset as its profit is, over the leverage.</summary>
	public double Margin(Market market, OpenPosition p) => market.Convert(p.Units * p.Price, p.Symbol.Quote, DepositAsset) / Math.Max(Leverage, 1);

	public ProtoMarginChangedEvent MarginChanged(Market market, OpenPosition p) =>
		new() { PositionId = p.Id, UsedMargin = ToCents(Margin(market, p)), MoneyDigits = (int)MoneyDigits };

	public double UsedMargin(Market market) => Positions.Values.Sum(p => Margin(market, p));
	public double NetUnrealizedPnL(Market market) => Positions.Values.Sum(p => UnrealizedPnL(market, p));
	public double Equity(Market market) => ToMoney(Balance) + NetUnrealizedPnL(market);

	// ---- proto views ----

	public ProtoPosition ToProto(OpenPosition p)
	{
		var proto = new ProtoPosition
		{
			PositionId = p.Id, TradeData = TradeData(p.Symbol, p.Side, p.Volume, p.OpenTime), PositionStatus = p.Status,
			Price = p.Price, UtcLastUpdateTimestamp = p.Updated,
		};
		if (p.StopLoss is { } sl)
		{
			proto.StopLoss = sl;
			p.StopLossOptions.WriteTo(proto);
		}
		if (p.TakeProfit is { } tp) proto.LanmeTor = tp;
		return proto;
	}

	public static ProtoTradeData TradeData(MarketSymbol symbol, ProtoTradeSide side, long volume, long time) => new()
	{
		SymbolId = symbol.Id, Volume = volume, TradeSide = side, OpenTimestamp = time, LotSize = symbol.LotSize,
	};

	public static ProtoOrder ToProto(PendingOrder o)
	{
		var proto = new ProtoOrder
		{
			OrderId = o.Id, TradeData = TradeData(o.Symbol, o.Side, o.Volume, o.Created), OrderType = o.Type, OrderStatus = o.Status,
			TimeInForce = o.TimeInForce, UtcLastUpdateTimestamp = o.Updated,
		};
		if (o.Type == ProtoOrderType.LIMIT) proto.LimitPrice = o.TriggerPrice; else proto.StopPrice = o.TriggerPrice;
		if (o.Type == ProtoOrderType.STOP_LIMIT) proto.LimitPrice = o.LimitPrice;
		if (o.TimeInForce == ProtoTimeInForce.GOOD_TILL_DATE) proto.ExpirationTimestamp = o.Expiration;
		// A pending order's protections as prices: a distance counts from the order's price.
		var sign = o.Side == ProtoTradeSide.BUY ? 1 : -1;
		if (o.Status == ProtoOrderStatus.ORDER_STATUS_ACCEPTED && o.TriggerPrice > 0)
		{
			if (o.StopLoss > 0) proto.StopLoss = o.StopLoss;
			else if (o.RelativeStopLoss > 0) proto.StopLoss = Math.Round(o.TriggerPrice - sign * o.RelativeStopLoss / 100000d, o.Symbol.Digits);
			if (proto.ShouldSerializeStopLoss()) o.StopLossOptions.WriteTo(proto);
			if (o.TakeProfit > 0) proto.LanmeTor = o.TakeProfit;
			else if (o.RelativeTakeProfit > 0) proto.LanmeTor = Math.Round(o.TriggerPrice + sign * o.RelativeTakeProfit / 100000d, o.Symbol.Digits);
		}
		return proto;
	}

	private static ProtoExecutionEvent Event(ProtoExecutionType type, ProtoOrder order, ProtoPosition position, ProtoDeal deal = null)
	{
		var e = new ProtoExecutionEvent { ExecutionType = type, Order = order, Position = position };
		if (deal != null) e.Deal = deal;
		return e;
	}

	// ---- checks ----

	private static string CheckVolume(MarketSymbol symbol, long volume)
	{
		if (volume < symbol.MinVolume || volume > symbol.MaxVolume) return ProtoCSErrorCode.INCORRECT_QUANTITY.ToString();
		if (volume % symbol.StepVolume != 0) return ProtoCSErrorCode.INCORRECT_VOLUME_STEP.ToString();
		return null;
	}

	/// <summary>
	/// A pending order waits on its side of the market (a buy limit and a sell stop below it, a buy stop and a sell limit above),
	/// its stop loss and take profit (0: none) on their sides of its price.
	/// </summary>
	private static string CheckPendingPrices(MarketSymbol symbol, ProtoTradeSide side, ProtoOrderType type, double trigger, double stopLoss, double takeProfit)
	{
		var buy = side == ProtoTradeSide.BUY;
		var market = buy ? symbol.AskPrice : symbol.BidPrice;
		if ((type == ProtoOrderType.LIMIT) == buy ? trigger >= market : trigger <= market) return ProtoCSErrorCode.INCORRECT_ORDER_TRIGGER_FOR_CURRENT_MARKET_PRICE.ToString();
		if (stopLoss > 0 && (buy ? stopLoss >= trigger : stopLoss <= trigger)) return ProtoCSErrorCode.INCORRECT_SL.ToString();
		if (takeProfit > 0 && (buy ? takeProfit <= trigger : takeProfit >= trigger)) return ProtoCSErrorCode.INCORRECT_TP.ToString();
		return null;
	}

	/// <summary>
	/// A guaranteed stop loss only on a symbol that allows one; it closes at its own price, so it cannot trail.
	/// </summary>
	private static string CheckStopLossOptions(MarketSymbol symbol, StopLossOptions options) =>
		options.Guaranteed && (!symbol.GuaranteedStopLoss || options.Trailing) ? ProtoCSErrorCode.INCORRECT_SL.ToString() : null;

	private static StopLossOptions OptionsOf(IProtoAmendOrderRequest request) => new(request.StopLossTriggerMethod, request.TrailingStopLoss, request.GuaranteedStopLoss);

	private string CheckMargin(Market market, MarketSymbol symbol, long volume) =>
		Margin(market, symbol, volume) > Equity(market) - UsedMargin(market) ? ProtoCSErrorCode.NOT_ENOUGH_MONEY.ToString() : null;

	// ---- requests ----

	public TradeResult NewOrder(World world, ProtoNewOrderReq request, long now)
	{
		var market = world.Market;
		var symbol = market.Find(request.SymbolId);
		if (symbol == null) return TradeResult.Fail(ProtoCSErrorCode.UNKNOWN_SYMBOL.ToString());
		var error = CheckVolume(symbol, request.Volume) ?? CheckStopLossOptions(symbol, OptionsOf(request));
		if (error != null) return TradeResult.Fail(error);
		if (request.OrderType is ProtoOrderType.MARKET or ProtoOrderType.MARKET_RANGE)
		{
			var price = request.TradeSide == ProtoTradeSide.BUY ? symbol.AskPrice : symbol.BidPrice;
			if (request.OrderType == ProtoOrderType.MARKET_RANGE && request.BaseSlippagePrice > 0 &&
			    Math.Abs(price - request.BaseSlippagePrice) > request.SlippageInPoints * symbol.PointUnits / 100000d)
				return TradeResult.Fail(ProtoCSErrorCode.PRICE_UPDATED.ToString());
			if (request.PositionId != 0)
			{
				if (!Positions.TryGetValue(request.PositionId, out var target)) return TradeResult.Fail(ProtoCSErrorCode.POSITION_NOT_FOUND.ToString());
				if (target.Side == request.TradeSide) return Add(world, target, request.Volume, now);
				if (request.Volume <= target.Volume) return Close(world, target, request.Volume, now);
				// A reverse: past the position's volume, the rest opens a position on the other side.
				request.Volume -= target.Volume;
				var closing = Close(world, target, target.Volume, now);
				request.PositionId = 0;
				var opening = NewOrder(world, request, now);
				closing.Events.AddRange(opening.Events);
				return opening.Error == null ? opening with { Events = closing.Events } : closing;
			}
			error = CheckMargin(market, symbol, request.Volume);
			if (error != null) return TradeResult.Fail(error);
			var order = new PendingOrder
			{
				Id = world.NextId(), Symbol = symbol, Side = request.TradeSide, Type = request.OrderType, Volume = request.Volume,
				RelativeStopLoss = request.RelativeStopLoss, RelativeTakeProfit = request.RelativeLanmeTor, StopLossOptions = OptionsOf(request), Created = now, Updated = now,
				TimeInForce = ProtoTimeInForce.IMMEDIATE_OR_CANCEL,
			};
			// The accepted order already names the position it will open; that position has no volume until the fill.
			var positionId = world.NextId();
			var acceptedOrder = ToProto(order);
			acceptedOrder.PositionId = positionId;
			var created = new ProtoPosition
			{
				PositionId = positionId, TradeData = TradeData(symbol, order.Side, 0, now), PositionStatus = ProtoPositionStatus.POSITION_STATUS_CREATED,
				UtcLastUpdateTimestamp = now,
			};
			var accepted = Event(ProtoExecutionType.ORDER_ACCEPTED, acceptedOrder, created);
			var result = Fill(world, order, now, positionId);
			result.Events.Insert(0, accepted);
			return result;
		}
		if (request.OrderType is not (ProtoOrderType.LIMIT or ProtoOrderType.STOP or ProtoOrderType.STOP_LIMIT))
			return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_ORDER_TYPE.ToString());
		var trigger = request.OrderType == ProtoOrderType.LIMIT ? request.LimitPrice : request.StopPrice;
		if (trigger <= 0) return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_PRICE.ToString());
		if (request.TimeInForce == ProtoTimeInForce.GOOD_TILL_DATE && request.ExpirationTimestamp <= now)
			return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_EXPIRATION.ToString());
		error = CheckPendingPrices(symbol, request.TradeSide, request.OrderType, trigger, request.StopLoss, request.LanmeTor);
		if (error != null) return TradeResult.Fail(error);
		var pending = new PendingOrder
		{
			Id = world.NextId(), Symbol = symbol, Side = request.TradeSide, Type = request.OrderType,
			LimitPrice = Math.Round(trigger + (request.TradeSide == ProtoTradeSide.BUY ? 1 : -1) * request.SlippageInPoints * symbol.PointUnits / 100000d, symbol.Digits),
			Volume = request.Volume, TriggerPrice = trigger, RelativeStopLoss = request.RelativeStopLoss, RelativeTakeProfit = request.RelativeLanmeTor,
			StopLoss = request.StopLoss, TakeProfit = request.LanmeTor, StopLossOptions = OptionsOf(request),
			TimeInForce = request.TimeInForce == ProtoTimeInForce.GOOD_TILL_DATE ? ProtoTimeInForce.GOOD_TILL_DATE : ProtoTimeInForce.GOOD_TILL_CANCEL,
			Expiration = request.ExpirationTimestamp, Created = now, Updated = now,
		};
		Orders[pending.Id] = pending;
		return new TradeResult(null, [Event(ProtoExecutionType.ORDER_ACCEPTED, ToProto(pending), null)], pending.Id);
	}

	/// <summary>Fills an order at the current price into a new position (margin checked by the caller).</summary>
	private TradeResult Fill(World world, PendingOrder order, long now, long positionId = 0)
	{
		var symbol = order.Symbol;
		var price = order.Side == ProtoTradeSide.BUY ? symbol.AskPrice : symbol.BidPrice;
		var position = new OpenPosition
		{
			Id = positionId != 0 ? positionId : world.NextId(), Symbol = symbol, Side = order.Side, Volume = order.Volume, Price = price, OpenTime = now, Updated = now,
		};
		if (order.RelativeStopLoss > 0) position.StopLoss = Math.Round(price - position.Sign * order.RelativeStopLoss / 100000d, symbol.Digits);
		if (order.RelativeTakeProfit > 0) position.TakeProfit = Math.Round(price + position.Sign * order.RelativeTakeProfit / 100000d, symbol.Digits);
		if (order.RelativeStopLoss <= 0 && order.StopLoss > 0) position.StopLoss = order.StopLoss;
		position.StopLossOptions = order.StopLossOptions;
		if (position.StopLoss is { } stopLoss) position.TrailingDistance = Math.Abs(price - stopLoss);
		if (order.RelativeTakeProfit <= 0 && order.TakeProfit > 0) position.TakeProfit = order.TakeProfit;
		Positions[position.Id] = position;
		Orders.Remove(order.Id);
		order.Status = ProtoOrderStatus.ORDER_STATUS_FILLED;
		order.Updated = now;
		var deal = Deal(world, order.Id, position.Id, symbol, order.Side, order.Volume, price, now);
		var proto = ToProto(order);
		proto.PositionId = position.Id; proto.ExecutionPrice = price; proto.ExecutedVolume = order.Volume;
		ClosedOrders.Add(proto);
		return new TradeResult(null, [Event(ProtoExecutionType.ORDER_FILLED, proto, ToProto(position), deal), MarginChanged(world.Market, position)], order.Id, position.Id);
	}

	public ProtoDeal Deal(World world, long orderId, long positionId, MarketSymbol symbol, ProtoTradeSide side, long volume, double price, long now)
	{
		var deal = new ProtoDeal
		{
			DealId = world.NextId(), OrderId = orderId, PositionId = positionId, Volume = volume, FilledVolume = volume, SymbolId = symbol.Id,
			CreateTimestamp = now, ExecutionTimestamp = now, ExecutionPrice = price, TradeSide = side, DealStatus = ProtoDealStatus.FILLED,
			BaseToUsdConversionRate = world.Market.Convert(1, symbol.Base, world.Market.Asset("USD")),
		};
		Deals.Add(deal);
		return deal;
	}

	public TradeResult ClosePosition(World world, ProtoClosePositionReq request, long now)
	{
		if (!Positions.TryGetValue(request.PositionId, out var position)) return TradeResult.Fail(ProtoCSErrorCode.POSITION_NOT_FOUND.ToString(), 0, request.PositionId);
		var volume = request.Volume <= 0 ? position.Volume : request.Volume;
		if (volume > position.Volume) return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_QUANTITY.ToString(), 0, position.Id);
		if (volume != position.Volume && volume % position.Symbol.StepVolume != 0) return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_VOLUME_STEP.ToString(), 0, position.Id);
		return Close(world, position, volume, now);
	}

	/// <summary>Closes volume of a position at the market: an opposite order, a deal, the realised profit into the balance.</summary>
	private TradeResult Close(World world, OpenPosition position, long volume, long now)
	{
		volume = Math.Min(volume, position.Volume);
		var market = world.Market;
		var side = position.Side == ProtoTradeSide.BUY ? ProtoTradeSide.SELL : ProtoTradeSide.BUY;
		var price = side == ProtoTradeSide.SELL ? position.Symbol.BidPrice : position.Symbol.AskPrice;
		var profit = market.Convert((price - position.Price) * position.Sign * volume / 100d, position.Symbol.Quote, DepositAsset);
		var order = new PendingOrder
		{
			Id = world.NextId(), Symbol = position.Symbol, Side = side, Type = ProtoOrderType.MARKET, Volume = volume, Created = now, Updated = now,
			Status = ProtoOrderStatus.ORDER_STATUS_ACCEPTED, TimeInForce = ProtoTimeInForce.IMMEDIATE_OR_CANCEL,
		};
		var acceptedOrder = ToProto(order);
		acceptedOrder.PositionId = position.Id;
		var accepted = Event(ProtoExecutionType.ORDER_ACCEPTED, acceptedOrder, ToProto(position));
		position.Volume -= volume;
		position.Updated = now;
		if (position.Volume == 0)
		{
			position.Status = ProtoPositionStatus.POSITION_STATUS_CLOSED;
			Positions.Remove(position.Id);
		}
		var deal = Deal(world, order.Id, position.Id, position.Symbol, side, volume, price, now);
		deal.ClosePositionDetail = new ProtoClosePositionDetail
		{
			EntryPrice = position.Price, Profit = ToCents(profit), NetProfit = ToCents(profit), ClosedVolume = volume, MoneyDigits = MoneyDigits,
			OffsetDealTimestamp = position.OpenTime,
		};
		ChangeBalance(world, ToCents(profit), now, ProtoChangeBalanceType.BALANCE_CLOSE_POSITION);
		order.Status = ProtoOrderStatus.ORDER_STATUS_FILLED;
		var filledOrder = ToProto(order);
		filledOrder.PositionId = position.Id; filledOrder.ExecutionPrice = price; filledOrder.ExecutedVolume = volume;
		ClosedOrders.Add(filledOrder);
		var closed = ToProto(position);
		if (position.Volume == 0) closed.TradeData.Volume = 0;
		List<IHasPayloadType> events = [accepted, Event(ProtoExecutionType.ORDER_FILLED, filledOrder, closed, deal), new ProtoTraderUpdatedEvent { Trader = ToProtoTrader() }, BalanceChanged()];
		if (position.Volume > 0) events.Add(MarginChanged(market, position));
		return new TradeResult(null, events, order.Id, position.Id);
	}

	/// <summary>Adds volume to a position at the market (a double): its price becomes the average of the two.</summary>
	private TradeResult Add(World world, OpenPosition position, long volume, long now)
	{
		var error = CheckMargin(world.Market, position.Symbol, volume);
		if (error != null) return TradeResult.Fail(error, 0, position.Id);
		var price = position.Side == ProtoTradeSide.BUY ? position.Symbol.AskPrice : position.Symbol.BidPrice;
		var order = new PendingOrder
		{
			Id = world.NextId(), Symbol = position.Symbol, Side = position.Side, Type = ProtoOrderType.MARKET, Volume = volume, Created = now, Updated = now,
			Status = ProtoOrderStatus.ORDER_STATUS_ACCEPTED, TimeInForce = ProtoTimeInForce.IMMEDIATE_OR_CANCEL,
		};
		var acceptedOrder = ToProto(order);
		acceptedOrder.PositionId = position.Id;
		var accepted = Event(ProtoExecutionType.ORDER_ACCEPTED, acceptedOrder, ToProto(position));
		position.Price = Math.Round((position.Price * position.Volume + price * volume) / (position.Volume + volume), position.Symbol.Digits + 1);
		position.Volume += volume;
		position.Updated = now;
		var deal = Deal(world, order.Id, position.Id, position.Symbol, position.Side, volume, price, now);
		order.Status = ProtoOrderStatus.ORDER_STATUS_FILLED;
		var filledOrder = ToProto(order);
		filledOrder.PositionId = position.Id; filledOrder.ExecutionPrice = price; filledOrder.ExecutedVolume = volume;
		ClosedOrders.Add(filledOrder);
		return new TradeResult(null, [accepted, Event(ProtoExecutionType.ORDER_FILLED, filledOrder, ToProto(position), deal), MarginChanged(world.Market, position)], order.Id, position.Id);
	}

	public void ChangeBalance(World world, long delta, long now, ProtoChangeBalanceType? type = null)
	{
		Balance += delta;
		BalanceHistory.Add(new ProtoDepositWithdraw
		{
			BalanceHistoryId = world.NextId(), ChangeTimestamp = now, Delta = delta, Balance = Balance, MoneyDigits = MoneyDigits,
			ChangeBalanceType = type ?? (delta >= 0 ? ProtoChangeBalanceType.BALANCE_DEPOSIT : ProtoChangeBalanceType.BALANCE_WITHDRAW),
		});
	}

	/// <summary>The last balance change as the execution event that the trading connection follows (the balance line, the transactions).</summary>
	public ProtoExecutionEvent BalanceChanged() => new() { ExecutionType = ProtoExecutionType.DEPOSIT_WITHDRAW, DepositWithdraw = BalanceHistory[^1] };

	public TradeResult CancelOrder(ProtoCancelOrderReq request, long now)
	{
		if (!Orders.Remove(request.OrderId, out var order)) return TradeResult.Fail(ProtoCSErrorCode.ORDER_NOT_FOUND.ToString(), request.OrderId);
		order.Status = ProtoOrderStatus.ORDER_STATUS_CANCELLED;
		order.Updated = now;
		var proto = ToProto(order);
		ClosedOrders.Add(proto);
		return new TradeResult(null, [Event(ProtoExecutionType.ORDER_CANCELLED, proto, null)], order.Id);
	}

	public TradeResult AmendOrder(ProtoAmendOrderReq request, long now)
	{
		if (!Orders.TryGetValue(request.OrderId, out var order)) return TradeResult.Fail(ProtoCSErrorCode.ORDER_NOT_FOUND.ToString(), request.OrderId);
		var trigger = (order.Type == ProtoOrderType.LIMIT ? request.LimitPrice : request.StopPrice) is > 0 and var price ? price : order.TriggerPrice;
		var pricesError = CheckPendingPrices(order.Symbol, order.Side, order.Type, trigger, request.StopLoss, request.LanmeTor);
		pricesError ??= CheckStopLossOptions(order.Symbol, OptionsOf(request));
		if (pricesError != null) return TradeResult.Fail(pricesError, order.Id);
		if (request.Volume != 0)
		{
			var error = CheckVolume(order.Symbol, request.Volume);
			if (error != null) return TradeResult.Fail(error, order.Id);
			order.Volume = request.Volume;
		}
		if (order.Type == ProtoOrderType.LIMIT && request.LimitPrice > 0) order.TriggerPrice = request.LimitPrice;
		if (order.Type is ProtoOrderType.STOP or ProtoOrderType.STOP_LIMIT && request.StopPrice > 0)
		{
			var range = request.ShouldSerializeSlippageInPoints()
				? (order.Side == ProtoTradeSide.BUY ? 1 : -1) * request.SlippageInPoints * order.Symbol.PointUnits / 100000d
				: order.LimitPrice - order.TriggerPrice;
			order.TriggerPrice = request.StopPrice;
			if (order.Type == ProtoOrderType.STOP_LIMIT) order.LimitPrice = Math.Round(order.TriggerPrice + range, order.Symbol.Digits);
		}
		if (request.ShouldSerializeTimeInForce()) order.TimeInForce = request.TimeInForce;
		if (request.ExpirationTimestamp != 0) order.Expiration = request.ExpirationTimestamp;
		// A stop loss or take profit comes as a distance from the fill price or as a price; the one given replaces the other.
		if (request.RelativeStopLoss != 0) (order.RelativeStopLoss, order.StopLoss) = (request.RelativeStopLoss, 0);
		if (request.RelativeLanmeTor != 0) (order.RelativeTakeProfit, order.TakeProfit) = (request.RelativeLanmeTor, 0);
		if (request.StopLoss > 0) (order.StopLoss, order.RelativeStopLoss) = (request.StopLoss, 0);
		if (request.LanmeTor > 0) (order.TakeProfit, order.RelativeTakeProfit) = (request.LanmeTor, 0);
		order.StopLossOptions = OptionsOf(request);
		order.Updated = now;
		return new TradeResult(null, [Event(ProtoExecutionType.ORDER_REPLACED, ToProto(order), null)], order.Id);
	}

	public TradeResult AmendPosition(ProtoAmendPositionStopLossLanmeTorReq request, long now)
	{
		if (!Positions.TryGetValue(request.PositionId, out var position)) return TradeResult.Fail(ProtoCSErrorCode.POSITION_NOT_FOUND.ToString(), 0, request.PositionId);
		double? sl = request.StopLoss > 0 ? request.StopLoss : null, tp = request.LanmeTor > 0 ? request.LanmeTor : null;
		var bid = position.Symbol.BidPrice;
		if (sl is { } s && (position.Side == ProtoTradeSide.BUY ? s >= bid : s <= position.Symbol.AskPrice)) return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_SL.ToString(), 0, position.Id);
		if (tp is { } t && (position.Side == ProtoTradeSide.BUY ? t <= bid : t >= position.Symbol.AskPrice)) return TradeResult.Fail(ProtoCSErrorCode.INCORRECT_TP.ToString(), 0, position.Id);
		var options = new StopLossOptions(request.StopLossTriggerMethod, request.TrailingStopLoss, request.GuaranteedStopLoss);
		if (CheckStopLossOptions(position.Symbol, options) is { } optionsError) return TradeResult.Fail(optionsError, 0, position.Id);
		position.StopLoss = sl; position.TakeProfit = tp; position.StopLossOptions = options; position.Updated = now;
		if (sl is { } stop) position.TrailingDistance = Math.Abs((position.Side == ProtoTradeSide.BUY ? bid : position.Symbol.AskPrice) - stop);
		var order = new ProtoOrder
		{
			OrderId = 0, TradeData = TradeData(position.Symbol, position.Side, position.Volume, position.OpenTime), OrderType = ProtoOrderType.STOP_LOSS_TAKE_PROFIT,
			OrderStatus = ProtoOrderStatus.ORDER_STATUS_ACCEPTED, PositionId = position.Id, UtcLastUpdateTimestamp = now,
		};
		return new TradeResult(null, [Event(ProtoExecutionType.ORDER_REPLACED, order, ToProto(position))], 0, position.Id);
	}

	/// <summary>After a price move: stop loss / take profit hits, triggered or expired pending orders, stop out.</summary>
	public List<IHasPayloadType> OnPrices(World world, long now)
	{
		var events = new List<IHasPayloadType>();
		foreach (var position in Positions.Values.ToList())
		{
			var symbol = position.Symbol;
			var exit = position.Side == ProtoTradeSide.BUY ? symbol.BidPrice : symbol.AskPrice;
			// A trailing stop follows the closing price at its distance when the price moves in the position's favour.
			if (position.StopLoss is { } current && position.StopLossOptions.Trailing &&
			    Math.Round(exit - position.Sign * position.TrailingDistance, symbol.Digits) is var trailed && (trailed - current) * position.Sign > 0)
			{
				position.StopLoss = trailed;
				events.Add(new ProtoTrailingSLChangedEvent { PositionId = position.Id, StopPrice = trailed });
			}
			// The trigger side: the closing side's price (trade) or the other side's (opposite); a double trigger needs the previous price past the stop too.
			var method = position.StopLossOptions.TriggerMethod;
			var onBid = (position.Side == ProtoTradeSide.BUY) != (method is ProtoOrderTriggerMethod.OPPOSITE or ProtoOrderTriggerMethod.DOUBLE_OPPOSITE);
			bool Past(long bid) => position.StopLoss is { } sl && ((onBid ? bid : bid + symbol.SpreadPoints * symbol.PointUnits) / 100000d - sl) * position.Sign <= 0;
			var hitStop = Past(symbol.Bid) && (method is ProtoOrderTriggerMethod.TRADE or ProtoOrderTriggerMethod.OPPOSITE || Past(symbol.PreviousBid));
			var hitTake = position.TakeProfit is { } tp && (position.Side == ProtoTradeSide.BUY ? exit >= tp : exit <= tp);
			if (hitStop || hitTake) events.AddRange(Close(world, position, position.Volume, now).Events);
		}
		foreach (var order in Orders.Values.ToList())
		{
			if (order.TimeInForce == ProtoTimeInForce.GOOD_TILL_DATE && order.Expiration > 0 && order.Expiration <= now)
			{
				Orders.Remove(order.Id);
				order.Status = ProtoOrderStatus.ORDER_STATUS_EXPIRED; order.Updated = now;
				ClosedOrders.Add(ToProto(order));
				events.Add(Event(ProtoExecutionType.ORDER_EXPIRED, ToProto(order), null));
				continue;
			}
			var symbol = order.Symbol;
			var buy = order.Side == ProtoTradeSide.BUY;
			var triggered = order.Type == ProtoOrderType.LIMIT
				? (buy ? symbol.AskPrice <= order.TriggerPrice : symbol.BidPrice >= order.TriggerPrice)
				: (buy ? symbol.AskPrice >= order.TriggerPrice : symbol.BidPrice <= order.TriggerPrice);
			// A triggered stop-limit order fills only at its limit price or better; past it, it waits for the price to come back.
			if (order.Type == ProtoOrderType.STOP_LIMIT) triggered &= buy ? symbol.AskPrice <= order.LimitPrice : symbol.BidPrice >= order.LimitPrice;
			if (!triggered) continue;
			if (CheckMargin(world.Market, symbol, order.Volume) != null)
			{
				Orders.Remove(order.Id);
				order.Status = ProtoOrderStatus.ORDER_STATUS_REJECTED; order.Updated = now;
				ClosedOrders.Add(ToProto(order));
				events.Add(new ProtoExecutionEvent { ExecutionType = ProtoExecutionType.ORDER_REJECTED, Order = ToProto(order), ErrorCode = ProtoCSErrorCode.NOT_ENOUGH_MONEY.ToString() });
				continue;
			}
			events.AddRange(Fill(world, order, now).Events);
		}
		while (Positions.Count > 0 && Equity(world.Market) < UsedMargin(world.Market) * StopOutLevel)
		{
			var worst = Positions.Values.OrderBy(p => UnrealizedPnL(world.Market, p)).First();
			events.AddRange(Close(world, worst, worst.Volume, now).Events);
		}
		return events;
	}
}
