/*
 * Disposable source that loads items for a time range and reports them, or a failure, through
 * events.
 */
using System;

namespace Mobile.Infrastructure.Server.Partners;

public interface IChunkyItemsSourceSource<TDomainObject> : IDisposable
{
    event Action<TDomainObject[]> ItemsLoaded;
    event Action ItemsLoadingFailed;

    void RequestItems( DateTime fromTime, DateTime toTime );
}
