using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Trade.Quotes
{
    /// <summary>
    /// The live sell and buy quotes of a symbol for the size being traded.
    /// </summary>
    public interface ISymbolTradeQuotesViewModel : INotifyPropertyChanged, IDisposable
    {
    }
}
