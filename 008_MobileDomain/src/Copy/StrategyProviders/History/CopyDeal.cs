using Mobile.Domain.Deals;
using Mobile.Domain.Trade.TradeStatistics;

namespace Mobile.Domain.Copy.StrategyProviders.History;

public record CopyDeal(long DealId, long PositionId, DealStatus DealStatus, ICIdSymbolInfo Symbol,
    Traders.TradeSide TradeSide, decimal FilledVolume, decimal LotSize, decimal BaseToUsdConversionRate,
    decimal ExecutionPrice, string Channel, ICopyClosePositionDetail? ClosePositionDetail, DateTime CreateTime,
    DateTime? PositionOpenTime, DateTime ExecutionTime) : ICopyDeal, INetProfitItem
{
    /// <summary>
    /// Deals without close-position details count as zero net profit.
    /// </summary>
    public decimal NetProfit => ClosePositionDetail?.NetProfit ?? decimal.Zero;
    /// <summary>
    /// For example, a filled volume of 2 at rate 1.5 gives 3.
    /// </summary>
    public decimal FilledUsdVolume => FilledVolume * BaseToUsdConversionRate;
}
