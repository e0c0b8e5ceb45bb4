using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

/// <summary>
/// The domain side of spot subscriptions: passes subscribe and unsubscribe calls to the spot-quote
/// client, which talks to the trading server, and reports the ids the server confirmed.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IQuoteSubscriptionService))]
public sealed class QuoteSubscriptionService : IQuoteSubscriptionService, IDisposable
{
    private readonly ISpotQuoteSubscriptionClient _spotQuoteSubscriptionClient;

    public QuoteSubscriptionService(ISpotQuoteSubscriptionClient spotQuoteSubscriptionClient)
    {
        _spotQuoteSubscriptionClient = spotQuoteSubscriptionClient;
        _spotQuoteSubscriptionClient.SubscribedTo += OnSubscribedTo;
    }

    public event Action<long[]> Subscribed;

    public void SubscribeTo(long[] newSymbolIds)
    {
        _spotQuoteSubscriptionClient.Subscribe(newSymbolIds);
    }

    public void UnsubscribeFrom(long[] unusedSymbolIds)
    {
        _spotQuoteSubscriptionClient.Unsubscribe(unusedSymbolIds);
    }

    private void OnSubscribedTo(long[] symbolIds)
    {
        Subscribed.Raise(symbolIds);
    }

    public void Dispose()
    {
        _spotQuoteSubscriptionClient.SubscribedTo -= OnSubscribedTo;
    }
}
