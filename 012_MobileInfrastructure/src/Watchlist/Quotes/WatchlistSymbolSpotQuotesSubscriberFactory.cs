/*
 * Creates per-symbol watchlist quote subscribers, handing each one the subscription manager and
 * foreground state held by the factory, so callers supply only the symbol id. Each call returns a
 * new subscriber that subscribes immediately if the app is active. The caller owns the subscriber
 * and disposes it to release its subscription.
 */
using Core.Container;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Application.States;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;

namespace Mobile.Infrastructure.Watchlist.Quotes;

[Export(typeof(IWatchlistSymbolSpotQuotesSubscriberFactory))]
public class WatchlistSymbolSpotQuotesSubscriberFactory : IWatchlistSymbolSpotQuotesSubscriberFactory
{
    private readonly IForegroundApplicationState _foregroundApplicationState;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;

    public WatchlistSymbolSpotQuotesSubscriberFactory(ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager, IForegroundApplicationState foregroundApplicationState)
    {
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        _foregroundApplicationState = foregroundApplicationState;
    }

    public IWatchlistSymbolSpotQuotesSubscriber Create(long symbolId)
        => new WatchlistSymbolSpotQuotesSubscriber(symbolId, _spotQuoteSubscriptionManager, _foregroundApplicationState);
}
