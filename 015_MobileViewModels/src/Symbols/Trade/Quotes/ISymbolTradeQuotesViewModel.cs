using System;
using System.ComponentModel;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Symbols.Trade.Quotes
{
    /// <summary>
    /// The live sell and buy quotes of a symbol for the size being traded.
    /// </summary>
    public interface ISymbolTradeQuotesViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The price a sell of the size gets (volume-weighted bid, the spot bid without depth).
        /// </summary>
        Quote? Bid { get; }

        /// <summary>
        /// The price a buy of the size gets (volume-weighted ask, the spot ask without depth).
        /// </summary>
        Quote? Ask { get; }
    }
}
