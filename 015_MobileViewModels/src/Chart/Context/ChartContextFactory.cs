/*
 * Builds ChartContext instances for use on the UI thread. Most arguments of CreateForUIThread pass
 * straight through. The factory adds a new crosshair tool model and a new
 * DateTimeTransformationCalculator for each context, plus an x-axis date marks provider obtained
 * on every call. It also hands each context the one drawing synchronization service it obtained at
 * its own construction.
 */
using System;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Drawings;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.User;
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
using Core.Tools.Threading;
using Mobile.Domain.Chart.Crosshair;

namespace Mobile.ViewModels.Chart.Context
{
    [Export(typeof(IChartContextFactory), InstanceKind.Default)]
    public sealed class ChartContextFactory : IChartContextFactory
    {
        /// <summary>
        /// Used only to build each context's DateTimeTransformationCalculator, together with the
        /// caller's date-time calculation service.
        /// </summary>
        private readonly IUserTimeOffsetService _obsoleteUserTimeService;
        /// <summary>
        /// Invoked once per CreateForUIThread call, so each context receives whatever this delegate
        /// returns at that moment rather than a value fixed when the factory was built.
        /// </summary>
        private readonly Func<IXAxisDateMarksProvider> _xAxisDateMarksProviderFactory;

        /// <summary>
        /// Resolved a single time in the constructor; every context created by this factory
        /// receives this same instance.
        /// </summary>
        private readonly IUIThreadDrawingSynchronizationService _uiThreadDrawingSynchronizationService;

        public ChartContextFactory(
            IUserTimeOffsetService obsoleteUserTimeService,
            Func<IUIThreadDrawingSynchronizationService> uiThreadDrawingSynchronizationServiceFactory,
            Func<IXAxisDateMarksProvider> xAxisDateMarksProviderFactory)
        {
            _obsoleteUserTimeService = obsoleteUserTimeService;
            _xAxisDateMarksProviderFactory = xAxisDateMarksProviderFactory;
            // The delegate is invoked here rather than per call, which is what makes the service
            // shared across contexts.
            _uiThreadDrawingSynchronizationService = uiThreadDrawingSynchronizationServiceFactory();
        }

        /// <summary>
        /// Takes the concrete DateTimeTransformation as the initial transformation, which the
        /// context stores behind IDateTimeTransformation; the crosshair model, calculator,
        /// synchronization service and date marks provider are not parameters because the factory
        /// supplies them.
        /// </summary>
        public IChartContext CreateForUIThread(
            string symbolName, long? positionId, ChartSize chartSize, IThreadSafeChartContext threadSafeChartContext,
            ScaleToFitMode scaleToFitMode, PendingOrdersVisibilityMode pendingOrdersVisibility,
            IUIThreadReadOnlyDataManager uiThreadDataManager, IViewPort viewPort,
            IChartSymbolProvider chartSymbolProvider, IMobileUIThreadChartDataSource uiThreadChartDataSource,
            IDateTimeCalculationService dateTimeCalculationService, ICurrentBarUIThreadService currentBarUIThreadService,
            IVariableValueSource<ChartMode> chartModeVariableValueSource, IChartYAxisWidthValueSource chartYAxisWidthValueSource,
            IZoomParameters zoomParameters, DateTimeTransformation initialDateTimeTransformation,
            IUIThreadDrawingRepository uiThreadDrawingRepository,
            IChartColorsForUIThreadViewModel chartColorsForUIThreadViewModel,
            IUIThreadIndicatorService uiThreadIndicatorService, IMainThreadDrawingRepository mainThreadDrawingRepository,
            IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
        {
            // Checked before anything is constructed, so a call from another thread trips the
            // assertion before a context or its events exist.
            Core.Tools.Threading.Asserts.ThreadAssert.IsUI();

            // Named arguments keep this long list matched to ChartContext's constructor; a new
            // CrosshairToolModel and DateTimeTransformationCalculator are made here for each
            // context, so no two contexts share those instances.
            return new ChartContext(
                symbolName: symbolName,
                positionId: positionId,
                chartSize: chartSize,
                scaleToFitMode: scaleToFitMode,
                pendingOrdersVisibility: pendingOrdersVisibility,
                uiThreadDataManager: uiThreadDataManager,
                viewPort: viewPort,
                crosshairToolModel: new CrosshairToolModel(),
                chartSymbolProvider: chartSymbolProvider,
                uiThreadChartDataSource: uiThreadChartDataSource,
                dateTimeCalculationService: dateTimeCalculationService,
                currentBarUIThreadService: currentBarUIThreadService,
                chartModeVariableValueSource: chartModeVariableValueSource,
                chartYAxisWidthValueSource: chartYAxisWidthValueSource,
                zoomParameters: zoomParameters,
                initialDateTimeTransformation: initialDateTimeTransformation,
                threadSafeChartContext: threadSafeChartContext,
                dateTimeTransformationCalculator: new DateTimeTransformationCalculator(dateTimeCalculationService, _obsoleteUserTimeService),
                uiThreadDrawingSynchronizationService: _uiThreadDrawingSynchronizationService,
                uiThreadDrawingRepository: uiThreadDrawingRepository,
                colorsViewModel: chartColorsForUIThreadViewModel, 
                uiThreadIndicatorService: uiThreadIndicatorService,
                mainThreadDrawingRepository: mainThreadDrawingRepository,
                chartFramePeriodContext: chartFramePeriodContext,
                chartJsonContext: chartJsonContext,
                xAxisDateMarksProvider: _xAxisDateMarksProviderFactory());
        }
    }
}
