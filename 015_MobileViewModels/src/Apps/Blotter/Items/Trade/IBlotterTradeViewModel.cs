/*
 * Quick-trade panel for a blotter card, with separate single-tap and double-tap commands for buy
 * and sell, a size view model with description, live quotes, the trade side and a tap trade mode.
 */
using System;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IBlotterTradeViewModel : IViewModel, IDisposable
{
    IMobileCommand BuySingleTapCommand { get; }

    IMobileCommand BuyDoubleTapCommand { get; }

    IMobileCommand SellSingleTapCommand { get; }

    IMobileCommand SellDoubleTapCommand { get; }

    ISizeViewModelWithDescription SizeViewModel { get; }

    ISymbolTradeQuotesViewModel QuotesViewModel { get; }

    TradeSide TradeSide { get; }

    Services.TapTradeMode TapTradeMode { get; }
}
