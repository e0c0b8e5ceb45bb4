/*
 * Wraps a big-symbol subscription in a promise. The promise completes once the subscription
 * reports initialization, or during construction if it already has. The supplied factory creates
 * the subscription for the symbol name. If three seconds pass without initialization, the promise
 * still completes with the same subscription. Cancellation disposes the subscription, and Cleanup
 * detaches the Initialized handler.
 */
using System;
using System.Threading;
using Core.Tools.Application;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Promises;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
    public class BigSymbolSubscriptionPromise : PromiseWithTimeoutBase<BigSymbolSubscriptionPromiseResult>
    {
        private readonly IBigSymbolSubscription _bigSymbolSubscription;

        public BigSymbolSubscriptionPromise(string symbolName, Func<string, IBigSymbolSubscription> subscriptionFactory, IPowerConsumingMainThreadTimerFactory timerFactory, CancellationToken cancellationToken)
            : base(timerFactory, TimeSpan.FromSeconds(3), cancellationToken)
        {
            _bigSymbolSubscription = subscriptionFactory(symbolName);
            // The handler is attached before IsInitialized is checked, so an initialization that
            // happens between the two steps is still caught.
            _bigSymbolSubscription.Initialized += OnSubscriptionInitialized;

            if (_bigSymbolSubscription.IsInitialized)
            {
                RaiseCompleteWithSynchronization(new BigSymbolSubscriptionPromiseResult(_bigSymbolSubscription));
            }
        }

        private void OnSubscriptionInitialized()
        {
            RaiseCompleteWithSynchronization(new BigSymbolSubscriptionPromiseResult(_bigSymbolSubscription));
        }

        protected override void OnTimeout()
        {
            RaiseCompleteWithSynchronization(new BigSymbolSubscriptionPromiseResult(_bigSymbolSubscription));
        }

        protected override void OnCancelled()
        {
            _bigSymbolSubscription.Dispose();
            base.OnCancelled();
        }

        protected override void Cleanup()
        {
            _bigSymbolSubscription.Initialized -= OnSubscriptionInitialized;
            base.Cleanup();
        }
    }
}
