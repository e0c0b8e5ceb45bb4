/*
 * Builds a depth-quote subscriber from two value sources, one supplying the symbol and one
 * supplying a boolean subscription state.
 */
using Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolQuickInfo;

public interface IDepthQuoteSubscriptionManagerFactory
{
    IDepthQuoteSubscriber Create(IValueSourcePerDependency<ISymbol> symbolModelValueSource, IValueSourcePerDependency<bool> subscriptionState);
}
