/*
 * Decides whether a user whom geo-IP places in the USA may keep using a trading account whose
 * broker does not allow US trading. The initial check runs until IsReady becomes true, and it asks
 * the user about residency at most once per day. If the user is not a resident, the service
 * becomes ready; if the user is a resident, a dialog is shown and the application is killed. Once
 * the service is ready, the account-switch check runs on every account change. It either sends the
 * user back to the last allowed account or kills the app. Both checks share one semaphore, and
 * signing out resets the initial check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Services;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Geo;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Managers;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Mobile.Domain.Services;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    [Export(typeof(IUsaResidentConfirmationService))]
    public sealed class UsaResidentConfirmationService : ReadyStatusProviderBase, IUsaResidentConfirmationService
    {
        /// <summary>
        /// A geo-IP country counts as the USA when either its ISO code equals UsCountryCode or its
        /// name equals UsCountryName.
        /// </summary>
        public const string UsCountryCode = "US";
        public const string UsCountryName = "Unites States of America";

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UsaResidentConfirmationService));

        private readonly IBackStackInformationService _backStackInformationService;
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICheckedUsaResidencyTodayService _checkedUsaResidencyTodayService;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        private readonly IConnectionManager _connectionManager;
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly IDialogService _dialogService;
        private readonly IFirstAvailableAccountLoggedInService _firstAvailableAccountLoggedInService;
        private readonly IGeoIpCountryRepository _geoIpCountryRepository;
        private readonly IKillApplicationService _killApplicationService;
        private readonly INavigationService _navigationService;
        private readonly IShowCreateAccountPageIfNoTradingAccountsService _showCreateAccountPageIfNoTradingAccountsService;
        private readonly ITopViewModelService _topViewModelService;
        /// <summary>
        /// A semaphore with a single slot makes the initial and account-switch checks run one at a
        /// time. Events that fire close together therefore queue up instead of checking, or opening
        /// dialogs, in parallel.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Set to true just before the kill dialog opens. From then on AreWeReadyForCheck returns
        /// false, so no other check can start.
        /// </summary>
        private bool _isResidentDialogShowing;
        /// <summary>
        /// Updated by every check that sees an allowed current account. It is the account restored
        /// after a switch to a disallowed one, and null here leads to the kill path instead.
        /// </summary>
        private ICIdTraderAccount _lastTradingAccountAllowedInUsa;
        /// <summary>
        /// Tracks whether the switch check is attached to NavigationEnded, so attaching and
        /// detaching never happen twice.
        /// </summary>
        private bool _switchAccountCheckNavigationSubscribed;

        public UsaResidentConfirmationService(
            IGeoIpCountryRepository geoIpCountryRepository,
            IDialogService dialogService,
            IKillApplicationService killApplicationService,
            ICIdLoggedInUserService cIdLoggedInUserService,
            INavigationService navigationService,
            IBackStackInformationService backStackInformationService,
            ITopViewModelService topViewModelService,
            IFirstAvailableAccountLoggedInService firstAvailableAccountLoggedInService,
            ICheckedUsaResidencyTodayService checkedUsaResidencyTodayService,
            ICurrentTraderAccountProvider currentTraderAccountProvider,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IConnectionManager connectionManager,
            IShowCreateAccountPageIfNoTradingAccountsService showCreateAccountPageIfNoTradingAccountsService)
            : base(Core.Tools.Threading.ThreadKind.MainThread)
        {
            _geoIpCountryRepository = geoIpCountryRepository;
            _dialogService = dialogService;
            _killApplicationService = killApplicationService;
            _cIdLoggedInUserService = cIdLoggedInUserService;
            _navigationService = navigationService;
            _backStackInformationService = backStackInformationService;
            _topViewModelService = topViewModelService;
            _firstAvailableAccountLoggedInService = firstAvailableAccountLoggedInService;
            _checkedUsaResidencyTodayService = checkedUsaResidencyTodayService;
            _currentTraderAccountProvider = currentTraderAccountProvider;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _connectionManager = connectionManager;
            _showCreateAccountPageIfNoTradingAccountsService = showCreateAccountPageIfNoTradingAccountsService;

            // Each of these events can make one of the AreWeReadyForCheck preconditions true, so
            // the initial check is retried on each one.
            _geoIpCountryRepository.GeoIpCountryChanged += TryShowInitialAgreementConfirmation;
            _navigationService.NavigationEnded += TryShowInitialAgreementConfirmation;
            _firstAvailableAccountLoggedInService.Confirmed += TryShowInitialAgreementConfirmation;
            _currentTraderAccountProvider.Ready += TryShowInitialAgreementConfirmation;
            _showCreateAccountPageIfNoTradingAccountsService.IsReadyChanged += TryShowInitialAgreementConfirmation;

            // NavigationEnded is attached to the switch check only on demand, through
            // SubscribeSwitchAccountCheckNavigation.
            _geoIpCountryRepository.GeoIpCountryChanged += TryPerformSwitchedAccountAvailabilityCheck;
            _currentTraderAccountProvider.CurrentTraderAccountChanged += TryPerformSwitchedAccountAvailabilityCheck;
            _currentTraderAccountProvider.Ready += TryPerformSwitchedAccountAvailabilityCheck;

            _cIdLoggedInUserService.SignedOut += ResetUsaConfirmationState;

            // Tries once at construction in case every precondition already holds.
            TryShowInitialAgreementConfirmation();
        }

        /// <summary>
        /// True only when the signed-in user's email equals one fixed address. That user is exempt
        /// from the restriction, and with no signed-in user the property is false.
        /// </summary>
        private bool UserIsAnAppleReviewer => _cIdLoggedInUserService.LoggedInUser?.Email == "store-reviewer@test.example";

        /// <summary>
        /// With no known geo-IP country, both comparisons are false, so the user does not count as
        /// being in the USA.
        /// </summary>
        private bool WeAreInUsa => _geoIpCountryRepository.GeoIpCountry?.CountryIsoCode == UsCountryCode ||
                           _geoIpCountryRepository.GeoIpCountry?.CountryName == UsCountryName;

        /// <summary>
        /// Looks up the broker configuration by the current account's broker name, using an empty
        /// name when there is no account. A broker missing from the set counts as allowed;
        /// otherwise IsUSTradingEnabled decides.
        /// </summary>
        private bool CurrentTradingAccountIsAllowedInUsa
        {
            get
            {
                _brokerConfigurationRepository.Set.TryGetValue(_currentTraderAccountProvider.CurrentTraderAccount?.BrokerName ?? string.Empty, out var brokerConfiguration);

                if (brokerConfiguration == null) return true;

                return brokerConfiguration.IsUSTradingEnabled;
            }
        }

        /// <summary>
        /// Runs on sign-out. It makes the initial check run again for the next user, saves a
        /// cleared daily answer, and re-attaches the NavigationEnded handler that
        /// StartConfirmationProcessAsync detached once the service was ready.
        /// </summary>
        private void ResetUsaConfirmationState()
        {
            IsReady = false;
            _checkedUsaResidencyTodayService.ForceReset();

            _navigationService.NavigationEnded += TryShowInitialAgreementConfirmation;
        }

        private void TryShowInitialAgreementConfirmation()
        {
            // Not awaited, so the event raiser continues at once. The semaphore orders the check
            // against other checks.
            _ = StartConfirmationProcessAsync();
        }

        private async Task StartConfirmationProcessAsync()
        {
            await _semaphore.WaitAsync();

            try
            {
                // The semaphore is released in finally, so an exception or an early return inside
                // the check cannot leave the other check waiting forever.
                await RunInitialCheck();
            }
            finally
            {
                _semaphore.Release();

                // Once ready, navigation no longer needs to retry the initial check. The other
                // handlers stay attached, but RunInitialCheck returns at once while IsReady is
                // true.
                if (IsReady)
                {
                    _navigationService.NavigationEnded -= TryShowInitialAgreementConfirmation;
                }
            }
        }

        private void TryPerformSwitchedAccountAvailabilityCheck()
        {
            _ = StartSwitchedAccountAvailabilityCheckAsync();
        }

        private async Task StartSwitchedAccountAvailabilityCheckAsync()
        {
            await _semaphore.WaitAsync();

            try
            {
                // Unlike the initial check, this one removes no handlers afterwards, because every
                // later account change must be checked again.
                await RunAccountSwitchCheck();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Waits until IsReady is true or every precondition holds. It then records the current
        /// account if it is allowed. If the restriction does not apply, it only marks the service
        /// ready; otherwise it resolves today's answer. A non-resident answer is saved and marks
        /// the service ready, while a resident answer leads to the kill dialog and leaves IsReady
        /// false.
        /// </summary>
        private async Task RunInitialCheck()
        {
            if (IsReady) return;
            if (!AreWeReadyForCheck()) return;

            if (CurrentTradingAccountIsAllowedInUsa)
            {
                _lastTradingAccountAllowedInUsa = _currentTraderAccountProvider.CurrentTraderAccount;
            }

            if (!IsUsaResidencyRestrictionApplicable())
            {
                IsReady = true;

                return;
            }

            // Here the stored answer can only be null or true, because a stored false makes
            // IsUsaResidencyRestrictionApplicable return false. Null opens the dialog, while a
            // stored true skips it and goes straight to the kill path.
            var isUsaResidentToday = _checkedUsaResidencyTodayService.IsUsaResident ?? await AskUserIfHeIsAUsaResidentAsync();

            if (isUsaResidentToday == false)
            {
                _checkedUsaResidencyTodayService.SetStatusAndResetCheckDate(isUsaResidentToday);

                IsReady = true;

                return;
            }

            await ShowNoUsaAccountsDialogAndKillTheApp();
        }

        /// <summary>
        /// Runs only after the initial check has finished. While its preconditions are missing, it
        /// stays attached to NavigationEnded so it retries after the next navigation, and it
        /// detaches once they hold.
        /// </summary>
        private async Task RunAccountSwitchCheck()
        {
            if (!IsReady) return;

            if (!AreWeReadyForCheck())
            {
                SubscribeSwitchAccountCheckNavigation();

                return;
            }

            UnsubscribeSwitchAccountCheckNavigation();

            if (CurrentTradingAccountIsAllowedInUsa)
            {
                _lastTradingAccountAllowedInUsa = _currentTraderAccountProvider.CurrentTraderAccount;
            }

            if (!IsUsaResidencyRestrictionApplicable()) return;

            // Null means the user has not answered today, so the user is asked and the answer is
            // saved. A non-resident may keep the disallowed account. A resident, whether the
            // answer is fresh or was stored earlier, falls through to the restore-or-kill step.
            if (_checkedUsaResidencyTodayService.IsUsaResident == null)
            {
                var isUsaResidentToday = await AskUserIfHeIsAUsaResidentAsync();

                _checkedUsaResidencyTodayService.SetStatusAndResetCheckDate(isUsaResidentToday);

                if (isUsaResidentToday == false) return;
            }

            // The user is moved back to a previously seen allowed account when there is one. With
            // no allowed account seen since start, the app is killed.
            if (_lastTradingAccountAllowedInUsa != null)
            {
                await ShowThisAccountsIsNotForUsaDialogAndReturnToThePreviousAccount(_lastTradingAccountAllowedInUsa);
            }
            else
            {
                await ShowNoUsaAccountsDialogAndKillTheApp();
            }
        }

        /// <summary>
        /// Every condition must hold. These are: the create-account service is ready, a user is
        /// signed in, no kill dialog is open, a navigable view model is on top, the geo-IP country
        /// is known, the account provider is ready with a current account, no first-account
        /// confirmation is pending, and no authentication or dialog view model is on the back
        /// stack.
        /// </summary>
        private bool AreWeReadyForCheck()
        {
            if (!_showCreateAccountPageIfNoTradingAccountsService.IsReady) return false;

            if (_cIdLoggedInUserService.LoggedInUser == null) return false;
            if (_isResidentDialogShowing) return false;
            if (_topViewModelService.TypeOfNavigatableViewModel == null) return false;
            if (_geoIpCountryRepository.GeoIpCountry == null) return false;
            if (_currentTraderAccountProvider.IsNotReady()) return false;
            if (_currentTraderAccountProvider.CurrentTraderAccount == null) return false;
            if (_firstAvailableAccountLoggedInService.NeedsConfirmation) return false;

            if (_backStackInformationService.ContainsAnyAssignableType(typeof(IAuthenticationViewModelBase), typeof(IDialogViewModel)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in this order. Reading IsUsaResident on the last line also clears an
        /// answer from a previous day in memory.
        /// </summary>
        private bool IsUsaResidencyRestrictionApplicable()
        {
            if (UserIsAnAppleReviewer) return false;
            if (!WeAreInUsa) return false;
            if (CurrentTradingAccountIsAllowedInUsa) return false;
            if (_checkedUsaResidencyTodayService.IsUsaResident == false) return false;

            return true;
        }

        private async Task<bool> AskUserIfHeIsAUsaResidentAsync()
        {
            var result = await _dialogService.ShowModalConfirmationAsync(
                string.Empty,
                MobileStrings.AccessFromUSConfirmIfYouAreUSResident,
                MobileStrings.UsResidentConfirmation_IAmAUsResident,
                MobileStrings.UsResidentConfirmation_IAmNotAUsResident);

            _logger.Info($"US residency confirmation result: dialog: {result.IsSuccess}, dialog value: {result.Value}");

            return result.SucceededWith(true);
        }

        /// <summary>
        /// ForceReset first saves a cleared answer, so the user is asked again on the next launch.
        /// The flag then blocks other checks while the dialog is open, and the application is
        /// killed once the dialog is closed.
        /// </summary>
        private async Task ShowNoUsaAccountsDialogAndKillTheApp()
        {
            _checkedUsaResidencyTodayService.ForceReset();

            _isResidentDialogShowing = true;

            await _dialogService.ShowModalConfirmationAsync(
                string.Empty,
                MobileStrings.YouHaveNoAccountsAvailableInUS,
                MobileStrings.OK);

            _killApplicationService.KillApplication();
        }

        /// <summary>
        /// After the user closes the dialog, this logs back in with the previous allowed account.
        /// The login result is neither awaited nor checked.
        /// </summary>
        private async Task ShowThisAccountsIsNotForUsaDialogAndReturnToThePreviousAccount(ICIdTraderAccount previousAccount)
        {
            await _dialogService.ShowModalConfirmationAsync(string.Empty,
                MobileStrings.AccountNotAvailableInUSSelectAnotherOrUseCurrent, MobileStrings.OK);

            _connectionManager.LoginToServerWithExistingAccount(previousAccount).IgnoreMethodResult();
        }

        private void SubscribeSwitchAccountCheckNavigation()
        {
            if (_switchAccountCheckNavigationSubscribed) return;

            _navigationService.NavigationEnded += TryPerformSwitchedAccountAvailabilityCheck;
            _switchAccountCheckNavigationSubscribed = true;
        }

        private void UnsubscribeSwitchAccountCheckNavigation()
        {
            if (!_switchAccountCheckNavigationSubscribed) return;

            _navigationService.NavigationEnded -= TryPerformSwitchedAccountAvailabilityCheck;
            _switchAccountCheckNavigationSubscribed = false;
        }

        /// <summary>
        /// Detaches every handler the constructor or SubscribeSwitchAccountCheckNavigation may have
        /// attached, then disposes the semaphore.
        /// </summary>
        public void Dispose()
        {
            _geoIpCountryRepository.GeoIpCountryChanged -= TryShowInitialAgreementConfirmation;
            _navigationService.NavigationEnded -= TryShowInitialAgreementConfirmation;
            _firstAvailableAccountLoggedInService.Confirmed -= TryShowInitialAgreementConfirmation;
            _currentTraderAccountProvider.Ready -= TryShowInitialAgreementConfirmation;
            _showCreateAccountPageIfNoTradingAccountsService.IsReadyChanged -= TryShowInitialAgreementConfirmation;

            _geoIpCountryRepository.GeoIpCountryChanged -= TryPerformSwitchedAccountAvailabilityCheck;
            _navigationService.NavigationEnded -= TryPerformSwitchedAccountAvailabilityCheck;
            _currentTraderAccountProvider.Ready -= TryPerformSwitchedAccountAvailabilityCheck;
            _currentTraderAccountProvider.CurrentTraderAccountChanged -= TryPerformSwitchedAccountAvailabilityCheck;

            _cIdLoggedInUserService.SignedOut -= ResetUsaConfirmationState;

            _semaphore.Dispose();
        }
    }
}
