namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of every event (platform, application version, language).
/// </summary>
public interface IAnalyticEventCommonPropertiesProvider : IAnalyticEventPropertiesProvider
{
}
