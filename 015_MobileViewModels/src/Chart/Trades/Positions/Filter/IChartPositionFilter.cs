using System;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Trades.Positions.Filter;

public interface IChartPositionFilter : IDisposable
{
    bool MatchesTheFilter(IPosition position);
    event Action? Changed;
}
