/*
 * Yields four properties: product, app version, build and UI language. Because GetProperties is an
 * iterator, each enumeration reads them fresh.
 */
using System.Globalization;
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// What every event carries: the product, its version and build, and the device's language.
/// </summary>
[Export(typeof(IAnalyticEventCommonPropertiesProvider), InstanceKind.Singleton)]
public class AnalyticEventCommonPropertiesProvider : IAnalyticEventCommonPropertiesProvider
{
    private readonly IBuildConfiguration _buildConfiguration;

    public AnalyticEventCommonPropertiesProvider(IBuildConfiguration buildConfiguration)
    {
        _buildConfiguration = buildConfiguration;
    }

    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        // The build values are read from the configuration on every enumeration and are not cached
        // here.
        yield return new("product", _buildConfiguration.ProductName);
        yield return new("appVersion", _buildConfiguration.DisplayNameVersion);
        yield return new("build", _buildConfiguration.BuildVersion);
        // TwoLetterISOLanguageName reduces the UI culture to its language code, so en-GB and en-US
        // both give en.
        yield return new("language", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
    }
}
