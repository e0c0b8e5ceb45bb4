using System;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

/// <summary>
/// Checks a stop loss against the symbol's limits: minimum distance, range and point size.
/// </summary>
public interface ISymbolStopLossValidator : IDisposable
{
    /// <summary>
    /// The error text for these stop loss settings, or null when they are valid.
    /// </summary>
    string? Validate(bool isEnabled, decimal pipsValue, bool isGuaranteed);
}
