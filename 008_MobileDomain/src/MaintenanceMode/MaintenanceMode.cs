/*
 * Carries whether maintenance is active and its optional end time. The shared
 * DisabledMaintenanceMode instance stands for no maintenance, and the parameterless constructor
 * yields the same values.
 */
namespace Mobile.Domain.MaintenanceMode
{
    public class MaintenanceMode
    {
        public bool IsMaintenanceMode { get; }
        public DateTime? MaintenanceDateEnd { get; }
        public static readonly MaintenanceMode DisabledMaintenanceMode = new(null, false);

        public MaintenanceMode() { }

        public MaintenanceMode(DateTime? maintenanceDateEnd, bool isMaintenanceMode)
        {
            MaintenanceDateEnd = maintenanceDateEnd;
            IsMaintenanceMode = isMaintenanceMode;
        }
    }
}
