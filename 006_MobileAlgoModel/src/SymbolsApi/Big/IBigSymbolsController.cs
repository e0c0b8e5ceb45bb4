/*
 * Disposable symbols controller exposing only a parameterless Tick event to listeners.
 */
using System;

namespace Mobile.AlgoModel.SymbolsApi.Big;

public interface IBigSymbolsController : IDisposable
{
    event Action Tick;
}
