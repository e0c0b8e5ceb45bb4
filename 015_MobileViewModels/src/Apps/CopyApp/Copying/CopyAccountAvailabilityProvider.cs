/*
 * Decides whether a copy account is shown as disabled because the logged-in user has not confirmed
 * their email. An account whose broker is available in the current configuration is never
 * disabled, unless the build's cross-broker type is ForeignExchange. Otherwise only OAuth-broker
 * accounts can be disabled.
 */
using Core.Container;
using Core.BrokerConfiguration;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Broker;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(InstanceKind.Singleton, typeof(ICopyAccountAvailabilityProvider))]
public class CopyAccountAvailabilityProvider : ICopyAccountAvailabilityProvider
{
	private readonly IBrokerIsAvailableInCurrentConfigurationProvider _brokerIsAvailableInCurrentConfigurationProvider;

	private readonly IBuildConfiguration _buildConfiguration;

	private readonly ICIdLoggedInUserService _cIdLoggedInUserService;

	public CopyAccountAvailabilityProvider(IBuildConfiguration buildConfiguration, IBrokerIsAvailableInCurrentConfigurationProvider brokerIsAvailableInCurrentConfigurationProvider, ICIdLoggedInUserService cIdLoggedInUserService)
	{
		_buildConfiguration = buildConfiguration;
		_brokerIsAvailableInCurrentConfigurationProvider = brokerIsAvailableInCurrentConfigurationProvider;
		_cIdLoggedInUserService = cIdLoggedInUserService;
	}

	public bool ShouldDisableNotConfirmedAccount(ICIdTraderAccount account)
	{
		// The early exit applies only when both hold. In a ForeignExchange build, the broker's
		// availability is not checked, so an available broker still falls through to the OAuth
		// check.
		if (_buildConfiguration.CrossBrokerType != CrossBrokerType.ForeignExchange && _brokerIsAvailableInCurrentConfigurationProvider.IsAvailable(account.BrokerName))
		{
			return false;
		}
		if (account.IsOAuthBroker)
		{
			// A null logged-in user makes the comparison null == false, which is false. Only an
			// explicitly unconfirmed email disables the account.
			return _cIdLoggedInUserService.LoggedInUser?.IsEmailConfirmed == false;
		}
		return false;
	}
}
