using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The chart of a strategy provider's followers over time.
/// </summary>
public interface IStrategyProviderFollowersChartViewModel : INotifyPropertyChanged, IDisposable
{
}
