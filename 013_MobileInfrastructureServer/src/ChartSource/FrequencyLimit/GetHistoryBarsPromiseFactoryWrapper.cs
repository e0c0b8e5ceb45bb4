/*
 * Adapts a delegate to IGetHistoryBarsPromiseFactory. Create invokes the delegate on every call,
 * so each retry attempt gets whatever promise the delegate returns at that moment.
 */
using System;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

public class GetHistoryBarsPromiseFactoryWrapper<T> : IGetHistoryBarsPromiseFactory<T>
{
    private readonly Func<IPromise<ChartSourceWithLiveDataPromiseResult<T>>> _actualFactory;

    public GetHistoryBarsPromiseFactoryWrapper(Func<IPromise<ChartSourceWithLiveDataPromiseResult<T>>> actualFactory)
    {
        _actualFactory = actualFactory;
    }

    public IPromise<ChartSourceWithLiveDataPromiseResult<T>> Create()
    {
        return _actualFactory();
    }
}
