using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Broker;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Configuration
{
	/// <summary>
	/// Says whether accounts of a broker belong in this build: only the build's own broker when it is
	/// not cross-broker, the brokers of its group for a group of brokers, every configured broker not
	/// excluded from the big cross-broker otherwise. A broker missing from the configuration set is
	/// available only when it is the build's own.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IBrokerIsAvailableInCurrentConfigurationProvider))]
	public sealed class BrokerIsAvailableInCurrentConfigurationProvider : IBrokerIsAvailableInCurrentConfigurationProvider
	{
		private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
		private readonly IBuildConfiguration _buildConfiguration;

		public BrokerIsAvailableInCurrentConfigurationProvider(IBuildConfiguration buildConfiguration, IBrokerConfigurationRepository brokerConfigurationRepository)
		{
			_buildConfiguration = buildConfiguration;
			_brokerConfigurationRepository = brokerConfigurationRepository;
		}

		public bool IsAvailable(string immutableSimplifiedBrokerName)
		{
			if (string.IsNullOrEmpty(immutableSimplifiedBrokerName))
			{
				return false;
			}

			var originalBrokerName = _buildConfiguration.OriginalImmutableSimplifiedName;

			if (immutableSimplifiedBrokerName == originalBrokerName)
			{
				return true;
			}

			var set = _brokerConfigurationRepository.Set;

			if (!set.TryGetValue(immutableSimplifiedBrokerName, out var brokerConfiguration))
			{
				return false;
			}

			return _buildConfiguration.CrossBrokerType switch
			{
				CrossBrokerType.NotCrossBroker => false,
				CrossBrokerType.SmallCrossBroker => set.TryGetValue(originalBrokerName, out var originalBrokerConfiguration)
				                                    && originalBrokerConfiguration.CrossBrokerGroupName == brokerConfiguration.CrossBrokerGroupName,
				CrossBrokerType.BigCrossBroker => !brokerConfiguration.IsExcludedFromBigCrossBroker,
				_ => true
			};
		}
	}
}
