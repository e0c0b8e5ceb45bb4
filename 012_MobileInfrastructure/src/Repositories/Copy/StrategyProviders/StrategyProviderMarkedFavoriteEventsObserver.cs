/*
 * Reacts to server events that mark or unmark a strategy provider as favorite by updating the
 * shared cached provider and raising Marked or Unmarked. Each event callback only passes the
 * provider id to its own singular async operation. That operation runs CheckAddAndProcess, which
 * takes the provider from the cache or loads and caches it, then sets the favorite flag and raises
 * the event. If the provider cannot be found or loaded, the event is logged and dropped without
 * raising anything. Dispose removes both server subscriptions and disposes both operations.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    [Export(InstanceKind.Singleton, typeof(IStrategyProviderMarkedFavoriteEventsObserver))]
    public class StrategyProviderMarkedFavoriteEventsObserver : IStrategyProviderMarkedFavoriteEventsObserver
    {
        private static readonly ILogger _logger =
                LoggerFactory.GetClassLogger(nameof(StrategyProviderMarkedFavoriteEventsObserver));

        private readonly ISingularAsyncOperation _markOperation;
        private readonly IFavoriteStrategyProviderLoader _strategyProviderLoader;
        private readonly IDisposable _strategyProviderMarkedFavoriteEventSubscription;
        private readonly IStrategyProvidersCache _strategyProvidersCache;
        private readonly IDisposable _strategyProviderUnmarkedFavoriteEventSubscription;
        private readonly ISingularAsyncOperation _unmarkOperation;

        public StrategyProviderMarkedFavoriteEventsObserver(ICIdCommunicator cIdCommunicator,
                                                            IStrategyProvidersCache strategyProvidersCache,
                                                            IFavoriteStrategyProviderLoader strategyProviderLoader,
                                                            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _strategyProvidersCache = strategyProvidersCache;

            _strategyProviderMarkedFavoriteEventSubscription =
                cIdCommunicator.RegisterCallback<ProtoJMFavoriteStrategyProviderMarkedEvent>(
                    OnStrategyProviderMarkedFavorite);

            _strategyProviderUnmarkedFavoriteEventSubscription =
                cIdCommunicator.RegisterCallback<ProtoJMFavoriteStrategyProviderUnmarkedEvent>(
                    OnStrategyProviderUnmarkedFavorite);

            _strategyProviderLoader = strategyProviderLoader;

            // The operation receives the id as an object, so it is cast back to long; the mark and
            // unmark operations differ only in the post action they pass to CheckAddAndProcess.
            _markOperation = singularAsyncOperationFactory.Create(
                $"{nameof(StrategyProviderMarkedFavoriteEventsObserver)} {nameof(_markOperation)}",
                async (id, token) => await CheckAddAndProcess((long) id, MarkAndRaise, token));

            _unmarkOperation = singularAsyncOperationFactory.Create(
                $"{nameof(StrategyProviderMarkedFavoriteEventsObserver)} {nameof(_unmarkOperation)}",
                async (id, token) => await CheckAddAndProcess((long) id, UnmarkAndRaise, token));
        }

        public event Action<IStrategyProvider> Marked;
        public event Action<IStrategyProvider> Unmarked;

        private void OnStrategyProviderMarkedFavorite(ProtoJMFavoriteStrategyProviderMarkedEvent @event, string a)
        {
            // The handler does no work itself: it hands the id to the operation, which performs
            // any load asynchronously.
            _markOperation.Start(@event.StrategyProviderId);
        }

        private void OnStrategyProviderUnmarkedFavorite(ProtoJMFavoriteStrategyProviderUnmarkedEvent @event, string a)
        {
            _unmarkOperation.Start(@event.StrategyProviderId);
        }

        private async Task CheckAddAndProcess(long strategyProviderId, Action<IStrategyProvider> postAction,
                                              IPublicCancellationToken token)
        {
            // The cache returns the stored instance itself, so setting IsFavorite on it later
            // changes the object every other holder of the cached provider sees.
            var strategyProvider = _strategyProvidersCache.Get(strategyProviderId);

            if (strategyProvider == null)
            {
                var result = await _strategyProviderLoader.LoadAsync(strategyProviderId, token.SystemThreadingToken);

                // A successful load with a null value is treated like a failed one, since there is
                // nothing to mark.
                if (result.IsSuccess && result.Value != null)
                {
                    strategyProvider = result.Value;
                    // Caching the loaded provider lets later events and lookups for this id skip
                    // the load.
                    _strategyProvidersCache.AddIfNew(strategyProvider);
                }
                else
                {
                    _logger.Info($"No strategy provider exists to mark/unmark favorite. Id: {strategyProviderId}");

                    return;
                }
            }

            postAction(strategyProvider);
        }

        private void MarkAndRaise(IStrategyProvider strategyProvider)
        {
            // The flag is set before raising, so Marked subscribers already see IsFavorite as
            // true.
            strategyProvider.IsFavorite = true;

            Marked.Raise(strategyProvider);
        }

        private void UnmarkAndRaise(IStrategyProvider strategyProvider)
        {
            // As with marking, the flag is cleared before Unmarked is raised.
            strategyProvider.IsFavorite = false;

            Unmarked.Raise(strategyProvider);
        }

        public void Dispose()
        {
            // Subscriptions are removed first so no new event can start an operation that is about
            // to be disposed.
            _strategyProviderMarkedFavoriteEventSubscription.Dispose();
            _strategyProviderUnmarkedFavoriteEventSubscription.Dispose();

            _markOperation.Dispose();
            _unmarkOperation.Dispose();
        }
    }
}
