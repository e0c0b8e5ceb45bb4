/*
 * Builds the tools panel from the shared chart context and the indicator, drawing, period, JSON
 * and symbol services. The sheet factory uses these same services.
 */
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartToolsPanelViewModelFactory
{
    IChartToolsPanelViewModel Create(
        IThreadSafeChartContext threadSafeChartContext,
        IMainThreadIndicatorService mainThreadIndicatorService,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext);
}
