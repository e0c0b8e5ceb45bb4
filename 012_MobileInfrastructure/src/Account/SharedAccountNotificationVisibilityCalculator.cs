/*
 * Decides whether to show a shared-account notification for a trader account. Accounts in the
 * rejected set are never shown. Otherwise the build's CrossBrokerType chooses how the account's
 * broker is compared with the build's original broker, using configurations from the broker
 * configuration repository.
 */
using System.IO;
using Core.BrokerConfiguration;
using Mobile.Domain.CId.Account;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Parameters;
using Mobile.Infrastructure.Server.Account;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(ISharedAccountNotificationVisibilityCalculator))]
    public class SharedAccountNotificationVisibilityCalculator : ISharedAccountNotificationVisibilityCalculator
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IRejectedSharedAccountsService _rejectedSharedAccountsService;

        public SharedAccountNotificationVisibilityCalculator(IBuildConfiguration buildConfiguration, IBrokerConfigurationRepository brokerConfigurationRepository,
            IRejectedSharedAccountsService rejectedSharedAccountsService)
        {
            _buildConfiguration = buildConfiguration;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _rejectedSharedAccountsService = rejectedSharedAccountsService;
        }

        public bool ShouldShow(ICIdTraderAccount account)
        {
            if (_rejectedSharedAccountsService.Contains(account))
            {
                return false;
            }

            // If the account's broker is not in Set, accountBrokerConfig stays null, which every
            // branch below must tolerate.
            _brokerConfigurationRepository.Set.TryGetValue(account.BrokerName, out var accountBrokerConfig);
            // With Disabled, only top-level accounts of the build's own broker pass. With
            // GroupOfBrokers, both brokers must share a CrossBrokerGroupName; an unknown account
            // broker compares as null, so it passes only if the build broker's group name is also
            // null. With FullCrossBroker, the account's broker must be known and not excluded. Any
            // other value throws InvalidDataException.
            return _buildConfiguration.CrossBrokerType switch
            {
                CrossBrokerType.Disabled => !account.ParentAccountId.HasValue &&
                                            account.BrokerName == _buildConfiguration.OriginalImmutableSimplifiedName,
                CrossBrokerType.GroupOfBrokers =>
                    _brokerConfigurationRepository.Set[_buildConfiguration.OriginalImmutableSimplifiedName].CrossBrokerGroupName ==
                    accountBrokerConfig?.CrossBrokerGroupName,
                CrossBrokerType.FullCrossBroker => accountBrokerConfig is { IsExcludedFromBigCrossBroker: false },
                _ => throw new InvalidDataException("Invalid CrossBrokerType")
            };
        }
    }
}
