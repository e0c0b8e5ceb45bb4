/*
 * Exposes the start and end DateTime of a maintenance period.
 */
namespace Mobile.Infrastructure.Server.Connection.Maintenance;

public interface IMaintenancePeriodInfo
{
    DateTime MaintenanceStart { get; }
    DateTime MaintenanceEnd { get; }
}
