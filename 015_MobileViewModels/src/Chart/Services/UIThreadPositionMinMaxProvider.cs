/*
 * Makes the position price range readable on the UI thread without touching main-thread objects.
 * The constructor queues creation of the value source on the main-thread dispatcher. Every
 * invalidation then copies the source's value into a field that GetLastKnownMinMax returns, so the
 * result is null until creation has run. Disposal is also queued to the main thread, where the
 * handler is detached and the source disposed.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.InstancePerDependency, typeof(IUIThreadPositionMinMaxProvider))]
public class UIThreadPositionMinMaxProvider : IUIThreadPositionMinMaxProvider
{
    private readonly IChartContext _chartContext;

    /// <summary>
    /// Dependencies of _mainThreadPositionMinMaxValueSource require main thread
    /// </summary>
    private readonly System.Lazy<IMainThreadPositionMinMaxValueSourceFactory> _mainThreadValueSourceFactory;
    private IMainThreadPositionMinMaxValueSource? _mainThreadPositionMinMaxValueSource;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    /// <summary>
    /// Holds the last copied range, written on the main thread and read from the UI thread.
    /// </summary>
    private MinMax? _minMax;

    public UIThreadPositionMinMaxProvider(IChartContext chartContext,
        System.Lazy<IMainThreadPositionMinMaxValueSourceFactory> mainThreadValueSourceFactory,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        _chartContext = chartContext;
        _mainThreadValueSourceFactory = mainThreadValueSourceFactory;
        _mainThreadDispatcher = mainThreadDispatcher;

        _mainThreadDispatcher.ExecuteAsync(CreateMainThreadValueSource,
            $"{nameof(UIThreadPositionMinMaxProvider)}.{nameof(CreateMainThreadValueSource)}");
    }

    public MinMax? GetLastKnownMinMax()
    {
        return _minMax;
    }

    private void CreateMainThreadValueSource()
    {
        // The flag is true only in FitPriceGraphAndPosition mode. In any other mode the value
        // source returns null, so position prices never widen the range.
        var scaleToFitPosition = _chartContext.ScaleToFitMode == ScaleToFitMode.FitPriceGraphAndPosition;

        _mainThreadPositionMinMaxValueSource =
            _mainThreadValueSourceFactory.Value.Create(_chartContext.PositionId, scaleToFitPosition);

        // Subscribing before the first copy ensures that every later invalidation refreshes the
        // cached range.
        _mainThreadPositionMinMaxValueSource.Invalidated += OnValueSourceInvalidated;

        CopyValue();
    }

    private void CopyValue()
    {
        _minMax = _mainThreadPositionMinMaxValueSource?.Value;
    }

    private void OnValueSourceInvalidated()
    {
        CopyValue();
    }

    private void DisposeInMainThread()
    {
        // This guard covers the case where the value source was never created.
        if (_mainThreadPositionMinMaxValueSource != null)
        {
            _mainThreadPositionMinMaxValueSource.Invalidated -= OnValueSourceInvalidated;
            _mainThreadPositionMinMaxValueSource.Dispose();
        }
    }

    public void Dispose()
    {
        _mainThreadDispatcher.ExecuteAsync(DisposeInMainThread,
            $"{nameof(UIThreadPositionMinMaxProvider)}.{nameof(DisposeInMainThread)}");
    }
}
