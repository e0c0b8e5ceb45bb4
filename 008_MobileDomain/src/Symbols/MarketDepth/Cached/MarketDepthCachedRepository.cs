/*
 * Hands out one shared cached market depth model per symbol and quote side, creating it on first
 * request from the underlying repository's model through the injected factory. Entries are keyed
 * by symbol id and quote type, so two symbol instances with the same id share an entry. The whole
 * cache is dropped whenever the underlying repository reports it has become ready, and later
 * requests build fresh models.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    [Export(InstanceKind.SingleInstancePerContext, typeof(IMarketDepthCachedRepository))]
    public class MarketDepthCachedRepository : IMarketDepthCachedRepository
    {
        private readonly Func<IMarketDepthModel, MarketDepthQuoteType, IMarketDepthCachedModel> _cachedModelsFactory;
        private readonly IMarketDepthRepository _marketDepthRepository;

        private readonly Dictionary<CachedMarketDepthKey, IMarketDepthCachedModel> _cachedModels = new();

        public MarketDepthCachedRepository(
            IMarketDepthRepository marketDepthRepository,
            Func<IMarketDepthModel, MarketDepthQuoteType, IMarketDepthCachedModel> cachedModelsFactory
        ) {
            _marketDepthRepository = marketDepthRepository;
            _cachedModelsFactory   = cachedModelsFactory;

            marketDepthRepository.IsReadyChanged += OnMarketDepthRepositoryIsReadyChanged;
        }

        public IMarketDepthCachedModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType) {
            var key = new CachedMarketDepthKey(symbol.Id, marketDepthQuoteType);

            // The local function is passed as the creator, so the underlying repository is only
            // asked for a model when a new entry is built.
            return _cachedModels.GetOrCreateItem(key, CreateCachedMarketDepthModel);

            IMarketDepthCachedModel CreateCachedMarketDepthModel() {
                var marketDepthModel = _marketDepthRepository.GetMarketDepthForSymbol(symbol, marketDepthQuoteType);

                return _cachedModelsFactory(marketDepthModel, marketDepthQuoteType);
            }
        }

        private void OnMarketDepthRepositoryIsReadyChanged()
        {
            // Only the change to ready clears; becoming not ready leaves the existing entries in
            // place.
            if (_marketDepthRepository.IsReady)
            {
                _cachedModels.Clear();
            }
        }

        /// <summary>
        /// Value key with equality and hash over both fields, so Bid and Ask depth for the same
        /// symbol are separate entries.
        /// </summary>
        private readonly struct CachedMarketDepthKey : IEquatable<CachedMarketDepthKey>
        {
            public long SymbolId { get; }

            public MarketDepthQuoteType MarketDepthQuoteType { get; }

            public CachedMarketDepthKey(long symbolId, MarketDepthQuoteType marketDepthQuoteType)
            {
                SymbolId = symbolId;
                MarketDepthQuoteType = marketDepthQuoteType;
            }

            public bool Equals(CachedMarketDepthKey other)
                => SymbolId == other.SymbolId && MarketDepthQuoteType == other.MarketDepthQuoteType;

            public override bool Equals(object? obj) => obj is CachedMarketDepthKey other && Equals(other);

            public override int GetHashCode() => HashCode.Combine(SymbolId, MarketDepthQuoteType);
        }
    }
}
