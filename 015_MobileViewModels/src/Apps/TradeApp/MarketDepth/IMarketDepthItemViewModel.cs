using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// A row of the market depth table: the ask level and the bid level of the same rank.
    /// </summary>
    public interface IMarketDepthItemViewModel : INotifyPropertyChanged, IDisposable
    {
        IMarketDepthItemPartViewModel AskViewModel { get; }
        IMarketDepthItemPartViewModel BidViewModel { get; }
    }
}
