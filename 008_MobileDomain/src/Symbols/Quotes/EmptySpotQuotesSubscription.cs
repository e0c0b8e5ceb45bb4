/*
 * Shared no-op subscription whose subscribed promise is already completed with success, so waiting
 * code continues at once and Unsubscribe does nothing.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Quotes;

public class EmptySpotQuotesSubscription : ISubscription
{
    public static readonly EmptySpotQuotesSubscription Instance = new();
    private readonly Promise<PromiseResult> _subscribedEvent;

    private EmptySpotQuotesSubscription()
    {
        _subscribedEvent = new Promise<PromiseResult>();
        _subscribedEvent.RaiseCompleted(PromiseResult.Success);
    }

    public IPromise<PromiseResult> SubscribedEvent => _subscribedEvent;
    public void Unsubscribe()
    {
    }
}
