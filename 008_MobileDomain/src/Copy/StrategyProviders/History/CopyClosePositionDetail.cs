/*
 * Holds the money figures, volume, entry price and open time of one closed position as a record.
 */
namespace Mobile.Domain.Copy.StrategyProviders.History;

/// <summary>
/// Two details are equal when all ten values match.
/// </summary>
public record CopyClosePositionDetail(decimal Swap, decimal Profit, decimal NetProfit, decimal ClosedVolume,
    decimal EntryPrice, decimal Commission, decimal IntroducingBrokerCommission, decimal MirroringCommission,
    decimal PnlConversionRate, DateTime PositionOpenTime) : ICopyClosePositionDetail;
