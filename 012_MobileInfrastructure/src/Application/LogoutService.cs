/*
 * Signs the user out. LogoutWithDialogOnFailureAsync checks that the network is connected and the
 * CId connection is ready, and otherwise shows an error dialog and returns false. LogoutAsync runs
 * the CId and server logout through the main thread dispatcher with important priority, then shows
 * the login screen and tracks a sign-out analytics event.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Account;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.CId;
using Mobile.Domain.Extensions;
using Mobile.Domain.Network;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.Application;

[Export(typeof(ILogoutService))]
public class LogoutService : ILogoutService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("LogoutService");

	private readonly IAnalyticService _analyticService;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly IConnectionManager _connectionManager;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;
	private readonly INetworkStateProvider _networkStateProvider;
	private readonly ILoginScreenService _loginScreenService;
	private readonly IDialogService _dialogService;

	public LogoutService(
		IMainThreadDispatcher mainThreadDispatcher,
		IAnalyticService analyticService,
		IBuildConfiguration buildConfiguration,
		IConnectionManager connectionManager,
		ILoginScreenService loginScreenService,
		INetworkStateProvider networkStateProvider,
		IDialogService dialogService)
	{
		_mainThreadDispatcher = mainThreadDispatcher;
		_analyticService = analyticService;
		_buildConfiguration = buildConfiguration;
		_connectionManager = connectionManager;
		_loginScreenService = loginScreenService;
		_networkStateProvider = networkStateProvider;
		_dialogService = dialogService;
	}

	/// <summary>
	/// False when the build configuration disables the sign-out button; neither logout method
	/// checks this itself.
	/// </summary>
	public bool IsAllowed => !_buildConfiguration.DisableSignOutButton;

	public async Task<bool> LogoutWithDialogOnFailureAsync()
	{
		_logger.Info(nameof(LogoutWithDialogOnFailureAsync));

		// Either condition alone blocks logout: a disconnected network, or a CId connection that
		// is not ready.
		if (_networkStateProvider.NetworkState == NetworkState.Disconnected || _connectionManager.CId.IsNotReady())
		{
			await _dialogService.ShowDialogAsync(MobileStrings.Error, MobileStrings.PleaseCheckYourInternetConnectionAndTryAgain, MobileStrings.OK);
			return false;
		}

		await LogoutAsync();
		// True only means the logout path was run after the connectivity checks passed.
		return true;
	}

	public async Task LogoutAsync()
	{
		_logger.Info(nameof(LogoutAsync));

		// The login screen is shown and the event tracked only after the dispatched logout task
		// has completed.
		await _mainThreadDispatcher.ExecuteAsync(InternalLogoutAsync, nameof(LogoutAsync), DispatcherPriority.Important);

		_loginScreenService.ShowLogInScreen();
		_analyticService.Track(new SignOutClickedAnalyticEvent());
	}

	private async Task InternalLogoutAsync()
	{
		await _connectionManager.LogOutFromCIdAndServerButWaitCIdConnectionAppeared();
	}
}
