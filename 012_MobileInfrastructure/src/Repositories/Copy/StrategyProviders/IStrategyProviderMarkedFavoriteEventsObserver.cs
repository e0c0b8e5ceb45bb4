/*
 * Raises Marked and Unmarked with the affected provider; dispose to stop observing.
 */
using Mobile.Domain.Copy.StrategyProviders;
using System;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    public interface IStrategyProviderMarkedFavoriteEventsObserver : IDisposable
    {
        event System.Action<IStrategyProvider> Marked;
        event System.Action<IStrategyProvider> Unmarked;
    }
}
