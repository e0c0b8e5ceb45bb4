namespace Mobile.Infrastructure.Analytic.Monitors.Copy;

/// <summary>
/// Tracks the starts, stops and restarts of copying; it works from its creation on.
/// </summary>
public interface ICopyingManagementMonitor
{
}
