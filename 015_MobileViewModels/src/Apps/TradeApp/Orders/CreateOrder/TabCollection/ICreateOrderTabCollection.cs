/*
 * Exposes, as an array, the tabs a create order page can show. It is disposable, so whoever owns
 * it disposes it.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;

public interface ICreateOrderTabCollection : IDisposable
{
    ITabViewModel[] AvailableTabs { get; }
}
