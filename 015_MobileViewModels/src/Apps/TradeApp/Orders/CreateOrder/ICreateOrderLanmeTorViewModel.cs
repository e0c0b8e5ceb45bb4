/*
 * Contract for the LanmeTor section of an order screen with no members of its own. Callers see
 * only property-change notification and disposal, so whoever creates an instance must dispose it.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;
using JetBrains.Annotations;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface ICreateOrderLanmeTorViewModel : INotifyPropertyChanged, IDisposable
{
}
