/*
 * Turns server light-symbol messages, or full symbols, into light symbols. The async overload
 * looks up the category, then the base and quote assets one after the other, and gives up with
 * null unless both assets were found. Readiness is kept equal to both repositories being ready,
 * recomputed whenever either changes, on the main thread kind passed to the base.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// Light symbols with their category and assets: ready while the asset and category repositories both are.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILightSymbolTranslator))]
public sealed class LightSymbolTranslator : ReadyStatusProviderBase, ILightSymbolTranslator
{
    private readonly IAssetRepository _assetRepository;
    private readonly ISymbolCategoryRepository _symbolCategoryRepository;

    public LightSymbolTranslator(IAssetRepository assetRepository, ISymbolCategoryRepository symbolCategoryRepository) : base(ThreadKind.Main)
    {
        _assetRepository = assetRepository;
        _symbolCategoryRepository = symbolCategoryRepository;
        // Subscribing before the first UpdateIsReady means no change between them is missed; the
        // call sets the starting state.
        _assetRepository.IsReadyChanged += UpdateIsReady;
        _symbolCategoryRepository.IsReadyChanged += UpdateIsReady;
        UpdateIsReady();
    }

    /// <summary>
    /// Null when an asset cannot be had (the lookup failed or was cancelled).
    /// </summary>
    public async Task<ILightSymbol> Translate(ProtoLightSymbol protoLightSymbol, IPublicCancellationToken cancellationToken)
    {
        // Category lookup is synchronous and falls back to a default; the symbol's name and id are
        // passed along with the category id.
        var category = _symbolCategoryRepository.GetCategoryByIdOrDefault(protoLightSymbol.SymbolCategoryId, protoLightSymbol.SymbolName,
            protoLightSymbol.SymbolId);
        var baseAsset = await _assetRepository.GetAssetByIdAsync(protoLightSymbol.BaseAssetId, cancellationToken.SystemThreadingToken).HandleCancellation();
        // The quote asset is requested only after the base asset's lookup finishes.
        var quoteAsset = await _assetRepository.GetAssetByIdAsync(protoLightSymbol.QuoteAssetId, cancellationToken.SystemThreadingToken).HandleCancellation();
        // A null result or an unsucceeded one both fail this test.
        if (baseAsset?.Succeed != true || quoteAsset?.Succeed != true)
        {
            return null;
        }

        // ShouldSerializeUnifiedId tells whether the message carries a unified id; without one the
        // light symbol gets null.
        return new LightSymbol(protoLightSymbol.SymbolId, protoLightSymbol.SymbolName, protoLightSymbol.Description, protoLightSymbol.Enabled,
            protoLightSymbol.IsInPopularMarkets, (decimal)protoLightSymbol.SortingNumber, protoLightSymbol.Tags, category,
            protoLightSymbol.ShouldSerializeUnifiedId() ? protoLightSymbol.UnifiedId : null, baseAsset.Asset, quoteAsset.Asset);
    }

    /// <summary>
    /// Copies an existing symbol synchronously without using the repositories, so it does not
    /// depend on readiness.
    /// </summary>
    public ILightSymbol Translate(ISymbol symbol)
    {
        return new LightSymbol(symbol.Id, symbol.Name, symbol.Description, symbol.IsEnabled, symbol.IsInPopularMarkets, symbol.SortingNumber,
            symbol.Tags, symbol.Category, symbol.PersistenceId.UnifiedId, symbol.BaseAsset, symbol.QuoteAsset);
    }

    private void UpdateIsReady()
    {
        IsReady = _assetRepository.IsReady && _symbolCategoryRepository.IsReady;
    }
}
