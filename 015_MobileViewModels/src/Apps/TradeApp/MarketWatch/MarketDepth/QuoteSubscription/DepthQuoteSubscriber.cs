using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;

/// <summary>
/// Holds one depth subscription for the symbol the source gives while the state source is true; a new symbol is
/// subscribed before the old one is released, and a manager that turns ready again gets a fresh subscription.
/// Owns (and disposes) both sources.
/// </summary>
[Export(InstanceKind.Instance, typeof(IDepthQuoteSubscriber))]
public sealed class DepthQuoteSubscriber : IDepthQuoteSubscriber
{
    private readonly IMarketDepthSubscriptionManager _marketDepthSubscriptionManager;
    private readonly IValueSourcePerDependency<bool> _subscriptionState;
    private readonly IValueSourcePerDependency<ISymbol> _symbolModel;
    private ISubscription? _subscription;
    private ISymbol? _subscribedSymbol;

    public DepthQuoteSubscriber(
        IValueSourcePerDependency<ISymbol> symbolModelValueSource,
        IValueSourcePerDependency<bool> subscriptionState,
        IMarketDepthSubscriptionManager marketDepthSubscriptionManager)
    {
        _symbolModel = symbolModelValueSource;
        _subscriptionState = subscriptionState;
        _marketDepthSubscriptionManager = marketDepthSubscriptionManager;

        _symbolModel.Invalidated += OnChanged;
        _subscriptionState.Invalidated += OnChanged;
        _marketDepthSubscriptionManager.IsReadyChanged += OnReadyChanged;
        OnChanged();
    }

    private void OnReadyChanged()
    {
        _subscribedSymbol = null;
        OnChanged();
    }

    private void OnChanged()
    {
        var symbol = _subscriptionState.Value ? _symbolModel.Value : null;
        if (symbol is not null && ReferenceEquals(symbol, _subscribedSymbol))
        {
            return;
        }

        var previous = _subscription;
        _subscribedSymbol = symbol;
        _subscription = symbol is null ? null : _marketDepthSubscriptionManager.Subscribe(symbol);
        previous?.Unsubscribe();
    }

    public void Dispose()
    {
        _symbolModel.Invalidated -= OnChanged;
        _subscriptionState.Invalidated -= OnChanged;
        _marketDepthSubscriptionManager.IsReadyChanged -= OnReadyChanged;
        _subscription?.Unsubscribe();
        _subscription = null;
        _symbolModel.Dispose();
        _subscriptionState.Dispose();
    }
}
