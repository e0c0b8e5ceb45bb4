/*
 * Builds the property providers for one symbol context by calling each factory delegate from the
 * injected configuration in order.
 */
namespace Mobile.ViewModels.Symbols.Info.Providers.Factories
{
    using Mobile.Domain.Context;
    using Core.Container;
    using System.Collections.Generic;
    using System.Linq;

    [Export(InstanceKind.Transient, typeof(ISymbolInfoProvidersFactory))]
    public class SymbolInfoProvidersFactory : ISymbolInfoProvidersFactory
    {
        private readonly ISymbolInfoProvidersFactoryConfiguration _configuration;

        public SymbolInfoProvidersFactory(ISymbolInfoProvidersFactoryConfiguration configuration)
        {
            _configuration = configuration;
        }
    
        /// <summary>
        /// ToArray runs every factory once per call, so enumerating the result repeatedly does not
        /// create new providers.
        /// </summary>
        public IEnumerable<ISymbolPropertiesProvider> Create(ISymbolContext symbolContext)
            => _configuration.AllFactories.Select(factory => factory(symbolContext)).ToArray();
    }
}
