/*
 * Disposable predicate that decides which positions a chart shows; its nullable Changed event
 * tells users to run the predicate again.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Chart.Context;
using System;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Trades.Positions.Filter;

public interface IChartPositionFilter : IDisposable
{
    bool MatchesTheFilter(IPosition position);
    event Action? Changed;
}
