/*
 * Cancellable async retrieval of the maintenance period start and end times.
 */
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connection.Maintenance;

public interface IMaintenancePeriodJsonDownloader
{
    Task<IMaintenancePeriodInfo> GetPeriodInfo( IPublicCancellationToken cancellationToken );
}
