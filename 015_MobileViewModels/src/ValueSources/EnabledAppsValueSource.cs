/*
 * Computes the ordered list of app kinds to show. Home comes first, and each other entry is gated
 * by an enability provider, a broker configuration flag, a build flag or the account
 * funds-management value source. CalculateValue materializes the lazy iterator into an array, so
 * the stored value is a fixed snapshot of the conditions at calculation time.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Invite;
using Mobile.Domain.Parameters;
using Mobile.Domain.Services.App;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Accounts;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.ValueSources;

[Export(InstanceKind.Singleton, typeof(IEnabledAppsValueSource))]
public sealed class EnabledAppsValueSource(
    IAlgoAppEnabilityProvider algoAppEnabilityProvider,
    IBrokerConfigurationRepository brokerConfigurationRepository,
    IBuildConfiguration buildConfiguration,
    ICurrentAccountFundsManagementEnabledValueSource currentAccountFundsManagementEnabledValueSource,
    IInviteAppEnabilityProvider inviteAppEnabilityProvider,
    IInviteAppNameProvider inviteAppNameProvider)
    : ValueSource<IReadOnlyCollection<AppKind>>,
        IEnabledAppsValueSource
{
    private readonly IAlgoAppEnabilityProvider _algoAppEnabilityProvider = algoAppEnabilityProvider;
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository = brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration = buildConfiguration;

    private readonly ICurrentAccountFundsManagementEnabledValueSource _currentAccountFundsManagementEnabledValueSource
        = currentAccountFundsManagementEnabledValueSource;

    private readonly IInviteAppEnabilityProvider _inviteAppEnabilityProvider = inviteAppEnabilityProvider;
    private readonly IInviteAppNameProvider _inviteAppNameProvider = inviteAppNameProvider;

    /// <summary>
    /// ToArray runs the iterator once, so every condition is checked during calculation and not
    /// again when callers enumerate the result.
    /// </summary>
    protected override IReadOnlyCollection<AppKind> CalculateValue() => GetVisibleAppItems().ToArray();

    /// <summary>
    /// The yield order fixes the result order: Home, Algo, Copy, Reports, Rewards, Help, Wallet.
    /// </summary>
    private IEnumerable<AppKind> GetVisibleAppItems()
    {
        // Home has no condition, so the result always holds at least one entry.
        yield return AppKind.Home;

        if (_algoAppEnabilityProvider.IsEnabled)
            yield return AppKind.Algo;

        if (_brokerConfigurationRepository.CurrentBrokerConfiguration.IsCopyEnabled)
            yield return AppKind.Copy;

        if (_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBlotterEnabled)
            yield return AppKind.Reports;

        // Rewards needs both the enabled flag and a name with characters; an enabled invite app
        // whose name is empty stays hidden.
        if (_inviteAppEnabilityProvider.IsInviteAppEnabled && _inviteAppNameProvider.GetAppName().HasChars())
            yield return AppKind.Rewards;

        if (_buildConfiguration.ChatEnabled)
            yield return AppKind.Help;

        // Wallet needs all three checks, and && stops at the first false. For example, funds
        // management enabled for the account but IsDepositAppEnabled false gives no Wallet, and
        // IsFundsManagementEnabled is then not read.
        if (_currentAccountFundsManagementEnabledValueSource.Value
            && _brokerConfigurationRepository.CurrentBrokerConfiguration.IsDepositAppEnabled
            && _brokerConfigurationRepository.CurrentBrokerConfiguration.IsFundsManagementEnabled)
        {
            yield return AppKind.Wallet;
        }
    }
}
