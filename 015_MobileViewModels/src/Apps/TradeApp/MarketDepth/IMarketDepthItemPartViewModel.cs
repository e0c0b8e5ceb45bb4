using System;
using System.ComponentModel;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// One side (ask or bid) of a market depth row: a price level, its volume and the volume as a
    /// share (0 to 1) of the largest volume of that side.
    /// </summary>
    public interface IMarketDepthItemPartViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsVisible { get; }
        Quote? Price { get; }
        decimal Volume { get; }
        decimal VolumeFactor { get; }

        void Update(Quote price, decimal volume, decimal volumeFactor);

        /// <summary>
        /// Shown when the side has fewer levels than the table has rows.
        /// </summary>
        void Hide();
    }
}
