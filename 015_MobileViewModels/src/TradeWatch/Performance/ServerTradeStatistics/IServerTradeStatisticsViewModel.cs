/*
 * The server trade statistics panel: a sequence of item view models, observable and disposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Statistic;
using Mobile.ViewModels.Base;
using System.ComponentModel;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticsViewModel : INotifyPropertyChanged, IDisposable
    {
        IEnumerable<IServerTradeStatisticItemViewModel> Items { get; }
    }
}
