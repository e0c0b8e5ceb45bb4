/*
 * Followers card: a loading flag, all-time and active follower counts as nullable longs, and live
 * following funds in USD as text. It also holds a followers chart view model, with change
 * notifications and disposal.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IStrategyProviderFollowersCardViewModel : INotifyPropertyChanged, IDisposable
{
    bool IsLoading { get; }
    long? AllTimeFollowersCount { get; }
    string LiveFollowingFundsInUsdFormatted { get; }
    IStrategyProviderFollowersChartViewModel FollowersChartViewModel { get; }
    long? ActiveFollowersCount { get; }
}
