/*
 * Joins the shared validator contract with disposal for the LanmeTor view model, adding no
 * members; its owner disposes it.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Controls.Base;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Traders;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public interface ISymbolLanmeTorViewModelValidator : IAbstractValidator, IDisposable
{
}
