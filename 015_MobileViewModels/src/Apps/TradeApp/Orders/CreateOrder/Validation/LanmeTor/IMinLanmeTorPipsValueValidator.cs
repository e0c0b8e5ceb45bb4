/*
 * Checks a LanmeTor pips value against an optional minimum and builds the message for that
 * minimum.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public interface IMinLanmeTorPipsValueValidator
{
    string? GetErrorMessage(decimal? minLanmeTorDistance);
    bool HasError(decimal pipsValue, decimal? minPipsValue);
}
