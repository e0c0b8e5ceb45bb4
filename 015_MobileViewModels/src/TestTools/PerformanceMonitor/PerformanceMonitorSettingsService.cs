/*
 * Holds the performance monitor's on/off flag in memory as a container singleton, and raises
 * Changed whenever the flag's value actually changes.
 */
namespace Mobile.ViewModels.TestTools.PerformanceMonitor;

using System;
using Core.Container;
using Core.Tools.Extensions;

/// <inheritdoc />
[Export(InstanceKind.Singleton, typeof(IPerformanceMonitorSettingsService))]
public class PerformanceMonitorSettingsService : IPerformanceMonitorSettingsService
{
    private bool _isEnabled;

    /// <inheritdoc />
    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            // Assigning the current value returns here, so subscribers are notified only on a real
            // true/false transition.
            if (_isEnabled == value)
                return;

            _isEnabled = value;
            Changed.Raise();
        }
    }

    /// <inheritdoc />
    public event Action Changed;
}
