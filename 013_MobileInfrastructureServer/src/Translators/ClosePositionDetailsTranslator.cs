/*
 * Maps a protobuf close-position detail into the domain ClosePositionDetails. Money fields are
 * converted with the proto's own precision, doubles become decimals and the millisecond timestamp
 * becomes a DateTime. Optional fields are read only when their ShouldSerialize flag is set. The
 * closed size is measured differently depending on the account type.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Deals;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Trading.Protection;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Translators;

[Export(typeof(IClosePositionDetailsTranslator))]
public class ClosePositionDetailsTranslator : IClosePositionDetailsTranslator
{
    public ClosePositionDetails? TryTranslateToDomain(ProtoClosePositionDetail? protoClosePositionDetail, ISymbol symbol, AccountType accountType)
    {
        // A missing detail gives null rather than an exception, so callers must handle deals that
        // have no close details.
        if (protoClosePositionDetail == null)
        {
            return null;
        }
        var commission = protoClosePositionDetail.ToMoneyWithPrecision(protoClosePositionDetail.Commission);
        var profit = protoClosePositionDetail.ToMoneyWithPrecision(protoClosePositionDetail.Profit);
        var swap = protoClosePositionDetail.ToMoneyWithPrecision(protoClosePositionDetail.Swap);
        var entryPrice = (decimal)protoClosePositionDetail.EntryPrice;
        var quoteToDepositConversionRate = (decimal)protoClosePositionDetail.QuoteToDepositConversionRate;
        // Optional money fields go through the IfSpecified conversion together with their
        // ShouldSerialize flag, so a field the server did not send is kept apart from a zero it
        // did send.
        var pocketMarkup = protoClosePositionDetail.ToMoneyWithPrecisionIfSpecified(protoClosePositionDetail.PocketMarkup, protoClosePositionDetail.ShouldSerializePocketMarkup());
        var pocketCommission = protoClosePositionDetail.ToMoneyWithPrecisionIfSpecified(protoClosePositionDetail.PocketCommission, protoClosePositionDetail.ShouldSerializePocketCommission());
        var mirroringCommission = protoClosePositionDetail.ToMoneyWithPrecision(protoClosePositionDetail.MirroringCommission);
        var introducingBrokerCommission = protoClosePositionDetail.ToMoneyWithPrecision(protoClosePositionDetail.IntroducingBrokerCommission);
        var depositToIbDepositRate = (decimal)protoClosePositionDetail.DepositToIbDepositRate;
        var equity = protoClosePositionDetail.ToMoneyWithPrecisionIfSpecified(protoClosePositionDetail.Equity, protoClosePositionDetail.ShouldSerializeEquity());
        var minEquity = protoClosePositionDetail.ToMoneyWithPrecisionIfSpecified(protoClosePositionDetail.MinEquity, protoClosePositionDetail.ShouldSerializeMinEquity());
        var maxEquity = protoClosePositionDetail.ToMoneyWithPrecisionIfSpecified(protoClosePositionDetail.MaxEquity, protoClosePositionDetail.ShouldSerializeMaxEquity());
        // Null when no trigger method was sent, so the proto enum's default value is not mistaken
        // for a real setting.
        var stopLossTriggerMethod = protoClosePositionDetail.ShouldSerializeStopLossTriggerMethod() ? protoClosePositionDetail.StopLossTriggerMethod.ToDomain() : (OrderTriggerMethod?)null;
        var offsetDealTimestamp = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoClosePositionDetail.OffsetDealTimestamp);
        var closedSize = GetClosedSize(protoClosePositionDetail, symbol, accountType);
        // Unlike the other optional money fields, a missing PnL conversion fee becomes 0 rather
        // than staying empty.
        var closedPositionDetails = new ClosePositionDetails(commission, swap, profit, closedSize, entryPrice, quoteToDepositConversionRate, pocketMarkup, pocketCommission, mirroringCommission, introducingBrokerCommission, depositToIbDepositRate, equity, minEquity, maxEquity, stopLossTriggerMethod, offsetDealTimestamp, protoClosePositionDetail.ToMoneyWithPrecisionIfSpecified(protoClosePositionDetail.PnlConversionFee, protoClosePositionDetail.ShouldSerializePnlConversionFee()) ?? 0m);
        return closedPositionDetails;
    }

    /// <summary>
    /// Crypto accounts measure the closed size as a stake; every other account type uses the closed
    /// volume together with the symbol's lot size. Both proto values are converted from cents
    /// first.
    /// </summary>
    private static Size GetClosedSize(ProtoClosePositionDetail protoClosePositionDetail, ISymbol symbol, AccountType accountType)
    {
        if (accountType == AccountType.Crypto)
        {
            return Size.FromStake(protoClosePositionDetail.ClosedStake.ToMoneyFromCents());
        }
        return Size.FromVolume(protoClosePositionDetail.ClosedVolume.ToMoneyFromCents(), symbol.LotSize);
    }
}
