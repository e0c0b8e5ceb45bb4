/*
 * Reads the price alerts repository each time the returned sequence is enumerated, since
 * GetProperties is an iterator, so every event gets the current alert rather than the one present
 * when the call was made.
 */
using Core.Container;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The price alert last created or changed (its price, condition and quote side); nothing while there is none.
/// </summary>
[Export(typeof(IAlertPricePropertyProvider), InstanceKind.Singleton)]
public class AlertPricePropertyProvider : IAlertPricePropertyProvider
{
    private readonly ICIdPriceAlertsRepository _priceAlertsRepository;

    public AlertPricePropertyProvider(ICIdPriceAlertsRepository priceAlertsRepository)
    {
        _priceAlertsRepository = priceAlertsRepository;
    }

    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        // Takes the alert with the latest UtcLastUpdateTime; the null check below covers the case
        // with no alert.
        var alert = _priceAlertsRepository.Notifications.MaxBy(a => a.UtcLastUpdateTime);
        if (alert is null)
        {
            yield break;
        }

        yield return new("alertPrice", alert.Price);
        // Enums are sent as their member names, not their numbers.
        yield return new("alertCondition", alert.ConditionType.ToString());
        yield return new("alertQuoteType", alert.QuoteType.ToString());
    }
}
