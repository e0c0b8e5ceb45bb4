/*
 * Main price panel view model for a chart. The constructor builds child view models (bid/ask
 * lines, positions, targets, Ichimoku clouds, symbol selector, scroll-to-default) and registers
 * each with CompositeDisposable. It then subscribes to chart context events: they rescale on a
 * plot type change, recompute tick volume visibility, reset the view on a full screen date range
 * change, or reload the stored height percentage. Each Y transformation change publishes the pixel
 * price to the shared context and recalculates the Y axis width. Height changes go out through the
 * main thread dispatcher and come back as the stored value through the height-changed event.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku;
using Mobile.ViewModels.Chart.Panels.Lines;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.SpotPrices;
using Mobile.ViewModels.Chart.Panels.Title;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.TradingCentral;
using Mobile.ViewModels.Chart.Trades;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Panels
{
    /// <summary>
    /// Specialises PanelViewModel for the main panel. It adds spot price lines, trade and target
    /// overlays, and the tick volume flag, and ties height and Y axis width to the chart context.
    /// </summary>
    public sealed class MainPanelViewModel : PanelViewModel, IMainPanelViewModel
    {
        private readonly IChartYAxisWidthCalculationService _chartYAxisWidthCalculationService;
        private readonly IDeviceInfoProvider _deviceInfoProvider;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IMainThreadIndicatorService _mainThreadIndicatorService;
        private readonly IMainPanelYTransformationCalculationService _yTransformationCalculationService;
        /// <summary>
        /// Backing field for ShowTickVolume; it is only written through the property setter so
        /// change notifications stay in step.
        /// </summary>
        private bool _showTickVolume;

        /// <summary>
        /// The base constructor gets a price distance formatter built from the symbol's digits
        /// info, plus a lambda that forwards to the scale precision factory. PanelContext and
        /// UIThreadIndicatorInstanceRepository, used below, are available only because the base
        /// constructor has already run.
        /// </summary>
        public MainPanelViewModel(IChartContext chartContext,
            IViewPortController viewPortController,
            IMainThreadIndicatorService mainThreadIndicatorService,
            IDimensions dimensions,
            IPanelContextFactory panelContextFactory,
            Func<IChartContext, IChartOptionsViewModel> chartOptionsViewModelFactory,
            Func<IUIThreadReadOnlyDataManager, IChartLoadingStatusViewModel> chartLoadingStatusViewModelFactory,
            Func<IChartContext, IMainPanelYTransformationCalculationService> yTransformationCalculationServiceFactory,
            IChartYAxisWidthCalculationService chartYAxisWidthCalculationService,
            Func<IThreadSafeChartContext, IPlotTypeViewModel> plotTypeViewModelFactory,
            Func<IVerticalSizeProvider> verticalSizeProviderFactory,
            ICrosshairPanelViewModelFactory crosshairPanelViewModelFactory,
            ICrosshairToolPanelViewModelFactory crosshairToolPanelViewModelFactory,
            IMainPanelTitleCollectionViewModelFactory mainPanelTitleCollectionViewModelFactory,
            Func<IChartContext, IChartContextViewModel> chartContextViewModelFactory,
            ISpotPriceLineViewModelsFactory spotPriceLineViewModelsFactory,
            Func<IUIThreadIndicatorInstanceRepository> uiThreadIndicatorInstanceRepositoryFactory,
            Func<IUIThreadIndicatorInstanceRepository, IIndicatorLineCollectionViewModel> indicatorLineCollectionViewModelFactory,
            Func<IUIThreadIndicatorInstanceRepository, ICloudsOfIchimokusViewModel> ichimokusCollectionViewModelFactory,
            Func<IUIThreadIndicatorInstanceRepository, IChartContext, IMainPanelScalePrecisionValueSource> mainPanelScalePrecisionValueSourceFactory,
            Func<IPanelContext, IUIThreadChartPriceScrollableCollectionViewModel> uiThreadPositionCollectionViewModelFactory,
            Func<IPanelViewModel, IScrollToDefaultPositionViewModel> scrollToDefaultPositionViewModelFactory,
            IPriceDistanceFormatterFactory priceDistanceFormatterFactory,
            Func<IPanelContext, IUIThreadTradingCentralTargetViewModel> uiThreadTradingCentralTargetViewModelFactory,
            Func<IPanelContext, IUIThreadBbspTargetViewModel> uiThreadBbspTargetViewModelFactory,
            Func<IChartContext, IIsPeriodSeparatorsVisibleViewModel> isPeriodSeparatorsVisibleViewModelFactory,
            IMainThreadDispatcher mainThreadDispatcher, 
            IChartSymbolSelectorViewModelFactory chartSymbolSelectorViewModelFactory,
            IDeviceInfoProvider deviceInfoProvider) :
            base(chartContext, dimensions, viewPortController, panelContextFactory, plotTypeViewModelFactory, verticalSizeProviderFactory, chartOptionsViewModelFactory, crosshairPanelViewModelFactory,
                crosshairToolPanelViewModelFactory, mainPanelTitleCollectionViewModelFactory, chartContextViewModelFactory, uiThreadIndicatorInstanceRepositoryFactory,
                indicatorLineCollectionViewModelFactory, (repo, context) => mainPanelScalePrecisionValueSourceFactory(repo, context), 
                priceDistanceFormatterFactory.CreateFromDigitsInfo(chartContext.SymbolWrapper),
                priceDistanceFormatterFactory, isPeriodSeparatorsVisibleViewModelFactory, chartLoadingStatusViewModelFactory)
        {
            _mainThreadIndicatorService = mainThreadIndicatorService;
            _mainThreadDispatcher = mainThreadDispatcher;
            _deviceInfoProvider = deviceInfoProvider;
            _chartYAxisWidthCalculationService = chartYAxisWidthCalculationService;

            // The Y transformation service is created per chart context and disposed together with
            // this panel; GetYTransformationForScaleToFit depends on it.
            _yTransformationCalculationService = yTransformationCalculationServiceFactory(chartContext).AddTo(CompositeDisposable);
            // Uses the repository instance owned by the base class, so the Ichimoku clouds see the
            // same indicator instances as the indicator lines.
            CloudsOfIchimokusViewModel = ichimokusCollectionViewModelFactory(UIThreadIndicatorInstanceRepository).AddTo(CompositeDisposable);
            AskLineViewModelWrapper = spotPriceLineViewModelsFactory.CreateSpotPriceLineViewModel(SpotPriceType.Ask, PanelContext).AddTo(CompositeDisposable);
            BidLineViewModelWrapper = spotPriceLineViewModelsFactory.CreateSpotPriceLineViewModel(SpotPriceType.Bid, PanelContext).AddTo(CompositeDisposable);
            ChartPriceScrollables = uiThreadPositionCollectionViewModelFactory(PanelContext).AddTo(CompositeDisposable);
            TradingCentralTarget = uiThreadTradingCentralTargetViewModelFactory(PanelContext).AddTo(CompositeDisposable);
            BbspTarget = uiThreadBbspTargetViewModelFactory(PanelContext).AddTo(CompositeDisposable);
            SymbolSelectorViewModel = chartSymbolSelectorViewModelFactory.Create(chartContext).AddTo(CompositeDisposable);
            // Receives this panel while it is still being constructed; the remaining
            // initialisation below has not run yet.
            ScrollToDefaultPositionViewModel = scrollToDefaultPositionViewModelFactory(this).AddTo(CompositeDisposable);

            // Initial values are set before any subscription, so the first events only need to
            // apply changes on top of a consistent state.
            SetShowTickVolume();
            UpdateHeightPercentage();
            // Resizing starts from the stored height; without this seed a drag would begin from
            // the default value instead of the persisted one.
            HeightPercentageDuringResizing = HeightPercentageFromStorage;

            // A plot type switch (for example, candles to line) changes which prices are drawn, so
            // the vertical scale is refit.
            Observable.FromEvent(h => ChartContext.ThreadSafeChartContext.ChartPlotTypeContext.ChangedInUiThread += h,
                    h => ChartContext.ThreadSafeChartContext.ChartPlotTypeContext.ChangedInUiThread -= h)
                .Subscribe(_ => OnTrendBarPlotTypeChanged())
                .AddTo(CompositeDisposable);

            // Tick volume visibility depends on both the frame period and the tick volume option,
            // so this event and the option event below both recompute it.
            Observable.FromEvent(h => ChartContext.ChartFramePeriodContext.UpdatedInUIThread += h,
                    h => ChartContext.ChartFramePeriodContext.UpdatedInUIThread -= h)
                .Subscribe(_ => SetShowTickVolume())
                .AddTo(CompositeDisposable);

            // Fires when the date range changes but the period stays the same. Only in full screen
            // does it rescale and scroll to the rightmost position; other chart sizes ignore it.
            Observable.FromEvent(h => ChartContext.ChartJsonContext.UIThreadChartFramePeriodSameButDateRangeUpdated += h,
                    h => ChartContext.ChartJsonContext.UIThreadChartFramePeriodSameButDateRangeUpdated -= h)
                .Where(_ => ChartContext?.ChartSize == ChartSize.FullScreen)
                .Subscribe(_ => GoToDefaultPositionAndScaleToFit())
                .AddTo(CompositeDisposable);

            Observable.FromEvent(h => ChartContext.ThreadSafeChartContext.ChartTickVolumeOptionContext.ChangedInUiThread += h,
                    h => ChartContext.ThreadSafeChartContext.ChartTickVolumeOptionContext.ChangedInUiThread -= h)
                .Subscribe(_ => SetShowTickVolume())
                .AddTo(CompositeDisposable);

            // Keeps HeightPercentageFromStorage in step with the indicator service, including
            // after InternalSetHeightPercentage has forwarded a new value.
            Observable.FromEvent(h => ChartContext.UIThreadIndicatorService.MainPanelHeightPercentageChanged += h,
                    h => ChartContext.UIThreadIndicatorService.MainPanelHeightPercentageChanged -= h)
                .Subscribe(_ => UpdateHeightPercentage())
                .AddTo(CompositeDisposable);

            // Sets the width once at start-up; afterwards it is recalculated on every Y
            // transformation change.
            UpdateYAxisWidth();
        }
        
        public ISpotPriceLineViewModelWrapper BidLineViewModelWrapper { get; }
        public ISpotPriceLineViewModelWrapper AskLineViewModelWrapper { get; }
        public IUIThreadChartPriceScrollableCollectionViewModel ChartPriceScrollables { get; }
        public IUIThreadTradingCentralTargetViewModel TradingCentralTarget { get; }
        public IUIThreadBbspTargetViewModel BbspTarget { get; }
        public ICloudsOfIchimokusViewModel CloudsOfIchimokusViewModel { get; }
        public IScrollToDefaultPositionViewModel ScrollToDefaultPositionViewModel { get; }
        public IChartSymbolSelectorViewModel SymbolSelectorViewModel { get; }
        /// <summary>
        /// True only when the chart is in full screen size; a null context gives false.
        /// </summary>
        public bool IsSymbolSelectorVisible => ChartContext?.ChartSize == ChartSize.FullScreen;

        public bool ShowTickVolume
        {
            get => _showTickVolume;
            // Returns early when the value is unchanged, so repeated recomputations from the two
            // events raise no redundant PropertyChanged.
            private set
            {
                if (_showTickVolume == value)
                    return;
                _showTickVolume = value;
                RaisePropertyChanged(nameof(ShowTickVolume));
            }
        }

        /// <summary>
        /// False when no device info provider was supplied or the app runs in any mode other than
        /// phone.
        /// </summary>
        public bool IsPhone => _deviceInfoProvider?.AppMode == AppMode.Phone;

        /// <summary>
        /// Fits the vertical scale first, then moves the view port to its rightmost position; the
        /// date range subscription reuses the same pair.
        /// </summary>
        public void GoToDefaultPositionAndScaleToFit()
        {
            ScaleToFit();
            ViewPortController.ScrollToTheRightestPosition();
        }

        /// <summary>
        /// Uses the panel's pixel height at the moment of the call and wraps the calculation in a
        /// trace measurement.
        /// </summary>
        public override IYTransformation GetYTransformationForScaleToFit()
        {
            using (SystemTrace.Measure())
            {
                var heightInPixels = VerticalSizeProvider.HeightInPixels;
                return _yTransformationCalculationService.Calculate(this, heightInPixels);
            }
        }

        /// <summary>
        /// Publishes the new pixel price before the Y axis width update and the base handling, so
        /// consumers of MainPanelPixelPriceContext already see the new value when those run.
        /// </summary>
        public override void OnYTransformationChanged()
        {
            ChartContext.ThreadSafeChartContext.MainPanelPixelPriceContext.SetValue(PanelContext.YTransformation.PixelPrice);
            UpdateYAxisWidth();
            base.OnYTransformationChanged();
        }

        /// <summary>
        /// While drawings are being dragged or placed, auto scaling is turned off. Every other mode
        /// leaves the decision to the base rule.
        /// </summary>
        protected override bool IsNeedToScale()
        {
            var chartMode = ChartContext.Mode.Value;
            if (chartMode == ChartMode.DragDrawings || chartMode == ChartMode.PlaceDrawing)
                return false;

            return base.IsNeedToScale();
        }
        
        /// <summary>
        /// Runs asynchronously on the main thread and cannot be cancelled.
        /// HeightPercentageFromStorage is not touched here; it changes only through
        /// UpdateHeightPercentage when MainPanelHeightPercentageChanged fires.
        /// </summary>
        protected override void InternalSetHeightPercentage(decimal heightPercentage)
        {
            _mainThreadDispatcher.ExecuteAsync(() => _mainThreadIndicatorService.UpdateMainPanelHeightPercentage(heightPercentage),
                nameof(MainPanelViewModel) + "." + nameof(InternalSetHeightPercentage), DispatcherPriority.Normal, PublicCancellationToken.None);
        }
        
        /// <summary>
        /// Both conditions must hold. With the option on and a standard or Heikin Ashi period the
        /// result is true; with any other period type it is false. A null option context also
        /// counts as off.
        /// </summary>
        private void SetShowTickVolume()
        {
            var isInRightTimeFramePeriod = ChartContext.ChartFramePeriodContext.ChartFramePeriod is StandardTimeFramePeriod or HeikinAshiTimeFramePeriod;
            var showTickVolumeOption = ChartContext.ThreadSafeChartContext.ChartTickVolumeOptionContext != null && ChartContext.ThreadSafeChartContext.ChartTickVolumeOptionContext.UiThreadValue;

            ShowTickVolume = showTickVolumeOption && isInRightTimeFramePeriod;
        }

        /// <summary>
        /// Bid and ask are null-propagated, so they reach the width calculation as null while the
        /// symbol or its quotes are not available yet. ScalePrecision from the base class is the
        /// third input.
        /// </summary>
        private void UpdateYAxisWidth()
        {
            var width = _chartYAxisWidthCalculationService.CalculateWidth(ChartContext.SymbolWrapper.UIThreadSymbol?.Bid?.Value, 
                ChartContext.SymbolWrapper.UIThreadSymbol?.Ask?.Value, ScalePrecision);
            ChartContext.YAxisWidth.SetValue(width);
        }
        
        /// <summary>
        /// Only rescales; unlike GoToDefaultPositionAndScaleToFit, the horizontal position is kept.
        /// </summary>
        private void OnTrendBarPlotTypeChanged()
        {
            ScaleToFit();
        }

        /// <summary>
        /// Reads the value the indicator service currently holds; it is called once in the
        /// constructor and then on every height-changed event.
        /// </summary>
        private void UpdateHeightPercentage()
        {
            var heightPercentage = ChartContext.UIThreadIndicatorService.MainPanelHeightPercentage;
            HeightPercentageFromStorage = heightPercentage;
        }
        
        /// <summary>
        /// Adds nothing of its own and only calls base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
