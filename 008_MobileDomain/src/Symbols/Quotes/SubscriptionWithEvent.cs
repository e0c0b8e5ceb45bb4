/*
 * A subscription handle that reports its release at most once. The first Unsubscribe, on the main
 * thread, raises Unsubscribed with this object and its key; later calls only log a development
 * error. The key and the SubscribedEvent promise are fixed at construction. When no promise is
 * supplied, one is created with PromiseResult.Success.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Promises;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Symbols.Quotes;

public sealed class SubscriptionWithEvent<TSubscriptionKey> : MemoryTrackingObject, ISubscriptionWithEvent<TSubscriptionKey>
    where TSubscriptionKey : ISubscriptionKey
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SubscriptionWithEvent<TSubscriptionKey>));

    private readonly TSubscriptionKey _subscriptionKey;

    private bool _wasUnsubscribed;

    public SubscriptionWithEvent(TSubscriptionKey subscriptionKey)
    {
        _subscriptionKey = subscriptionKey;
        SubscribedEvent = new Promise<PromiseResult>(PromiseResult.Success);
    }

    public SubscriptionWithEvent(
        TSubscriptionKey subscriptionKey,
        IPromise<PromiseResult> subscribedEvent
    )
    {
        _subscriptionKey = subscriptionKey;
        SubscribedEvent = subscribedEvent;
    }

    public IPromise<PromiseResult> SubscribedEvent { get; }

    public event Action<ISubscriptionWithEvent<TSubscriptionKey>, TSubscriptionKey>? Unsubscribed;

    public void Unsubscribe()
    {
        ThreadAssert.IsMain();

        // A repeated call raises nothing, so handlers that lower subscriber counts never run twice
        // for one handle.
        if (_wasUnsubscribed)
        {
            var errorMessage =
                $"Could not unsubscribe second time from [{typeof(TSubscriptionKey)}] with event: [{SubscribedEvent.GetType()}] and id: {_subscriptionKey.GetStringRepresentationForLogger()}";
            
            _logger.DevError(errorMessage);
            
            return;
        }

        // The flag is set before raising, so a handler that calls Unsubscribe again hits the guard
        // above.
        _wasUnsubscribed = true;
        Unsubscribed.Raise(this, _subscriptionKey);
    }
}
