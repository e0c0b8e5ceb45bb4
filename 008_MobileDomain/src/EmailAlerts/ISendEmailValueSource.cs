using Mobile.Domain.ValueSources;

namespace Mobile.Domain.EmailAlerts;

/// <summary>
/// Whether an email alert also sends an email; bound to one alert by ISendEmailValueSourceFactory.
/// </summary>
public interface ISendEmailValueSource : IValueSourcePerDependency<bool>
{
}
