using System;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Chart.Targets.Common.Trade.Protections;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Symbols;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade;

/// <summary>
/// Trading on a signal (a target): the size, the protections preset from the signal, the symbol's quotes
/// and the buy and sell tap commands. Only the side the signal points to is offered: IsRising true shows
/// buy, false shows sell, null neither. Activate starts following the signal.
/// </summary>
public interface ITargetTradeViewModel : IViewModel, IDisposable
{
    ISizeViewModelWithDescription SizeViewModel { get; }

    ITargetProtectionsViewModel ProtectionsViewModel { get; }

    IMobileSymbolQuotesViewModel QuotesViewModel { get; }

    IMobileCommand BuySingleTapCommand { get; }

    IMobileCommand BuyDoubleTapCommand { get; }

    IMobileCommand SellSingleTapCommand { get; }

    IMobileCommand SellDoubleTapCommand { get; }

    bool? IsRising { get; }

    TapTradeMode TapTradeMode { get; }

    void Activate();
}
