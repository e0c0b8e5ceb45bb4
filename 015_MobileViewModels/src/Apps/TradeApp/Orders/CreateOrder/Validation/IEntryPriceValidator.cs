/*
 * Checks an entry price against a pending order type and returns a message as a nullable string.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

public interface IEntryPriceValidator
{
    string? ValidatePrice(decimal? price, PendingOrderType pendingOrderType);
}
