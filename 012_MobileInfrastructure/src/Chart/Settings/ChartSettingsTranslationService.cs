/*
 * Reads every chart setting into one list for the web view, and writes a single changed setting
 * back. The persisted values are changed through the persistence service's setters, which save and
 * raise their own events. The local chart's switches are written directly on its options object.
 * The caller learns about those writes only through the bool result.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Settings.Json;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Infrastructure.Chart.Settings
{
    /// <summary>
    /// Translates between the chart settings the web view shows and where they are kept: vibration,
    /// manual drawing and magnet in the chart settings persistence, the other switches in the
    /// options of the local chart.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IChartSettingsTranslationService))]
    public class ChartSettingsTranslationService : IChartSettingsTranslationService
    {
        private readonly IChartRepository _chartRepository;
        private readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;

        public ChartSettingsTranslationService(IChartRepository chartRepository, IChartSettingsPersistenceService chartSettingsPersistenceService)
        {
            _chartRepository = chartRepository;
            _chartSettingsPersistenceService = chartSettingsPersistenceService;
        }

        /// <summary>
        /// The order is fixed, and the persisted settings always come first. Before a local chart
        /// context with options exists the result holds three settings; afterwards it holds
        /// thirteen.
        /// </summary>
        public ChartSettingsRootDto GetCurrentChartSettings()
        {
            var options = _chartSettingsPersistenceService.Options;
            // HasFlag turns each bit of the persisted flags into one bool. For example, options
            // holding only Vibration give vibration on and manual drawing off.
            var settings = new List<IWebViewChartSetting>
            {
                new WebViewBoolChartSetting(ChartSettingTypes.Vibration, options.HasFlag(ChartOption.Vibration)),
                new WebViewBoolChartSetting(ChartSettingTypes.ManualDrawing, options.HasFlag(ChartOption.ManualDrawingPlacement)),
                new WebViewMagnetTypeChartSetting(ChartSettingTypes.Magnet, _chartSettingsPersistenceService.MagnetType)
            };

            // Chart switches are only known once the local chart is there.
            var chartOptions = _chartRepository.LocalChartContext?.ChartOptions;
            if (chartOptions != null)
            {
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.AskPriceLine, chartOptions.ShowAsk));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.BidPriceLine, chartOptions.ShowBid));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.Orders, chartOptions.ShowOrders));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.Positions, chartOptions.ShowPositions));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.PriceAlerts, chartOptions.ShowPriceAlerts));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.TickVolume, chartOptions.ShowVolume));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.Grid, chartOptions.ShowGrid));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.IndicatorTitles, chartOptions.ShowIndicatorTitles));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.Targets, chartOptions.ShowTargets));
                settings.Add(new WebViewBoolChartSetting(ChartSettingTypes.PeriodSeparators, chartOptions.ShowPeriodSeparators));
            }

            return new ChartSettingsRootDto { Settings = settings.ToArray() };
        }

        /// <summary>
        /// True only when a switch of the local chart changed, which the caller then announces and
        /// saves with the chart. Vibration and manual drawing are saved by the persistence service
        /// itself; the magnet is no bool setting and is left unchanged here.
        /// </summary>
        public bool SetBoolChartSetting(ChartSettingTypes setting, bool value)
        {
            // The persisted settings are handled before the local chart is looked up, so they are
            // applied even when no chart exists. Their setters raise their own events, which is
            // why false is returned for them.
            switch (setting)
            {
                case ChartSettingTypes.Vibration:
                    SetOption(ChartOption.Vibration, value);
                    return false;
                case ChartSettingTypes.ManualDrawing:
                    SetOption(ChartOption.ManualDrawingPlacement, value);
                    return false;
                case ChartSettingTypes.Magnet:
                    return false;
            }

            // Read again on each call, because the context can be null and can appear after this
            // service is created.
            var chartOptions = _chartRepository.LocalChartContext?.ChartOptions;
            if (chartOptions == null)
            {
                return false;
            }

            // Each arm passes the property's current value, the requested value and a setter for
            // that same property. A setting type that has no arm gives false and changes nothing.
            return setting switch
            {
                ChartSettingTypes.AskPriceLine => Set(chartOptions.ShowAsk, value, v => chartOptions.ShowAsk = v),
                ChartSettingTypes.BidPriceLine => Set(chartOptions.ShowBid, value, v => chartOptions.ShowBid = v),
                ChartSettingTypes.Orders => Set(chartOptions.ShowOrders, value, v => chartOptions.ShowOrders = v),
                ChartSettingTypes.Positions => Set(chartOptions.ShowPositions, value, v => chartOptions.ShowPositions = v),
                ChartSettingTypes.PriceAlerts => Set(chartOptions.ShowPriceAlerts, value, v => chartOptions.ShowPriceAlerts = v),
                ChartSettingTypes.TickVolume => Set(chartOptions.ShowVolume, value, v => chartOptions.ShowVolume = v),
                ChartSettingTypes.Grid => Set(chartOptions.ShowGrid, value, v => chartOptions.ShowGrid = v),
                ChartSettingTypes.IndicatorTitles => Set(chartOptions.ShowIndicatorTitles, value, v => chartOptions.ShowIndicatorTitles = v),
                ChartSettingTypes.Targets => Set(chartOptions.ShowTargets, value, v => chartOptions.ShowTargets = v),
                ChartSettingTypes.PeriodSeparators => Set(chartOptions.ShowPeriodSeparators, value, v => chartOptions.ShowPeriodSeparators = v),
                _ => false
            };
        }

        public void SetMagnetTypeSetting(MagnetType value)
        {
            // Writes only on a change; the persistence setter then saves the value and raises
            // MagnetTypeUpdated.
            if (_chartSettingsPersistenceService.MagnetType != value)
            {
                _chartSettingsPersistenceService.MagnetType = value;
            }
        }

        private void SetOption(ChartOption option, bool isSet)
        {
            var options = _chartSettingsPersistenceService.Options;
            // Sets or clears only the requested bit and keeps the others. With Vibration and
            // ManualDrawingPlacement set, clearing Vibration gives options & ~Vibration, which is
            // ManualDrawingPlacement. Setting a bit that is already set leaves newOptions equal to
            // options, so nothing is saved.
            var newOptions = isSet ? options | option : options & ~option;
            if (newOptions != options)
            {
                _chartSettingsPersistenceService.Options = newOptions;
            }
        }

        /// <summary>
        /// Calls the setter only when the value really changes, and reports whether it did. With
        /// current true and new true it returns false without writing. With current false and new
        /// true it writes true and returns true.
        /// </summary>
        private static bool Set(bool currentValue, bool newValue, Action<bool> setter)
        {
            if (currentValue == newValue)
            {
                return false;
            }

            setter(newValue);
            return true;
        }
    }
}
