/*
 * Wraps a copy trade statistic view model for the follower with the currently selected statistic
 * period and a command for changing that period.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Apps.CopyApp.TradeStatistics;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.TradeStatisticsCard;

public interface IFollowerTradeStatisticCardViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    ICopyTradeStatisticViewModel TradeStatisticViewModel { get; }

    /// <summary>
    /// No setter is exposed here; ChangeStatisticPeriodCommand is the member offered for changing
    /// it.
    /// </summary>
    TradeStatisticPeriod StatisticPeriod { get; }

    IMobileCommand ChangeStatisticPeriodCommand { get; }
}
