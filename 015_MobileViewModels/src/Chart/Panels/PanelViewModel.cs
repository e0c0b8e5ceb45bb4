/*
 * Abstract base for one chart panel's view model. It builds the panel's child view models from a
 * chart context, keeps the panel's vertical price scale fitted to the data, and holds the panel's
 * height share while the user resizes panels. Viewport, data, indicator and height events all lead
 * to ScaleToFit or TryScaleToFitAndRedraw. The latter refits only when IsNeedToScale allows it,
 * then always raises RedrawRequired. Y-axis grid lines are built lazily and cached until
 * OnYTransformationChanged clears them. Subclasses supply the fitted Y transformation and decide
 * how a validated height is stored, and Dispose detaches every handler added in the constructor.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Mobile.AlgoModel;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.Title;

namespace Mobile.ViewModels.Chart.Panels;

public abstract class PanelViewModel : Base.ViewModel, IPanelViewModel
{
    private readonly IDimensions _dimensions;
    private readonly IScalePrecisionValueSource _scalePrecisionValueSource;
    /// <summary>
    /// Created per panel in the constructor and disposed in Dispose. It is shared with the scale
    /// precision source, the indicator lines and the titles.
    /// </summary>
    protected readonly IUIThreadIndicatorInstanceRepository UIThreadIndicatorInstanceRepository;

    /// <summary>
    /// Bounds applied to a requested panel height share, as a fraction of the chart's height; see
    /// CalculateHeightPercentageValidValue for the extra top-up step.
    /// </summary>
    public const decimal MinHeightPercentage = 0.18m;
    public const decimal MaxHeightPercentage = 0.9m;

    /// <summary>
    /// Live height share during a drag, kept apart from the persisted _heightPercentageFromStorage.
    /// </summary>
    private decimal _heightPercentageDuringResizing;
    private decimal _heightPercentageFromStorage;
    /// <summary>
    /// Cached grid line prices. Null means stale, and the next GetHorizontalLines call rebuilds
    /// them.
    /// </summary>
    private double[]? _horizontalLines;
    private bool _isPanelResizingInProgress;
    private ScaleMode _scaleMode;

    protected PanelViewModel(
        IChartContext chartContext,
        IDimensions dimensions,
        IViewPortController viewPortController,
        IPanelContextFactory panelContextFactory,
        Func<IThreadSafeChartContext, IPlotTypeViewModel> plotTypeViewModelFactory,
        Func<IVerticalSizeProvider> verticalSizeProviderFactory,
        Func<IChartContext, IChartOptionsViewModel> chartOptionsViewModelFactory,
        ICrosshairPanelViewModelFactory crosshairPanelViewModelFactory,
        ICrosshairToolPanelViewModelFactory crosshairToolPanelViewModelFactory,
        IPanelTitleCollectionViewModelShortFactory panelTitleCollectionViewModelShortFactory,
        Func<IChartContext, IChartContextViewModel> chartContextViewModelFactory,
        Func<IUIThreadIndicatorInstanceRepository> uiThreadIndicatorInstanceRepositoryFactory,
        Func<IUIThreadIndicatorInstanceRepository, IIndicatorLineCollectionViewModel> indicatorLineCollectionViewModelFactory,
        Func<IUIThreadIndicatorInstanceRepository, IChartContext, IScalePrecisionValueSource> scalePrecisionValueSourceFactory,
        IPriceDistanceFormatter priceDistanceFormatter,
        IPriceDistanceFormatterFactory priceDistanceFormatterFactory,
        Func<IChartContext, IIsPeriodSeparatorsVisibleViewModel> isPeriodSeparatorsVisibleViewModelFactory,
        Func<IUIThreadReadOnlyDataManager, IChartLoadingStatusViewModel> chartLoadingStatusViewModelFactory)
    {
        _dimensions = dimensions;
        ChartContext = chartContext;
        ViewPortController = viewPortController;
        ChartOptionsViewModel = chartOptionsViewModelFactory(ChartContext);

        VerticalSizeProvider = verticalSizeProviderFactory();

        // Order matters here. The scale precision source needs the repository, and the panel
        // context needs the precision source, so these are created before anything that takes
        // PanelContext.
        UIThreadIndicatorInstanceRepository = uiThreadIndicatorInstanceRepositoryFactory();
        _scalePrecisionValueSource = scalePrecisionValueSourceFactory(UIThreadIndicatorInstanceRepository, ChartContext);

        PanelContext = panelContextFactory.Create(chartContext, _scalePrecisionValueSource);

        // A null formatter falls back to one built from this panel's scale precision source.
        if (priceDistanceFormatter is null)
        {
            priceDistanceFormatter = priceDistanceFormatterFactory.CreateFromScalePrecision(_scalePrecisionValueSource);
        }

        CrosshairToolPanelViewModel = crosshairToolPanelViewModelFactory.Create(PanelContext, crosshairPanelViewModelFactory, priceDistanceFormatter);
        ChartContextViewModel = chartContextViewModelFactory(ChartContext);
        PlotTypeViewModel = plotTypeViewModelFactory(ChartContext.ThreadSafeChartContext);
        IndicatorLineCollectionViewModel = indicatorLineCollectionViewModelFactory(UIThreadIndicatorInstanceRepository);
        TitleCollectionViewModel = panelTitleCollectionViewModelShortFactory.Create(PanelContext, UIThreadIndicatorInstanceRepository);

        // Viewport size changes and the end of a move-to-date always refit, whatever ScaleMode is.
        // Data, viewport and indicator value changes go through TryScaleToFitAndRedraw and refit
        // only when IsNeedToScale returns true.
        ChartContext.ViewPort.SizeChanged += OnViewportSizeChanged;
        ChartContext.ViewPort.Changed += OnViewPortChanged;
        ChartContext.ViewPort.MoveToDateFinished += ScaleToFit;

        ChartContext.UIThreadDataManager.SingleItemChanged += TryScaleToFitAndRedraw;
        ChartContext.UIThreadDataManager.AllDataSeriesChanged += TryScaleToFitAndRedraw;
        ChartContext.DateTimeTransformationChangedEvent.AddListener(this);
        ChartContext.UIThreadIndicatorService.IndicatorGroups.Changed += OnIndicatorsChanged;

        PanelContext.PriceTransformationChangedEvent.AddListener(this);

        VerticalSizeProvider.HeightInPixelsChanged += OnVerticalHeightInPixelsChanged;

        _scalePrecisionValueSource.Invalidated += OnScalePrecisionChanged;

        UIThreadIndicatorInstanceRepository.IndicatorAllValuesChanged += TryScaleToFitAndRedraw;

        ColorsViewModel = chartContext.ColorsViewModel;
        IsPeriodSeparatorsVisibleViewModel = isPeriodSeparatorsVisibleViewModelFactory.Invoke(ChartContext);

        LoadingStatusViewModel = chartLoadingStatusViewModelFactory(ChartContext.UIThreadDataManager);
    }

    public IIsPeriodSeparatorsVisibleViewModel IsPeriodSeparatorsVisibleViewModel { get; }

    public IChartLoadingStatusViewModel LoadingStatusViewModel { get; }

    public void OnDateTimeTransformationChanged()
    {
        RaiseRedrawRequired();
    }

    public decimal HeightPercentageFromStorage
    {
        get => _heightPercentageFromStorage;
        protected set
        {
            if (value == _heightPercentageFromStorage)
            {
                return;
            }

            _heightPercentageFromStorage = value;
            RaisePropertyChanged();
        }
    }

    public decimal HeightPercentageDuringResizing
    {
        get => _heightPercentageDuringResizing;
        protected set
        {
            // Values are ignored when no indicator panel is drawn (full-size chart or no indicator
            // groups), so the previous value stays.
            if (!ChartHasIndicatorPanelsToDraw)
            {
                return;
            }

            if (value == _heightPercentageDuringResizing)
            {
                return;
            }

            _heightPercentageDuringResizing = value;
            RaisePropertyChanged();
        }
    }

    public bool IsPanelResizingInProgress
    {
        get => _isPanelResizingInProgress;
        set
        {
            if (_isPanelResizingInProgress == value)
            {
                return;
            }

            _isPanelResizingInProgress = value;
            RaisePropertyChanged();

            // Starting a drag seeds the live height from the stored one, so resizing begins from
            // the persisted layout. Ending a drag changes neither height.
            if (value)
            {
                HeightPercentageDuringResizing = HeightPercentageFromStorage;
            }
        }
    }

    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

    public IPanelTitleCollectionViewModel TitleCollectionViewModel { get; }

    public IIndicatorLineCollectionViewModel IndicatorLineCollectionViewModel { get; }

    public IPlotTypeViewModel PlotTypeViewModel { get; }

    public IViewPortController ViewPortController { get; }

    public event Action? RedrawRequired;

    public IChartContextViewModel ChartContextViewModel { get; }

    public ICrosshairToolPanelViewModel CrosshairToolPanelViewModel { get; }

    public ScaleMode ScaleMode
    {
        get => _scaleMode;
        set
        {
            if (_scaleMode == value)
            {
                return;
            }

            _scaleMode = value;
        }
    }

    public IChartOptionsViewModel ChartOptionsViewModel { get; }

    /// <summary>
    /// Read from the precision source on each access; OnScalePrecisionChanged only raises the
    /// notification.
    /// </summary>
    public int ScalePrecision => _scalePrecisionValueSource.Value;

    public Domain.Repositories.Collections.IRepositoryItems<IUIThreadIndicatorInstance> IndicatorInstances
        => UIThreadIndicatorInstanceRepository.Instances;

    public double[] GetHorizontalLines()
    {
        using var d = SystemTrace.Measure();
        // The lines are generated only when the cache is null, and OnYTransformationChanged resets
        // it to null.
        return _horizontalLines ??= GenerateHorizontalLines();
    }

    public bool ChartHasIndicatorPanelsToDraw => ChartContext.ChartSize is not ChartSize.Full
                                                 && ChartContext.UIThreadIndicatorService.IndicatorGroups.Count > 0;

    public void SetHeightPercentageFromStorage(decimal heightPercentage)
    {
        // The clamped and topped-up value goes to the subclass, which decides how it becomes
        // HeightPercentageFromStorage.
        var validHeightPercentage = CalculateHeightPercentageValidValue(heightPercentage);

        InternalSetHeightPercentage(validHeightPercentage);
    }
    public bool TrySetHeightPercentageDuringResizing(decimal heightPercentage)
    {
        var validHeightPercentage = CalculateHeightPercentageValidValue(heightPercentage);

        HeightPercentageDuringResizing = validHeightPercentage;

        // Returns true only when validation left the request unchanged; for example, 0.95 is
        // clamped to 0.9 and returns false. The result reflects validation even when the setter
        // ignored the value because no indicator panels are drawn.
        return validHeightPercentage == heightPercentage;
    }

    public IPanelContext PanelContext { get; }

    public void RemoveIndicator(UIThreadIndicatorSettings indicatorSettings)
    {
        UIThreadIndicatorInstanceRepository.RemoveIndicator(indicatorSettings);
    }

    public IVerticalSizeProvider VerticalSizeProvider { get; }

    public void ScaleToFit()
    {
        var yTransformation = GetYTransformationForScaleToFit();
        // An equal transformation returns early, so neither the transformation nor ScaleMode is
        // touched.
        if (yTransformation.Equals(PanelContext.YTransformation)) return;

        PanelContext.YTransformation = yTransformation;
        // Any fit that changes the transformation, including one caused by a resize, switches the
        // panel back to AutoRescale, so later data updates keep refitting.
        ScaleMode = ScaleMode.AutoRescale;
    }

    public IChartContext ChartContext { get; }

    public void AddIndicator(UIThreadIndicatorSettings indicatorSettings)
    {
        UIThreadIndicatorInstanceRepository.AddIndicator(indicatorSettings, PanelContext);
    }

    public abstract IYTransformation GetYTransformationForScaleToFit();

    public virtual void OnYTransformationChanged()
    {
        using var d = SystemTrace.Measure();

        // Drop the cached grid lines so the next GetHorizontalLines call rebuilds them for the new
        // transformation.
        _horizontalLines = null;
        RaiseRedrawRequired();
    }

    private void ScaleToFitIfNeeded()
    {
        if (IsNeedToScale()) ScaleToFit();
    }

    private void OnIndicatorsChanged()
    {
        RaisePropertyChanged(nameof(ChartHasIndicatorPanelsToDraw));
    }

    private decimal CalculateHeightPercentageValidValue(decimal requestedHeightPercentage)
    {
        decimal validHeightPercentage;

        if (requestedHeightPercentage < MinHeightPercentage)
        {
            validHeightPercentage = MinHeightPercentage;
        }
        else if (requestedHeightPercentage > MaxHeightPercentage)
        {
            validHeightPercentage = MaxHeightPercentage;
        }
        else
        {
            validHeightPercentage = requestedHeightPercentage;
        }

        // The other panels' share is the main panel plus all indicator groups, minus this panel's
        // stored value. If that share plus the candidate is under 1, the candidate grows to fill
        // the gap. For example, with main 0.6, one group 0.4 and this panel's stored 0.4, the
        // others total 0.6, so a request of 0.3 becomes 0.4. This runs after the clamp, so with
        // others at 0.05 the result is 0.95, above MaxHeightPercentage.
        var totalChosenHeightPercent =
            ChartContext.UIThreadIndicatorService.MainPanelHeightPercentage +
            ChartContext.UIThreadIndicatorService.IndicatorGroups.Sum(g => g.HeightPercentage);
        var sumOfOtherPanelsHeights = totalChosenHeightPercent - HeightPercentageFromStorage;
        if (sumOfOtherPanelsHeights + validHeightPercentage < 1)
        {
            validHeightPercentage = 1 - sumOfOtherPanelsHeights;
        }

        return validHeightPercentage;
    }

    protected abstract void InternalSetHeightPercentage(decimal heightPercentage);

    /// <summary>
    /// By default only AutoRescale refits on data or viewport changes; subclasses may override this
    /// check.
    /// </summary>
    protected virtual bool IsNeedToScale()
    {
        return ScaleMode == ScaleMode.AutoRescale;
    }

    private void OnScalePrecisionChanged()
    {
        RaisePropertyChanged(nameof(ScalePrecision));
    }

    private void TryScaleToFitAndRedraw(SingleItemChangedEventArgs _)
    {
        TryScaleToFitAndRedraw();
    }

    private void TryScaleToFitAndRedraw()
    {
        ScaleToFitIfNeeded();
        RaiseRedrawRequired();
    }

    private void OnViewportSizeChanged()
    {
        ScaleToFit();
    }

    private void OnVerticalHeightInPixelsChanged()
    {
        ScaleToFit();
    }

    private void RaiseRedrawRequired()
    {
        using var d = SystemTrace.Measure();

        RedrawRequired.Raise();
    }

    private double[] GenerateHorizontalLines()
    {
        using var d = SystemTrace.Measure();

        var verticalGridStep = _dimensions.VerticalGridStep;
        var yTransformation = PanelContext.YTransformation;

        // Passes the price span covered by VerticalGridStep pixels measured from pixel 0, then the
        // prices at pixel HeightInPixels and at pixel 0, and ScalePrecision.
        return NiceDigitsGenerator.GetLines(yTransformation.GetPriceByPixel(0) - yTransformation.GetPriceByPixel(verticalGridStep),
                                            yTransformation.GetPriceByPixel(VerticalSizeProvider.HeightInPixels),
                                            yTransformation.GetPriceByPixel(0),
                                            ScalePrecision);
    }

    private void OnViewPortChanged()
    {
        TryScaleToFitAndRedraw();
    }

    /// <summary>
    /// Disposes the owned child view models, the precision source and the indicator repository, and
    /// removes every handler and listener the constructor registered.
    /// </summary>
    public override void Dispose()
    {
        PlotTypeViewModel.Dispose();
        ChartContextViewModel.Dispose();
        CrosshairToolPanelViewModel.Dispose();

        ChartContext.UIThreadIndicatorService.IndicatorGroups.Changed -= OnIndicatorsChanged;
        ChartContext.UIThreadDataManager.SingleItemChanged -= TryScaleToFitAndRedraw;
        ChartContext.UIThreadDataManager.AllDataSeriesChanged -= TryScaleToFitAndRedraw;
        PanelContext.PriceTransformationChangedEvent.RemoveListener(this);
        ChartContext.ViewPort.SizeChanged -= OnViewportSizeChanged;
        VerticalSizeProvider.HeightInPixelsChanged -= OnVerticalHeightInPixelsChanged;
        _scalePrecisionValueSource.Invalidated -= OnScalePrecisionChanged;
        ChartContext.DateTimeTransformationChangedEvent.RemoveListener(this);
        ChartContext.ViewPort.Changed -= OnViewPortChanged;
        ChartContext.ViewPort.MoveToDateFinished -= ScaleToFit;
        UIThreadIndicatorInstanceRepository.IndicatorAllValuesChanged -= TryScaleToFitAndRedraw;
        ChartOptionsViewModel.Dispose();
        _scalePrecisionValueSource.Dispose();
        UIThreadIndicatorInstanceRepository.Dispose();
        IndicatorLineCollectionViewModel.Dispose();
        TitleCollectionViewModel.Dispose();
        IsPeriodSeparatorsVisibleViewModel.Dispose();
        LoadingStatusViewModel.Dispose();
        base.Dispose();
    }
}
