/*
 * Keeps the chart's saved options in step with the thread-safe chart context. A table of option
 * contexts, each paired with a read and a write delegate, lets one handler serve every boolean
 * option. Plot type goes both ways between the context and the chart. ChartOption goes only to the
 * settings persistence service. Every handler is attached in the constructor and detached in
 * Dispose.
 */
using System;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.Context
{
    /// <summary>
    /// Writes the plot type, the chart options and the pinned state that the user changes on the thread-safe context
    /// into the chart (saved) and the chart settings, on the main thread; a plot type or options changed on the chart
    /// flow back.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(IThreadSafeChartContextPersistenceBehavior))]
    public sealed class ThreadSafeChartContextPersistenceBehavior : IThreadSafeChartContextPersistenceBehavior
    {
        private readonly IChartJsonContext _chartJsonContext;
        private readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;
        private readonly IThreadSafeChartContext _context;
        /// <summary>
        /// Each entry is a context with read and write delegates for one boolean on the chart.
        /// Adding an option means adding one entry here. Subscribe, write, read and unsubscribe all
        /// loop over this array.
        /// </summary>
        private readonly (IThreadSafeContext<bool> Context, Func<bool> Read, Action<bool> Write)[] _options;

        public ThreadSafeChartContextPersistenceBehavior(IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext,
            IChartSettingsPersistenceService chartSettingsPersistenceService)
        {
            _context = threadSafeChartContext;
            _chartJsonContext = chartJsonContext;
            _chartSettingsPersistenceService = chartSettingsPersistenceService;

            // The lambdas capture this options object, as read at construction, rather than
            // rereading ChartOptions on each call.
            var options = chartJsonContext.ChartOptions;
            _options =
            [
                (_context.ChartAskOptionContext, () => options.ShowAsk, v => options.ShowAsk = v),
                (_context.ChartBidOptionContext, () => options.ShowBid, v => options.ShowBid = v),
                (_context.ChartOrdersOptionContext, () => options.ShowOrders, v => options.ShowOrders = v),
                (_context.ChartPositionsOptionContext, () => options.ShowPositions, v => options.ShowPositions = v),
                (_context.ChartPriceAlertsOptionContext, () => options.ShowPriceAlerts, v => options.ShowPriceAlerts = v),
                (_context.ChartTargetsOptionContext, () => options.ShowTargets, v => options.ShowTargets = v),
                (_context.ChartTickVolumeOptionContext, () => options.ShowVolume, v => options.ShowVolume = v),
                (_context.ChartPeriodSeparatorsOptionContext, () => options.ShowPeriodSeparators, v => options.ShowPeriodSeparators = v),
                (_context.ChartGridOptionContext, () => options.ShowGrid, v => options.ShowGrid = v),
                (_context.ChartIndicatorTitlesOptionContext, () => options.ShowIndicatorTitles, v => options.ShowIndicatorTitles = v),
                (_context.ChartPinMainChartOptionContext, () => _chartJsonContext.MainChartPanel.Mobile?.IsPinned ?? false,
                    v => _chartJsonContext.MainChartPanel.Mobile!.IsPinned = v),
            ];

            foreach (var option in _options)
            {
                option.Context.DidChangeValueInMainThread += OnOptionChanged;
            }

            _context.ChartPlotTypeContext.DidChangeValueInMainThread += OnPlotTypeChanged;
            _context.ChartOptionContext.DidChangeValueInMainThread += OnChartOptionChanged;
            _chartJsonContext.ChartPlotTypeUpdated += OnChartPlotTypeUpdated;
            _chartJsonContext.OptionsUpdated += OnChartOptionsUpdated;
        }

        /// <summary>
        /// The arguments are ignored. Whichever option changed, every option is copied from its
        /// context's main thread value, so the chart always gets a complete, consistent set before
        /// the single save.
        /// </summary>
        private void OnOptionChanged(bool oldValue, bool newValue)
        {
            foreach (var option in _options)
            {
                option.Write(option.Context.MainThreadValue);
            }

            _chartJsonContext.SaveChart();
            _chartJsonContext.RaiseOptionsUpdated();
        }

        private void OnPlotTypeChanged(ChartPlotType oldValue, ChartPlotType newValue)
        {
            // A plot type picked on the context is written into the chart. Plot type is not part
            // of the boolean options table.
            _chartJsonContext.ChartPlotType = newValue;
        }

        private void OnChartPlotTypeUpdated()
        {
            // The reverse direction, which pushes a plot type changed on the chart back into the
            // context.
            _context.ChartPlotTypeContext.SetValue(_chartJsonContext.ChartPlotType);
        }

        /// <summary>
        /// The options sheet writes the chart's options: the open chart follows them at once.
        /// </summary>
        private void OnChartOptionsUpdated()
        {
            foreach (var option in _options)
            {
                option.Context.SetValue(option.Read());
            }
        }

        private void OnChartOptionChanged(ChartOption oldValue, ChartOption newValue)
        {
            // Unlike the per chart booleans, ChartOption is written to the chart settings
            // persistence service, not into the chart.
            _chartSettingsPersistenceService.Options = newValue;
        }

        /// <summary>
        /// Detaches exactly the handlers that the constructor attached. Without this, the contexts
        /// and the chart would keep calling into a disposed behavior.
        /// </summary>
        public void Dispose()
        {
            foreach (var option in _options)
            {
                option.Context.DidChangeValueInMainThread -= OnOptionChanged;
            }

            _context.ChartPlotTypeContext.DidChangeValueInMainThread -= OnPlotTypeChanged;
            _context.ChartOptionContext.DidChangeValueInMainThread -= OnChartOptionChanged;
            _chartJsonContext.ChartPlotTypeUpdated -= OnChartPlotTypeUpdated;
            _chartJsonContext.OptionsUpdated -= OnChartOptionsUpdated;
        }
    }
}
