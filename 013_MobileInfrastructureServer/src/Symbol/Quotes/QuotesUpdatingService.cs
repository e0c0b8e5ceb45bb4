using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

/// <summary>
/// Applies the spot quotes the trading server sends to the quotes of their symbols: the symbol the
/// symbol repository holds, and the cached watchlist quotes of the same id when there are any.
/// BeforeQuotesChanged comes before the quotes change, AfterQuotesChanged after, with what changed.
/// A quote for a symbol that is neither loaded nor cached is dropped. Nothing is applied before the
/// first EnsureInitialized.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IQuotesUpdatingService))]
public sealed class QuotesUpdatingService : IQuotesUpdatingService, IDisposable
{
    private readonly ISpotQuoteReceiveClient _spotQuoteReceiveClient;
    private readonly Lazy<ISymbolRepository> _symbolRepository;
    private readonly ICachedQuotesStorage _cachedQuotesStorage;
    private readonly ISymbolQuotesUpdater _symbolQuotesUpdater;
    private bool _isInitialized;

    public QuotesUpdatingService(
        ISpotQuoteReceiveClient spotQuoteReceiveClient,
        Lazy<ISymbolRepository> symbolRepository,
        ICachedQuotesStorage cachedQuotesStorage,
        ISymbolQuotesUpdater symbolQuotesUpdater)
    {
        _spotQuoteReceiveClient = spotQuoteReceiveClient;
        _symbolRepository = symbolRepository;
        _cachedQuotesStorage = cachedQuotesStorage;
        _symbolQuotesUpdater = symbolQuotesUpdater;
    }

    public event Action<ISpotQuote> BeforeQuotesChanged;

    public event Action<AfterQuotesChangedEventArgs> AfterQuotesChanged;

    public void EnsureInitialized()
    {
        if (_isInitialized)
        {
            return;
        }

        _isInitialized = true;
        _spotQuoteReceiveClient.QuoteReceived += OnQuoteReceived;
    }

    private void OnQuoteReceived(ISpotQuote spotQuote)
    {
        // The repository answers at once for a symbol it holds. While it is still loading, the
        // lookups complete in the order they were made, so quotes are applied in arrival order.
        _symbolRepository.Value
            .GetSymbolModelById(spotQuote.SymbolId, PublicCancellationToken.None)
            .OnCompleted(result => Apply(spotQuote, result.Succeed ? result.SymbolModel : null));
    }

    private void Apply(ISpotQuote spotQuote, ISymbol symbol)
    {
        _cachedQuotesStorage.TryGetCachedQuotes(spotQuote.SymbolId, out var cachedQuotes);
        if (symbol == null && cachedQuotes == null)
        {
            return;
        }

        BeforeQuotesChanged.Raise(spotQuote);

        IQuoteChangedFlags flags = null;
        if (symbol != null)
        {
            flags = _symbolQuotesUpdater.UpdateQuote(symbol, spotQuote);
        }

        if (cachedQuotes != null && !ReferenceEquals(cachedQuotes, symbol))
        {
            var cachedFlags = _symbolQuotesUpdater.UpdateQuote(cachedQuotes, spotQuote);
            flags ??= cachedFlags;
        }

        AfterQuotesChanged.Raise(new AfterQuotesChangedEventArgs(spotQuote.SymbolId, flags));
    }

    public void Dispose()
    {
        if (_isInitialized)
        {
            _spotQuoteReceiveClient.QuoteReceived -= OnQuoteReceived;
        }
    }
}
