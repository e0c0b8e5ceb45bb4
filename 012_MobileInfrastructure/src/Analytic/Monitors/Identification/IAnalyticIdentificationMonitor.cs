namespace Mobile.Infrastructure.Analytic.Monitors.Identification;

/// <summary>
/// Identifies the signed-in user to the analytic service while it lives.
/// </summary>
public interface IAnalyticIdentificationMonitor
{
}
