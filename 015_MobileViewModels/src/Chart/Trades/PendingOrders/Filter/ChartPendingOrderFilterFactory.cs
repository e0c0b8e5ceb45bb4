/*
 * Creates a chart pending-order filter for one chart context. The Export attribute registers this
 * factory as a singleton under its interface.
 */
using Mobile.ViewModels.Chart.Context;
using Core.Container;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Filter
{
    [Export(InstanceKind.Singleton, typeof(IChartPendingOrderFilterFactory))]
    public class ChartPendingOrderFilterFactory : IChartPendingOrderFilterFactory
    {
        #region IChartPendingOrderFilterFactory Members

        /// <summary>
        /// Returns a new filter on every call.
        /// </summary>
        public IChartPendingOrderFilter Create(IChartContext chartContext)
        {
            return new ChartPendingOrderFilter(chartContext);
        }

        #endregion
    }
}
