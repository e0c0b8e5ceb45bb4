/*
 * Publishes a QuotesUpdated event that carries a string argument to listeners.
 */
using System;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISymbolsObserver
{
    event Action<string> QuotesUpdated;
}
