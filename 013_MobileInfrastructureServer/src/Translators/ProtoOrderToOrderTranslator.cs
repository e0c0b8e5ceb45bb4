/*
 * Maps a server order onto a domain order once its symbol is known. Translate reads the trade data
 * for side, volume, stake and open time, and takes status, prices and optional fields from the
 * order message. It then derives the entry price, the trade command and the close time. Optional
 * fields become null unless their ShouldSerialize flag is set. The position id is assigned after
 * construction, with a zero id read as no position.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Account;
using Mobile.Domain.Legacy;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Orders;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// Builds a domain order from the server's order once its symbol is known. Volumes come in cents,
/// times in Unix milliseconds. The entry price is the trigger price of a pending order and the
/// execution price of a market order.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IProtoOrderToOrderTranslator))]
public sealed class ProtoOrderToOrderTranslator : IProtoOrderToOrderTranslator
{
    /// <summary>
    /// Handed to each Order; this class does no pip math itself.
    /// </summary>
    private readonly IPipsCalculationService _pipsCalculationService;
    /// <summary>
    /// Lazy, so the account repository is only created when the first order is translated.
    /// </summary>
    private readonly Lazy<ITradingAccountInfoRepository> _tradingAccountInfoRepository;

    public ProtoOrderToOrderTranslator(IPipsCalculationService pipsCalculationService, Lazy<ITradingAccountInfoRepository> tradingAccountInfoRepository)
    {
        _pipsCalculationService = pipsCalculationService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
    }

    public IOrder Translate(ProtoOrder protoOrder, ISymbol symbol)
    {
        var tradeData = protoOrder.TradeData;
        var tradeSide = tradeData.TradeSide.ToTradeSide();
        var orderType = protoOrder.ToOrderType();
        var status = protoOrder.OrderStatus.ToDomain();
        // The open time comes from the trade data, not from the order message itself.
        var openTime = tradeData.OpenTimestamp.GetDateTimeFromMilliseconds();
        // An order never updated since opening gets its open time as its last update time.
        var lastUpdateTime = protoOrder.ShouldSerializeUtcLastUpdateTimestamp()
            ? protoOrder.UtcLastUpdateTimestamp.GetDateTimeFromMilliseconds()
            : openTime;
        decimal? executionPrice = protoOrder.ShouldSerializeExecutionPrice() ? (decimal)protoOrder.ExecutionPrice : null;
        // A stake is kept only for spread betting with a stake sent, so a sent stake on a
        // non-spread-betting order is dropped.
        decimal? stake = tradeData.ShouldSerializeStake() && tradeData.SpreadBetting ? tradeData.Stake.ToMoneyFromCents() : null;
        // Filled, cancelled, expired and error are the end states. Only these get a close time,
        // equal to the last update time.
        var isFinal = status is OrderStatus.Filled or OrderStatus.Cancelled or OrderStatus.Expired or OrderStatus.Error;

        // The pip-based take-profit and stop-loss values are left null, so only the price levels
        // are set.
        var order = new Order(
            _pipsCalculationService,
            protoOrder.OrderId,
            _tradingAccountInfoRepository.Value,
            symbol,
            executedVolume: protoOrder.ShouldSerializeExecutedVolume() ? protoOrder.ExecutedVolume.ToMoneyFromCents() : null,
            submittedVolume: tradeData.Volume.ToMoneyFromCents(),
            submittedStake: stake,
            openDateTime: openTime,
            entryPrice: GetEntryPrice(protoOrder, executionPrice),
            executionPrice: executionPrice,
            lanmeTor: protoOrder.ShouldSerializeLanmeTor() ? (decimal)protoOrder.LanmeTor : null,
            stopLoss: protoOrder.ShouldSerializeStopLoss() ? (decimal)protoOrder.StopLoss : null,
            lanmeTorInPips: null,
            stopLossInPips: null,
            tradeCommand: ToTradeCommand(protoOrder.OrderType, tradeSide),
            tradeSide: tradeSide,
            pendingOrderType: orderType,
            expireDate: protoOrder.ShouldSerializeExpirationTimestamp() ? protoOrder.ExpirationTimestamp.GetDateTimeFromMilliseconds() : null,
            label: null,
            orderStatus: status,
            utcLastUpdateTime: lastUpdateTime,
            closeTime: isFinal ? lastUpdateTime : null,
            comment: null,
            slippageInPips: null,
            timeInForce: ToTimeInForce(protoOrder.TimeInForce),
            isClosingOrder: false,
            isStopLossTrailing: protoOrder.TrailingStopLoss,
            stopTriggerMethod: null,
            stopLossTriggerMethod: protoOrder.ShouldSerializeStopLossTriggerMethod() ? protoOrder.StopLossTriggerMethod.ToDomain() : null,
            isGuaranteedStopLoss: protoOrder.GuaranteedStopLoss);
        // Set after construction, so this property is the one field that can still change. A zero
        // id counts as no position, the same as an unsent one.
        order.PositionId = protoOrder.ShouldSerializePositionId() && protoOrder.PositionId != 0 ? protoOrder.PositionId : null;
        return order;
    }

    /// <summary>
    /// Limit, stop and stop-limit orders rest on the book until the market reaches their price.
    /// </summary>
    public static bool IsPendingType(ProtoOrderType orderType) =>
        orderType is ProtoOrderType.LIMIT or ProtoOrderType.STOP or ProtoOrderType.STOP_LIMIT;

    /// <summary>
    /// Checked in order: a limit order's limit price, then any stop price (so a stop-limit order
    /// takes its stop), then any limit price, then the execution price, and finally 0. For example,
    /// a STOP_LIMIT with stop 1.1000 and limit 1.1010 gives 1.1000, and a market order filled at
    /// 1.25 gives 1.25.
    /// </summary>
    private static decimal GetEntryPrice(ProtoOrder protoOrder, decimal? executionPrice)
    {
        if (protoOrder.OrderType == ProtoOrderType.LIMIT && protoOrder.ShouldSerializeLimitPrice())
        {
            return (decimal)protoOrder.LimitPrice;
        }

        if (protoOrder.ShouldSerializeStopPrice())
        {
            return (decimal)protoOrder.StopPrice;
        }

        if (protoOrder.ShouldSerializeLimitPrice())
        {
            return (decimal)protoOrder.LimitPrice;
        }

        return executionPrice ?? 0m;
    }

    /// <summary>
    /// Any side other than Buy is treated as Sell. Types outside the three pending ones, such as
    /// market, give the plain Buy or Sell command.
    /// </summary>
    private static TradeCommand ToTradeCommand(ProtoOrderType orderType, TradeSide tradeSide)
    {
        var isBuy = tradeSide == TradeSide.Buy;
        return orderType switch
        {
            ProtoOrderType.LIMIT => isBuy ? TradeCommand.BuyLimit : TradeCommand.SellLimit,
            ProtoOrderType.STOP => isBuy ? TradeCommand.BuyStop : TradeCommand.SellStop,
            ProtoOrderType.STOP_LIMIT => isBuy ? TradeCommand.BuyStopLimit : TradeCommand.SellStopLimit,
            _ => isBuy ? TradeCommand.Buy : TradeCommand.Sell,
        };
    }

    /// <summary>
    /// An unset or unlisted value falls back to good-till-cancelled.
    /// </summary>
    private static OrderTimeInForce ToTimeInForce(ProtoTimeInForce timeInForce) => timeInForce switch
    {
        ProtoTimeInForce.GOOD_TILL_DATE => OrderTimeInForce.GTD,
        ProtoTimeInForce.IMMEDIATE_OR_CANCEL => OrderTimeInForce.IOC,
        ProtoTimeInForce.FILL_OR_KILL => OrderTimeInForce.FOK,
        ProtoTimeInForce.MARKET_ON_OPEN => OrderTimeInForce.MOO,
        _ => OrderTimeInForce.GTC,
    };
}
