/*
 * Builds the sheet coordinator with the shared chart context and the main-thread indicator and
 * drawing services. It also receives the navigatable view model that a sheet may close.
 */
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartSheetViewModelFactory
{
    /// <summary>
    /// The tools-panel factory takes the same trailing parameters, apart from
    /// navigatableViewModelToClose.
    /// </summary>
    IChartSheetViewModel Create(
        INavigatableViewModel navigatableViewModelToClose,
        IThreadSafeChartContext threadSafeChartContext,
        IMainThreadIndicatorService mainThreadIndicatorService,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext);
}
