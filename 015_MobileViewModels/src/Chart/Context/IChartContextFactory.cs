/*
 * The factory contract that builds an IChartContext for the UI thread from pieces the caller has
 * already created.
 */
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.User;
using Mobile.ViewModels.Chart.Controllers;
using Core.Tools.Threading;
using Mobile.Domain.Chart.Crosshair;
using System;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Drawings;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Axes;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.DataSource;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Core.Container;

namespace Mobile.ViewModels.Chart.Context
{
    public interface IChartContextFactory
    {
        /// <summary>
        /// Most arguments match an IChartContext property one to one, such as symbolName,
        /// positionId, viewPort and the drawing repositories. chartSymbolProvider has no property
        /// of the same type on the context, which exposes SymbolWrapper instead.
        /// initialDateTimeTransformation is passed as the concrete DateTimeTransformation, while
        /// the context's settable property uses the interface type. Callers must supply every
        /// dependency, because none of them is optional here.
        /// </summary>
        IChartContext CreateForUIThread(string symbolName, long? positionId, ChartSize chartSize, IThreadSafeChartContext threadSafeChartContext, ScaleToFitMode scaleToFitMode, PendingOrdersVisibilityMode pendingOrdersVisibility, IUIThreadReadOnlyDataManager uiThreadDataManager, IViewPort viewPort, IChartSymbolProvider chartSymbolProvider, IMobileUIThreadChartDataSource uiThreadChartDataSource, IDateTimeCalculationService dateTimeCalculationService, ICurrentBarUIThreadService currentBarUIThreadService, IVariableValueSource<ChartMode> chartModeVariableValueSource, IChartYAxisWidthValueSource chartYAxisWidthValueSource, IZoomParameters zoomParameters, DateTimeTransformation initialDateTimeTransformation, IUIThreadDrawingRepository uiThreadDrawingRepository, IChartColorsForUIThreadViewModel chartColorsForUIThreadViewModel, IUIThreadIndicatorService uiThreadIndicatorService, IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
    }
}
