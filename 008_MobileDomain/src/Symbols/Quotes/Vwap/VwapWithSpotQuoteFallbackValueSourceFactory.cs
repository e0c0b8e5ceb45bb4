/*
 * Creates quote value sources for a symbol, a size and a market depth side. Both methods build the
 * same source type and differ only in which subscription manager and repository their delegates
 * reach: the live pair or the cached pair. Each dependency is passed as a delegate, so nothing is
 * subscribed, read or created here; that happens only when the source invokes them. The Lazy
 * wrappers are first read inside those delegates, so the managers and repositories are resolved
 * only at that point.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.MarketDepth.Cached;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap;

/// <summary>
/// The live variant reads the market depth as the server sends it; the cached one reads the copy
/// that moves with the spot quote between refreshes. Each source is the caller's to dispose.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IVwapWithSpotQuoteFallbackValueSourceFactory))]
public sealed class VwapWithSpotQuoteFallbackValueSourceFactory : IVwapWithSpotQuoteFallbackValueSourceFactory
{
    private readonly IConvertSizeToVolumeValueSourceFactory _convertSizeToVolumeValueSourceFactory;
    /// <summary>
    /// Lazy, like the other three market depth dependencies, so resolving them is put off until a
    /// delegate runs rather than happening when this singleton is built.
    /// </summary>
    private readonly Lazy<IMarketDepthCachedRepository> _marketDepthCachedRepository;
    private readonly Lazy<IMarketDepthCachedSubscriptionManager> _marketDepthCachedSubscriptionManager;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly Lazy<IMarketDepthRepository> _marketDepthRepository;
    private readonly Lazy<IMarketDepthSubscriptionManager> _marketDepthSubscriptionManager;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    private readonly IVwapCalculationService _vwapCalculationService;

    public VwapWithSpotQuoteFallbackValueSourceFactory(
        IConvertSizeToVolumeValueSourceFactory convertSizeToVolumeValueSourceFactory,
        IVwapCalculationService vwapCalculationService,
        Lazy<IMarketDepthSubscriptionManager> marketDepthSubscriptionManager,
        Lazy<IMarketDepthRepository> marketDepthRepository,
        Lazy<IMarketDepthCachedSubscriptionManager> marketDepthCachedSubscriptionManager,
        Lazy<IMarketDepthCachedRepository> marketDepthCachedRepository,
        IMainThreadDispatcher mainThreadDispatcher,
        IUIThreadDispatcher uiThreadDispatcher)
    {
        _convertSizeToVolumeValueSourceFactory = convertSizeToVolumeValueSourceFactory;
        _vwapCalculationService = vwapCalculationService;
        _marketDepthSubscriptionManager = marketDepthSubscriptionManager;
        _marketDepthRepository = marketDepthRepository;
        _marketDepthCachedSubscriptionManager = marketDepthCachedSubscriptionManager;
        _marketDepthCachedRepository = marketDepthCachedRepository;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    /// <summary>
    /// Each call returns a fresh source whose delegates capture symbolModel, size and side, so one
    /// factory serves any number of symbols and sizes.
    /// </summary>
    public IValueSourcePerDependency<Quote?> CreateWithLiveSubscription(ISymbol symbolModel, Size size, MarketDepthQuoteType marketDepthQuoteType)
    {
        return new VwapWithSpotQuoteFallbackValueSource(symbolModel, marketDepthQuoteType,
            () => _marketDepthSubscriptionManager.Value.Subscribe(symbolModel),
            () => _marketDepthRepository.Value.GetMarketDepthForSymbol(symbolModel, marketDepthQuoteType),
            () => _convertSizeToVolumeValueSourceFactory.Create(symbolModel, size), _vwapCalculationService,
            _mainThreadDispatcher, _uiThreadDispatcher);
    }

    /// <summary>
    /// Identical to the live variant except for the cached manager and repository; keep the
    /// argument order of both constructor calls in step when changing either one.
    /// </summary>
    public IValueSourcePerDependency<Quote?> CreateWithCachedSubscription(ISymbol symbolModel, Size size, MarketDepthQuoteType marketDepthQuoteType)
    {
        return new VwapWithSpotQuoteFallbackValueSource(symbolModel, marketDepthQuoteType,
            () => _marketDepthCachedSubscriptionManager.Value.Subscribe(symbolModel),
            () => _marketDepthCachedRepository.Value.GetMarketDepthForSymbol(symbolModel, marketDepthQuoteType),
            () => _convertSizeToVolumeValueSourceFactory.Create(symbolModel, size), _vwapCalculationService,
            _mainThreadDispatcher, _uiThreadDispatcher);
    }
}
