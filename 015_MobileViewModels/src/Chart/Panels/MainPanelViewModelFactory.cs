/*
 * Builds the chart's main panel view model. The factory is created once per container and keeps
 * the shared services and sub-view-model delegates it receives. Create adds the three per-chart
 * inputs to these and passes everything into a new MainPanelViewModel. Nothing is cached between
 * calls, so each call returns a separate panel. Create must run on the UI thread.
 */
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.Title;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.TradingCentral;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Application.Configuration;
using StrongInject;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Chart.Panels.SpotPrices;
using Mobile.ViewModels.Chart.Trades;
using Core.Tools.Threading.Asserts;

namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// Registered as one shared instance per container under IMainPanelViewModelFactory. Anything
/// specific to one chart must therefore come in through Create's arguments, never through this
/// factory's fields.
/// </summary>
[Export(InstanceKind.SingleInstancePerContainer, typeof(IMainPanelViewModelFactory))]
public class MainPanelViewModelFactory : IMainPanelViewModelFactory
{
    /// <summary>
    /// The Func-typed fields are never called in this class. They are handed unchanged to each
    /// MainPanelViewModel. Their parameter types show what each panel must supply to get a part
    /// built: a chart context, a panel context, a data manager, an indicator repository or the
    /// panel itself.
    /// </summary>
    private readonly Func<IChartContext, IChartContextViewModel> _chartContextViewModelFactory;
    private readonly Func<IUIThreadReadOnlyDataManager, IChartLoadingStatusViewModel> _chartLoadingStatusViewModelFactory;
    private readonly Func<IChartContext, IChartOptionsViewModel> _chartOptionsViewModelFactory;
    private readonly IChartSymbolSelectorViewModelFactory _chartSymbolSelectorViewModelFactory;
    /// <summary>
    /// Unlike the delegate fields, this is a single service object. Every panel built by this
    /// factory receives the same instance.
    /// </summary>
    private readonly IChartYAxisWidthCalculationService _chartYAxisWidthCalculationService;
    private readonly ICrosshairPanelViewModelFactory _crosshairPanelViewModelFactory;
    private readonly ICrosshairToolPanelViewModelFactory _crosshairToolPanelViewModelFactory;
    private readonly IDeviceInfoProvider _deviceInfoProvider;
    private readonly IDimensions _dimensions;
    private readonly Func<IUIThreadIndicatorInstanceRepository, ICloudsOfIchimokusViewModel> _ichimokusCollectionViewModelFactory;
    private readonly Func<IUIThreadIndicatorInstanceRepository, IIndicatorLineCollectionViewModel> _indicatorLineCollectionViewModelFactory;
    private readonly Func<IChartContext, IIsPeriodSeparatorsVisibleViewModel> _isPeriodSeparatorsVisibleViewModelFactory;

    /// <summary>
    /// Takes two inputs, the indicator repository and the chart context, so the precision source
    /// can draw on both the chart and the indicators shown on it.
    /// </summary>
    private readonly Func<IUIThreadIndicatorInstanceRepository, IChartContext, IMainPanelScalePrecisionValueSource>
        _mainPanelScalePrecisionValueSourceFactory;
    private readonly IMainPanelTitleCollectionViewModelFactory _mainPanelTitleCollectionViewModelFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IPanelContextFactory _panelContextFactory;
    private readonly Func<IThreadSafeChartContext, IPlotTypeViewModel> _plotTypeViewModelFactory;
    private readonly IPriceDistanceFormatterFactory _priceDistanceFormatterFactory;
    private readonly Func<IPanelViewModel, IScrollToDefaultPositionViewModel> _scrollToDefaultPositionViewModelFactory;
    private readonly ISpotPriceLineViewModelsFactory _spotPriceLineViewModelsFactory;
    private readonly Func<IPanelContext, IUIThreadBbspTargetViewModel> _uiThreadBbspTargetViewModelFactory;
    /// <summary>
    /// Parameterless, and its result type is exactly the input of the indicator line, Ichimoku and
    /// scale-precision delegates. A panel can therefore create one repository and feed it to all
    /// three.
    /// </summary>
    private readonly Func<IUIThreadIndicatorInstanceRepository> _uiThreadIndicatorInstanceRepositoryFactory;
    private readonly Func<IPanelContext, IUIThreadChartPriceScrollableCollectionViewModel> _uiThreadPositionCollectionViewModelFactory;
    private readonly Func<IPanelContext, IUIThreadTradingCentralTargetViewModel> _uiThreadTargetViewModelFactory;
    private readonly Func<IVerticalSizeProvider> _verticalSizeProviderFactory;
    private readonly Func<IChartContext, IMainPanelYTransformationCalculationService> _yTransformationCalculationServiceFactory;

