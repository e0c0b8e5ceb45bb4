/*
 * Generic range repository that combines loading status, readiness and disposal with an item
 * collection and a flag saying whether items may be requested now.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using System;

namespace Mobile.Domain.Partner
{
    public interface ICustomRangeRepository<TDomainObject> : ILoadingStatusProvider, IDisposable, IReadyStatusProvider
    {
        IRepositoryItems<TDomainObject> Items { get; }

        bool CanRequestItems { get; }

        /// <summary>
        /// Carries no arguments, so handlers must read CanRequestItems again.
        /// </summary>
        event Action CanRequestItemsChanged;
    }
}
