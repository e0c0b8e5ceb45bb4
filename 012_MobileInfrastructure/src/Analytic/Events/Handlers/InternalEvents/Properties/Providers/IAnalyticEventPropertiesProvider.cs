namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// Properties that several analytic events share, read each time an event is sent.
/// </summary>
public interface IAnalyticEventPropertiesProvider
{
    IEnumerable<KeyValuePair<string, object>> GetProperties();
}
