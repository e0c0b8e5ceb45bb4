using System;
using System.ComponentModel;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Symbols.Trade.RegularTrade
{
    /// <summary>
    /// Trading of a symbol through the new order screen.
    /// </summary>
    public interface ISymbolRegularTradeViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Opens the new order screen for the symbol, on the sell side.
        /// </summary>
        INavigationCommand SellCommand { get; }

        /// <summary>
        /// Opens the new order screen for the symbol, on the buy side.
        /// </summary>
        INavigationCommand BuyCommand { get; }
    }
}
