/*
 * Created and Updated pass the provider itself, but Deleted passes only its long id; the observer
 * is disposable.
 */
using Mobile.Domain.Copy.StrategyProviders;
using System;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    public interface IStrategyProviderStateEventsObserver : IDisposable
    {
        event System.Action<IStrategyProvider> Created;
        event System.Action<IStrategyProvider> Updated;
        event System.Action<long> Deleted;
    }
}
