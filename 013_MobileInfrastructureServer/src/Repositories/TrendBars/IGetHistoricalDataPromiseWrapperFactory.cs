/*
 * Creates a startable wrapper around a historical data server promise and its cancellation token,
 * so completion can be observed through the wrapper's Finished event.
 */
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

namespace Mobile.Infrastructure.Server.Repositories.TrendBars
{
    public interface IGetHistoricalDataPromiseWrapperFactory
    {
        IGetHistoricalDataPromiseWrapper Create(IGetHistoricalDataFromServerPromise<PromiseResult> promise, CancellationToken cancellationToken);
    }
}
