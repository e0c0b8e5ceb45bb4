/*
 * Gathers what one chart needs on the UI thread into a single object: symbol details, sizing, data
 * manager, view port, data source, drawing and indicator services, colours and time helpers. All
 * of these are passed in once and exposed through read-only properties. Only the zoom parameters
 * and the date-time transformation can change after construction. Assigning a different value to
 * either one stores it and then calls every listener of the matching event, which is how view
 * models such as ChartContextViewModel learn to refresh.
 */
using System;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Drawings;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Axes;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.DataSource;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart.Crosshair;
using Mobile.Domain.Application.Events;

namespace Mobile.ViewModels.Chart.Context
{
    public sealed class ChartContext :
        MemoryTrackingObject,
        IChartContext
    {
        /// <summary>
        /// Kept as the provider rather than a copied wrapper, so each read of SymbolWrapper goes
        /// through the provider and returns whatever it currently holds.
        /// </summary>
        private readonly IChartSymbolProvider _chartSymbolProvider;

        /// <summary>
        /// Raised from the DateTimeTransformation setter only when the stored value changes;
        /// subscribers reach it as IEvent through DateTimeTransformationChangedEvent.
        /// </summary>
        private readonly Event<IDateTimeTransformationChangedListener>
            _dateTimeTransformationChangedEvent;

        /// <summary>
        /// Raised from the ZoomParameters setter after a changed value has been stored; outside
        /// code subscribes via ZoomParametersChangedEvent.
        /// </summary>
        private readonly Event<IZoomParametersChangedListener>
            _zoomParametersChangedEvent;

        /// <summary>
        /// Backing value for DateTimeTransformation; it starts as the constructor's initial
        /// transformation and must not be null, because the setter calls Equals on it.
        /// </summary>
        private IDateTimeTransformation _dateTimeTransformation;

        private IZoomParameters _zoomParameters;
        /// <summary>
        /// One scroll state per chart context; the getter-only property keeps the same instance for
        /// the context's lifetime, so callers change its ScrollingPanelContext instead of replacing
        /// it.
        /// </summary>
        public ScrollState ScrollState { get; } = new ScrollState();

        public FlingEffect FlingEffect { get; } = new FlingEffect();

        /// <summary>
        /// Stores every dependency as given, without checks; the two change events are created
        /// here, before any setter can run, so listeners can be added as soon as the context
        /// exists.
        /// </summary>
        public ChartContext(
            string symbolName,
            long? positionId,
            ChartSize chartSize,
            ScaleToFitMode scaleToFitMode,
            PendingOrdersVisibilityMode pendingOrdersVisibility,
            IUIThreadReadOnlyDataManager uiThreadDataManager,
            IViewPort viewPort,
            ICrosshairToolModel crosshairToolModel,
            IChartSymbolProvider chartSymbolProvider,
            IMobileUIThreadChartDataSource uiThreadChartDataSource,
            IDateTimeCalculationService dateTimeCalculationService,
            ICurrentBarUIThreadService currentBarUIThreadService,
            IVariableValueSource<ChartMode> chartModeVariableValueSource,
            IChartYAxisWidthValueSource chartYAxisWidthValueSource,
            IZoomParameters zoomParameters,
            IDateTimeTransformation initialDateTimeTransformation,
            IThreadSafeChartContext threadSafeChartContext, IDateTimeTransformationCalculator
                dateTimeTransformationCalculator, 
            IUIThreadDrawingSynchronizationService uiThreadDrawingSynchronizationService,
            IUIThreadDrawingRepository uiThreadDrawingRepository,
            IChartColorsForUIThreadViewModel colorsViewModel,
            IUIThreadIndicatorService uiThreadIndicatorService,
            IMainThreadDrawingRepository mainThreadDrawingRepository,
            IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext,
            IXAxisDateMarksProvider xAxisDateMarksProvider)
        {
            _chartSymbolProvider = chartSymbolProvider;
            SymbolName = symbolName;
            PositionId = positionId;
            ChartSize = chartSize;
            PendingOrdersVisibility = pendingOrdersVisibility;
            UIThreadDataManager = uiThreadDataManager;
            ViewPort = viewPort;
            CrosshairToolModel = crosshairToolModel;
            UIThreadChartDataSource = uiThreadChartDataSource;
            Mode = chartModeVariableValueSource;
            YAxisWidth = chartYAxisWidthValueSource;
            ThreadSafeChartContext = threadSafeChartContext;
            DateTimeTransformationCalculator = dateTimeTransformationCalculator;
            ColorsViewModel = colorsViewModel;
            UIThreadIndicatorService = uiThreadIndicatorService;
            DateTimeCalculationService = dateTimeCalculationService;
            CurrentBarUIThreadService = currentBarUIThreadService;
            ScaleToFitMode = scaleToFitMode;
            UIThreadDrawingSynchronizationService = uiThreadDrawingSynchronizationService;
            UIThreadDrawingRepository = uiThreadDrawingRepository;

            _zoomParameters = zoomParameters;

            // Both events are created with ThreadKind.UI, in line with the UI-thread assertion the
            // factory makes before it builds the context.
            _dateTimeTransformationChangedEvent =
                new Event<IDateTimeTransformationChangedListener>(ThreadKind.UI, true);

              _zoomParametersChangedEvent =
                new Event<IZoomParametersChangedListener>(ThreadKind.UI, true);

            _dateTimeTransformation = initialDateTimeTransformation;
            MainThreadDrawingRepository = mainThreadDrawingRepository;
            ChartFramePeriodContext = chartFramePeriodContext;
            ChartJsonContext = chartJsonContext;
            XAxisDateMarksProvider = xAxisDateMarksProvider;
        }

        public IXAxisDateMarksProvider XAxisDateMarksProvider { get; }
        
        public ICurrentBarUIThreadService CurrentBarUIThreadService { get; }

        public ChartSize ChartSize { get; }

        public long? PositionId { get; }

        public PendingOrdersVisibilityMode PendingOrdersVisibility { get; }

        public IZoomParameters ZoomParameters
        {
            get => _zoomParameters;
            set
            {
                // Static object.Equals is used, so a null current or new value is compared without
                // throwing; assigning an equal value, for example the same instance again, returns
                // before any listener is called.
                if (Equals(_zoomParameters, value))
                {
                    return;
                }

                _zoomParameters = value;
                // Listeners are notified only after the new value is stored, so a listener that
                // reads ZoomParameters inside OnZoomParametersChanged sees the new value.
                _zoomParametersChangedEvent
                    .ForEachListener(l => l.OnZoomParametersChanged());
            }
        }

        public IUIThreadReadOnlyDataManager UIThreadDataManager { get; }

        public IViewPort ViewPort { get; }

        public IVariableValueSource<ChartMode> Mode { get; }

        public IChartYAxisWidthValueSource YAxisWidth { get; }

        public IThreadSafeChartContext ThreadSafeChartContext { get; }


        public IMobileUIThreadChartDataSource UIThreadChartDataSource { get; }

        public ScaleToFitMode ScaleToFitMode { get; }

        public IDateTimeTransformation DateTimeTransformation
        {
            get => _dateTimeTransformation;
            set
            {
                // Equality is decided by the stored transformation's own Equals; when it reports a
                // match, nothing is stored and OnDateTimeTransformationChanged is not called.
                if (_dateTimeTransformation.Equals(value))
                {
                    return;
                }

                _dateTimeTransformation = value;
                // Same order as the zoom setter: the value is stored first and listeners are
                // notified after, so they read the updated transformation.
                _dateTimeTransformationChangedEvent
                    .ForEachListener(l => l.OnDateTimeTransformationChanged());
            }
        }

        public IChartSymbolWrapper SymbolWrapper => _chartSymbolProvider.SymbolWrapper;
        public IDateTimeCalculationService DateTimeCalculationService { get; }

        public string SymbolName { get; }

        public IEvent<IDateTimeTransformationChangedListener>
            DateTimeTransformationChangedEvent => _dateTimeTransformationChangedEvent;

        public IEvent<IZoomParametersChangedListener>
            ZoomParametersChangedEvent => _zoomParametersChangedEvent;

        public ICrosshairToolModel CrosshairToolModel { get; }
        public IDateTimeTransformationCalculator DateTimeTransformationCalculator { get; }
        public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

        public IUIThreadDrawingSynchronizationService UIThreadDrawingSynchronizationService
        {
            get;
        }

        public IUIThreadDrawingRepository UIThreadDrawingRepository { get; }

        public IMainThreadDrawingRepository MainThreadDrawingRepository { get; }

        public IUIThreadIndicatorService UIThreadIndicatorService { get; }

        public IChartFramePeriodContext ChartFramePeriodContext { get; }

        public IChartJsonContext ChartJsonContext { get; }
    }
}
