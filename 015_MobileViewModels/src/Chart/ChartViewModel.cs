/*
 * Builds and owns the UI-thread side of one chart. The constructor creates a view port, a
 * UI-thread data manager set to the current frame period, a chart data source over that manager,
 * extrapolation and date-time services, a drawing repository and colors, then passes them all to
 * the chart context factory and builds the panels from the resulting context. After that the view
 * model reacts to events: zoom and view-port changes rebuild the context's date-time
 * transformation, frame-period changes reload data and rescale once history arrives, tool-panel
 * changes switch the chart mode, and data-source errors update HasInvalidDataError. Dispose
 * removes all seven handlers before disposing the objects it created.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Axes;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.DataSource;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.Chart;

/// <summary>
/// Must be created and disposed on the UI thread; the constructor, OnErrorUpdated,
/// OpenChartIfNeeded and Dispose assert this.
/// </summary>
[UIThreadZone]
public class ChartViewModel : ViewModel, IChartViewModel, IZoomParametersChangedListener
{
    private readonly IChartColorsForUIThreadViewModelDisposable _chartColorsForUIThreadViewModel;
    private readonly IChartFramePeriodContext _chartFramePeriodContext;
    private readonly IChartSymbolProvider _chartSymbolProvider;
    private readonly ICurrentBarUIThreadService _currentBarUIThreadService;
    private readonly IMobileExtraDataDownloader _mobileExtraDataDownloader;
    /// <summary>
    /// The same symbol name feeds the symbol provider, the chart context and every Load call, so
    /// the chart stays on one symbol for its whole life.
    /// </summary>
    private readonly string _symbolName;
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IMobileUIThreadChartDataSource _uiChartDataSource;
    private readonly IUIThreadDrawingRepository _uiThreadDrawingRepository;
    
    /// <summary>
    /// Set after the first Load so later IsReadyChanged events do not reload; frame-period changes
    /// call Load directly and bypass this flag.
    /// </summary>
    private bool _chartWasOpen;
    private bool _hasInvalidDataError;

    public ChartViewModel(
        string symbolName,
        long? positionId,
        ScaleToFitMode scaleToFitMode,
        PendingOrdersVisibilityMode pendingOrdersVisibilityMode,
        ChartSize chartSize,
        IThreadSafeChartContext threadSafeChartContext,
        IMainThreadIndicatorService mainThreadIndicatorService,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext,
        IChartContextFactory chartContextFactory,
        IPanelsCollectionViewModelFactory panelsCollectionViewModelFactory,
        Func<IViewPort, IUIThreadChartDataSource, IMobileExtraDataDownloader> mobileExtraDataDownloaderFactory,
        Func<IUIThreadDataManager, IMobileUIThreadChartDataSource> uiChartDataSourceFactory,
        Func<string, IChartSymbolProvider> chartSymbolProviderFactory,
        IUIThreadDataManagerFactory uiThreadDataManagerFactory,
        ICurrentBarUIThreadServiceFactory currentBarUIThreadServiceFactory,
        IChartModeVariableValueSourceFactory chartModeVariableValueSourceFactory,
        IChartYAxisWidthValueSource chartYAxisWidthValueSource,
        IDrawingForUIThreadFilter drawingForUIThreadFilter,
        Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository> uiThreadDrawingRepositoryFactory,
        Func<IChartColorsForUIThreadViewModelDisposable> chartColorsForUIThreadViewModelFactory)
    {
        ThreadAssert.IsUI();

        _chartFramePeriodContext = chartFramePeriodContext;
        _symbolName = symbolName;
        _threadSafeChartContext = threadSafeChartContext;
        // The provider, current-bar service, data source, colors view model and drawing repository
        // are created here and disposed in Dispose.
        _chartSymbolProvider = chartSymbolProviderFactory(_symbolName);
        _currentBarUIThreadService = currentBarUIThreadServiceFactory.Create();

        IViewPort viewPort = new ViewPort();
        IUIThreadDataManager uiThreadDataManager = uiThreadDataManagerFactory.Create();
        // The period is set before the data source is built over this manager, so the source
        // starts on the current period.
        uiThreadDataManager.ChartFramePeriod = _chartFramePeriodContext.ChartFramePeriod;
        _uiChartDataSource = uiChartDataSourceFactory(uiThreadDataManager);

        IVariableValueSource<ChartMode> chartModeVariableValueSource = chartModeVariableValueSourceFactory.Create();

        IBarsExtrapolationService barsExtrapolationService = ExtrapolationBarsFactory.CreateAverageOld(uiThreadDataManager);
        DateTimeCalculationService dateTimeCalculationService =
            new DateTimeCalculationService(uiThreadDataManager, barsExtrapolationService);

        // This instance goes into the context; later recalculations read
        // ChartContext.ZoomParameters rather than this local.
        ZoomParameters zoomParameters =
            new ZoomParameters(10, 5, 1);

        // The last argument here is MaxVisibleIndex; CalculateDateTimeTransformation later builds
        // the transformation from EndOfAvailableDataIndex instead.
        DateTimeTransformation dateTimeTransformation =
            new DateTimeTransformation(viewPort.XCoordinate, viewPort.MaxVisibleIndex, zoomParameters, viewPort.MaxVisibleIndex);

        _chartColorsForUIThreadViewModel = chartColorsForUIThreadViewModelFactory();

        _uiThreadDrawingRepository = uiThreadDrawingRepositoryFactory(
            drawingForUIThreadFilter,
            mainThreadDrawingRepository);

        // The context must exist before the downloader, listeners and panels below, since each of
        // them is built from ChartContext.
        ChartContext = chartContextFactory.CreateForUIThread(
            _symbolName,
            positionId,
            chartSize,
            threadSafeChartContext,
            scaleToFitMode,
            pendingOrdersVisibilityMode,
            uiThreadDataManager,
            viewPort,
            _chartSymbolProvider,
            _uiChartDataSource,
            dateTimeCalculationService,
            _currentBarUIThreadService,
            chartModeVariableValueSource,
            chartYAxisWidthValueSource,
            zoomParameters,
            dateTimeTransformation,
            _uiThreadDrawingRepository,
            _chartColorsForUIThreadViewModel,
            chartJsonContext.UIThreadIndicatorService,
            mainThreadDrawingRepository,
            chartFramePeriodContext,
            chartJsonContext);

        // The downloader is given the context's view port rather than the local one, so it sees
        // the same instance the panels use.
        _mobileExtraDataDownloader = mobileExtraDataDownloaderFactory(
            ChartContext.ViewPort,
            _uiChartDataSource);

        ChartContext.ZoomParametersChangedEvent.AddListener(this, true);
        ChartContext.ViewPort.Changed += OnViewPortChanged;
        PanelsCollectionViewModel = panelsCollectionViewModelFactory.CreateForUiThread(ChartContext, mainThreadIndicatorService);
        // Initialized only after the context exists, because it needs the finished context.
        _currentBarUIThreadService.Initialize(ChartContext);

        _chartFramePeriodContext.UpdatedInUIThread += OnChartFramePeriodChanged;

        // If the source is not ready yet, this event performs the first load later.
        _uiChartDataSource.IsReadyChanged += OpenChartIfNeeded;

        ColorsViewModel = ChartContext.ColorsViewModel;

        _threadSafeChartContext.SelectedToolsPanelContext.DidChangeValueInUIThread += OnSelectedToolsPanelContextChanged;

        _uiChartDataSource.ErrorUpdated += OnErrorUpdated;

        // Covers a source that is already ready at construction, when no IsReadyChanged event
        // would arrive.
        OpenChartIfNeeded();
    }

    public ChartFramePeriod ChartFramePeriod => _chartFramePeriodContext.ChartFramePeriod;

    public bool HasInvalidDataError
    {
        get => _hasInvalidDataError;
        private set => SetProperty(ref _hasInvalidDataError, value);
    }

    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

    /// <summary>
    /// Always true because all setup completes synchronously in the constructor.
    /// </summary>
    public bool Initialized => true;

    public IPanelsCollectionViewModel PanelsCollectionViewModel { get; }

    public IChartContext ChartContext { get; }

    /// <summary>
    /// Called through the zoom listener registered in the constructor.
    /// </summary>
    public void OnZoomParametersChanged()
    {
        RecalculateDateTimeTransformation();
    }

    private void OnErrorUpdated()
    {
        ThreadAssert.IsUI();

        // Only InvalidData sets the flag; any other error type, or a cleared error, sets it back
        // to false.
        HasInvalidDataError = _uiChartDataSource.Error == ChartSourceErrorType.InvalidData;
    }

    private void OpenChartIfNeeded()
    {
        ThreadAssert.IsUI();

        // Skips when the chart was already loaded or the source is not ready yet.
        if (_chartWasOpen || !_uiChartDataSource.IsReady)
        {
            return;
        }

        _uiChartDataSource.Load(_symbolName, ChartFramePeriod);

        _chartWasOpen = true;
    }

    private void OnViewPortChanged()
    {
        RecalculateDateTimeTransformation();
    }

    /// <summary>
    /// Picking Crosshair enters crosshair mode; only going from Crosshair to None restores
    /// DragOrZoom, so switching from Crosshair to another panel keeps crosshair mode.
    /// </summary>
    private void OnSelectedToolsPanelContextChanged(SelectedToolsPanel oldValue, SelectedToolsPanel newValue)
    {
        if (newValue == SelectedToolsPanel.Crosshair)
        {
            ChartContext.Mode.SetValue(ChartMode.Crosshair);
        }

        if (oldValue == SelectedToolsPanel.Crosshair && newValue == SelectedToolsPanel.None)
        {
            ChartContext.Mode.SetValue(ChartMode.DragOrZoom);
        }
    }

    private void OnChartFramePeriodChanged()
    {
        RaisePropertyChanged(nameof(ChartFramePeriod));

        // Subscribing before Load keeps the handler in place even if Load raises
        // IsHistoryLoadedChanged during the call.
        _uiChartDataSource.IsHistoryLoadedChanged += ScaleAndScrollToTheRightestPosition;

        _uiChartDataSource.Load(_symbolName, ChartFramePeriod);
    }

    /// <summary>
    /// Runs once per frame-period change: it ignores notifications while history is not loaded,
    /// then unsubscribes and resets position and scale on the main panel.
    /// </summary>
    private void ScaleAndScrollToTheRightestPosition()
    {
        if (_uiChartDataSource.IsHistoryLoaded)
        {
            _uiChartDataSource.IsHistoryLoadedChanged -= ScaleAndScrollToTheRightestPosition;
            PanelsCollectionViewModel.MainPanelViewModel.GoToDefaultPositionAndScaleToFit();
        }
    }
    
    private void RecalculateDateTimeTransformation()
    {
        // The rebuild is timed through SystemTrace because it runs on every zoom and view-port
        // change.
        using (SystemTrace.Measure())
        {
            ChartContext.DateTimeTransformation = CalculateDateTimeTransformation();
        }
    }
    
    /// <summary>
    /// Reads the current view port and zoom each time, so the result matches the latest state
    /// rather than the values captured at construction.
    /// </summary>
    private DateTimeTransformation CalculateDateTimeTransformation()
    {
        IViewPort viewPort = ChartContext.ViewPort;
        int maxVisibleIndex = viewPort.MaxVisibleIndex;
        IZoomParameters zoomParameters = ChartContext.ZoomParameters;

        return new DateTimeTransformation(viewPort.XCoordinate, maxVisibleIndex, zoomParameters, viewPort.EndOfAvailableDataIndex);
    }
    
    /// <summary>
    /// Handlers are removed first so no event reaches this object while the services below are
    /// being disposed.
    /// </summary>
    public override void Dispose()
    {
        ThreadAssert.IsUI();

        ChartContext.ZoomParametersChangedEvent.RemoveListener(this);
        _threadSafeChartContext.SelectedToolsPanelContext.DidChangeValueInUIThread -= OnSelectedToolsPanelContextChanged;
        ChartContext.ViewPort.Changed -= OnViewPortChanged;
        _chartFramePeriodContext.UpdatedInUIThread -= OnChartFramePeriodChanged;
        _uiChartDataSource.IsReadyChanged -= OpenChartIfNeeded;
        _uiChartDataSource.ErrorUpdated -= OnErrorUpdated;
        // Needed because history may never have loaded after the last frame-period change;
        // removing a handler that is not attached has no effect.
        _uiChartDataSource.IsHistoryLoadedChanged -= ScaleAndScrollToTheRightestPosition;

        PanelsCollectionViewModel.Dispose();
        _chartSymbolProvider.Dispose();
        _uiChartDataSource.Dispose();
        _mobileExtraDataDownloader.Dispose();
        _currentBarUIThreadService.Dispose();
        _chartColorsForUIThreadViewModel.Dispose();
        _uiThreadDrawingRepository.Dispose();

        // Called last, after all owned objects are released.
        base.Dispose();
    }
}
