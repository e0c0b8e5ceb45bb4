using System;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Symbols.Trade.QuickTrade
{
    /// <summary>
    /// One-tap trading of a symbol: sell and buy at the current quotes.
    /// </summary>
    public interface ISymbolQuickTradeViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The quotes of the buttons; null while the view model is not active.
        /// </summary>
        ISymbolTradeQuotesViewModel QuotesViewModel { get; }

        /// <summary>
        /// The size that a tap trades (persisted per symbol by the card).
        /// </summary>
        ISizeViewModelWithDescription SizeViewModel { get; }

        IMobileCommand SellSingleTapCommand { get; }

        IMobileCommand SellDoubleTapCommand { get; }

        IMobileCommand BuySingleTapCommand { get; }

        IMobileCommand BuyDoubleTapCommand { get; }

        TapTradeMode TapTradeMode { get; }

        /// <summary>
        /// Starts following the quotes while the buttons are shown; Deactivate stops it.
        /// </summary>
        void Activate();

        void Deactivate();
    }
}
