/*
 * Builds the panels collection view model for the UI thread from a chart context and the
 * main-thread indicator service.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

public interface IPanelsCollectionViewModelFactory
{
    IPanelsCollectionViewModel CreateForUiThread(IChartContext chartContext, IMainThreadIndicatorService mainThreadIndicatorService);
}
