/*
 * Hands out proxies over one shared service per entity key, and disposes that service when the
 * last proxy for its key is disposed. Create gets or builds the service from the key map, wraps it
 * in a subclass-made proxy that receives DisposeServiceIfNeeded as its dispose callback, and
 * tracks the proxy. The callback removes the proxy and disposes the service only if no tracked
 * proxy still maps to that key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Threading.Asserts;

namespace Mobile.Infrastructure.Copy;

[Obsolete("Use ReferenceCounter instead. See SymbolStatusOptimizedValueSourceFactory as example")]
public abstract class ServicePerEntityFactory<TEntity, TEntityKey, TService, TServiceProxy>
    where TEntity : class
    where TEntityKey : struct
    where TService : class, IDisposable
    where TServiceProxy : class, TService, IDisposable
{
    private readonly Dictionary<TEntityKey, TService> _entityKeyServiceMap = new();
    private readonly List<TServiceProxy> _proxyInstances = new();

    protected ServicePerEntityFactory()
    {
        ThreadAssert.IsMain();
    }

    protected abstract TService CreateService(TEntity entity);
    protected abstract TEntity GetEntityByProxy(TServiceProxy serviceProxy);
    protected abstract TEntityKey GetEntityKey(TEntity entity);

    protected abstract TServiceProxy CreateServiceProxy(
        TEntity entity,
        TService service,
        Action<TServiceProxy> disposeAction);

    public TService Create(TEntity entity)
    {
        ThreadAssert.IsMain();

        var service = CreateServiceIfNeeded(entity);
        var serviceProxy = CreateServiceProxy(entity, service, DisposeServiceIfNeeded);
        _proxyInstances.Add(serviceProxy);
        return serviceProxy;
    }

    private TService CreateServiceIfNeeded(TEntity entity)
    {
        var entityKey = GetEntityKey(entity);
        if (_entityKeyServiceMap.TryGetValue(entityKey, out var service))
        {
            return service;
        }

        service = CreateService(entity);
        _entityKeyServiceMap.Add(entityKey, service);
        return service;
    }

    private void DisposeServiceIfNeeded(TServiceProxy serviceProxy)
    {
        var entity = GetEntityByProxy(serviceProxy);
        var entityId = GetEntityKey(entity);

        _proxyInstances.Remove(serviceProxy);

        // This is a linear scan that resolves each remaining proxy's entity and compares keys with
        // Equals. Example: two Create calls for key 5 share one service; the first disposal
        // returns here, and the second one disposes the service.
        if (_proxyInstances.Any(p => GetEntityKey(GetEntityByProxy(p)).Equals(entityId)))
        {
            return;
        }

        if (_entityKeyServiceMap.TryGetValue(entityId, out var service))
        {
            _entityKeyServiceMap.Remove(entityId);
            service.Dispose();
        }
    }
}
