namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of the logged-in trading account's environment (live or demo) and broker.
/// </summary>
public interface ILoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider : IAnalyticEventPropertiesProvider
{
}
