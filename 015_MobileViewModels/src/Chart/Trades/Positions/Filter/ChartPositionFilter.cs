/*
 * Decides which positions a chart shows, and signals when that choice may have changed. A
 * chart-bound position id takes priority over everything else. Otherwise the position selected on
 * the price scroll always matches, and other positions match only when the chart's positions
 * option is on and their symbol equals the chart's.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades.Positions.Filter;

public sealed class ChartPositionFilter : IChartPositionFilter
{
    private readonly IChartContext _chartContext;
    private readonly IThreadSafeContext<bool> _chartOptionContext;
    private readonly IThreadSafeNullableContext<IDomainObjectWithId> _selectedPriceScrollableItemContext;

    public ChartPositionFilter(IChartContext chartContext)
    {
        _chartContext = chartContext;

        _selectedPriceScrollableItemContext = _chartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext;
        _chartOptionContext = _chartContext.ThreadSafeChartContext.ChartPositionsOptionContext;

        // Changes to the option or the selection raise Changed so consumers re-run the filter;
        // Dispose detaches these handlers.
        _chartOptionContext.ChangedInMainThread += RaiseChanged;
        _selectedPriceScrollableItemContext.ChangedInMainThread += RaiseChanged;
    }

    public bool MatchesTheFilter(IPosition position)
    {
        if (_chartContext.PositionId.HasValue)
            return position.Id == _chartContext.PositionId.Value;

        // Casting both sides to object forces a reference comparison, so only that exact selected
        // instance matches.
        if ((object)position == (object?)_selectedPriceScrollableItemContext.MainThreadValue)
            return true;

        if (_chartOptionContext.MainThreadValue)
            return position.SymbolName == _chartContext.SymbolName;

        return false;
    }

    public event Action? Changed;

    private void RaiseChanged() => Changed.Raise();

    public void Dispose()
    {
        _chartOptionContext.ChangedInMainThread -= RaiseChanged;
        _selectedPriceScrollableItemContext.ChangedInMainThread -= RaiseChanged;
    }
}
