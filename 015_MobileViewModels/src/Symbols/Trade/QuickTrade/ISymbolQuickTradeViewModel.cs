using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Trade.QuickTrade
{
    /// <summary>
    /// One-tap trading of a symbol: sell and buy at the current quotes.
    /// </summary>
    public interface ISymbolQuickTradeViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Starts following the quotes while the buttons are shown; Deactivate stops it.
        /// </summary>
        void Activate();

        void Deactivate();
    }
}
