using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Broker;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Configuration
{
	/// <summary>
	/// Reads the suspension flag from the broker configurations. A broker without a configuration
	/// in the set counts as not suspended. Changed is raised whenever the set or the current
	/// configuration changes.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IBrokerIsSuspendedProvider))]
	public sealed class BrokerIsSuspendedProvider : IBrokerIsSuspendedProvider, IDisposable
	{
		private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

		public BrokerIsSuspendedProvider(IBrokerConfigurationRepository brokerConfigurationRepository)
		{
			_brokerConfigurationRepository = brokerConfigurationRepository;
			_brokerConfigurationRepository.SetChanged += OnConfigurationChanged;
			_brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnConfigurationChanged;
		}

		public event Action Changed;

		public bool IsSuspended(string immutableSimplifiedBrokerName)
		{
			if (string.IsNullOrEmpty(immutableSimplifiedBrokerName))
			{
				return false;
			}

			return _brokerConfigurationRepository.Set.TryGetValue(immutableSimplifiedBrokerName, out var brokerConfiguration)
			       && brokerConfiguration.IsSuspended;
		}

		public bool IsCurrentBrokerSuspended()
		{
			return _brokerConfigurationRepository.CurrentBrokerConfiguration?.IsSuspended ?? false;
		}

		public void Dispose()
		{
			_brokerConfigurationRepository.SetChanged -= OnConfigurationChanged;
			_brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnConfigurationChanged;
		}

		private void OnConfigurationChanged()
		{
			Changed.Raise();
		}
	}
}
