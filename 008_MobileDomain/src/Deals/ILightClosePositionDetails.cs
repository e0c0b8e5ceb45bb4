/*
 * Closing figures of a position as IDeal exposes them: closed size, commission kinds, gross
 * profit, swap, conversion fee and rate, entry price and open time. MinEquity and MaxEquity are
 * nullable, unlike the other values.
 */
using Mobile.Domain.Sizes;
using System;

namespace Mobile.Domain.Deals
{
    public interface ILightClosePositionDetails
    {
        Size ClosedSize { get; }
        decimal Commission { get; }
        decimal FollowerCommission { get; }
        decimal GrossProfit { get; }
        decimal PartnerCommission { get; }
        decimal? MaxEquity { get; }
        decimal? MinEquity { get; }
        decimal EntryPrice { get; }
        DateTime PositionOpenTime { get; }
        decimal QuoteToDepositConversionRate { get; }
        decimal Swap { get; }
        decimal PnlConversionFee { get; }
    }
}
