/*
 * Handle whose promise reports when the subscription completes, and which can be unsubscribed.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISubscription
    {
        IPromise<PromiseResult> SubscribedEvent { get; }

        void Unsubscribe();
    }
}
