/*
 * Presents one component of the current bar (open, high, low, close or tick volume) as formatted
 * text, a color and a visibility flag. The constructor resolves the data manager, series and
 * formatting service from the panel context. It then builds a color source through the factory and
 * wraps it with AsEager for the UI thread. Finally it subscribes to current-bar and data changes
 * and computes the initial state. Each data or bar event recomputes visibility and text together,
 * while a color invalidation only raises a change for Argb. Dispose reverses every subscription
 * and disposes the color source.
 */
using System;

using Core.Tools.System;
using Core.Tools.Threading;

using Mobile.AlgoModel.DataManager;

using Mobile.Domain.Chart;
using Mobile.Domain.DataSeries;
using Mobile.Domain.ValueSources;

using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    public class MarketSnapshotValueUIThreadViewModel
        : ViewModel, IMarketSnapshotValueUIThreadViewModel
    {
        private readonly BarComponent _barComponent;

        private readonly IValueSourcePerDependency<Argb>
            _colorValueSource;

        private readonly ICurrentBarUIThreadService _currentBarService;
        private readonly IUIThreadReadOnlyDataManager _dataManager;
        private readonly IReadOnlyDataSeries<double> _dataSeries;
        private readonly IPriceFormattingService _formattingService;
        private readonly IPanelContext _panelContext;

        private string _displayValue;
        private bool _isVisible;

        public MarketSnapshotValueUIThreadViewModel(
            BarComponent barComponent,
            IPanelContext panelContext,
            IMarketSnapshotColorUIThreadValueSourceFactory marketSnapshotColorValueSourceFactory)
        {
            _barComponent = barComponent;
            _panelContext = panelContext;
            _currentBarService = _panelContext.ChartContext.CurrentBarUIThreadService;
            _formattingService = _panelContext.PriceFormattingService;
            _dataManager = _panelContext.ChartContext.UIThreadDataManager;
            // The series for this component is fetched once, so every later read indexes into this
            // same series object.
            _dataSeries = _dataManager.GetSeries(barComponent);

            // Only the AsEager wrapper is stored; it is the object subscribed to here and disposed
            // later.
            _colorValueSource =
                marketSnapshotColorValueSourceFactory.Create(
                    _barComponent,
                    _panelContext.ChartContext).AsEager(ThreadKind.UI);

            _colorValueSource.Invalidated += OnColorInvalidated;

            _currentBarService.Changed += UpdateValueAndVisibility;
            _dataManager.SingleItemChanged += UpdateValueAndVisibility;
            _dataManager.AllDataSeriesChanged += UpdateValueAndVisibility;
            // Runs once so that DisplayValue and IsVisible hold real values before any event
            // arrives.
            UpdateValueAndVisibility();
        }

        /// <summary>
        /// Read on demand from the color source; OnColorInvalidated tells bindings to read it
        /// again.
        /// </summary>
        public Argb Argb => _colorValueSource.Value;

        public string DisplayValue
        {
            get => _displayValue;
            private set => SetProperty(
                ref _displayValue,
                value,
                nameof(DisplayValue));
        }

        public bool IsVisible
        {
            get => _isVisible;
            private set => SetProperty(ref _isVisible, value, nameof(IsVisible));
        }

        private void OnColorInvalidated() => RaisePropertyChanged(nameof(Argb));

        private void UpdateValueAndVisibility(SingleItemChangedEventArgs _) =>
            UpdateValueAndVisibility();

        private void UpdateValueAndVisibility()
        {
            // Visibility and text are computed independently, so a hidden component can still
            // carry formatted text.
            IsVisible = _currentBarService.Index != null && DoesBarComponentCorrespondToPlotType();
            double? value = GetValue();
            // A null index gives null text. Otherwise the value is formatted according to its bar
            // component.
            DisplayValue = value != null ? _formattingService.Format(value.Value, _barComponent) : null;
        }

        /// <summary>
        /// Open, high and low fail on line, area and point charts. Close always passes, and tick
        /// volume passes only while the tick volume option is on. For example, High on an Area
        /// chart returns false, while Close on the same chart returns true.
        /// </summary>
        private bool DoesBarComponentCorrespondToPlotType()
        {
            bool plotTypeMustBeLine = _barComponent == BarComponent.Open
                                      || _barComponent == BarComponent.High
                                      || _barComponent == BarComponent.Low;
            bool plotTypeIsLine = _panelContext.ChartContext.ThreadSafeChartContext
                                      .ChartPlotTypeContext.UiThreadValue
                                      == ChartPlotType.Line
                                  || _panelContext.ChartContext.ThreadSafeChartContext
                                      .ChartPlotTypeContext.UiThreadValue
                                  == ChartPlotType.Area
                                  || _panelContext.ChartContext.ThreadSafeChartContext
                                      .ChartPlotTypeContext.UiThreadValue
                                  == ChartPlotType.Point;
            if (plotTypeMustBeLine && plotTypeIsLine)
                return false;

            // The tick volume check is independent of the plot type.
            if (_barComponent == BarComponent.TickVolume && !_panelContext.ChartContext
                    .ThreadSafeChartContext.ChartTickVolumeOptionContext.UiThreadValue)
                return false;

            return true;
        }

        private double? GetValue()
        {
            int? index = _currentBarService.Index;
            if (index == null)
                return null;

            // Reads the series captured in the constructor at the current bar index.
            return _dataSeries[index.Value];
        }

        public override void Dispose()
        {
            // Removes every handler added in the constructor, then disposes the color source this
            // instance created.
            _currentBarService.Changed -= UpdateValueAndVisibility;
            _dataManager.SingleItemChanged -= UpdateValueAndVisibility;
            _dataManager.AllDataSeriesChanged -= UpdateValueAndVisibility;
            _colorValueSource.Invalidated -= OnColorInvalidated;
            _colorValueSource.Dispose();
            base.Dispose();
        }
    }
}