    /// <summary>
    /// Only stores its arguments. No argument is checked here, so a null is kept as-is and surfaces
    /// only when a panel uses it.
    /// </summary>
    public MainPanelViewModelFactory(
        IDimensions dimensions,
        IPanelContextFactory panelContextFactory,
        Func<IChartContext, IChartOptionsViewModel> chartOptionsViewModelFactory,
        Func<IUIThreadReadOnlyDataManager, IChartLoadingStatusViewModel> chartLoadingStatusViewModelFactory,
        Func<IChartContext, IMainPanelYTransformationCalculationService> yTransformationCalculationServiceFactory,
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
        Func<IPanelContext, IUIThreadTradingCentralTargetViewModel> uiThreadTargetViewModelFactory,
        Func<IChartContext, IIsPeriodSeparatorsVisibleViewModel> isPeriodSeparatorsVisibleViewModelFactory,
        Func<IPanelContext, IUIThreadBbspTargetViewModel> uiThreadBbspTargetViewModelFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IChartSymbolSelectorViewModelFactory chartSymbolSelectorViewModelFactory,
        IDeviceInfoProvider deviceInfoProvider,
        IChartYAxisWidthCalculationService chartYAxisWidthCalculationService)
    {
        _dimensions = dimensions;
        _panelContextFactory = panelContextFactory;
        _chartOptionsViewModelFactory = chartOptionsViewModelFactory;
        _chartLoadingStatusViewModelFactory = chartLoadingStatusViewModelFactory;
        _yTransformationCalculationServiceFactory = yTransformationCalculationServiceFactory;
        _plotTypeViewModelFactory = plotTypeViewModelFactory;
        _verticalSizeProviderFactory = verticalSizeProviderFactory;
        _crosshairPanelViewModelFactory = crosshairPanelViewModelFactory;
        _crosshairToolPanelViewModelFactory = crosshairToolPanelViewModelFactory;
        _mainPanelTitleCollectionViewModelFactory = mainPanelTitleCollectionViewModelFactory;
        _chartContextViewModelFactory = chartContextViewModelFactory;
        _spotPriceLineViewModelsFactory = spotPriceLineViewModelsFactory;
        _uiThreadIndicatorInstanceRepositoryFactory = uiThreadIndicatorInstanceRepositoryFactory;
        _indicatorLineCollectionViewModelFactory = indicatorLineCollectionViewModelFactory;
        _ichimokusCollectionViewModelFactory = ichimokusCollectionViewModelFactory;
        _mainPanelScalePrecisionValueSourceFactory = mainPanelScalePrecisionValueSourceFactory;
        _uiThreadPositionCollectionViewModelFactory = uiThreadPositionCollectionViewModelFactory;
        _scrollToDefaultPositionViewModelFactory = scrollToDefaultPositionViewModelFactory;
        _priceDistanceFormatterFactory = priceDistanceFormatterFactory;
        _uiThreadTargetViewModelFactory = uiThreadTargetViewModelFactory;
        _isPeriodSeparatorsVisibleViewModelFactory = isPeriodSeparatorsVisibleViewModelFactory;
        _uiThreadBbspTargetViewModelFactory = uiThreadBbspTargetViewModelFactory;
        _mainThreadDispatcher = mainThreadDispatcher;
        _chartSymbolSelectorViewModelFactory = chartSymbolSelectorViewModelFactory;
        _deviceInfoProvider = deviceInfoProvider;
        _chartYAxisWidthCalculationService = chartYAxisWidthCalculationService;
    }

    /// <summary>
    /// The caller supplies the chart context, the indicator service and the viewport controller for
    /// one panel. All other inputs are the shared ones held by this factory.
    /// </summary>
    public IMainPanelViewModel Create(IChartContext chartContext, IMainThreadIndicatorService mainThreadIndicatorService, IViewPortController viewPortController)
    {
        // Checks the calling thread before any view model is constructed, so a call from a
        // background thread is caught before any panel is built.
        ThreadAssert.IsUI();
        // The arguments are positional, so their order must follow MainPanelViewModel's
        // constructor, not this class's constructor. The two orders differ: the Y-axis width
        // service and the BBSP target delegate sit elsewhere here. Reordering a line can silently
        // swap two arguments of the same type.
        return new MainPanelViewModel(
            chartContext,
            viewPortController,
            mainThreadIndicatorService,
            _dimensions,
            _panelContextFactory,
            _chartOptionsViewModelFactory,
            _chartLoadingStatusViewModelFactory,
            _yTransformationCalculationServiceFactory,
            _chartYAxisWidthCalculationService,
            _plotTypeViewModelFactory,
            _verticalSizeProviderFactory,
            _crosshairPanelViewModelFactory,
            _crosshairToolPanelViewModelFactory,
            _mainPanelTitleCollectionViewModelFactory,
            _chartContextViewModelFactory,
            _spotPriceLineViewModelsFactory,
            _uiThreadIndicatorInstanceRepositoryFactory,
            _indicatorLineCollectionViewModelFactory,
            _ichimokusCollectionViewModelFactory,
            _mainPanelScalePrecisionValueSourceFactory,
            _uiThreadPositionCollectionViewModelFactory,
            _scrollToDefaultPositionViewModelFactory,
            _priceDistanceFormatterFactory,
            _uiThreadTargetViewModelFactory,
            _uiThreadBbspTargetViewModelFactory,
            _isPeriodSeparatorsVisibleViewModelFactory,
            _mainThreadDispatcher,
            _chartSymbolSelectorViewModelFactory,
            _deviceInfoProvider);
    }
}
