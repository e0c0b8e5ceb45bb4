/*
 * Chooses the color for one bar component's value in the current-bar title. TickVolume always
 * takes the crosshair stroke color. For other components the chart plot type decides: line, point
 * and area charts get a fixed stroke, bar charts get an up or down outline, and any other plot
 * type gets a bull or bear color. Up or down is judged from the open and close of the bar the
 * current bar service points at.
 */
using System;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Services;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    public sealed partial class MarketSnapshotColorUIThreadValueSource
        : ValueSourcePerDependency<Argb>
    {
        private readonly BarComponent _barComponent;
        private readonly IChartContext _chartContext;
        private readonly IColorConfigurationForCurrentThemeUIThreadProvider _configurationProvider;
        private readonly ICurrentBarUIThreadService _currentBarService;
        private readonly IUIThreadReadOnlyDataManager _dataManager;

        private IChartColorConfiguration ColorConfiguration => _configurationProvider.Configuration;

        /// <summary>
        /// Adapter that lets a single-item data change event call Invalidate directly, discarding
        /// the event arguments.
        /// </summary>
        private void Invalidate(SingleItemChangedEventArgs _) => Invalidate();

        protected override Argb CalculateValue()
        {
            // Volume ignores both the plot type and the bar direction.
            if (_barComponent == BarComponent.TickVolume)
                return ColorConfiguration.CrosshairPrimeStroke;

            switch (_chartContext.ThreadSafeChartContext.ChartPlotTypeContext.UiThreadValue)
            {
                case ChartPlotType.Line:
                    return ColorConfiguration.LineChartStroke;
                case ChartPlotType.Point:
                    return ColorConfiguration.DotsChartStroke;
                case ChartPlotType.Area:
                    return ColorConfiguration.AreaStrokeArgb;
                case ChartPlotType.Bar:
                    return IsUpBar()
                        ? ColorConfiguration.UpBarOutline
                        : ColorConfiguration.DownBarOutline;
            }

            // Reached by any plot type that the switch does not match.
            return IsUpBar()
                ? ColorConfiguration.BullBarChart
                : ColorConfiguration.BearBarChart;
        }

        /// <summary>
        /// Returns false when there is no current bar. The comparison is strict, so a flat bar
        /// counts as down: open 1.2 and close 1.2 gives false.
        /// </summary>
        private bool IsUpBar()
        {
            var index = _currentBarService.Index;
            if (index == null)
                return false;
            return _dataManager.Close[index.Value] > _dataManager.Open[index.Value];
        }
    }
}
