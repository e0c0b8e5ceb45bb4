/*
 * Supplies the queue service for historical range-bar requests. It passes the generic base class a
 * cap of three requests in progress and the injected promise wrapper factory.
 */
using StrongInject;
using Mobile.Infrastructure.Server.Repositories.TrendBars;
using Mobile.Domain.TrendBars;
using Core.Container;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    /// <summary>
    /// Exported under the generic queue interface, so code that asks for trend-bar chart results
    /// gets this instance.
    /// </summary>
    [Export(typeof(IGetHistoricalDataQueueService<ChartSourceWithLiveDataPromiseResult<TrendBar>>))]
    public class GetHistoricalRangeBarsQueueService : GetHistoricalDataQueueService<ChartSourceWithLiveDataPromiseResult<TrendBar>>
    {
        private const int MaxRequestCountInProgress = 3;

        public GetHistoricalRangeBarsQueueService(IGetHistoricalDataPromiseWrapperFactory promiseWrapperFactory)
            : base(MaxRequestCountInProgress, promiseWrapperFactory)
        {
        }
    }
}
