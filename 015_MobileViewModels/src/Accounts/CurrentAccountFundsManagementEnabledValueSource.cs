/*
 * Computes whether funds management is available for the current trader account. The value is
 * recalculated when the broker configuration or the current account changes. The broker-level
 * switch is checked first. With no current account, the last logged-in user's details decide the
 * result. For live accounts, broker OAuth settings can turn off the deposit or withdrawal tab when
 * its page URL is empty. Finally, a live account that is shared with the user is excluded.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Services;
using EnvironmentType = Mobile.Domain.Account.EnvironmentType;

namespace Mobile.ViewModels.Accounts
{
    [Export(InstanceKind.PerDependency, ExportedTypes = new[]
    {
        typeof(ICurrentAccountFundsManagementEnabledValueSource)
    })]
    public sealed class CurrentAccountFundsManagementEnabledValueSource : ValueSourcePerDependency<bool>, ICurrentAccountFundsManagementEnabledValueSource
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettingsSection;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly FundsManagementTabKind _fundsManagementTabKind;
        private readonly ILastLoggedInUserInformationService _lastLoggedInUserInformationService;
        private readonly ISharingStatusDetectionService _sharingStatusDetectionService;

        // Without a tab kind (the app switcher), no tab's page URL is checked.
        public CurrentAccountFundsManagementEnabledValueSource(IBrokerConfigurationRepository brokerConfigurationRepository,
            IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettingsSection, IBuildConfiguration buildConfiguration,
            ICurrentTraderAccountProvider currentTraderAccountProvider, ILastLoggedInUserInformationService lastLoggedInUserInformationService,
            ISharingStatusDetectionService sharingStatusDetectionService, FundsManagementTabKind fundsManagementTabKind = FundsManagementTabKind.Balance)
        {
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _brokerOAuthSettingsSection = brokerOAuthSettingsSection;
            _buildConfiguration = buildConfiguration;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
            _sharingStatusDetectionService = sharingStatusDetectionService;
            _fundsManagementTabKind = fundsManagementTabKind;
            // Invalidate is attached to both change events so that a broker switch or an account
            // switch is picked up. Dispose detaches the same two handlers before calling the base
            // class.
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += Invalidate;
            _currentTraderAccountProvider.CurrentTraderAccountChanged += Invalidate;
        }

        public override void Dispose()
        {
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= Invalidate;
            _currentTraderAccountProvider.CurrentTraderAccountChanged -= Invalidate;
            base.Dispose();
        }

        protected override bool CalculateValue()
        {
            // The broker flag overrides everything else: when it is off, no account, tab or
            // sharing state can enable funds management.
            if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsFundsManagementEnabled)
            {
                return false;
            }
            
            var currentAccount = _currentTraderAccountProvider.CurrentTraderAccount;
            // Before any account is selected, the result comes from the last logged-in user
            // instead, so the tab can show a sensible state early.
            if (currentAccount is null)
            {
                return IsLastLoggedInAccountSharedWithMe();
            }

            // The URL checks run only when OAuth is enabled in the build, the settings section has
            // loaded, and the account is live. Example: a live account on the Deposits tab with an
            // empty deposit URL gives false, while a demo account skips this block entirely.
            if (_buildConfiguration.IsBrokerOAuthEnabled && _brokerOAuthSettingsSection.IsReady && currentAccount.IsLive)
            {
                if (_fundsManagementTabKind == FundsManagementTabKind.Deposits && _brokerOAuthSettingsSection.Section.LiveAccountsDepositPageUrl.IsNullOrEmpty())
                {
                    return false;
                }
                
                if (_fundsManagementTabKind == FundsManagementTabKind.Withdrawal && _brokerOAuthSettingsSection.Section.LiveAccountsWithdrawalPageUrl.IsNullOrEmpty())
                {
                    return false;
                }
            }

            // Demo accounts always pass this line. Live accounts pass unless the sharing service
            // reports SharedWithMe. Example: a live account shared by me gives true, and a live
            // account shared with me gives false.
            return !currentAccount.IsLive || _sharingStatusDetectionService.GetStatus(currentAccount) != AccountSharingStatus.SharedWithMe;
        }

        // Returns false only when the last user was on a live environment and their account's
        // status was SharedWithMe. Every other combination, including a demo environment, gives
        // true.
        private bool IsLastLoggedInAccountSharedWithMe()
        {
            return !(
                _lastLoggedInUserInformationService.EnvironmentType is EnvironmentType.Live &&
                _lastLoggedInUserInformationService.SharingStatus is AccountSharingStatus.SharedWithMe);
        }
    }
}
