using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.History.Header
{
    /// <summary>
    /// The header above a trade history list.
    /// </summary>
    public interface IHistoryTabHeaderViewModelBase : INotifyPropertyChanged, IDisposable
    {
    }
}
