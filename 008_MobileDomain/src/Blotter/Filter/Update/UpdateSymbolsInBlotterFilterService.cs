/*
 * Refreshes the blotter filter's symbol-related values from the watchlist symbols.
 * UpdateSymbolsAsync starts the alias load and the symbol fetch, then waits until the filter
 * repository, the partial-update service and the alias repository are ready. It keeps only aliases
 * found both on the symbols and in the alias repository, gathers distinct asset names, and sends
 * one partial update whose result it returns.
 */
namespace Mobile.Domain.Blotter.Filter.Update;

using Symbols;
using Symbols.Aliases;
using Extensions;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Watchlist;
using Application.Ready;
using StrongInject;

[Export(typeof(IUpdateSymbolsInBlotterFilterService))]
public class UpdateSymbolsInBlotterFilterService(IBlotterFilterRepository filterRepository,
    IBlotterFilterPartialUpdateService blotterFilterPartialUpdateService,
    IAllWatchlistSymbolRepository allWatchlistSymbolRepository,
    ILazySymbolAliasesRepository lazySymbolAliasesRepository) : IUpdateSymbolsInBlotterFilterService
{
    private readonly IAllWatchlistSymbolRepository _allWatchlistSymbolRepository = allWatchlistSymbolRepository;
    private readonly IBlotterFilterPartialUpdateService _blotterFilterPartialUpdateService = blotterFilterPartialUpdateService;
    private readonly IBlotterFilterRepository _filterRepository = filterRepository;
    private readonly ILazySymbolAliasesRepository _lazySymbolAliasesRepository = lazySymbolAliasesRepository;

    public async Task<bool> UpdateSymbolsAsync(IPublicCancellationToken cancellationToken)
    {
        // Starts the alias load without awaiting it. Completion is observed through ReadyAsync in
        // the WhenAll below, before Items is read.
        _lazySymbolAliasesRepository.LoadSymbolAliasesIfNeeded();
        // Started before the wait so the fetch runs alongside the readiness checks.
        var tryGetSymbolsTask = _allWatchlistSymbolRepository.TryGetSymbolsAsync(cancellationToken);

        await Task.WhenAll(
            tryGetSymbolsTask,
            _filterRepository.ReadyAsync(cancellationToken),
            _blotterFilterPartialUpdateService.ReadyAsync(cancellationToken),
            _lazySymbolAliasesRepository.ReadyAsync(cancellationToken));

        // The task already finished inside WhenAll, so this await only unwraps the symbols.
        var symbols = await tryGetSymbolsTask;

        // Intersect also drops duplicates. For example, symbol aliases A, B, B and repository
        // aliases B, C give just B.
        string[] tradingCentralAliasValues = SelectNonEmptyValues(symbols, s => s.TradingCentralAlias)
            .Intersect(SelectNonEmptyValues(_lazySymbolAliasesRepository.Items, s => s.TradingCentralAlias))
            .ToArray();

        string[] autochartistAliasValues = SelectNonEmptyValues(symbols, s => s.AutochartistAlias)
            .Intersect(SelectNonEmptyValues(_lazySymbolAliasesRepository.Items, s => s.AutochartistAlias))
            .ToArray();

        var assetNames = SelectAssetNames(symbols);

        // Only the two alias arrays and the asset names are filled, and every other slot is passed
        // as null.
        var request = new PartialUpdateFilterRequest(
            null, null, null, tradingCentralAliasValues, autochartistAliasValues,
            null, assetNames);

        return await _blotterFilterPartialUpdateService.UpdateFilterAsync(request, cancellationToken);
    }

    private static string[] SelectAssetNames(IReadOnlyCollection<ISymbol> symbols)
    {
        // Base names come first, then quote names. For pairs X/Y and X/Z, the result after
        // Distinct is X, Y, Z.
        return symbols.Select(s => s.BaseAsset.Name)
            .Concat(symbols.Select(s => s.QuoteAsset.Name))
            .Where(name => name.HasChars())
            .Distinct()
            .ToArray();
    }

    private static IEnumerable<string> SelectNonEmptyValues<T>(IEnumerable<T> symbols, Func<T, string> aliasGetter)
    {
        // Returns a lazy sequence that is enumerated only when the caller runs Intersect and
        // ToArray.
        return symbols.Select(aliasGetter)
            .Where(a => a.HasChars());
    }
}
