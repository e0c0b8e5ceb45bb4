using System;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Validates the stop loss editor of a new order.
/// </summary>
public interface ISymbolStopLossViewModelValidator : IAbstractValidator, IDisposable
{
}
