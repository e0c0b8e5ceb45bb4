/*
 * Price alert store with loading status, a general update notice, and separate events for
 * triggered and deleted alerts.
 */
using Mobile.Domain.Equality;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.CId.EmailAlerts;

public interface ICIdPriceAlertsRepository
    : ICIdAlertsRepository<IPriceAlert>, ILoadingStatusProvider, INotifyUpdated
{
    event Action<IPriceAlert> PriceAlertTriggered;

    event Action<IPriceAlert> PriceAlertDeleted;
}
