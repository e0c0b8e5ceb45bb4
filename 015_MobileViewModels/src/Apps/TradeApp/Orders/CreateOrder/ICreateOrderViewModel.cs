/*
 * Describes the order screen to its view: an optional symbol status message, the kind of back
 * button and an optional title. It extends change notification and disposal, so a view can bind to
 * these members and refresh them when they change. The owner must dispose the screen when it is no
 * longer used.
 */
using System;
using System.Runtime.CompilerServices;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Localization;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Stop;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Instrumentation.ContextWatcher;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.ViewModels.Symbols.Watcher;
using Mobile.ViewModels.Validation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder
{
    /// <summary>
    /// Only readable members are declared; any change the screen makes reaches the view through
    /// PropertyChanged.
    /// </summary>
    public interface ICreateOrderViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// May be null, in which case the view has no status message to show.
        /// </summary>
        ISymbolStatusMessageForCreateOrderViewModel? SymbolStatusMessageViewModel { get; }
        /// <summary>
        /// Not nullable, so a back button type is always given.
        /// </summary>
        BackButtonType BackButtonType { get; }
        /// <summary>
        /// May be null, so a view needs a fallback for a screen without a title.
        /// </summary>
        string? Title { get; }
    }
}
