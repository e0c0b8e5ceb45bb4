/*
 * Disposable loader that exposes copied deals as repository items and reports its loading status.
 */
using System;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.StrategyProviders.History
{
    public interface ICopyDealsLoader : IDisposable, ILoadingStatusProvider
    {
        IRepositoryItems<ICopyDeal> Items { get; }
    }
}
