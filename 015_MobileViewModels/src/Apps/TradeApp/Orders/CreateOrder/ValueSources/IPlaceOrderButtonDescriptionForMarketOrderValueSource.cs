/*
 * Marks the value source that yields the description string of the place order button for a market
 * order; it adds no members to IValueSourcePerDependency<string>.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ValueSources;

public interface IPlaceOrderButtonDescriptionForMarketOrderValueSource : IValueSourcePerDependency<string>
{
}
