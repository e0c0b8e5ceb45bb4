/*
 * Helps code act on readiness: it runs an action once the provider is ready, tests for not ready,
 * and throws when a provider must already be ready.
 */
using System.Threading;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Extensions
{
    public static class ReadyStatusProviderExtensions
    {
        public static void InvokeOnceWhenReady(this IReadyStatusProvider readyStatusProvider, Action action, CancellationToken cancellationToken = default)
        {
            // If the provider is already ready, the action runs synchronously and nothing is
            // subscribed.
            if (readyStatusProvider.IsReady)
            {
                action();
                return;
            }
            var registration = new CancellationTokenRegistration();

            // Subscribing before registering for cancellation means a token that is already
            // cancelled, whose callback runs at once, still finds the handler to remove.
            readyStatusProvider.IsReadyChanged += OnIsReadyChanged;
            registration = cancellationToken.Register(DisposeSubscription);

            return;

            // Fires on the first IsReadyChanged, without checking IsReady again. It unsubscribes
            // before running the action, so the action runs at most once.
            void OnIsReadyChanged()
            {
                readyStatusProvider.IsReadyChanged -= OnIsReadyChanged;
                registration.Dispose();
                action();
            }

            // Cancellation detaches the handler without running the action.
            void DisposeSubscription()
            {
                readyStatusProvider.IsReadyChanged -= OnIsReadyChanged;
                registration.Dispose();
            }
        }
        public static bool IsNotReady(this IReadyStatusProvider readyStatusProvider)
            => !readyStatusProvider.IsReady;

        public static void ThrowInvalidOperationExceptionIfNotReady(this IReadyStatusProvider readyStatusProvider, string providerName)
        {
            if (readyStatusProvider.IsReady)
                return;
            // Example: providerName "Symbols" gives the message "Symbols is not Ready".
            throw new InvalidOperationException($"{providerName} is not Ready");
        }
    }
}
