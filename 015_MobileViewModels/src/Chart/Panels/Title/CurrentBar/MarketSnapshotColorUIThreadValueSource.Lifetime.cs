/*
 * Wires one bar component's colour value source into the chart. The constructor caches the
 * services it listens to and points four change events at Invalidate. Dispose unhooks the same
 * four before the base disposes.
 */
using Core.Tools.Threading;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    /// <summary>
    /// Construction and lifetime: the colour is recalculated on the UI thread when the bar under
    /// the crosshair, a bar's data or the chart's plot type changes.
    /// </summary>
    public sealed partial class MarketSnapshotColorUIThreadValueSource
    {
        public MarketSnapshotColorUIThreadValueSource(
            BarComponent barComponent,
            IChartContext chartContext,
            IColorConfigurationForCurrentThemeUIThreadProvider configurationProvider)
            : base(ThreadKind.UI)
        {
            _barComponent = barComponent;
            _chartContext = chartContext;
            _configurationProvider = configurationProvider;
            // The service and data manager are kept in fields, so Dispose unsubscribes from the
            // very instances subscribed here rather than re-reading them from the context.
            _currentBarService = chartContext.CurrentBarUIThreadService;
            _dataManager = chartContext.UIThreadDataManager;

            _currentBarService.Changed += Invalidate;
            _dataManager.SingleItemChanged += Invalidate;
            _dataManager.AllDataSeriesChanged += Invalidate;
            _chartContext.ThreadSafeChartContext.ChartPlotTypeContext.ChangedInUiThread += Invalidate;
        }

        /// <summary>
        /// Each removal mirrors one subscription in the constructor. A handler left attached would
        /// keep this source reachable from the chart context and keep invalidating it after
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            _currentBarService.Changed -= Invalidate;
            _dataManager.SingleItemChanged -= Invalidate;
            _dataManager.AllDataSeriesChanged -= Invalidate;
            _chartContext.ThreadSafeChartContext.ChartPlotTypeContext.ChangedInUiThread -= Invalidate;
            base.Dispose();
        }
    }
}
