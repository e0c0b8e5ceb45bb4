/*
 * Builds a position filter for one chart context; the caller disposes it.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades.Positions.Filter;

public interface IChartPositionFilterFactory
{
    IChartPositionFilter Create(IChartContext chartContext);
}
