/*
 * Reports whether maintenance mode is on, based on a maintenance period downloaded once when the
 * service is created. A background task waits until the period starts, switches the mode on with
 * the end time, waits until the end, and then switches it off. Each change is made through the
 * main thread dispatcher. Disposing cancels the waits, so no change happens after that.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.MaintenanceMode;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Server.Connection.Maintenance;

namespace Mobile.Infrastructure.Maintenance
{
    /// <summary>
    /// Reads the announced maintenance period once and reports maintenance mode while now lies
    /// inside it: on from the start, off at the end, each change raised on the main thread. Until
    /// the period is known, or when none is announced, maintenance mode is off.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IMaintenanceModeInfoService))]
    public sealed class MaintenanceModeInfoService : IMaintenanceModeInfoService, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MaintenanceModeInfoService");

        /// <summary>
        /// Cancelled by Dispose; both delays observe it, so the background task stops during any
        /// wait.
        /// </summary>
        private readonly CancellationTokenSource _disposed = new();
        private readonly ILocalTimeService _localTimeService;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IMaintenancePeriodJsonDownloader _maintenancePeriodJsonDownloader;

        public MaintenanceModeInfoService(
            IMaintenancePeriodJsonDownloader maintenancePeriodJsonDownloader,
            IMainThreadDispatcher mainThreadDispatcher,
            ILocalTimeService localTimeService)
        {
            _maintenancePeriodJsonDownloader = maintenancePeriodJsonDownloader;
            _mainThreadDispatcher = mainThreadDispatcher;
            _localTimeService = localTimeService;

            // Started without awaiting, so construction does not wait for the download; the task
            // ends on its own or when the service is disposed.
            _ = FollowPeriodAsync();
        }

        /// <summary>
        /// Stays at this value whenever the period is unknown, invalid, or already over.
        /// </summary>
        public MaintenanceMode MaintenanceMode { get; private set; } = MaintenanceMode.DisabledMaintenanceMode;

        public event Action<MaintenanceMode> MaintenanceModeChanged;

        /// <summary>
        /// The period is given in UTC, so the device's UTC clock places now against it.
        /// </summary>
        private DateTime UtcNow => _localTimeService.LocalUtcNow;

        private async Task FollowPeriodAsync()
        {
            IMaintenancePeriodInfo period;
            try
            {
                // No cancellation is passed, so disposal does not stop the download itself, only
                // the waits that follow it.
                period = await _maintenancePeriodJsonDownloader.GetPeriodInfo(PublicCancellationToken.None);
            }
            catch (Exception e)
            {
                // A failed download is only logged and maintenance mode stays off; no retry
                // follows.
                _logger.Info(e, "Maintenance period is not known");
                return;
            }

            // A period whose end is not after its start, such as one with equal times, is ignored.
            if (period == null || period.MaintenanceEnd <= period.MaintenanceStart)
            {
                return;
            }

            try
            {
                // Example: start 10:00, end 12:00, now 09:30 UTC. The task waits 30 minutes, then
                // untilEnd is 2 hours. If now is already past the start, there is no wait.
                var untilStart = period.MaintenanceStart - UtcNow;
                if (untilStart > TimeSpan.Zero)
                {
                    await Task.Delay(untilStart, _disposed.Token);
                }

                // Measured again after the wait, because the wait itself took time. If now is
                // 13:00 in the example, the period is over and the mode never turns on.
                var untilEnd = period.MaintenanceEnd - UtcNow;
                if (untilEnd <= TimeSpan.Zero)
                {
                    return;
                }

                // The mode is switched on before the final wait, so listeners see it while the
                // period lasts.
                await SetModeAsync(new MaintenanceMode(period.MaintenanceEnd, true));
                await Task.Delay(untilEnd, _disposed.Token);
                await SetModeAsync(MaintenanceMode.DisabledMaintenanceMode);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private Task SetModeAsync(MaintenanceMode maintenanceMode)
        {
            // The property and the event change together on the main thread, so handlers read a
            // property that already holds the new mode.
            return _mainThreadDispatcher.ExecuteAsync(() =>
            {
                MaintenanceMode = maintenanceMode;
                MaintenanceModeChanged.Raise(maintenanceMode);
            }, "MaintenanceModeInfoService.SetMode");
        }

        public void Dispose()
        {
            // Cancel comes before Dispose, so pending delays end with OperationCanceledException,
            // which the background task catches.
            _disposed.Cancel();
            _disposed.Dispose();
        }
    }
}
