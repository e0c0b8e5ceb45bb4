/*
 * Works out which condition type a price alert should show. While the user has an edited price
 * pending (the price source is dirty), the calculation service compares that price with the
 * current quotes of the wrapper's main-thread symbol. Otherwise the alert's saved condition is
 * reported. The source keeps one quote subscription and moves it whenever the symbol is replaced.
 * Quote changes only trigger a recalculation while an edited price exists.
 */
using Core.Tools.Extensions;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.PriceAlerts;

public partial class AlertConditionValueSource : ValueSourcePerDependency<ConditionType>, IAlertConditionValueSource
{
    private readonly IPriceAlert _priceAlert;
    private readonly IPriceAlertConditionCalculationService _priceAlertConditionCalculationService;
    private readonly IAlertPriceValueSource _priceValueSource;
    private readonly IChartSymbolWrapper _symbolWrapper;
    private Mobile.Domain.Symbols.ISymbol? _symbol;

    private void OnSymbolReplaced()
    {
        UpdateSymbolIfNeeded();
        Invalidate();
    }

    private void UpdateSymbolIfNeeded()
    {
        // If the reference is unchanged, the subscription already points at the current symbol, so
        // there is nothing to move.
        if (_symbolWrapper.MainThreadSymbol == _symbol)
        {
            return;
        }

        if (_symbol != null)
        {
            _symbol.QuotesChanged -= OnSymbolQuotesChanged;
        }

        _symbol = _symbolWrapper.MainThreadSymbol;

        if (_symbol != null)
        {
            _symbol.QuotesChanged += OnSymbolQuotesChanged;
        }
    }

    private void OnSymbolQuotesChanged(Mobile.Domain.Symbols.QuoteType _)
    {
        // Without an edited price, the result is the saved condition, which quotes cannot change,
        // so invalidating would be wasted work.
        if (!_priceValueSource.IsDirty)
        {
            return;
        }

        Invalidate();
    }

    protected override ConditionType CalculateValue()
    {
        if (!_priceValueSource.IsDirty || _symbol == null)
        {
            return _priceAlert.ConditionType;
        }

        // If the service returns null, the result falls back to the saved condition.
        return _priceAlertConditionCalculationService.Calculate(_priceValueSource.Value.ToDecimal(), _symbol,
                _priceAlert.QuoteType) ??
            _priceAlert.ConditionType;
    }
}
