/*
 * Singleton factory that builds one condition value source for each symbol wrapper, alert and
 * price source. Every source it builds gets the same injected condition calculation service.
 */
using Core.Container;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.PriceAlerts
{
    [Export(InstanceKind.Singleton, typeof(IAlertConditionValueSourceFactory))]
    public class AlertConditionValueSourceFactory : IAlertConditionValueSourceFactory
    {
        private readonly IPriceAlertConditionCalculationService _priceAlertConditionCalculationService;

        public AlertConditionValueSourceFactory(IPriceAlertConditionCalculationService priceAlertConditionCalculationService)
        {
            _priceAlertConditionCalculationService = priceAlertConditionCalculationService;
        }

        public IAlertConditionValueSource Create(IChartSymbolWrapper symbolWrapper, IPriceAlert priceAlert, IAlertPriceValueSource priceValueSource)
        {
            // The arguments are reordered to match the constructor: wrapper, alert and price
            // source first, then the service.
            return new AlertConditionValueSource(symbolWrapper, priceAlert, priceValueSource, _priceAlertConditionCalculationService);
        }
    }
}
