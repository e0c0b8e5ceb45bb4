/*
 * Disposable subscription to one named symbol, exposing bid and ask plus initialization and
 * quote-change events.
 */
using System;

namespace Mobile.AlgoModel.SymbolsApi.Big;

public interface IBigSymbolSubscription : IDisposable
{
    string SymbolName { get; }

    double Bid { get; }
    double Ask { get; }
    bool IsInitialized { get; }

    event Action Initialized;
    event Action<IBigSymbolSubscription> QuotesChanged;
}
