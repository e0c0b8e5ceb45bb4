using System;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

/// <summary>
/// What trading on a signal needs from it: the direction, the target and the pivot price. Null
/// while the signal gives no direction.
/// </summary>
public interface ITargetTradingDataProvider : IDisposable
{
    bool? IsRising { get; }

    decimal? TargetPrice { get; }

    decimal? PivotPrice { get; }

    TradeSide? TradeSide { get; }

    event Action? Changed;
}
