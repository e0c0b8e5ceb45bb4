/*
 * Validates a LanmeTor setting from its on flag and pips value, returning a nullable message; it
 * is disposable.
 */
using System;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public interface ISymbolLanmeTorValidator : IDisposable
{
    string? Validate(bool isEnabled, decimal pipsValue);
}
