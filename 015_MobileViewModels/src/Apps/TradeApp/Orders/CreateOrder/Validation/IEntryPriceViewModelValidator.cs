/*
 * Joins the shared validator contract with disposal for the entry price view model, with no
 * members of its own.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

public interface IEntryPriceViewModelValidator : IAbstractValidator, IDisposable
{
}
