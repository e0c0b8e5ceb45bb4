/*
 * Turns one proto symbol into a full symbol model as a transient promise. It waits until both the
 * asset and symbol category repositories are ready, then requests the base and quote assets
 * together and resolves the category. When both assets arrive it translates the symbol and
 * completes with it. It fails when the server connection is or becomes not ready, when the
 * combined asset request fails, or when the build disables crypto in watchlists and either asset
 * is crypto. The constructor makes the subscriptions and Cleanup removes them.
 */
using System.Linq;
using System.Threading;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Infrastructure.Server.Symbols;
using IBuildConfiguration = Mobile.Domain.Application.Configuration.IBuildConfiguration;

namespace Mobile.Infrastructure.Server.Symbol.Promises;

[Export(InstanceKind.Transient, typeof(ITranslateSymbolModelPromise))]
public class TranslateSymbolPromise : Promise<SymbolModelPromiseResult>, ITranslateSymbolModelPromise
{
    private readonly IAssetRepository _assetRepository;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ProtoSymbol _protoSymbol;
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    private readonly ISymbolCategoryRepository _symbolCategoryRepository;
    private readonly ISymbolTranslator _symbolTranslator;

    public TranslateSymbolPromise(ProtoSymbol protoSymbol, CancellationToken cancellationToken,
        IAssetRepository assetRepository, ISymbolCategoryRepository symbolCategoryRepository,
        ISymbolTranslator symbolTranslator, IServerConnectionStatusProvider serverConnectionStatusProvider,
        IBuildConfiguration buildConfiguration) : base(cancellationToken)
    {
        _protoSymbol = protoSymbol;
        _assetRepository = assetRepository;
        _symbolCategoryRepository = symbolCategoryRepository;
        _symbolTranslator = symbolTranslator;
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _buildConfiguration = buildConfiguration;

        // With an already cancelled token the constructor returns before subscribing or attempting
        // a translation.
        if (IsCancelled)
        {
            return;
        }

        // Either repository may become ready later; every change retries TryToTranslate, which
        // does nothing until both report ready.
        _assetRepository.IsReadyChanged += TryToTranslate;
        _symbolCategoryRepository.IsReadyChanged += TryToTranslate;
        _serverConnectionStatusProvider.NotReady += RaiseFailedIfNotCompleted;

        // The immediate attempt covers repositories that are already ready.
        TryToTranslate();

        // A connection that is already down fails the promise at once; the guard in
        // RaiseFailedIfNotCompleted keeps this from replacing a result if TryToTranslate already
        // completed it.
        if (!_serverConnectionStatusProvider.IsReady)
        {
            RaiseFailedIfNotCompleted();
        }
    }

    protected override void Cleanup()
    {
        _assetRepository.IsReadyChanged -= TryToTranslate;
        _symbolCategoryRepository.IsReadyChanged -= TryToTranslate;
        _serverConnectionStatusProvider.NotReady -= RaiseFailedIfNotCompleted;

        base.Cleanup();
    }

    private void TryToTranslate()
    {
        // Also stops when cancellation was requested after construction, so no asset requests are
        // issued for a cancelled promise.
        if (!_assetRepository.IsReady || !_symbolCategoryRepository.IsReady || CancellationToken.IsCancellationRequested)
        {
            return;
        }

        long baseAssetId = _protoSymbol.BaseAssetId;
        long quoteAssetId = _protoSymbol.QuoteAssetId;

        IPromise<AssetPromiseResult> baseAssetPromise = _assetRepository.GetAssetByIdAsync(baseAssetId,
            CancellationToken);

        IPromise<AssetPromiseResult> quoteAssetPromise = _assetRepository.GetAssetByIdAsync(quoteAssetId,
            CancellationToken);

        // Both lookups are combined so the success handler runs with both results at hand, while
        // the failure handler turns a combined failure into a failed result.
        MultiPromise<AssetPromiseResult> assetPromises = new(new[]
        {
            baseAssetPromise, quoteAssetPromise
        }, CancellationToken);

        // The category is resolved before the assets arrive, passing the name and symbol id along
        // with the category id.
        ISymbolCategory symbolCategory = _symbolCategoryRepository.GetCategoryByIdOrDefault(
            _protoSymbol.SymbolCategoryId, _protoSymbol.Name, _protoSymbol.SymbolId);

        assetPromises.OnFailure(_ => RaiseFailedIfNotCompleted()).OnSuccess(r =>
        {
            // Assets are matched by AssetId rather than by position; when base and quote ids are
            // equal, both lookups return the same asset.
            IAsset[] assets = r.Results.Select(assetPromiseResult => assetPromiseResult.Asset.NotNull()).ToArray();

            var baseAsset = assets
                .First(a => a.AssetId == baseAssetId);

            var quoteAsset = assets
                .First(a => a.AssetId == quoteAssetId);

            OnAssetsObtained(_protoSymbol, baseAsset, quoteAsset, symbolCategory);
        });
    }

    private void OnAssetsObtained(ProtoSymbol protoSymbol, IAsset baseAsset, IAsset quoteAsset,
        ISymbolCategory symbolCategory)
    {
        IAssetClass assetClass = symbolCategory.AssetClass;

        ISymbol symbol =
            _symbolTranslator.Translate(protoSymbol, assetClass, symbolCategory, baseAsset, quoteAsset);

        // With crypto in watchlists disabled, a symbol that has crypto on either side completes as
        // failed even though translation succeeded.
        if (_buildConfiguration.IsCryptoInWatchlistDisabled)
        {
            if (symbol.BaseAsset.AssetType == AssetType.Crypto || symbol.QuoteAsset.AssetType == AssetType.Crypto)
            {
                RaiseCompleted(SymbolModelPromiseResult.Failed);
                return;
            }
        }

        RaiseCompleted(new SymbolModelPromiseResult(symbol));
    }

    /// <summary>
    /// Only the first outcome counts, so a later connection drop or asset failure cannot overwrite
    /// a completed result.
    /// </summary>
    private void RaiseFailedIfNotCompleted()
    {
        if (!IsCompleted)
        {
            RaiseCompleted(SymbolModelPromiseResult.Failed);
        }
    }
}
