/*
 * Wraps one symbol's quote feed for an algo in three steps. The constructor asks the repository
 * for the symbol, OnSymbolReceived hooks the symbol's quote event and opens a spot subscription,
 * and OnSubscribed marks the subscription ready. Every step checks _isDisposed, so a callback that
 * arrives after Dispose does nothing.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.AlgoModel.SymbolsApi.Big;

/// <summary>
/// Keeps the spot quotes of one symbol coming for an algo. It finds the symbol by name, subscribes
/// to its spots and becomes initialized once the subscription is confirmed; then every change of
/// the bid or ask raises QuotesChanged. A missing quote reads as NaN. Dispose ends the spot
/// subscription.
/// </summary>
public sealed class BigSymbolSubscription : IBigSymbolSubscription
{
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    /// <summary>
    /// Null until the symbol is found; Dispose unsubscribes it.
    /// </summary>
    private ISubscription _spotSubscription;
    private ISymbol _symbol;
    private bool _isDisposed;

    public BigSymbolSubscription(string symbolName,
        ISymbolRepository symbolRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IPrivateCancellationTokenFactory cancellationTokenFactory)
    {
        SymbolName = symbolName;
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        // Cancelled in Dispose so that the pending symbol lookup can be abandoned.
        _cancellationToken = cancellationTokenFactory.Create();

        // Only success is handled here; a failed lookup leaves the subscription uninitialized,
        // with NaN quotes.
        symbolRepository.GetSymbolModelByName(symbolName, _cancellationToken.PublicToken).OnSuccess(OnSymbolReceived);
    }

    public string SymbolName { get; }

    /// <summary>
    /// NaN until the symbol arrives, and whenever the symbol has no bid.
    /// </summary>
    public double Bid => ToDouble(_symbol?.Bid);

    public double Ask => ToDouble(_symbol?.Ask);

    public bool IsInitialized { get; private set; }

    public event Action Initialized;

    public event Action<IBigSymbolSubscription> QuotesChanged;

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _cancellationToken.TryCancel();

        if (_symbol != null)
        {
            _symbol.QuotesChanged -= OnQuotesChanged;
        }

        _spotSubscription?.Unsubscribe();
        _spotSubscription = null;
    }

    private void OnSymbolReceived(GetSymbolModelPromiseResult result)
    {
        // A missing symbol model is treated like a disposed subscription: nothing is hooked and
        // Initialized never fires.
        if (_isDisposed || result.SymbolModel == null)
        {
            return;
        }

        _symbol = result.SymbolModel;
        // The handler is attached before the spot subscription starts, so quote changes from that
        // subscription are not missed.
        _symbol.QuotesChanged += OnQuotesChanged;
        _spotSubscription = _spotQuoteSubscriptionManager.SubscribeToSymbols(new[] { _symbol.Id });
        _spotSubscription.SubscribedEvent.OnSuccess(_ => OnSubscribed());
    }

    private void OnSubscribed()
    {
        // Keeps a repeated confirmation from raising Initialized a second time.
        if (_isDisposed || IsInitialized)
        {
            return;
        }

        IsInitialized = true;
        Initialized.Raise();
    }

    private void OnQuotesChanged(QuoteType quoteType)
    {
        // The quote type is ignored, so a change of the bid or of the ask raises the same event.
        if (!_isDisposed)
        {
            QuotesChanged.Raise(this);
        }
    }

    private static double ToDouble(Quote? quote)
    {
        // For example, a null quote gives NaN, and a quote holding 1.1055 gives 1.1055 as a
        // double.
        return quote.HasValue ? (double)quote.Value.Value : double.NaN;
    }
}
