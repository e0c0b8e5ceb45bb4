/*
 * Converts amounts through a defer exchanger that may not be ready yet. ExchangeSafe converts
 * synchronously and returns null when conversion is impossible. ExchangeAsync completes at once if
 * the exchanger can already exchange or has faulted. Otherwise it registers a one-shot listener on
 * the exchanger's changed event and completes when the exchanger becomes usable or faulted.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Symbols.Exchangers.Defer
{
    public static class DeferExchangerExtensions
    {
        /// <summary>
        /// A null input stays null and zero stays zero even without a usable exchanger; any other
        /// value needs a non-null exchanger whose CanExchange is true, else null.
        /// </summary>
        public static decimal? ExchangeSafe(this IDeferExchanger exchanger, decimal? value)
        {
            if (!value.HasValue)
            {
                return null;
            }

            if (value == 0)
            {
                return 0;
            }

            if (exchanger != null && exchanger.CanExchange)
            {
                return exchanger.Exchange(value.Value);
            }
            else
            {
                return null;
            }
        }

        public static Task<decimal?> ExchangeAsync(
            this IDeferExchanger exchanger,
            decimal? valueToExchange,
            IPublicCancellationToken publicCancellationToken)
        {
            var completionSource = new TaskCompletionSource<decimal?>();

            var task = completionSource.Task;

            if (exchanger.CanExchange)
            {
                completionSource.SetResult(exchanger.ExchangeSafe(valueToExchange));
            }
            else if (exchanger.IsFaulted)
            {
                completionSource.SetResult(null);
            }
            else
            {
                // The listener owns the completion source and completes the returned task from the
                // change event.
                var simpleListener = new SimpleDeferExchangerChangedListener(valueToExchange, completionSource);

                // Once the task completes, this continuation removes the listener on the captured
                // synchronization context, so the listener does not stay attached to the
                // exchanger.
                task.ContinueWith(
                    _ =>
                        exchanger.ChangedEvent.RemoveListener(simpleListener),
                    publicCancellationToken.SystemThreadingToken,
                    TaskContinuationOptions.AttachedToParent,
                    TaskScheduler.FromCurrentSynchronizationContext());

                exchanger.ChangedEvent.AddListener(simpleListener, true);
            }

            return task;
        }
    }

    /// <summary>
    /// One-shot listener: _handled ensures the result is set at most once, and a fault completes
    /// the task with null.
    /// </summary>
    internal class SimpleDeferExchangerChangedListener : IDeferExchangerChangedListener
    {
        private readonly TaskCompletionSource<decimal?> _completionSource;
        private readonly decimal? _valueToExchange;
        private bool _handled;

        public SimpleDeferExchangerChangedListener(decimal? valueToExchange,
            TaskCompletionSource<decimal?> completionSource)
        {
            _valueToExchange = valueToExchange;
            _completionSource = completionSource;
        }

        public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
        {
            if (deferExchanger.IsFaulted)
            {
                _handled = true;
                // TrySetResult is used because a fault may arrive after the task has already been
                // completed.
                _completionSource.TrySetResult(null);
                return;
            }

            // Notifications while the exchanger is still unusable, or after the result has been
            // set, are ignored.
            if (!deferExchanger.CanExchange || _handled)
            {
                return;
            }

            _handled = true;
            var valueToExchange = deferExchanger.ExchangeSafe(_valueToExchange);
            _completionSource.SetResult(valueToExchange);
        }
    }
}
