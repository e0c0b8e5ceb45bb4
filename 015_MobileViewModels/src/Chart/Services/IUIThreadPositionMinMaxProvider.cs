/*
 * Disposable provider that returns the last known position min-max range, which may be null.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;
using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IUIThreadPositionMinMaxProvider : IDisposable
{
    MinMax? GetLastKnownMinMax();
}
