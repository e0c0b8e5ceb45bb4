using System;
using System.ComponentModel;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// The rows of a symbol's market depth table, kept current while the depth changes; the views read them through a
    /// UI thread copy.
    /// </summary>
    public interface IMarketDepthItemsCollectionViewModel : INotifyPropertyChanged, IDisposable
    {
        UIThreadCollection<IMarketDepthItemViewModel> Items { get; }
    }
}
