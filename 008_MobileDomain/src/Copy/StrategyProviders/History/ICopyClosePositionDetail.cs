/*
 * Closing part of a copied deal: swap, profit and net profit, several commission kinds and a PnL
 * conversion rate, plus the closed volume, entry price and opening time of the position.
 */
using System;

namespace Mobile.Domain.Copy.StrategyProviders.History
{
    public interface ICopyClosePositionDetail
    {
        decimal Swap { get; }
        decimal Profit { get; }
        decimal NetProfit { get; }
        decimal ClosedVolume { get; }
        decimal EntryPrice { get; }
        decimal Commission { get; }
        decimal IntroducingBrokerCommission { get; }
        decimal MirroringCommission { get; }
        decimal PnlConversionRate { get; }
        DateTime PositionOpenTime { get; }
    }
}
