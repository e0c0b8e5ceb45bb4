/*
 * Builds a pending-order filter for one chart context; the caller disposes it.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Filter
{
    public interface IChartPendingOrderFilterFactory
    {
        IChartPendingOrderFilter Create(IChartContext chartContext);
    }
}
