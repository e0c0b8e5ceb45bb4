/*
 * Marker interface for a recently used indicator item: an indicator item view model with change
 * notification and disposal, adding no members.
 */
using Mobile.AlgoModel.Metadata;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.Services;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IChartRecentlyUsedIndicatorViewModel : IViewModel, INotifyPropertyChanged, IIndicatorItemViewModelBase, IDisposable
{
}
