/*
 * Groups the ten inputs for building a chart view model: contexts, main-thread indicator and
 * drawing services, symbol, position id and display modes.
 */
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart;

/// <summary>
/// PositionId may be null, and record equality compares all ten components.
/// </summary>
public record ChartViewModelFactoryParameters(
    IThreadSafeChartContext ThreadSafeChartContext,
    string SymbolName,
    long? PositionId,
    PendingOrdersVisibilityMode PendingOrdersVisibilityMode,
    ChartSize ChartSize,
    ScaleToFitMode ScaleToFitMode,
    IMainThreadIndicatorService MainThreadIndicatorService,
    IMainThreadDrawingRepository MainThreadDrawingRepository,
    IChartFramePeriodContext ChartFramePeriodContext,
    IChartJsonContext ChartJsonContext);
