/*
 * Builds a new bars history promise on every call.
 */
using System;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

public interface IGetHistoryBarsPromiseFactory<T>
{
    IPromise<ChartSourceWithLiveDataPromiseResult<T>> Create();
}
