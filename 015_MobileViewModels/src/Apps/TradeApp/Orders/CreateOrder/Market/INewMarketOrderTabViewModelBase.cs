/*
 * Declares what the view needs from an order tab. That covers the place and share commands, the
 * place button's text, the tab's kind, title and analytics screen id, and a pair of hooks for when
 * the tab is shown and left. The pending order tabs override members of the same names.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Sizes;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

public interface INewMarketOrderTabViewModelBase : INewOrderTabViewModel
{
    /// <summary>
    /// Gates ShareOrderCommand: in the pending tabs, the share command's can-execute returns this
    /// value.
    /// </summary>
    bool IsShareOrderEnabled { get; }
    IMobileCommand ShareOrderCommand { get; }
    string TabInfoMessage { get; }
    /// <summary>
    /// A navigation command, since a successful placement in the pending tabs ends in navigation
    /// away from the page.
    /// </summary>
    INavigationCommand PlaceOrderCommand { get; }
    /// <summary>
    /// Thread-safe wrapper, so the description can be fed from value sources that change off the UI
    /// thread.
    /// </summary>
    IThreadSafeValueSourceViewModel<string> PlaceOrderButtonDescriptionViewModel { get; }
    /// <summary>
    /// Stored in the page result when an order from the tab is accepted.
    /// </summary>
    CreateOrderTabKind TabKind { get; }
    string Title { get; }
    string AnalyticScreenId { get; }
    /// <summary>
    /// In the pending tabs this seeds an empty entry price and puts the order being prepared on the
    /// chart; OnDeactivated takes it off again.
    /// </summary>
    void OnActivated();
    void OnDeactivated();
}
