/*
 * Factory for equity chart view models with axes, for either a strategy provider or a follower.
 * Each call builds a new EquityChartWithAxesViewModel. Its data source factory comes from one of
 * two injected delegates, keyed by the entity and a ROI period. The axis factories are passed
 * through unchanged, so each chart view model creates and owns its own axes.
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

[Export(InstanceKind.Auto, typeof(IEquityChartViewModelFactory))]
public class EquityChartViewModelFactory : IEquityChartViewModelFactory
{
    private readonly Func<string, IAxisYViewModel> _axisYViewModelFactory;
    /// <summary>
    /// Produces a follower-specific data source factory for a given follower and period. It is
    /// called once per created chart.
    /// </summary>
    private readonly Func<IFollower, StrategyRoiPeriod, IFollowerEquityDataSourceFactory> _followerEquityDataSourceFactoryFactory;
    /// <summary>
    /// The strategy provider counterpart of the follower delegate, taking the provider and the
    /// caller's period.
    /// </summary>
    private readonly Func<IStrategyProvider, StrategyRoiPeriod, IStrategyProviderEquityDataSourceFactory> _strategyProviderEquityDataSourceFactoryFactory;
    private readonly Func<IAxisXViewModel> _xViewModelFactory;

    public EquityChartViewModelFactory
    (
        Func<IAxisXViewModel> xViewModelFactory,
        Func<string, IAxisYViewModel> axisYViewModelFactory,
        Func<IFollower, StrategyRoiPeriod, IFollowerEquityDataSourceFactory> followerEquityDataSourceFactoryFactory,
        Func<IStrategyProvider, StrategyRoiPeriod, IStrategyProviderEquityDataSourceFactory> strategyProviderEquityDataSourceFactoryFactory
    )
    {
        _xViewModelFactory = xViewModelFactory;
        _axisYViewModelFactory = axisYViewModelFactory;
        _followerEquityDataSourceFactoryFactory = followerEquityDataSourceFactoryFactory;
        _strategyProviderEquityDataSourceFactoryFactory = strategyProviderEquityDataSourceFactoryFactory;
    }

    /// <summary>
    /// The caller chooses the period here. The returned view model's StrategyRoiPeriod can still be
    /// changed later through the data source.
    /// </summary>
    public IEquityChartWithAxesViewModel CreateStrategyProviderEquityChartViewModel(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod)
    {
        return new EquityChartWithAxesViewModel
        (
            _strategyProviderEquityDataSourceFactoryFactory(strategyProvider, strategyRoiPeriod),
            _xViewModelFactory,
            _axisYViewModelFactory
        );
    }

    /// <summary>
    /// Followers have no period parameter. The period is always
    /// RoiChartConstants.DefaultExtendedRoiChartStatisticPeriod at creation.
    /// </summary>
    public IEquityChartWithAxesViewModel CreateFollowerEquityChartViewModel(IFollower follower)
    {
        var strategyRoiPeriod = RoiChartConstants.DefaultExtendedRoiChartStatisticPeriod;

        return new EquityChartWithAxesViewModel
        (
            _followerEquityDataSourceFactoryFactory(follower, strategyRoiPeriod),
            _xViewModelFactory,
            _axisYViewModelFactory
        );
    }
}
