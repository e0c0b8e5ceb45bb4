/*
 * Disposable controller that loads symbol info for any number of names.
 */
using System;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbolInfoController : IDisposable
{
    void Load(params string[] symbolNames);
}
