/*
 * Collects the six per-symbol properties-provider factories supplied through the constructor and
 * exposes them as one sequence of factories typed to the common ISymbolPropertiesProvider
 * interface. A consumer enumerates AllFactories and calls each factory with an ISymbolContext to
 * get one provider per category. The order of that sequence is set only by the getter's yield
 * statements, not by the constructor's parameter order.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Symbols.Info.Providers.Base;
using Mobile.ViewModels.Symbols.Info.Providers.Fix;
using Mobile.ViewModels.Symbols.Info.Providers.Positions;
using Mobile.ViewModels.Symbols.Info.Providers.Size;
using Mobile.ViewModels.Symbols.Info.Providers.Swap;

namespace Mobile.ViewModels.Symbols.Info.Providers.Factories
{
    public interface ISymbolInfoProvidersFactoryConfiguration
    {
        IEnumerable<Func<ISymbolContext, ISymbolPropertiesProvider>> AllFactories { get; }
    }

    [Export(InstanceKind.Global, typeof(ISymbolInfoProvidersFactoryConfiguration))]
    public class SymbolInfoProvidersFactoryConfiguration : ISymbolInfoProvidersFactoryConfiguration
    {
        /// <summary>
        /// Each field holds a factory that takes the symbol context and returns a provider of a
        /// more specific interface; the constructor stores them as given, without null checks.
        /// </summary>
        private readonly Func<ISymbolContext, IBasePropertiesProvider> _basePropertiesProviderFactory;
        private readonly Func<ISymbolContext, IPositionsPropertiesProvider> _positionsPropertiesProviderFactory;
        private readonly Func<ISymbolContext, IStopLossLanmeTorPropertiesProvider> _stopLossLanmeTorPropertiesProvider;
        private readonly Func<ISymbolContext, ISwapPropertiesProvider> _swapPropertiesProviderFactory;
        private readonly Func<ISymbolContext, ISymbolFixPropertiesProvider> _symbolFixPropertiesProviderFactory;
        private readonly Func<ISymbolContext, ISymbolSizePropertiesProvider> _symbolSizePropertiesProviderFactory;

        public SymbolInfoProvidersFactoryConfiguration(
            Func<ISymbolContext, IBasePropertiesProvider> basePropertiesProviderFactory,
            Func<ISymbolContext, ISymbolSizePropertiesProvider> symbolSizePropertiesProviderFactory,
            Func<ISymbolContext, ISwapPropertiesProvider> swapPropertiesProviderFactory,
            Func<ISymbolContext, IPositionsPropertiesProvider> positionsPropertiesProviderFactory,
            Func<ISymbolContext, ISymbolFixPropertiesProvider> symbolFixPropertiesProviderFactory,
            Func<ISymbolContext, IStopLossLanmeTorPropertiesProvider> stopLossLanmeTorPropertiesProvider)
        {
            _basePropertiesProviderFactory = basePropertiesProviderFactory;
            _symbolSizePropertiesProviderFactory = symbolSizePropertiesProviderFactory;
            _swapPropertiesProviderFactory = swapPropertiesProviderFactory;
            _positionsPropertiesProviderFactory = positionsPropertiesProviderFactory;
            _symbolFixPropertiesProviderFactory = symbolFixPropertiesProviderFactory;
            _stopLossLanmeTorPropertiesProvider = stopLossLanmeTorPropertiesProvider;
        }

        /// <summary>
        /// This is a lazy iterator, so each enumeration starts over and yields the current six
        /// fields in a fixed order: base, size, StopLossLanmeTor, swap, positions, fix. That order
        /// differs from the constructor order. Yielding, for example, a Func&lt;ISymbolContext,
        /// IBasePropertiesProvider&gt; as a Func&lt;ISymbolContext, ISymbolPropertiesProvider&gt;
        /// relies on Func being covariant in its result, so each specific provider interface must
        /// convert to ISymbolPropertiesProvider. A null factory would be yielded as a null element.
        /// </summary>
        public IEnumerable<Func<ISymbolContext, ISymbolPropertiesProvider>> AllFactories
        {
            get
            {
                yield return _basePropertiesProviderFactory;
                yield return _symbolSizePropertiesProviderFactory;
                yield return _stopLossLanmeTorPropertiesProvider;
                yield return _swapPropertiesProviderFactory;
                yield return _positionsPropertiesProviderFactory;
                yield return _symbolFixPropertiesProviderFactory;
            }
        }
    }
}
