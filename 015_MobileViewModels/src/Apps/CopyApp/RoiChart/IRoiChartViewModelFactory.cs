/*
 * Creates the ROI chart of a strategy provider for a given ROI period.
 */
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

public interface IRoiChartViewModelFactory
{
    IRoiChartViewModel CreateStrategyProviderRoiChartViewModel(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod);
}
