/*
 * Chooses the symbol a new context opens on and hands it to the subclass's CreateForSymbol. A
 * requested name is resolved through the symbol repository once that repository reports ready. An
 * empty name or a failed lookup falls back to a chain of sources tried in order: the current
 * watchlist's items by lowest sort order, the current watchlist's names, cloud watchlists plus
 * popular symbols, and finally any enabled symbol. Archived symbols are passed over wherever names
 * are resolved. When every source comes back empty, the call waits until its token is canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Watchlist;
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;

namespace Mobile.Domain.Context;

public abstract class SymbolContextFactoryBase
{
    static readonly ILogger _logger = LoggerFactory.GetClassLogger("SymbolContextFactoryBase");

    private readonly IAllSymbolRepository _allSymbolRepository;
    private readonly ICloudWatchlistRepository _cloudWatchlistRepository;
    private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
    private readonly ICurrentWatchlistSymbolRepository _currentWatchlistSymbolRepository;
    private readonly ILazyPopularLightSymbolRepository _lazyPopularLightSymbolRepository;
    private readonly ISymbolRepository _symbolRepository;

    #region ctor

    protected SymbolContextFactoryBase(
        ICurrentWatchlistSymbolRepository currentWatchlistSymbolRepository,
        ICurrentWatchlistRepository currentWatchlistRepository,
        ISymbolRepository symbolRepository,
        ICloudWatchlistRepository cloudWatchlistRepository,
        ILazyPopularLightSymbolRepository lazyPopularLightSymbolRepository,
        IAllSymbolRepository allSymbolRepository)
    {
        _currentWatchlistSymbolRepository = currentWatchlistSymbolRepository;
        _currentWatchlistRepository = currentWatchlistRepository;
        _symbolRepository = symbolRepository;
        _cloudWatchlistRepository = cloudWatchlistRepository;
        _lazyPopularLightSymbolRepository = lazyPopularLightSymbolRepository;
        _allSymbolRepository = allSymbolRepository;
    }

    #endregion

    /// <summary>
    /// Resolves the symbol, then builds the context through the subclass. A null or empty name
    /// skips the lookup and goes straight to the fallback chain.
    /// </summary>
    public async Task<ISymbolContext> CreateForSomeSymbolAsync(
        string desiredSymbolName,
        IPublicCancellationToken publicCancellationToken)
    {
        _logger.Info($@"{nameof(CreateForSomeSymbolAsync)} {nameof(desiredSymbolName)}: {desiredSymbolName}");
        if (string.IsNullOrEmpty(desiredSymbolName))
        {
            var initialSymbolModel = await CalculateInitialSymbolModelAsync(publicCancellationToken);
            return CreateForSymbol(initialSymbolModel);
        }

        var symbolModel = await GetSymbolAsync(desiredSymbolName, publicCancellationToken);
        return CreateForSymbol(symbolModel);
    }

    /// <summary>
    /// Subclasses decide what kind of context wraps the chosen symbol.
    /// </summary>
    public abstract ISymbolContext CreateForSymbol(ISymbol symbolModel);

    /// <summary>
    /// A failed name lookup is not an error here; it falls through to the same fallback chain used
    /// for an empty name.
    /// </summary>
    private async Task<ISymbol> GetSymbolAsync(
        string symbolName,
        IPublicCancellationToken cancellationToken)
    {
        _logger.Info($@"{nameof(CreateForSomeSymbolAsync)} {nameof(symbolName)}: {symbolName}");
        var getSymbolByNameResult = await TryGetSymbolByNameAsync(symbolName, cancellationToken);

        _logger.Info($@"{nameof(CreateForSomeSymbolAsync)} {nameof(getSymbolByNameResult)} Succeed: {getSymbolByNameResult.Succeed}");
        if (getSymbolByNameResult.Succeed)
        {
            return getSymbolByNameResult.SymbolModel;
        }

        var initialSymbolModel = await CalculateInitialSymbolModelAsync(cancellationToken);
        return initialSymbolModel;
    }

    private async Task<GetSymbolModelPromiseResult> TryGetSymbolByNameAsync(
        string symbolName,
        IPublicCancellationToken cancellationToken)
    {
        // The repository must report ready before a lookup by name is made.
        await _symbolRepository.ReadyAsync(cancellationToken);
        var promise = _symbolRepository.GetSymbolModelByName(symbolName, cancellationToken);
        var result = await promise;
        return result;
    }

    /// <summary>
    /// Tries each source in turn and returns the first non-null symbol, so an earlier source always
    /// wins over a later one.
    /// </summary>
    private async Task<ISymbol> CalculateInitialSymbolModelAsync(IPublicCancellationToken cancellationToken)
    {
        _logger.Info("CalculateInitialSymbolModelAsync started");

        var symbol = TryGetFirstSymbolFromCurrentWatchlistSymbolRepositoryAsync();
        if (symbol != null)
        {
            return symbol;
        }

        symbol = await TryGetFirstSymbolFromCurrentWatchlistRepositoryAsync(cancellationToken);

        if (symbol != null)
        {
            return symbol;
        }

        symbol = await TryGetFirstExistingSymbolFromWatchlistsOrPopularMarketsAsync(cancellationToken);

        if (symbol != null)
        {
            return symbol;
        }

        _logger.Info(@"GetAnyEnabledSymbolAsync started");
        symbol = await _allSymbolRepository.GetAnyEnabledSymbolAsync(cancellationToken);

        if (symbol != null)
        {
            return symbol;
        }

        // if no symbol retrieved
        _logger.Error(@"Infinite loader because there are no symbols at all.");

        // Task.Delay with an infinite timeout completes only when the token is canceled, which
        // throws. With no symbols at all, the caller keeps waiting until it cancels.
        await Task.Delay(Timeout.Infinite, cancellationToken.SystemThreadingToken);

        throw new NotSupportedException("Symbol not found.");
    }

    /// <summary>
    /// Reads the repository's current items without awaiting anything. The item with the smallest
    /// SortOrder is taken, and a null result means there is none. A symbol model that cannot be
    /// produced also yields null, so the next source is tried.
    /// </summary>
    private ISymbol? TryGetFirstSymbolFromCurrentWatchlistSymbolRepositoryAsync()
    {
        _logger.Info(nameof(TryGetFirstSymbolFromCurrentWatchlistSymbolRepositoryAsync));

        var watchlistSymbolWrapper =
            _currentWatchlistSymbolRepository.Items
                .MinBy(symbol => symbol.WatchlistSymbolItem.SortOrder);
        _logger.Info($@"{nameof(TryGetFirstSymbolFromCurrentWatchlistSymbolRepositoryAsync)} {nameof(watchlistSymbolWrapper)} is null: {watchlistSymbolWrapper == null}");

        if (watchlistSymbolWrapper == null)
        {
            return null;
        }
        var symbolModel = watchlistSymbolWrapper.WatchlistSymbolItem.TryGetSymbolModel();
        return symbolModel;
    }

    private async Task<ISymbol?> TryGetFirstSymbolFromCurrentWatchlistRepositoryAsync(
        IPublicCancellationToken cancellationToken)
    {
        _logger.Info(nameof(TryGetFirstSymbolFromCurrentWatchlistRepositoryAsync));

        var currentWatchlistSymbols = _currentWatchlistRepository.Current.Symbols;
        // An empty watchlist returns before waiting on the symbol repository.
        if (currentWatchlistSymbols.Length == 0)
        {
            return null;
        }
        _logger.Info($@"{nameof(TryGetFirstSymbolFromCurrentWatchlistRepositoryAsync)} {nameof(currentWatchlistSymbols)} is not null");

        await _symbolRepository.ReadyAsync(cancellationToken);

        // Archived symbols are passed over. A name that fails to resolve is skipped, and later
        // names in the watchlist are still tried.
        foreach (var symbolName in currentWatchlistSymbols)
        {
            var getSymbolModelPromiseResult = await _symbolRepository.GetSymbolModelByName(symbolName, cancellationToken);
            var symbol = getSymbolModelPromiseResult.Succeed ? getSymbolModelPromiseResult.SymbolModel : null;
            if (symbol == null)
            {
                continue;
            }

            if (!symbol.IsArchived)
                return symbol;
        }

        return null;
    }

    /// <summary>
    /// Walks cloud watchlist names first, then popular names, and returns the first one that
    /// resolves to a non-archived symbol.
    /// </summary>
    private async Task<ISymbol?> TryGetFirstExistingSymbolFromWatchlistsOrPopularMarketsAsync(
        IPublicCancellationToken cancellationToken)
    {
        _logger.Info(nameof(TryGetFirstExistingSymbolFromWatchlistsOrPopularMarketsAsync));

        var symbolNames = await GetSymbolNamesAsync(cancellationToken);

        foreach (var symbolName in symbolNames)
        {
            // Readiness is awaited on every pass, before each lookup.
            await _symbolRepository.ReadyAsync(cancellationToken);

            var getSymbolModelPromiseResult = await _symbolRepository.GetSymbolModelByName(symbolName, cancellationToken);

            // The null-conditional check also treats a null result as a failure.
            if (getSymbolModelPromiseResult?.Succeed == true)
            {
                var symbol = getSymbolModelPromiseResult.SymbolModel;
                if (symbol != null && !symbol.IsArchived)
                    return getSymbolModelPromiseResult.SymbolModel;
            }
        }

        _logger.Info("TryGetFirstExistingSymbolFromWatchlistsOrPopularMarketsAsync empty");
        return null;
    }

    /// <summary>
    /// Collects names from every cloud watchlist and from the enabled popular symbols.
    /// </summary>
    private async Task<IEnumerable<string>> GetSymbolNamesAsync(
        IPublicCancellationToken cancellationToken)
    {
        var hubCloudSymbolNames = _cloudWatchlistRepository.Watchlists
            .SelectMany(watchlistModel => watchlistModel.Symbols)
            .ToArray();
        // Loading is requested before waiting for readiness, and EnabledSymbols is read only after
        // ReadyAsync completes.
        _lazyPopularLightSymbolRepository.LoadPopularSymbolsIfNeeded();
        await _lazyPopularLightSymbolRepository.ReadyAsync(cancellationToken);

        var popularSymbolNames = _lazyPopularLightSymbolRepository.EnabledSymbols
            .Select(s => s.Name)
            .ToArray();

        // Union keeps the first occurrence of each name and drops repeats: cloud names A, B with
        // popular names B, C give A, B, C. It is evaluated lazily as the caller enumerates it.
        var symbolNames = hubCloudSymbolNames.Union(popularSymbolNames);
        return symbolNames;
    }
}
