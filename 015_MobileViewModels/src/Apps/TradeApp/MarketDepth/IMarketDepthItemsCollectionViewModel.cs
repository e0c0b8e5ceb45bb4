using System;
using System.ComponentModel;
using Core.Tools.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// The rows of a symbol's market depth table, kept current while the depth changes.
    /// </summary>
    public interface IMarketDepthItemsCollectionViewModel : INotifyPropertyChanged, IDisposable
    {
        FastObservableCollection<IMarketDepthItemViewModel> Items { get; }
    }
}
