namespace Mobile.Infrastructure.Analytic.Monitors;

/// <summary>
/// Hands the device's push token to the analytic service; the platform implements it.
/// </summary>
public interface IAnalyticServiceDeviceTokenSender
{
}
