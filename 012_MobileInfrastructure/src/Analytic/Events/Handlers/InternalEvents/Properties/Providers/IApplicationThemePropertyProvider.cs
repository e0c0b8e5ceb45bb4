namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of the application theme.
/// </summary>
public interface IApplicationThemePropertyProvider : IAnalyticEventPropertiesProvider
{
}
