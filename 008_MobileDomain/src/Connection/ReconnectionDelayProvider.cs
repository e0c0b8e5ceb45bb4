/*
 * Supplies the wait before the next reconnection attempt, lengthening it while maintenance mode is
 * reported.
 */
using Core.Container;
using System;
using Mobile.Domain.MaintenanceMode;

namespace Mobile.Domain.Connection
{
    [Export(InstanceKind.SingleInstance, typeof(IReconnectionDelayProvider))]
    public class ReconnectionDelayProvider : IReconnectionDelayProvider
    {
        private readonly IMaintenanceModeInfoService _maintenanceModeInfoService;

        public ReconnectionDelayProvider(IMaintenanceModeInfoService maintenanceModeInfoService)
        {
            _maintenanceModeInfoService = maintenanceModeInfoService;
        }

        public TimeSpan GetDelayBetweenAttempts()
        {
            // Read on every call, so a change in maintenance mode takes effect at the next
            // attempt: 20 seconds while in maintenance, otherwise 10 milliseconds.
            var delay = _maintenanceModeInfoService.MaintenanceMode.IsMaintenanceMode
                ? TimeSpan.FromSeconds(20)
                : TimeSpan.FromMilliseconds(10);
            return delay;
        }
    }
}
