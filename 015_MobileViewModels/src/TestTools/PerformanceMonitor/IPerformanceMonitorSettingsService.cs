/*
 * A performance monitor on/off setting with a non-nullable Changed event for listeners.
 */
namespace Mobile.ViewModels.TestTools.PerformanceMonitor;

public interface IPerformanceMonitorSettingsService
{
    bool IsEnabled { get; set; }
    event Action Changed;
}
