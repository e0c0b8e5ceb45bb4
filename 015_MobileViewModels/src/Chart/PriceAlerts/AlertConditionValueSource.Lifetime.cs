/*
 * Ties an alert condition value source to its inputs. The constructor stores them and hooks symbol
 * replacement, price invalidation and alert updates before the symbol step. Dispose undoes each
 * hook, including the quote subscription on whichever symbol is held.
 */
using Core.Tools.Threading;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.PriceAlerts;

public partial class AlertConditionValueSource
{
    /// <summary>
    /// Follows the wrapper's main-thread symbol and the alert price; both are read on the
    /// calculation thread like the price value source.
    /// </summary>
    public AlertConditionValueSource(
        IChartSymbolWrapper symbolWrapper,
        IPriceAlert priceAlert,
        IAlertPriceValueSource priceValueSource,
        IPriceAlertConditionCalculationService priceAlertConditionCalculationService)
        : base(ThreadKind.Calculation)
    {
        _symbolWrapper = symbolWrapper;
        _priceAlert = priceAlert;
        _priceValueSource = priceValueSource;
        _priceAlertConditionCalculationService = priceAlertConditionCalculationService;

        _symbolWrapper.MainThreadReplaced += OnSymbolReplaced;
        _priceValueSource.Invalidated += OnPriceInvalidated;
        _priceAlert.Updated += OnPriceAlertUpdated;
        UpdateSymbolIfNeeded();
    }

    /// <summary>
    /// A price change and an alert edit can each alter the condition. Both handlers only mark the
    /// value stale through Invalidate rather than recomputing it here.
    /// </summary>
    private void OnPriceInvalidated()
    {
        Invalidate();
    }

    private void OnPriceAlertUpdated()
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _symbolWrapper.MainThreadReplaced -= OnSymbolReplaced;
        _priceValueSource.Invalidated -= OnPriceInvalidated;
        _priceAlert.Updated -= OnPriceAlertUpdated;

        // _symbol stays null while no symbol is held. Clearing it after the unsubscription keeps a
        // second Dispose from touching the old symbol again.
        if (_symbol != null)
        {
            _symbol.QuotesChanged -= OnSymbolQuotesChanged;
            _symbol = null;
        }

        base.Dispose();
    }
}
