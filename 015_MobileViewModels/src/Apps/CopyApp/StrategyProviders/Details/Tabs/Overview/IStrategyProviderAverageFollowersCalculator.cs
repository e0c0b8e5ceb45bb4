using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Time;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Time;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IStrategyProviderAverageFollowersCalculator
{
    /// <summary>
    /// The average followers of each month from the chart's first month (not before the strategy's creation) to the current one.
    /// </summary>
    IReadOnlyList<IStrategyProviderFollowersChartMonth> CalculateMonths(IStrategyProviderFollowersChart followersChart, DateTime strategyCreationUtcTime);
}
