/*
 * Carries the subscription out of the promise. Every instance passes true to the PromiseResult
 * base, including those built on timeout.
 */
using JetBrains.Annotations;
using Mobile.Domain.Promises;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
    [UsedImplicitly]
    public class BigSymbolSubscriptionPromiseResult : PromiseResult
    {
        public BigSymbolSubscriptionPromiseResult(IBigSymbolSubscription subscription)
            : base(true)
        {
            Subscription = subscription;
        }

        public IBigSymbolSubscription Subscription { get; }
    }
}
