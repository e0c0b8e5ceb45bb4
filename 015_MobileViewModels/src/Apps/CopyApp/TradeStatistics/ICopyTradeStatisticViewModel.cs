using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.TradeStatistics;

/// <summary>
/// The trading statistics of an investment or a strategy.
/// </summary>
public interface ICopyTradeStatisticViewModel : INotifyPropertyChanged, IDisposable
{
}
