/*
 * Saves the repository's proxy list into the memento and persists it. The constructor subscribes
 * to NewProxyListDownloaded and starts the save operation once right away, and each later event
 * starts it again. A save run awaits GetProxyList, writes the proxies into the settings storage,
 * and then asks the persistence service to save the TProxyListMemento. Dispose unsubscribes and
 * disposes the operation.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Server.Connections.BestProxy;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public abstract class ProxyListSaverDaemon<TProxyListRepository, TProxyListMemento> : IDisposable
        where TProxyListRepository : IProxyListRepository
        where TProxyListMemento : class, IProxyListMemento
    {
        private readonly IPersistenceService _persistenceService;
        private readonly IProxyListRepository _proxyListRepository;
        private readonly ISingularAsyncOperation _saveAsyncOperation;
        private readonly IProxyListSettingsStorage<TProxyListMemento> _settingsStorage;

        protected ProxyListSaverDaemon(IProxyListRepositoryProvider<TProxyListRepository> proxyListRepositoryProvider,
                                       ISingularAsyncOperationFactory singularAsyncOperationFactory,
                                       IProxyListSettingsStorage<TProxyListMemento> settingsStorage,
                                       IPersistenceService persistenceService)
        {
            _persistenceService = persistenceService;
            _proxyListRepository = proxyListRepositoryProvider.Repository;
            _settingsStorage = settingsStorage;
            _saveAsyncOperation = singularAsyncOperationFactory.Create(GetType().Name, SaveProxiesAsync);

            _proxyListRepository.NewProxyListDownloaded += OnNewProxyListDownloaded;
            _saveAsyncOperation.Start();
        }

        private void OnNewProxyListDownloaded()
        {
            _saveAsyncOperation.Start();
        }

        /// <summary>
        /// A token that is already canceled skips the run, leaving storage untouched. The storage
        /// is written before the memento is saved, so the persisted memento contains the new list.
        /// </summary>
        private async Task SaveProxiesAsync(IPublicCancellationToken token)
        {
            if (token.IsCanceled)
            {
                return;
            }

            await SaveProxyList(token);
            await _persistenceService.SaveMementoAsync<TProxyListMemento>();
        }

        private async Task SaveProxyList(IPublicCancellationToken token)
        {
            // With ProxyListRepository, this waits for the startup gates and may return the
            // built-in proxies when the cache is empty, and those built-in proxies are then what
            // gets saved.
            var proxyInfos = await _proxyListRepository.GetProxyList(token);

            _settingsStorage.SetProxies(proxyInfos);
        }

        public void Dispose()
        {
            _proxyListRepository.NewProxyListDownloaded -= OnNewProxyListDownloaded;
            _saveAsyncOperation.Dispose();
        }
    }
}
