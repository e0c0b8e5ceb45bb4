using System;
using Mobile.Domain.Deals;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Copy.StrategyProviders.History
{
    /// <summary>
    /// One deal of a strategy provider or follower as the copy server lists it; a closing deal carries its close details.
    /// </summary>
    public sealed record CopyDeal(long DealId, long PositionId, DealStatus DealStatus, ICIdSymbolInfo Symbol, TradeSide TradeSide,
        decimal FilledVolume, decimal LotSize, decimal BaseToUsdConversionRate, decimal FilledUsdVolume, decimal ExecutionPrice, string Channel,
        ICopyClosePositionDetail ClosePositionDetail, DateTime CreateTime, DateTime? PositionOpenTime, DateTime ExecutionTime) : ICopyDeal
    {
        public decimal NetProfit => ClosePositionDetail?.NetProfit ?? 0m;
    }
}
