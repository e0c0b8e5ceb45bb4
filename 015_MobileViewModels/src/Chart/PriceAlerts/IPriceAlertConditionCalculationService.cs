using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.PriceAlerts;

public interface IPriceAlertConditionCalculationService
{
    /// <summary>
    /// The condition an alert at <paramref name="price"/> waits for, judged against the symbol's
    /// current quote of <paramref name="quoteType"/>; null while that quote is not known.
    /// </summary>
    ConditionType? Calculate(decimal price, ISymbol symbol, QuoteType quoteType);
}
