/*
 * Maps a server position onto a domain position once its symbol is known. Translate reads size,
 * side and open time from the trade data and prices from the position message. Every money field
 * starts at zero. IsClosed decides the status: it treats error and zero-volume positions as closed
 * too, and callers can also use it before translating.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Deals;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// Builds a domain position from the server's position once its symbol is known. Volumes and
/// stakes come in cents, times in Unix milliseconds. The message carries no money fields (swap,
/// commissions, margin), so those start at zero; the margin follows from margin events.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IProtoPositionToPositionTranslator))]
public sealed class ProtoPositionToPositionTranslator : IProtoPositionToPositionTranslator
{
    /// <summary>
    /// Passed to each Position so that it can convert values into the deposit currency.
    /// </summary>
    private readonly IDepositDeferExchangerWrapperFactory _depositDeferExchangerWrapperFactory;

    public ProtoPositionToPositionTranslator(IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory)
    {
        _depositDeferExchangerWrapperFactory = depositDeferExchangerWrapperFactory;
    }

    public IPosition Translate(ProtoPosition protoPosition, ISymbol symbol)
    {
        var tradeData = protoPosition.TradeData;
        var volume = tradeData.Volume.ToMoneyFromCents();
        decimal? stake = tradeData.ShouldSerializeStake() && tradeData.SpreadBetting ? tradeData.Stake.ToMoneyFromCents() : null;
        // A spread-betting position with a stake is sized by that stake; otherwise it is sized by
        // its volume against the symbol's lot size. The volume is passed along in both cases.
        var size = stake.HasValue ? Size.FromStake(stake.Value) : Size.FromVolume(volume, symbol.LotSize);
        var openTime = tradeData.OpenTimestamp.GetDateTimeFromMilliseconds();
        // A position never updated since opening gets its open time as its last update time.
        var lastUpdateTime = protoPosition.ShouldSerializeUtcLastUpdateTimestamp()
            ? protoPosition.UtcLastUpdateTimestamp.GetDateTimeFromMilliseconds()
            : openTime;

        // The money arguments are zero because the message has none, so the position's own margin
        // and swap updates must fill them in later.
        return new Position(
            symbol,
            protoPosition.PositionId,
            tradeData.TradeSide.ToTradeSide(),
            volume,
            stake,
            size,
            commissions: 0m,
            label: null,
            openDateTime: openTime,
            usedMargin: 0m,
            entryPrice: (decimal)protoPosition.Price,
            stopLoss: protoPosition.ShouldSerializeStopLoss() ? (decimal)protoPosition.StopLoss : null,
            lanmeTor: protoPosition.ShouldSerializeLanmeTor() ? (decimal)protoPosition.LanmeTor : null,
            swap: 0m,
            utcLastUpdateTimestamp: lastUpdateTime,
            channel: null,
            comment: null,
            status: ToStatus(protoPosition),
            partnerCommission: 0m,
            mirroringCommission: 0m,
            isStopLossTrailing: protoPosition.TrailingStopLoss,
            stopLossTriggerMethod: protoPosition.ShouldSerializeStopLossTriggerMethod() ? protoPosition.StopLossTriggerMethod.ToDomain() : null,
            traderDeferExchangerFactory: _depositDeferExchangerWrapperFactory,
            isGuaranteedStopLoss: protoPosition.GuaranteedStopLoss,
            pnlConversionFeeRate: 0m,
            additionalChannel: Array.Empty<AdditionalChannel>());
    }

    /// <summary>
    /// A position with no volume left is closed even when the status says otherwise.
    /// </summary>
    public static bool IsClosed(ProtoPosition protoPosition) =>
        protoPosition.PositionStatus == ProtoPositionStatus.POSITION_STATUS_CLOSED
        || protoPosition.PositionStatus == ProtoPositionStatus.POSITION_STATUS_ERROR
        || protoPosition.TradeData == null
        || protoPosition.TradeData.Volume <= 0;

    /// <summary>
    /// There are only two outcomes: anything IsClosed accepts is Closed, and everything else,
    /// including unknown statuses, is Open.
    /// </summary>
    private static PositionStatus ToStatus(ProtoPosition protoPosition) =>
        IsClosed(protoPosition) ? PositionStatus.Closed : PositionStatus.Open;
}
