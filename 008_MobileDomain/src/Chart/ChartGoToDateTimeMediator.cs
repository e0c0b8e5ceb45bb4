/*
 * Coordinates a "go to date" chart load between the code that requests it and the code that loads
 * history. A request stores the start date and raises an event. The loader takes the stored date
 * once through TryGetPending and reports back through NotifyFinishedLoading. A cancel clears the
 * stored date on the main thread.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ChartFrames;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Mobile.Domain.Chart;

[Export(typeof(IChartGoToDateTimeMediator))]
public class ChartGoToDateTimeMediator : IChartGoToDateTimeMediator
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    public ChartGoToDateTimeMediator(IMainThreadDispatcher mainThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
    }
    public event Action<DateTime, string, ChartFramePeriod>? HistoryLoadForDateTimeRequested;

    public void RequestDataUpdate(DateTime startDateTime, string symbolName, ChartFramePeriod period)
    {
        // The date is stored before the event is raised, so a handler that calls TryGetPending
        // synchronously already sees it.
        _dateTime = startDateTime;
        HistoryLoadForDateTimeRequested.Raise(startDateTime, symbolName, period);
    }

    /// <summary>
    /// Holds at most one pending start date. A newer request overwrites an older one that has not
    /// yet been taken.
    /// </summary>
    private DateTime? _dateTime;
    /// <summary>
    /// Takes the pending date and clears it, so a second call returns false until the next
    /// RequestDataUpdate.
    /// </summary>
    public bool TryGetPending([NotNullWhen(true)] out DateTime? startDate)
    {
        if (_dateTime == null)
        {
            startDate = null;
            return false;
        }

        startDate = _dateTime;
        _dateTime = null;
        return true;
    }
    public void NotifyFinishedLoading()
    {
        LoadingFinished.Raise();
    }
    public event Action? LoadingFinished;
    public void CancelLoading()
    {
        // Both the cancel event and the clearing of the pending date run through the main-thread
        // dispatcher at AboveNormal priority, either synchronously or scheduled.
        _mainThreadDispatcher
            .TryExecuteSyncOrSchedule(() =>
            {
                LoadingCancelRequested.Raise();
                _dateTime = null;
            },
                nameof(ChartGoToDateTimeMediator),
                DispatcherPriority.AboveNormal,
                CancellationToken.None);
    }
    public event Action? LoadingCancelRequested;
}
