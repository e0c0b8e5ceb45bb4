/*
 * Gives each consumer its own handle on a shared chart source. Reads and commands pass straight
 * through to the source, and each source event is raised again from the token's own event, so
 * subscribers attach to the token and not to the source. The constructor subscribes to all five
 * source events. Dispose removes the same five handlers before handing the token back through
 * RevokeToken, so after Dispose the token raises nothing more. A second Dispose does nothing
 * because of the _isDisposed flag.
 */
using System;
using Core.Container;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// A consumer's handle onto a shared chart source: passes its state and events through, and gives the source back
/// on Dispose, after which it raises nothing more.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartSourceToken))]
public sealed class ChartSourceToken : IChartSourceToken
{
    private readonly IChartSource _chartSource;
    /// <summary>
    /// Set by the first Dispose; it prevents a second unsubscribe and a second RevokeToken.
    /// </summary>
    private bool _isDisposed;

    public ChartSourceToken(IChartSource chartSource)
    {
        _chartSource = chartSource;
        _chartSource.InitialLoaded += OnInitialLoaded;
        _chartSource.HistoryLoaded += OnHistoryLoaded;
        _chartSource.LiveDataUpdated += OnLiveDataUpdated;
        _chartSource.ErrorHandled += OnErrorHandled;
        _chartSource.IsLoadingChanged += OnIsLoadingChanged;
    }

    public string SymbolName => _chartSource.SymbolName;
    public ChartFramePeriod FramePeriod => _chartSource.FramePeriod;
    public int Count => _chartSource.Count;
    public bool IsInitialLoaded => _chartSource.IsInitialLoaded;
    public bool IsLoading => _chartSource.IsLoading;
    public bool HasMoreHistory => _chartSource.HasMoreHistory;
    public ChartSourceErrorType? Error => _chartSource.Error;

    public event Action? InitialLoaded;
    public event Action<int>? HistoryLoaded;
    public event Action<int, bool>? LiveDataUpdated;
    public event Action? ErrorHandled;
    public event Action? IsLoadingChanged;

    public void LoadHistoryAsync() => _chartSource.LoadHistoryAsync();

    public void InvokeCommand(IChartSourceCommand command) => _chartSource.InvokeCommand(command);

    /// <summary>
    /// These are named private methods so that Dispose can remove the same delegates it added; a
    /// new lambda there would match nothing and stay subscribed.
    /// </summary>
    private void OnInitialLoaded() => InitialLoaded?.Invoke();
    private void OnHistoryLoaded(int count) => HistoryLoaded?.Invoke(count);
    private void OnLiveDataUpdated(int count, bool isNewBar) => LiveDataUpdated?.Invoke(count, isNewBar);
    private void OnErrorHandled() => ErrorHandled?.Invoke();
    private void OnIsLoadingChanged() => IsLoadingChanged?.Invoke();

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _chartSource.InitialLoaded -= OnInitialLoaded;
        _chartSource.HistoryLoaded -= OnHistoryLoaded;
        _chartSource.LiveDataUpdated -= OnLiveDataUpdated;
        _chartSource.ErrorHandled -= OnErrorHandled;
        _chartSource.IsLoadingChanged -= OnIsLoadingChanged;
        _chartSource.RevokeToken(this);
    }
}
