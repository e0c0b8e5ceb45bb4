/*
 * Computes which fluid onboarding ribbon to show, if any, as a per-dependency value source. The
 * constructor subscribes Invalidate to every screen, settings, account, OAuth and login signal
 * that the calculation reads, and Dispose removes the same handlers before disposing the base.
 * CalculateValue walks an ordered chain of checks. The current screen must allow a ribbon, and a
 * hidden Apple email wins next. Broker OAuth builds then decide only from the OAuth rule. Other
 * builds need the account ribbon to be visible and all settings and account info to be ready, and
 * then choose a ribbon by account type and balance.
 */
using System;
using System.ComponentModel;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.AppleHiddenEmail;
using GuiDefinitions = Core.GuiSettings.Model.AccountCreation;
using GuiModel = Core.GuiSettings.Model;
using GuiSettings = Mobile.Domain.GuiSettings;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    [Export(InstanceKind.PerDependency, typeof(IFluidOnBoardingRibbonStateValueSource))]
    public sealed class FluidOnBoardingRibbonStateValueSource : ValueSourcePerDependency<FluidOnboardingRibbonState>, IFluidOnBoardingRibbonStateValueSource
    {
        private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        private readonly IAppleHiddenEmailValueSource _appleHiddenEmailValueSource;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdMainConnectionManager _cIdMainConnectionManager;
        private readonly ICurrentAccountRibbonVisibilityValueSource _currentAccountRibbonVisibilityValueSource;
        private readonly IFluidOnboardingShowOnCurrentScreenValueSource _fluidOnboardingShowOnCurrentScreenValueSource;
        private readonly ICIdGuiSettingsStorage _guiSettingsStorage;
        private readonly IOAuthFluidOnBoardingRepository _oAuthFluidOnBoardingRepository;
        private readonly GuiSettings.IGuiSettings<GuiModel.ProfileManagementSettingsSection> _profileManagementSettings;
        /// <summary>
        /// Taken once from the repository in the constructor; its Updated event is the one
        /// subscribed, and Dispose unsubscribes from this same instance.
        /// </summary>
        private readonly ITradingAccountInfo _tradingAccountInfo;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public FluidOnBoardingRibbonStateValueSource(IAccountCalculatedInfoProvider accountCalculatedInfoProvider, IAppleHiddenEmailValueSource appleHiddenEmailValueSource,
            IBuildConfiguration buildConfiguration, ICIdMainConnectionManager cIdMainConnectionManager,
            ICurrentAccountRibbonVisibilityValueSource currentAccountRibbonVisibilityValueSource,
            IFluidOnboardingShowOnCurrentScreenValueSource fluidOnboardingShowOnCurrentScreenValueSource, ICIdGuiSettingsStorage guiSettingsStorage,
            IOAuthFluidOnBoardingRepository oAuthFluidOnBoardingRepository,
            GuiSettings.IGuiSettings<GuiModel.ProfileManagementSettingsSection> profileManagementSettings,
            ITradingAccountInfoRepository tradingAccountInfoRepository)
        {
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _appleHiddenEmailValueSource = appleHiddenEmailValueSource;
            _buildConfiguration = buildConfiguration;
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _currentAccountRibbonVisibilityValueSource = currentAccountRibbonVisibilityValueSource;
            _fluidOnboardingShowOnCurrentScreenValueSource = fluidOnboardingShowOnCurrentScreenValueSource;
            _guiSettingsStorage = guiSettingsStorage;
            _oAuthFluidOnBoardingRepository = oAuthFluidOnBoardingRepository;
            _profileManagementSettings = profileManagementSettings;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _tradingAccountInfo = tradingAccountInfoRepository.TradingAccountInfo;

            // Every input of CalculateValueInternal invalidates the value when it changes.
            _fluidOnboardingShowOnCurrentScreenValueSource.Invalidated += Invalidate;
            _appleHiddenEmailValueSource.Invalidated += Invalidate;
            _currentAccountRibbonVisibilityValueSource.Invalidated += Invalidate;
            _oAuthFluidOnBoardingRepository.Changed += Invalidate;
            _oAuthFluidOnBoardingRepository.IsReadyChanged += Invalidate;
            _profileManagementSettings.Ready += Invalidate;
            _profileManagementSettings.NotReady += Invalidate;
            _guiSettingsStorage.Ready += Invalidate;
            _tradingAccountInfoRepository.Ready += Invalidate;
            _tradingAccountInfoRepository.NotReady += Invalidate;
            _tradingAccountInfo.Updated += Invalidate;
            _cIdMainConnectionManager.LoggedIn += Invalidate;
        }

        /// <summary>
        /// Each unsubscription mirrors one subscription in the constructor; a handler left attached
        /// would keep calling Invalidate after disposal.
        /// </summary>
        public override void Dispose()
        {
            _fluidOnboardingShowOnCurrentScreenValueSource.Invalidated -= Invalidate;
            _appleHiddenEmailValueSource.Invalidated -= Invalidate;
            _currentAccountRibbonVisibilityValueSource.Invalidated -= Invalidate;
            _oAuthFluidOnBoardingRepository.Changed -= Invalidate;
            _oAuthFluidOnBoardingRepository.IsReadyChanged -= Invalidate;
            _profileManagementSettings.Ready -= Invalidate;
            _profileManagementSettings.NotReady -= Invalidate;
            _guiSettingsStorage.Ready -= Invalidate;
            _tradingAccountInfoRepository.Ready -= Invalidate;
            _tradingAccountInfoRepository.NotReady -= Invalidate;
            _tradingAccountInfo.Updated -= Invalidate;
            _cIdMainConnectionManager.LoggedIn -= Invalidate;
            base.Dispose();
        }

        /// <summary>
        /// Lets callers force an invalidation without any of the subscribed events firing.
        /// </summary>
        public void OnUpdated() => Invalidate();

        /// <summary>
        /// Adapts the LoggedIn event, whose handler takes CIdLoggedInEventArgs, to the
        /// parameterless Invalidate; the arguments are ignored.
        /// </summary>
        private void Invalidate(Domain.Connection.CIdLoggedInEventArgs obj) => Invalidate();

        protected override FluidOnboardingRibbonState CalculateValue()
        {
            return CalculateValueInternal();
        }

        /// <summary>
        /// The order of the checks sets priority: a state returned by an earlier check hides every
        /// later one.
        /// </summary>
        private FluidOnboardingRibbonState CalculateValueInternal()
        {
            _logger.Debug("CalculateValueInternal");

            // Outside the supported tab screens no ribbon is shown, not even the hidden email
            // warning.
            if (_fluidOnboardingShowOnCurrentScreenValueSource.Value == false)
            {
                _logger.Debug("Current screen is not supported");
                return FluidOnboardingRibbonState.None;
            }

            // The hidden Apple email warning outranks both the OAuth rule and every account-based
            // ribbon.
            if (_appleHiddenEmailValueSource.Value)
            {
                return FluidOnboardingRibbonState.RibbonAppleHiddenAccountUsedIssue;
            }

            // In broker OAuth builds only the OAuth rule decides, and the visibility, settings and
            // account checks below are never reached.
            if (_buildConfiguration.IsBrokerOAuthEnabled)
            {
                // Needs both a ready repository and a non-null rule; if either is missing the
                // result is None.
                if (_oAuthFluidOnBoardingRepository is { IsReady: true, Rule: not null })
                {
                    return FluidOnboardingRibbonState.RibbonRuleFromProtoCIDGetInAppRibbonRes;
                }

                return FluidOnboardingRibbonState.None;
            }

            // While any of these inputs is hidden or not yet ready the result is None; their
            // Ready, NotReady and Invalidated subscriptions invalidate the value when that
            // changes.
            if (!_currentAccountRibbonVisibilityValueSource.Value)
            {
                return FluidOnboardingRibbonState.None;
            }

            if (_profileManagementSettings.IsNotReady())
            {
                return FluidOnboardingRibbonState.None;
            }

            if (!_tradingAccountInfoRepository.IsReady)
            {
                return FluidOnboardingRibbonState.None;
            }

            // Both profile management and its fluid onboarding switch must be on.
            if (!_profileManagementSettings.Section.IsEnabled || !_profileManagementSettings.Section.IsFluidOnboardingEnabled)
            {
                return FluidOnboardingRibbonState.None;
            }

            // Read from storage on each calculation rather than kept in a field.
            GuiDefinitions.CreateLiveAccountSettingsSection createLiveAccountSettings = _guiSettingsStorage.GetSection<GuiDefinitions.CreateLiveAccountSettingsSection>();
            bool isCreatingAdditionalLiveAccountsEnabled = createLiveAccountSettings.AllowCreationOfAdditionalLiveAccounts;

            // Demo accounts get the create-live ribbon only when extra live accounts may be
            // created. Live accounts get DepositNow only while the balance is zero or below; for
            // example, a balance of 0 gives DepositNow and a balance of 0.01 gives None.
            return _tradingAccountInfo.Type switch
            {
                EnvironmentType.Demo => isCreatingAdditionalLiveAccountsEnabled ? FluidOnboardingRibbonState.RibbonDemoAndCouldCreateLive : FluidOnboardingRibbonState.None,
                EnvironmentType.Live => _tradingAccountInfo.Balance > 0 ? FluidOnboardingRibbonState.None : FluidOnboardingRibbonState.DepositNow,
                _ => throw new InvalidEnumArgumentException()
            };
        }

        /// <summary>
        /// Static, so every instance of this per-dependency source shares one logger.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("FluidOnBoardingRibbonStateValueSource");
    }
}
