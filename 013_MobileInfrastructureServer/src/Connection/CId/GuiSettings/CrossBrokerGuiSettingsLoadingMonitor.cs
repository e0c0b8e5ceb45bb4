/*
 * Logs an error if the GUI settings storage is not ready within LoadingTimeout of the monitor's
 * creation, and logs once when it becomes ready. If the storage is already ready at construction,
 * no handler or timer is set up and nothing is logged.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Timers;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

[Export(InstanceKind.Singleton, typeof(ICrossBrokerGuiSettingsLoadingMonitor))]
public class CrossBrokerGuiSettingsLoadingMonitor : ICrossBrokerGuiSettingsLoadingMonitor, IDisposable
{
    /// <summary>
    /// How long the settings may take after the monitor starts before their absence is an error.
    /// </summary>
    public static readonly TimeSpan LoadingTimeout = TimeSpan.FromSeconds(30);

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CrossBrokerGuiSettingsLoadingMonitor));

    private readonly ICIdGuiSettingsStorage _guiSettingsStorage;
    /// <summary>
    /// The timer is one-shot, so the timeout check runs at most once per monitor.
    /// </summary>
    private readonly MainThreadTimer _timer = new(ScheduleMode.OneShot) { Interval = LoadingTimeout };

    public CrossBrokerGuiSettingsLoadingMonitor(ICIdGuiSettingsStorage guiSettingsStorage)
    {
        _guiSettingsStorage = guiSettingsStorage;

        if (_guiSettingsStorage.IsReady)
        {
            return;
        }

        // These handlers are attached only when the storage is not yet ready. Dispose detaches
        // them either way.
        _guiSettingsStorage.Ready += OnSettingsReady;
        _timer.Tick += OnTimeout;
        _timer.Start();
    }

    private void OnSettingsReady()
    {
        _timer.Stop();
        _logger.Info($"GUI settings of {_guiSettingsStorage.ImmutableSimplifiedBrokerName} are loaded");
    }

    private void OnTimeout()
    {
        // Readiness is checked again at tick time, so no error is logged if the storage became
        // ready in the meantime.
        if (!_guiSettingsStorage.IsReady)
        {
            _logger.Error("GUI settings are not loaded in time after connecting to cTrader ID");
        }
    }

    public void Dispose()
    {
        _guiSettingsStorage.Ready -= OnSettingsReady;
        _timer.Tick -= OnTimeout;
        _timer.Dispose();
    }
}
