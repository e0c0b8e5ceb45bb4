/*
 * Decides whether a follower's trading account can be used, with one check per build mode. Each
 * method runs its real check only when the broker OAuth flag in the build configuration matches
 * its mode, and otherwise returns true. Both checks look up the first linked account, across all
 * brokers, whose trader login equals the follower's, and no match makes the follower unavailable
 * in the active mode. The non-OAuth check then applies the copy account provider's not-confirmed
 * rule. The OAuth check instead requires an OAuth broker that the current configuration offers.
 */
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Broker;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Account;
using System.Linq;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(typeof(IFollowerAccountAvailabilityProvider))]
public class FollowerAccountAvailabilityProvider : IFollowerAccountAvailabilityProvider
{
    private readonly IAccountsFromAllBrokersRepository _accountsFromAllBrokersRepository;
    private readonly IBrokerIsAvailableInCurrentConfigurationProvider _brokerIsAvailableInCurrentConfigurationProvider;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICopyAccountAvailabilityProvider _copyAccountAvailabilityProvider;

    public FollowerAccountAvailabilityProvider(IBuildConfiguration buildConfiguration, IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository, ICopyAccountAvailabilityProvider copyAccountAvailabilityProvider, IBrokerIsAvailableInCurrentConfigurationProvider brokerIsAvailableInCurrentConfigurationProvider)
    {
        _buildConfiguration = buildConfiguration;
        _accountsFromAllBrokersRepository = accountsFromAllBrokersRepository;
        _copyAccountAvailabilityProvider = copyAccountAvailabilityProvider;
        _brokerIsAvailableInCurrentConfigurationProvider = brokerIsAvailableInCurrentConfigurationProvider;
    }

    public bool IsFollowerAvailableForNotOAuthBuild(IFollower follower)
    {
        // With OAuth enabled this check is skipped and true is returned, so callers can apply it
        // in either build.
        if (!_buildConfiguration.IsBrokerOAuthEnabled)
        {
            var account = _accountsFromAllBrokersRepository.AllLinkedAccounts.FirstOrDefault(account => account.TraderLogin == follower.TraderLogin);
            return account != null && !_copyAccountAvailabilityProvider.ShouldDisableNotConfirmedAccount(account);
        }

        return true;
    }

    public bool IsFollowerAvailableForOAuthBuild(IFollower follower)
    {
        // Each failed condition returns false at once. With OAuth off the whole check is skipped
        // and true comes back.
        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            var account = _accountsFromAllBrokersRepository.AllLinkedAccounts.FirstOrDefault(account => account.TraderLogin == follower.TraderLogin);
            if (account == null)
                return false;
            if (!account.IsOAuthBroker)
                return false;
            if (!_brokerIsAvailableInCurrentConfigurationProvider.IsAvailable(account.BrokerName))
                return false;
        }

        return true;
    }
}
