/*
 * Contract for one tab of the new order screen, built on the create-order tab contract. It gives
 * the view the tab's sections (symbol selector, size with expected margin, stop loss, LanmeTor),
 * the place and share commands and several display strings. Trade side and comment are the order
 * values a view can write through it. Initialize, OnActivated and OnDeactivated are the calls its
 * host makes, and IsSelected can also be set from outside.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Extensions;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface INewOrderTabViewModel : ICreateOrderTabViewModel
{
    /// <summary>
    /// Length limit the view applies to the Comment input.
    /// </summary>
    int CommentMaxLength { get; }
    string CreateOrderButtonTitle { get; }
    INavigationCommand PlaceOrderCommand { get; }
    IMobileCommand ShareOrderCommand { get; }
    bool IsSellEnabled { get; }
    IThreadSafeValueSourceViewModel<string> PlaceOrderButtonDescriptionViewModel { get; }
    /// <summary>
    /// Read-only collection: the view shows these items but cannot add or remove any.
    /// </summary>
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    IThreadSafeValueSourceViewModel<string> ChangeHighLowDescriptionViewModel { get; }
    IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }
    void Initialize();
    bool IsShareOrderEnabled { get; }
    ISymbolSelectorViewModel SymbolSelectorViewModel { get; }
    ISymbolLanmeTorViewModel LanmeTorViewModel { get; }
    ISymbolStopLossViewModel StopLossViewModel { get; }
    /// <summary>
    /// TradeSide and Comment are the only order values this contract lets a view set directly.
    /// </summary>
    TradeSide TradeSide { get; set; }
    string Comment { get; set; }
    ISizeWithExpectedMarginViewModel SizeWithExpectedMarginViewModel { get; }
    /// <summary>
    /// May be null when the tab has no message to show.
    /// </summary>
    string? TabInfoMessage { get; }
    bool IsSelected { get; set; }
    CreateOrderTabKind TabKind { get; }
    string? Title { get; }
    string AnalyticScreenId { get; }
    void OnActivated();
    void OnDeactivated();
}
