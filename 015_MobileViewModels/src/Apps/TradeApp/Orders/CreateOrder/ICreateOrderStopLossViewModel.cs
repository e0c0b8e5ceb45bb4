/*
 * Contract for the stop loss section of an order screen with no members of its own. Consumers get
 * only property-change notification and disposal, so the creator of an instance is responsible for
 * disposing it.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;
using JetBrains.Annotations;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

public interface ICreateOrderStopLossViewModel : INotifyPropertyChanged, IDisposable
{
}
