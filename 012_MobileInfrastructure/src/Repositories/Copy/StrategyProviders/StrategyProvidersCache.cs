/*
 * Keeps one shared instance per strategy provider id while the communicator stays ready. Providers
 * enter through AddIfNew, either from callers or from Created events. Server Updated and Deleted
 * events are applied to the instance already stored instead of replacing it. The whole cache is
 * emptied when the communicator reports not ready.
 */
using System.Collections.Concurrent;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.StrategyProviders;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Extensions;
using Core.Container;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    [Export(InstanceKind.Singleton, typeof(IStrategyProvidersCache))]
    public class StrategyProvidersCache : IStrategyProvidersCache
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IStrategyProviderStateEventsObserver _strategyProviderStateEventsObserver;

        /// <summary>
        /// A concurrent dictionary, so AddIfNew and Get can be called from any thread; the update
        /// handlers assert the main thread.
        /// </summary>
        private readonly ConcurrentDictionary<long, IStrategyProvider> _cache =
                new ConcurrentDictionary<long, IStrategyProvider>();

        public StrategyProvidersCache(ICIdCommunicator cIdCommunicator,
                                      IStrategyProviderStateEventsObserver strategyProviderStateEventsObserver)
        {
            _cIdCommunicator = cIdCommunicator;
            _strategyProviderStateEventsObserver = strategyProviderStateEventsObserver;

            _cIdCommunicator.IsReadyChanged += OnCIdCommunicatorIsReadyChanged;

            _strategyProviderStateEventsObserver.Created += AddIfNew;
            _strategyProviderStateEventsObserver.Updated += OnStrategyProviderStateUpdated;
            _strategyProviderStateEventsObserver.Deleted += OnStrategyProviderStateDeleted;
        }

        public void AddIfNew(IStrategyProvider strategyProvider)
        {
            // TryAdd keeps the first instance stored for an id and ignores a later one with the
            // same id, so references already handed out stay the cached ones.
            _cache.TryAdd(strategyProvider.Id, strategyProvider);
        }

        public IStrategyProvider Get(long strategyProviderId)
        {
            if (_cache.TryGetValue(strategyProviderId, out var strategyProvider))
            {
                return strategyProvider;
            }

            return null;
        }

        private void OnCIdCommunicatorIsReadyChanged()
        {
            // Only the change to not ready clears; becoming ready again leaves the empty cache to
            // be refilled by later loads.
            if (_cIdCommunicator.IsNotReady())
            {
                _cache.Clear();
            }
        }

        private void OnStrategyProviderStateUpdated(IStrategyProvider strategyProvider)
        {
            ThreadAssert.IsMain();

            // Events for ids that are not cached are ignored; a cached provider is updated in
            // place so every holder sees the new data.
            Get(strategyProvider.Id)?.Update(strategyProvider);
        }

        private void OnStrategyProviderStateDeleted(long strategyProviderId)
        {
            ThreadAssert.IsMain();

            // The provider stays in the cache with deleted status rather than being removed.
            Get(strategyProviderId)?.SetDeletedStatus();
        }

        public void Dispose()
        {
            _cIdCommunicator.IsReadyChanged -= OnCIdCommunicatorIsReadyChanged;

            _strategyProviderStateEventsObserver.Created -= AddIfNew;
            _strategyProviderStateEventsObserver.Updated -= OnStrategyProviderStateUpdated;
            _strategyProviderStateEventsObserver.Deleted -= OnStrategyProviderStateDeleted;
        }
    }
}
