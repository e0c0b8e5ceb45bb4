/*
 * Disposable controller that subscribes one or more small symbols in one call.
 */
using System;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbolSubscriptionController : IDisposable
{
    void Subscribe(params ISmallSymbol[] symbols);
}
