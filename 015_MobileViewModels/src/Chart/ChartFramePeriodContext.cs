/*
 * Keeps a local copy of the chart period in two-way sync with IChartJsonContext. Setting
 * ChartFramePeriod updates the local field at once and then hands work to the dispatchers. The
 * main-thread work writes the period to the JSON context, clears the chart date range if its time
 * frame no longer matches, and raises UpdatedInMainThread. UpdatedInUIThread is raised separately
 * through the UI-thread dispatcher. A period changed on the JSON context side updates the field
 * and queues both events, and Dispose detaches from that notification.
 */
using System;
using System.Threading;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.TrendBars;

namespace Mobile.ViewModels.Chart;

[Export(InstanceKind.Instance, typeof(IChartFramePeriodContext))]
public sealed class ChartFramePeriodContext : IChartFramePeriodContext
{
    private readonly IChartJsonContext _chartJsonContext;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    /// <summary>
    /// Read and written from the setter and from the PeriodChanged handler; the JSON context is
    /// written only inside main-thread work.
    /// </summary>
    private ChartFramePeriod _chartFramePeriod;

    public ChartFramePeriodContext(IChartJsonContext chartJsonContext,
                                   IMainThreadDispatcher mainThreadDispatcher,
                                   IUIThreadDispatcher uiThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
        _chartJsonContext = chartJsonContext;
        // Seeded from the JSON context so the two start equal before any change arrives.
        _chartFramePeriod = _chartJsonContext.Period;
        _chartJsonContext.PeriodChanged += UpdateChartFramePeriod;
    }

    public event Action? UpdatedInMainThread;
    public event Action? UpdatedInUIThread;

    public ChartFramePeriod ChartFramePeriod
    {
        get => _chartFramePeriod;
        set
        {
            if (_chartFramePeriod == value)
            {
                return;
            }

            // Assigned before dispatching, so if writing to the JSON context raises PeriodChanged,
            // UpdateChartFramePeriod finds an equal field and returns without raising the events
            // twice.
            _chartFramePeriod = value;
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(() =>
                                                           {
                                                               _chartJsonContext.Period = value;

                                                               DateRanges? chartDateRange = _chartJsonContext.ChartDateRange;

                                                               if (chartDateRange.HasValue)
                                                               {
                                                                   TimeFrame? tf1 = chartDateRange.Value.GetTimeFrame();
                                                                   TimeFrame? tf2 = value.ToTimeFrameOrNull();

                                                                   // Nullable comparison: a range with a time frame
                                                                   // combined with a period that maps to no time frame
                                                                   // counts as different and clears the range, while
                                                                   // two nulls keep it.
                                                                   if (tf1 != tf2)
                                                                       _chartJsonContext.ChartDateRange = null;
                                                               }


                                                               UpdatedInMainThread.Raise();
                                                           },
                                                           "ChartFramePeriodContext.UpdatedInMainThread",
                                                           DispatcherPriority.Normal,
                                                           CancellationToken.None);

            {
                // Local names for the UI-thread dispatch call, which runs no cancellation.
                const string Key = "ChartFramePeriodContext.UpdatedInUIThread";
                CancellationToken cancellationToken = CancellationToken.None;
                DispatcherPriority priority = DispatcherPriority.Normal;

                _uiThreadDispatcher.TryExecuteSyncOrSchedule(() => { UpdatedInUIThread.Raise(); },
                                                             Key,
                                                             priority,
                                                             cancellationToken);
            }
        }
    }

    private void UpdateChartFramePeriod()
    {
        // Handles changes that come from the JSON context rather than from this setter.
        ChartFramePeriod chartFramePeriod = _chartJsonContext.Period;

        if (_chartFramePeriod == chartFramePeriod)
        {
            return;
        }

        _chartFramePeriod = chartFramePeriod;

        // Both events are queued with no cancellation, UI-thread first, without writing the period
        // back to the JSON context.
        _uiThreadDispatcher.ExecuteAsync(() => { UpdatedInUIThread.Raise(); },
                                         "ChartFramePeriodContext.UpdateChartFramePeriod.UpdatedInUIThread",
                                         DispatcherPriority.Normal,
                                         PublicCancellationToken.None);


        _mainThreadDispatcher.ExecuteAsync(() => { UpdatedInMainThread.Raise(); },
                                           "ChartFramePeriodContext.UpdateChartFramePeriod.UpdatedInMainThread",
                                           DispatcherPriority.Normal,
                                           PublicCancellationToken.None);
    }

    public void Dispose()
    {
        // Only detaches the handler; subscribers to this object's own events stay attached.
        _chartJsonContext.PeriodChanged -= UpdateChartFramePeriod;
    }
}
