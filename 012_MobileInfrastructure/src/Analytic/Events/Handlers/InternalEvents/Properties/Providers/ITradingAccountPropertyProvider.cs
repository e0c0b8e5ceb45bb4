namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of the logged-in trading account.
/// </summary>
public interface ITradingAccountPropertyProvider : IAnalyticEventPropertiesProvider
{
}
