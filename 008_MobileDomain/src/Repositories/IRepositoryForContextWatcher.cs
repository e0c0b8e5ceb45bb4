/*
 * Disposable item repository with loading and ready status. TDomainObject is out, so a repository
 * of a derived type converts to one of its base type.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;
using System;

namespace Mobile.Domain.Repositories
{
    public interface IRepositoryForContextWatcher<out TDomainObject> : ILoadingStatusProvider, IReadyStatusProvider, IDisposable
    {
        IRepositoryItems<TDomainObject> Items { get; }
    }
}
