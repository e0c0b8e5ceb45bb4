/*
 * Base provider that holds one repository inside a Lazy: the repository is created on the first
 * read of Repository, and every later read returns that same instance.
 */
using System;
using Mobile.Infrastructure.Server.Connections.BestProxy;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public abstract class ProxyListRepositoryProvider<TProxyListRepository> : IProxyListRepositoryProvider<TProxyListRepository>
      where TProxyListRepository : IProxyListRepository
    {
        private readonly Lazy<TProxyListRepository> _newProxyListRepository;
        protected ProxyListRepositoryProvider(Lazy<TProxyListRepository> newProxyListRepository)
        {
            _newProxyListRepository = newProxyListRepository;
        }
        public TProxyListRepository Repository => _newProxyListRepository.Value;
    }
}
