/*
 * Keeps one symbol's spot quote subscription alive only while the application is in the
 * foreground. Activation subscribes and deactivation unsubscribes through the foreground state
 * events. The constructor also subscribes at once if the app is already active. Dispose detaches
 * the events and drops any current subscription.
 */
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.Application.States;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;

namespace Mobile.Infrastructure.Watchlist.Quotes;

public class WatchlistSymbolSpotQuotesSubscriber : IWatchlistSymbolSpotQuotesSubscriber
{
    private readonly IForegroundApplicationState _foregroundApplicationState;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    private readonly long _symbolId;

    private ISubscription? _spotQuotesSubscription;

    public WatchlistSymbolSpotQuotesSubscriber(long symbolId, ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager, IForegroundApplicationState foregroundApplicationState)
    {
        _symbolId = symbolId;
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        _foregroundApplicationState = foregroundApplicationState;

        _foregroundApplicationState.Activated += Subscribe;
        _foregroundApplicationState.Deactivated += Unsubscribe;

        // Without this check, a subscriber created while the app is already active would receive
        // no quotes until the next activation.
        if (_foregroundApplicationState.IsActive)
            Subscribe();
    }

    private void Subscribe()
    {
        _spotQuotesSubscription = _spotQuoteSubscriptionManager.SubscribeToSymbol(_symbolId);
    }

    private void Unsubscribe()
    {
        // The null-conditional call makes this do nothing when no subscription is held, for
        // example on Deactivated before any Activated, or on Dispose after a deactivation.
        _spotQuotesSubscription?.Unsubscribe();
        _spotQuotesSubscription = null;
    }

    public void Dispose()
    {
        _foregroundApplicationState.Activated -= Subscribe;
        _foregroundApplicationState.Deactivated -= Unsubscribe;

        Unsubscribe();
    }
}
