/*
 * Joins the shared validator contract with disposal for the create alert content view model,
 * adding no members; its owner disposes it.
 */
using System;
using Core.Container;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

public interface ICreateNewAlertContentViewModelValidator : IAbstractValidator, IDisposable
{
}
