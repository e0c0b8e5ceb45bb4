namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of the logged-in account-server user.
/// </summary>
public interface ILoggedInCidUserAnalyticEventPropertyProvider : IAnalyticEventPropertiesProvider
{
}
