/*
 * Declares the factory that makes a chart's indicator sheet from its indicator service and from
 * the chart, frame, JSON and symbol contexts the sheet hands on to its pages.
 */
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.IndicatorList.Menu;

public interface IChartIndicatorSheetViewModelFactory
{
    IChartIndicatorSheetViewModel Create(IMainThreadIndicatorService mainThreadIndicatorService, IThreadSafeChartContext threadSafeChartContext, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext);
}
