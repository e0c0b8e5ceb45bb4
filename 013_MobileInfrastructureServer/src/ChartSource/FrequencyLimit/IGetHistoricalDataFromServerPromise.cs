/*
 * Marks an executable promise that fetches historical data from the server; being covariant, it
 * stands in for promises of any base PromiseResult type.
 */
using System.Threading;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.ChartSource.RangeBars;
using Mobile.Infrastructure.Server.Repositories.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

public interface IGetHistoricalDataFromServerPromise<out TResult> : IExecutablePromise<TResult> where TResult : PromiseResult
{
}
