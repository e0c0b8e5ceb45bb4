/*
 * Keeps a ready flag for having at least one loginable account, and opens a create-account screen
 * when there is none. Six events from the account repository, connection status, EULA service,
 * foreground state and top view model all call Check, which both updates IsReady and may navigate.
 * The constructor runs Check once, and Dispose unsubscribes the same six handlers. A pause flag,
 * toggled by the two public methods, suppresses navigation but not the IsReady update.
 */
using System;
using System.Linq;
using Mobile.Domain.Analytic.Amplitude;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Managers;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Social;
using Mobile.Infrastructure.AgreementConfirm;
using Mobile.Infrastructure.Application.States;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Connection.Managers
{
	/// <summary>
	/// Ready once the user is signed in, the EULA service and the account list are ready and at least one
	/// loginable account exists. With no account, while the app is in the foreground and navigation events are
	/// answered, it shows where the first account is made: the browser dialog when account pages open in a
	/// browser, else the demo page when demo accounts may be made, else the live page.
	/// </summary>
	public sealed class ShowCreateAccountPageIfNoTradingAccountsService : ReadyStatusProviderBase, IShowCreateAccountPageIfNoTradingAccountsService, IDisposable
	{
		private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
		private readonly IForegroundApplicationState _foregroundApplicationState;
		private readonly ICreateFirstAccountInBrowserDialogService _createFirstAccountInBrowserDialogService;
		private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
		private readonly IOpenDemoAccountPageService _openDemoAccountPageService;
		private readonly IOpenLiveAccountPageService _openLiveAccountPageService;
		private readonly ITopViewModelService _topViewModelService;
		private readonly IEulaConfirmationService _eulaConfirmationService;
		private readonly IBackStackInformationService _backStackInformationService;
		/// <summary>
		/// Starts true, so the first Check in the constructor can already navigate; while it is
		/// false, Check still updates IsReady but opens nothing.
		/// </summary>
		private bool _isRespondingToNavigationEvents = true;

		public ShowCreateAccountPageIfNoTradingAccountsService(
			ILoginableLinkedAccountRepository cloudCredentialsRepository,
			IGuiSettings<Core.GuiSettings.Model.CTID.CTIDSettingsSection> guiSettings,
			IGuiSettings<Core.GuiSettings.Model.BrokerOAuthSettingsSection> brokerOAuthSettings,
			IForegroundApplicationState foregroundApplicationState,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICreateFirstAccountInBrowserDialogService createFirstAccountInBrowserDialogService,
			ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
			Mobile.Domain.Application.Configuration.IBuildConfiguration buildConfiguration,
			IOpenDemoAccountPageService openDemoAccountPageService,
			IOpenLiveAccountPageService openLiveAccountPageService,
			ITopViewModelService topViewModelService,
			Core.Tools.Threading.Dispatcher.IMainThreadDispatcher mainThreadDispatcher,
			ISponsorInfoRepository sponsorInfoRepository,
			IEulaConfirmationService eulaConfirmationService,
			INavigationService navigationService,
			IAmplitudeFlagsRepository amplitudeFlagsRepository,
			IBackStackInformationService backStackInformationService)
		{
			_loginableLinkedAccountRepository = cloudCredentialsRepository;
			_foregroundApplicationState = foregroundApplicationState;
			_createFirstAccountInBrowserDialogService = createFirstAccountInBrowserDialogService;
			_cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
			_openDemoAccountPageService = openDemoAccountPageService;
			_openLiveAccountPageService = openLiveAccountPageService;
			_topViewModelService = topViewModelService;
			_eulaConfirmationService = eulaConfirmationService;
			_backStackInformationService = backStackInformationService;

			// Each handler added here has a matching removal in Dispose; a new subscription needs
			// one there too, or the event source keeps this instance referenced.
			_loginableLinkedAccountRepository.IsReadyChanged += Check;
			_loginableLinkedAccountRepository.Accounts.Changed += Check;
			_cIdMainConnectionStatusProvider.IsReadyChanged += Check;
			_eulaConfirmationService.IsReadyChanged += Check;
			_foregroundApplicationState.Activated += Check;
			_topViewModelService.TypeOfNavigatableViewModelChanged += Check;

			// Runs once now because no event may come if everything is already ready; this can
			// open a page during construction.
			Check();
		}

		public void StopRespondingToNavigationEvents()
		{
			_isRespondingToNavigationEvents = false;
		}

		public void StartRespondingToNavigationEvents()
		{
			_isRespondingToNavigationEvents = true;
			// Re-checks at once, so a page that was skipped while paused is shown now if there is
			// still no account.
			Check();
		}

		private void Check()
		{
			// If any dependency is not ready the answer is unknown, so IsReady goes false and
			// nothing is shown, even when accounts are listed.
			if (!_cIdMainConnectionStatusProvider.IsReady || !_eulaConfirmationService.IsReady || !_loginableLinkedAccountRepository.IsReady)
			{
				IsReady = false;
				return;
			}

			// A single account is enough; the screen choice below runs only for an empty list.
			if (_loginableLinkedAccountRepository.Accounts.Any())
			{
				IsReady = true;
				return;
			}

			// IsReady stays false while no account exists, whether or not a page is shown.
			IsReady = false;
			// Shown only while the app is active and responding, and not when a browser dialog is
			// already in the back stack, so repeated events such as Accounts.Changed followed by
			// Activated do not open a second browser dialog.
			if (!_isRespondingToNavigationEvents || !_foregroundApplicationState.IsActive
				|| _backStackInformationService.ContainsAnyAssignableType(typeof(ICreateFirstAccountInBrowserDialogViewModel)))
			{
				return;
			}

			// Order matters: the browser dialog wins when live creation is allowed and opens a web
			// page, then demo, then live. For example, with live allowed but no web page and demo
			// allowed, the demo page opens.
			if (_openLiveAccountPageService.IsLiveAccountCreationAllowed && _openLiveAccountPageService.CreateAccountTabOpensWebPage)
			{
				// The task is discarded, so Check does not wait for the dialog and does not
				// observe how it ends.
				_ = _createFirstAccountInBrowserDialogService.ShowAsync();
			}
			else if (_openDemoAccountPageService.IsDemoAccountCreationAllowed)
			{
				_ = _openDemoAccountPageService.ShowOpenDemoAccountPage();
			}
			else if (_openLiveAccountPageService.IsLiveAccountCreationAllowed)
			{
				// Reached only when demo creation is not allowed; if live is not allowed either,
				// nothing opens and IsReady stays false.
				_openLiveAccountPageService.ShowOpenLiveAccountPage();
			}
		}

		public void Dispose()
		{
			_loginableLinkedAccountRepository.IsReadyChanged -= Check;
			_loginableLinkedAccountRepository.Accounts.Changed -= Check;
			_cIdMainConnectionStatusProvider.IsReadyChanged -= Check;
			_eulaConfirmationService.IsReadyChanged -= Check;
			_foregroundApplicationState.Activated -= Check;
			_topViewModelService.TypeOfNavigatableViewModelChanged -= Check;
		}
	}
}
