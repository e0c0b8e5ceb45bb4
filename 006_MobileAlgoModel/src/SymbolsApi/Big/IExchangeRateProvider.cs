/*
 * Disposable source of asset exchange rates, delivered as a decimal through a callback.
 */
using Mobile.Domain.Symbols;
using System;

namespace Mobile.AlgoModel.SymbolsApi.Big;

public interface IExchangeRateProvider : IDisposable
{
    void GetExchangeRateAsync(IAsset fromAsset, Action<decimal> callback);
}
