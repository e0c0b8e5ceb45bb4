/*
 * Decides how a funds-management request is served: embedded screen, broker OAuth flow, external
 * browser or fallback. It works from broker configuration, build flags, the current trader account
 * and GUI settings. The public entry point logs unexpected input through Assert.
 * GetAvailableAction then checks the broker switch and a ready current account before splitting
 * into a live-account path and a demo-account path. Each path is an ordered chain of checks where
 * the first match wins, so reordering them changes results. Settings sections are awaited with
 * ReadyAsync before their Section is read.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.GuiSettings.Model.FundsManagement;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;
using Mobile.Domain.Social;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.FundsManagementApp;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IFundsManagementActionCalculator))]
public sealed partial class FundsManagementActionCalculator : IFundsManagementActionCalculator
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FundsManagementActionCalculator));

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IGuiSettings<Core.GuiSettings.Model.BrokerOAuthSettingsSection> _brokerOAuthSettingsSection;

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    private readonly IGuiSettings<FundsManagementSettingsSection> _fundsManagementSettingsSection;
    private readonly ISharingStatusDetectionService _sharingStatusDetectionService;
    /// <summary>
    /// Resolved only when a referral-link check is reached, so paths that return earlier never
    /// create the repository.
    /// </summary>
    private readonly Lazy<ISponsorInfoRepository> _sponsorInfoRepositoryLazy;

    public FundsManagementActionCalculator(ICurrentTraderAccountProvider currentTraderAccountProvider,
                                           IBuildConfiguration buildConfiguration, IBrokerConfigurationRepository brokerConfigurationRepository,
                                           IGuiSettings<Core.GuiSettings.Model.ProfileManagementSettingsSection> profileManagementSettingsSection,
                                           IGuiSettings<FundsManagementSettingsSection> fundsManagementSettingsSection,
                                           IGuiSettings<Core.GuiSettings.Model.BrokerOAuthSettingsSection> brokerOAuthSettingsSection,
                                           ISharingStatusDetectionService sharingStatusDetectionService,
                                           Lazy<ISponsorInfoRepository> sponsorInfoRepositoryLazy)
    {
        _brokerOAuthSettingsSection = brokerOAuthSettingsSection;
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _buildConfiguration = buildConfiguration;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _fundsManagementSettingsSection = fundsManagementSettingsSection;
        _sharingStatusDetectionService = sharingStatusDetectionService;
        _sponsorInfoRepositoryLazy = sponsorInfoRepositoryLazy;
    }

    /// <summary>
    /// Assert only logs and never throws, so null or wrong-type parameters still reach the decision
    /// chain, where anything other than FundsManagementViewModelParameters is treated as a deposit
    /// request.
    /// </summary>
    public async Task<FundsManagementAction> GetAvailableFundsManagementAction(object? parameters, IPublicCancellationToken publicCancellationToken)
    {
        Assert(parameters);
        return await GetAvailableAction(parameters, publicCancellationToken);
    }

    private async Task<FundsManagementAction> GetAvailableAction(object? parameters, IPublicCancellationToken publicCancellationToken)
    {
        // The broker-level switch is checked before waiting on the account provider, so a disabled
        // broker returns Fallback without any awaiting.
        if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsFundsManagementEnabled)
        {
            _logger.Info("Funds management is disabled for current broker");
            return FundsManagementAction.Fallback;
        }

#pragma warning disable CA1849
        // Waits until the provider has settled; a null account afterwards means none is selected
        // and yields Fallback.
        await _currentTraderAccountProvider.ReadyAsync(publicCancellationToken);
        ICIdTraderAccount? currentTraderAccount = _currentTraderAccountProvider.CurrentTraderAccount;
        if (currentTraderAccount is null)
        {
            _logger.Info("Current trader account is not set");
            return FundsManagementAction.Fallback;
        }

        // Live versus demo picks the branch; only the live branch needs the account itself, for
        // the sharing check.
        if (currentTraderAccount.IsLive)
        {
            return await GetAvailableActionForLiveAccount(parameters, currentTraderAccount, publicCancellationToken);
        }

        return await GetAvailableActionForDemoAccount(parameters, publicCancellationToken);
    }

    private async Task<FundsManagementAction> GetAvailableActionForDemoAccount(object? parameters, IPublicCancellationToken publicCancellationToken)
    {
        // A null argument, or one that is not FundsManagementViewModelParameters, makes the
        // null-conditional produce null and so defaults to Deposits.
        FundsManagementTabKind tabKind = (parameters as FundsManagementViewModelParameters)?.DesiredTabKind ?? FundsManagementTabKind.Deposits;
#pragma warning restore CA1849
        _logger.Info($"TabKind: {tabKind}");

        // With broker OAuth enabled, the deposit and withdrawal tabs are settled here by the two
        // Allow flags: allowed gives the demo OAuth action, disallowed gives the embedded screen.
        // Only a tab kind other than Deposits or Withdrawal falls through to the checks below.
        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            await _brokerOAuthSettingsSection.ReadyAsync(publicCancellationToken);
            if (_brokerOAuthSettingsSection.Section.AllowDemoAccountsDeposit)
            {
                if (tabKind == FundsManagementTabKind.Deposits)
                {
                    return FundsManagementAction.OpenDemoDepositBrokerOAuth;
                }
            }
            else
            {
                if (tabKind == FundsManagementTabKind.Deposits)
                {
                    return FundsManagementAction.OpenEmbeddedFundsManagement;
                }
            }

            if (_brokerOAuthSettingsSection.Section.AllowDemoAccountsWithdrawal)
            {
                if (tabKind == FundsManagementTabKind.Withdrawal)
                {
                    return FundsManagementAction.OpenDemoWithdrawalBrokerOAuth;
                }
            }
            else
            {
                if (tabKind == FundsManagementTabKind.Withdrawal)
                {
                    return FundsManagementAction.OpenEmbeddedFundsManagement;
                }
            }
        }

        // Settings must be ready before DemoDepositWithdrawal is read below. Referral-link flags
        // take precedence over those settings and are checked withdrawal first, so when both are
        // set the result is the withdrawal browser action even on the deposit tab.
        await _fundsManagementSettingsSection.ReadyAsync(publicCancellationToken);
        if (_sponsorInfoRepositoryLazy.Value.UseReferralLinkForWithdrawal)
        {
            return FundsManagementAction.OpenDemoWithdrawalInExternalBrowser;
        }

        if (_sponsorInfoRepositoryLazy.Value.UseReferralLinkForDeposit)
        {
            return FundsManagementAction.OpenDemoDepositInExternalBrowser;
        }

        // A missing DemoDepositWithdrawal entry gives Fallback; when present, the embedded flag is
        // checked before OpenWebPage and wins over it.
        if (_fundsManagementSettingsSection.Section.DemoDepositWithdrawal is null)
        {
            _logger.Info("DemoDepositWithdrawal is null in gui settings");
            return FundsManagementAction.Fallback;
        }

        if (_fundsManagementSettingsSection.Section.DemoDepositWithdrawal.AllowDemoDepositWithdrawalFromApplication)
        {
            _logger.Info("AllowDemoDepositWithdrawalFromApplication is true in gui settings");
            return FundsManagementAction.OpenEmbeddedFundsManagement;
        }

        // OpenWebPage opens the browser only for the two known tab kinds; with OpenWebPage false
        // and embedding disallowed, the chain ends in Fallback.
        if (tabKind == FundsManagementTabKind.Withdrawal && _fundsManagementSettingsSection.Section.DemoDepositWithdrawal.OpenWebPage)
        {
            return FundsManagementAction.OpenDemoWithdrawalInExternalBrowser;
        }

        if (tabKind == FundsManagementTabKind.Deposits && _fundsManagementSettingsSection.Section.DemoDepositWithdrawal.OpenWebPage)
        {
            return FundsManagementAction.OpenDemoDepositInExternalBrowser;
        }

        _logger.Info("No matched conditions. Fallback");
        return FundsManagementAction.Fallback;
    }

    /// <summary>
    /// Order of checks: an account reported as SharedWithMe gets Fallback; then broker OAuth wins
    /// over referral links; then referral links, withdrawal before deposit, regardless of tab;
    /// finally the external browser action matching the tab.
    /// </summary>
    private async Task<FundsManagementAction> GetAvailableActionForLiveAccount(object? parameters,
                                                                               ICIdTraderAccount cIdTraderAccount,
                                                                               IPublicCancellationToken publicCancellationToken)
    {
        if (_sharingStatusDetectionService.GetStatus(cIdTraderAccount) == AccountSharingStatus.SharedWithMe)
        {
            _logger.Info("Current trader account is shared with me");
            return FundsManagementAction.Fallback;
        }

        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            await _brokerOAuthSettingsSection.ReadyAsync(publicCancellationToken);
            // The property pattern matches only FundsManagementViewModelParameters whose
            // DesiredTabKind is Withdrawal; null parameters or any other tab, e.g. Deposits,
            // select the deposit OAuth action.
            if (parameters is FundsManagementViewModelParameters { DesiredTabKind: FundsManagementTabKind.Withdrawal })
            {
                _logger.Info("Current trader account is live and withdrawal is requested and broker OAuth is enabled and embedded deposit/withdrawal is disabled");
                return FundsManagementAction.OpenLiveWithdrawalBrokerOAuth;
            }

            _logger.Info("Current trader account is live and deposit is requested and broker OAuth is enabled and embedded deposit/withdrawal is disabled");
            return FundsManagementAction.OpenLiveDepositBrokerOAuth;
        }

        if (_sponsorInfoRepositoryLazy.Value.UseReferralLinkForWithdrawal)
        {
            return FundsManagementAction.OpenLiveWithdrawalInExternalBrowser;
        }

        if (_sponsorInfoRepositoryLazy.Value.UseReferralLinkForDeposit)
        {
            return FundsManagementAction.OpenLiveDepositInExternalBrowser;
        }

        if (parameters is FundsManagementViewModelParameters { DesiredTabKind: FundsManagementTabKind.Withdrawal })
        {
            _logger.Info("Current trader account is live and withdrawal is requested and embedded deposit/withdrawal is disabled and broker OAuth is disabled");
            return FundsManagementAction.OpenLiveWithdrawalInExternalBrowser;
        }

        _logger.Info("Current trader account is live and deposit is requested and embedded deposit/withdrawal is disabled and broker OAuth is disabled");
        return FundsManagementAction.OpenLiveDepositInExternalBrowser;
    }

    /// <summary>
    /// Diagnostics only: both conditions log through DevError and return normally, leaving the
    /// decision to GetAvailableAction.
    /// </summary>
    private void Assert(object? parameters)
    {
        if (_buildConfiguration.IsElronexBroker)
        {
            _logger.DevError("Elronex is not supported due to quick deposit");
        }

        if (parameters is not null and not FundsManagementViewModelParameters)
        {
            _logger.DevError(parameters.GetType().ToString());
        }
    }
}
