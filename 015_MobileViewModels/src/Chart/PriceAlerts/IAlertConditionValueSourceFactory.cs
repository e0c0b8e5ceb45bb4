/*
 * Creates an alert condition value source from a chart symbol wrapper, a price alert and its price
 * value source.
 */
using Core.Container;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.PriceAlerts
{
    public interface IAlertConditionValueSourceFactory
    {
        IAlertConditionValueSource Create(IChartSymbolWrapper symbolWrapper, IPriceAlert priceAlert, IAlertPriceValueSource priceValueSource);
    }
}
