using Core.Container;
using Core.Tools.Performance;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

/// <summary>
/// Times opening a symbol's overview: from the tap on the main thread until the overview is shown on
/// the UI thread, logged at info level. A new start replaces a measure that was never stopped.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolOverviewMeasure))]
public class SymbolOverviewMeasure : ISymbolOverviewMeasure
{
    private readonly object _sync = new();
    private IDisposable? _measurement;

    public Task StartInMainThread(string symbolName)
    {
        lock (_sync)
        {
            _measurement = SystemTrace.Measure(() => $"Symbol overview of {symbolName}", SystemTraceLoggingMode.InfoElapsedTime);
        }

        return Task.CompletedTask;
    }

    public void StopInUiThread()
    {
        IDisposable? measurement;
        lock (_sync)
        {
            measurement = _measurement;
            _measurement = null;
        }

        measurement?.Dispose();
    }
}
