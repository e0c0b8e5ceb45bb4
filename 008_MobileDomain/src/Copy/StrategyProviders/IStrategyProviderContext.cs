/*
 * Holds a current strategy provider, with one event for its replacement and one for its update; it
 * is disposable.
 */
using System;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderContext : IDisposable
    {
        IStrategyProvider StrategyProvider { get; }
        event Action StrategyProviderChanged;
        event Action StrategyProviderUpdated;
    }
}
