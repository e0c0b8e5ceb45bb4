using System;
using System.Collections.Generic;
using System.ComponentModel;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The chart of a strategy provider's followers over time.
/// </summary>
public interface IStrategyProviderFollowersChartViewModel : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// The average followers of each month the chart shows, oldest first.
    /// </summary>
    IReadOnlyList<IStrategyProviderFollowersChartMonth> Months { get; }
}
