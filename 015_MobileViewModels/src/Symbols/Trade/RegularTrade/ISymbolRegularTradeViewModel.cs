using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Trade.RegularTrade
{
    /// <summary>
    /// Trading of a symbol through the new order screen.
    /// </summary>
    public interface ISymbolRegularTradeViewModel : INotifyPropertyChanged, IDisposable
    {
    }
}
