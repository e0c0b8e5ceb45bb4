/*
 * Creates equity charts with axes, either for a strategy provider over a given ROI period or for a
 * follower, for whom no period is passed at creation. The period stays settable afterwards through
 * IEquityChartWithAxesViewModel.StrategyRoiPeriod.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Equity;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.EquityChart;

public interface IEquityChartViewModelFactory
{
    IEquityChartWithAxesViewModel CreateStrategyProviderEquityChartViewModel(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod);
    IEquityChartWithAxesViewModel CreateFollowerEquityChartViewModel(IFollower follower);
}
