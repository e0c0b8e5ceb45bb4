/*
 * Maps a server deal onto a domain deal. Translate does the mapping once the symbol is known, and
 * the base class uses GetSymbolId and DoTranslate to fetch the symbol first and then call
 * Translate. Optional fields are checked through their ShouldSerialize flags, so an absent field
 * gets a chosen default and never the message's zero. A deal with a close detail also gets
 * ClosePositionDetails, whose money is scaled by the detail's own precision.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Infrastructure.Server.Deals;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// Builds a domain deal from the server's deal; the asynchronous form first looks the symbol up.
/// Volumes and stakes come in cents, money in the close detail's digits, times in Unix
/// milliseconds. Only a deal that closed (part of) a position carries close details.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IProtoDealToDealTranslator))]
public sealed class ProtoDealToDealTranslator : AsyncSymbolDependentTranslatorBase2<ProtoDeal, IDeal>, IProtoDealToDealTranslator
{
    /// <summary>
    /// Passed into every Deal so that the deal can work out its profit itself.
    /// </summary>
    private readonly IProfitCalculationService _profitCalculationService;

    public ProtoDealToDealTranslator(ISymbolRepository symbolRepository, IProfitCalculationService profitCalculationService)
        : base(symbolRepository)
    {
        _profitCalculationService = profitCalculationService;
    }

    public IDeal Translate(ProtoDeal protoDeal, ISymbol symbol)
    {
        // A stake counts only when it was sent and the deal is spread betting; in every other case
        // it stays null and the deal is measured by volume.
        decimal? stake = protoDeal.ShouldSerializeStake() && protoDeal.SpreadBetting ? protoDeal.Stake.ToMoneyFromCents() : null;
        // Arguments are positional and follow the Deal constructor's order. The nulls fill fields
        // that a deal message does not carry.
        return new Deal(
            protoDeal.DealId,
            null,
            protoDeal.PositionId,
            protoDeal.OrderId,
            protoDeal.FilledVolume.ToMoneyFromCents(),
            protoDeal.Volume.ToMoneyFromCents(),
            null,
            null,
            null,
            symbol,
            protoDeal.ShouldSerializeDealStatus() ? protoDeal.DealStatus.ToDealStatus() : DealStatus.Filled,
            protoDeal.TradeSide.ToTradeSide(),
            protoDeal.ShouldSerializeDealType() ? protoDeal.DealType.ToDealType() : DealType.Market,
            protoDeal.ExecutionTimestamp.GetDateTimeFromMilliseconds(),
            protoDeal.CreateTimestamp.GetDateTimeFromMilliseconds(),
            _profitCalculationService,
            protoDeal.ShouldSerializeExecutionPrice() ? (decimal)protoDeal.ExecutionPrice : null,
            ToClosePositionDetails(protoDeal, symbol),
            null,
            protoDeal.ShouldSerializeBaseToUsdConversionRate() ? (decimal)protoDeal.BaseToUsdConversionRate : decimal.Zero,
            null,
            stake,
            symbol.LotSize,
            null,
            Array.Empty<AdditionalChannel>());
    }

    /// <summary>
    /// The base class uses this id to look the symbol up before it calls DoTranslate.
    /// </summary>
    protected override long GetSymbolId(ProtoDeal proto) => proto.SymbolId;

    protected override IDeal DoTranslate(ProtoDeal proto, ISymbol symbol) => Translate(proto, symbol);

    /// <summary>
    /// Returns null when the deal closed nothing, and the Deal then receives no close details.
    /// </summary>
    private static ClosePositionDetails ToClosePositionDetails(ProtoDeal protoDeal, ISymbol symbol)
    {
        var detail = protoDeal.ClosePositionDetail;
        if (detail == null)
        {
            return null;
        }

        // Every money field is scaled by the same detail, so they all share one precision.
        decimal Money(long value) => detail.ToMoneyWithPrecision(value);
        // Yields null rather than zero for a field that was not sent, which keeps "unknown" apart
        // from a real zero.
        decimal? MoneyIfSent(long value, bool isSent) => isSent ? Money(value) : null;
        // A spread-betting close with a stake sent is sized by stake; otherwise the closed volume
        // in cents is sized against the symbol's lot size.
        var closedSize = protoDeal.SpreadBetting && detail.ShouldSerializeClosedStake()
            ? Size.FromStake(detail.ClosedStake.ToMoneyFromCents())
            : Size.FromVolume(detail.ClosedVolume.ToMoneyFromCents(), symbol.LotSize);

        // An absent conversion rate becomes 1, meaning no conversion, and an absent offset deal
        // time becomes default(DateTime).
        return new ClosePositionDetails(
            Money(detail.Commission),
            Money(detail.Swap),
            Money(detail.Profit),
            closedSize,
            (decimal)detail.EntryPrice,
            detail.ShouldSerializeQuoteToDepositConversionRate() ? (decimal)detail.QuoteToDepositConversionRate : 1m,
            MoneyIfSent(detail.PocketMarkup, detail.ShouldSerializePocketMarkup()),
            MoneyIfSent(detail.PocketCommission, detail.ShouldSerializePocketCommission()),
            Money(detail.MirroringCommission),
            Money(detail.IntroducingBrokerCommission),
            detail.ShouldSerializeDepositToIbDepositRate() ? (decimal)detail.DepositToIbDepositRate : 1m,
            MoneyIfSent(detail.Equity, detail.ShouldSerializeEquity()),
            MoneyIfSent(detail.MinEquity, detail.ShouldSerializeMinEquity()),
            MoneyIfSent(detail.MaxEquity, detail.ShouldSerializeMaxEquity()),
            detail.ShouldSerializeStopLossTriggerMethod() ? detail.StopLossTriggerMethod.ToDomain() : null,
            detail.ShouldSerializeOffsetDealTimestamp() ? detail.OffsetDealTimestamp.GetDateTimeFromMilliseconds() : default,
            Money(detail.PnlConversionFee));
    }
}
