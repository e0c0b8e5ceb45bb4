/*
 * The read surface of one chart as seen from the UI thread. It gathers the chart's size, symbol,
 * mode, scroll and fling state, view port, data manager, data source, colors, drawings, indicators
 * and time axis services in one object, so that panels and controllers can take a single
 * dependency. ThreadSafeChartContext links it to the state that other threads change.
 */
using Mobile.Domain.TestInstrumentation;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using System;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Drawings;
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
using Mobile.Domain.Chart.Crosshair;
using Mobile.Domain.Application.Events;

namespace Mobile.ViewModels.Chart.Context
{
    public interface IChartContext
    {
        ScrollState ScrollState { get; }
        FlingEffect FlingEffect { get; }
        ICurrentBarUIThreadService CurrentBarUIThreadService { get; }
        ChartSize ChartSize { get; }
        long? PositionId { get; }
        PendingOrdersVisibilityMode PendingOrdersVisibility { get; }
        /// <summary>
        /// One of only two settable members. A new value is announced through
        /// ZoomParametersChangedEvent.
        /// </summary>
        IZoomParameters ZoomParameters { get; set; }
        IUIThreadReadOnlyDataManager UIThreadDataManager { get; }
        IViewPort ViewPort { get; }
        IVariableValueSource<ChartMode> Mode { get; }
        IChartYAxisWidthValueSource YAxisWidth { get; }
        /// <summary>
        /// The cross-thread counterpart that holds the user-set chart options and plot type.
        /// </summary>
        IThreadSafeChartContext ThreadSafeChartContext { get; }
        ScaleToFitMode ScaleToFitMode { get; }
        /// <summary>
        /// The other settable member. A new value is announced through
        /// DateTimeTransformationChangedEvent.
        /// </summary>
        IDateTimeTransformation DateTimeTransformation { get; set; }
        IChartSymbolWrapper SymbolWrapper { get; }
        IDateTimeCalculationService DateTimeCalculationService { get; }
        string SymbolName { get; }
        IEvent<IDateTimeTransformationChangedListener> DateTimeTransformationChangedEvent { get; }
        IEvent<IZoomParametersChangedListener> ZoomParametersChangedEvent { get; }
        ICrosshairToolModel CrosshairToolModel { get; }
        IDateTimeTransformationCalculator DateTimeTransformationCalculator { get; }
        IChartColorsForUIThreadViewModel ColorsViewModel { get; }
        IUIThreadDrawingSynchronizationService UIThreadDrawingSynchronizationService { get; }
        /// <summary>
        /// The UI thread and main thread drawing repositories are exposed side by side, with the
        /// synchronization service that sits between them.
        /// </summary>
        IUIThreadDrawingRepository UIThreadDrawingRepository { get; }
        IMainThreadDrawingRepository MainThreadDrawingRepository { get; }
        IUIThreadIndicatorService UIThreadIndicatorService { get; }
        IChartFramePeriodContext ChartFramePeriodContext { get; }
        IChartJsonContext ChartJsonContext { get; }
        IMobileUIThreadChartDataSource UIThreadChartDataSource { get; }
    }
}
