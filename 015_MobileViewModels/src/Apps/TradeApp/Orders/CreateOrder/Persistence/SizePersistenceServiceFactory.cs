/*
 * A singleton that builds a size persistence service for a given size and symbol context. It
 * passes along the shared default size service and the factory used to create each service's own
 * size kind source.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    /// <summary>
    /// One shared instance for the factory interface. All per-form state lives in the services it
    /// creates.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ISizePersistenceServiceFactory))]
    public class SizePersistenceServiceFactory : ISizePersistenceServiceFactory
    {
        private readonly ISymbolDefaultSizeService _defaultSizeService;
        private readonly Func<ISymbolContext, IUISizeKindValueSource> _sizeKindValueSourceFactory;

        public SizePersistenceServiceFactory(ISymbolDefaultSizeService defaultSizeService,
            Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory)
        {
            _defaultSizeService = defaultSizeService;
            _sizeKindValueSourceFactory = sizeKindValueSourceFactory;
        }

        /// <summary>
        /// Each call returns a new service. That service subscribes to the given size context at
        /// once, so the caller must dispose it to detach it.
        /// </summary>
        public ISizePersistenceService Create(ISizeContext sizeContext, ISymbolContext symbolContext)
        {
            return new SizePersistenceService(sizeContext, symbolContext, _defaultSizeService, _sizeKindValueSourceFactory);
        }
    }
}
