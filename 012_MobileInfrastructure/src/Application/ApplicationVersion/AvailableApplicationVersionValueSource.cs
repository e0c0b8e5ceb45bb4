/*
 * Exposes, as a string value source, the latest released application version announced in the
 * dynamic broker configuration for this build's broker and market. The value is invalidated
 * whenever the configuration set provider raises Changed. CalculateValue looks up the broker entry
 * by the build's simplified name.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  [Export(InstanceKind.SingleInstance, typeof(IAvailableApplicationVersionValueSource))]
  public class AvailableApplicationVersionValueSource
    : ValueSource<string>, IAvailableApplicationVersionValueSource
  {
    public AvailableApplicationVersionValueSource(IBuildConfiguration buildConfiguration, IDynamicBrokerConfigurationSetProvider dynamicBrokerConfigurationSetProvider)
    {
      _buildConfiguration = buildConfiguration;
      _dynamicBrokerConfigurationSetProvider = dynamicBrokerConfigurationSetProvider;
      _dynamicBrokerConfigurationSetProvider.Changed += Invalidate;
    }

    protected override string CalculateValue()
    {
      // When there is no set yet or no entry for this broker, the result is an empty string rather
      // than null, and a null version from the entry is also turned into an empty string.
      if (_dynamicBrokerConfigurationSetProvider.Set == null ||
        !_dynamicBrokerConfigurationSetProvider.Set.TryGetValue(_buildConfiguration.OriginalImmutableSimplifiedName, out var brokerConfiguration))
      {
        return string.Empty;
      }

      return GetVersionFromBrokerConfiguration(brokerConfiguration) ?? string.Empty;
    }

    private string GetVersionFromBrokerConfiguration(IBrokerConfiguration brokerConfiguration)
    {
      // Three market types read their own version field; every other type, None included, falls
      // back to CurrentReleasedVersion.
      return _buildConfiguration.MarketUrlType switch
      {
        MarketUrlType.Huawei => brokerConfiguration.CurrentReleasedVersionHuawei,
        MarketUrlType.Amazon => brokerConfiguration.CurrentReleasedVersionAmazon,
        MarketUrlType.Website => brokerConfiguration.CurrentReleasedVersionWebsite,
        _ => brokerConfiguration.CurrentReleasedVersion
      };
    }

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IDynamicBrokerConfigurationSetProvider _dynamicBrokerConfigurationSetProvider;
  }
}
