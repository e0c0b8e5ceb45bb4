/*
 * Drops the server connection when maintenance mode turns on and schedules a reconnect for the
 * announced end time. A single throttled event object, built by the factory with the remaining
 * time as its delay, is the only scheduling state. It is replaced on each new maintenance notice
 * and removed when maintenance mode turns off or the service is disposed. When it fires, the
 * maintenance exit is announced first and reconnection follows.
 */
using Core.Container;
using Core.Tools.Timers;
using Core.Tools.Timers.EventWithThrottling;
using Mobile.Connection.Maintenance;
using Mobile.Domain.Connection;
using Mobile.Domain.MaintenanceMode;
using Mobile.Infrastructure.Server.Reconnect;
using Core.Tools.Time;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Maintenance
{
    [Export(typeof(IMaintenanceReconnectionService))]
    public class MaintenanceReconnectionService : IMaintenanceReconnectionService
    {
        private readonly IEventWithThrottlingFactory _eventWithThrottlingFactory;
        private readonly ILocalTimeService _localTimeService;
        private readonly IMaintenanceModeExitEventSource _maintenanceModeExitEventSource;
        private readonly IMaintenanceModeInfoService _maintenanceModeInfoService;
        private readonly IReconnectionService _reconnectionService;
        private readonly ITimeService _timeService;
        /// <summary>
        /// Null whenever no reconnect is pending; created and disposed only by this class.
        /// </summary>
        private IEventWithThrottling _eventWithThrottling;

        public MaintenanceReconnectionService(IMaintenanceModeExitEventSource maintenanceModeExitEventSource,
                                              IMaintenanceModeInfoService maintenanceModeInfoService,
                                              IEventWithThrottlingFactory eventWithThrottlingFactory,
                                              IReconnectionService reconnectionService,
                                              ILocalTimeService localTimeService,
                                              ITimeService timeService)
        {
            _maintenanceModeExitEventSource = maintenanceModeExitEventSource;
            _maintenanceModeInfoService = maintenanceModeInfoService;
            _eventWithThrottlingFactory = eventWithThrottlingFactory;
            _reconnectionService = reconnectionService;
            _localTimeService = localTimeService;
            _timeService = timeService;
            // Subscribed in the constructor, so notices can arrive as soon as the instance exists;
            // Dispose removes the handler.
            _maintenanceModeInfoService.MaintenanceModeChanged += OnMaintenanceModeChanged;
        }

        private void OnMaintenanceModeChanged(MaintenanceMode maintenanceMode)
        {
            // Leaving maintenance mode only cancels a pending reconnect; it does not reconnect
            // here.
            if (!maintenanceMode.IsMaintenanceMode)
            {
                TryDropDeferCall();
                return;
            }
            _reconnectionService.DisconnectIfNeeded(DisconnectReason.MaintenanceStarted);
            ScheduleReconnect(maintenanceMode);
        }

        private void TryDropDeferCall()
        {
            if (_eventWithThrottling != null)
            {
                // The handler is removed before disposal, and the field is cleared so later calls
                // find nothing pending.
                _eventWithThrottling.Raised -= Reconnect;
                _eventWithThrottling.Dispose();
                _eventWithThrottling = null;
            }
        }

        private void ScheduleReconnect(MaintenanceMode maintenanceMode)
        {
            // Drops any earlier schedule, so only the newest end time applies.
            TryDropDeferCall();
            // Delay is the end time minus the current time, taken from server time or from local
            // UTC time when server time is null; for example, an end 30 minutes ahead gives a
            // 30-minute delay. MaintenanceDateEnd must have a value whenever maintenance mode is
            // on.
            _eventWithThrottling = _eventWithThrottlingFactory.Create(maintenanceMode.MaintenanceDateEnd!.Value - (_timeService.ServerUtcNow ?? _localTimeService.LocalUtcNow), false, TimerPriority.Low);
            _eventWithThrottling.Raised += Reconnect;
            // Armed only after Reconnect is attached.
            _eventWithThrottling.RaiseIfNeeded();
        }

        private void Reconnect()
        {
            // Exit listeners are told before the reconnect call starts.
            _maintenanceModeExitEventSource.RaiseExit();
            _reconnectionService.Reconnect(DisconnectReason.MaintenanceFinished);
        }

        public void Dispose()
        {
            _maintenanceModeInfoService.MaintenanceModeChanged -= OnMaintenanceModeChanged;
            TryDropDeferCall();
        }
    }
}
