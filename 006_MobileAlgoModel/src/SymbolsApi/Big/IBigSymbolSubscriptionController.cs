/*
 * Disposable controller for symbol subscriptions that raises a parameterless Tick event.
 */
using System;

namespace Mobile.AlgoModel.SymbolsApi.Big;

public interface IBigSymbolSubscriptionController : IDisposable
{
    event Action Tick;
}
