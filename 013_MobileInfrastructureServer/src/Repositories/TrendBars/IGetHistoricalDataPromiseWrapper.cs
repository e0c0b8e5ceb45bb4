/*
 * Wraps a historical data request that starts on an explicit call and raises Finished with itself.
 */
using System;

namespace Mobile.Infrastructure.Server.Repositories.TrendBars
{
    public interface IGetHistoricalDataPromiseWrapper
    {
        void Start();
        event Action<IGetHistoricalDataPromiseWrapper> Finished;
    }
}
