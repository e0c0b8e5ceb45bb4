/*
 * View model for the Elronex create-account screen. It offers commands that open the demo and live
 * account pages, each enabled only while its service allows creation, and it shows the signed-in
 * identity as one line of text. That text is a calculated field, recomputed from the connection
 * status provider whenever a user logs in, signs out or updates the profile. Once the server
 * connection authenticates, the navigation back stack is replaced with the trade app. Dispose must
 * run to detach the four event handlers added in the constructor.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.CreateAccount.Elronex;

[Export]
public sealed class ElronexCreateAccountViewModel : ViewModel, IElronexCreateAccountViewModel
{
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
	private readonly ICalculatedField<string> _idString;
	private readonly INavigationService _navigationService;
	private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;

	public ElronexCreateAccountViewModel(IBuildConfiguration buildConfiguration,
		ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
		IOpenDemoAccountPageService openDemoAccountPageService,
		IOpenLiveAccountPageService openLiveAccountPageService,
		IServerConnectionStatusProvider serverConnectionStatusProvider,
		INavigationService navigationService)
	{
		_buildConfiguration = buildConfiguration;
		_cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
		_serverConnectionStatusProvider = serverConnectionStatusProvider;
		_navigationService = navigationService;

		DemoAccountPageCommand = new MobileRelayCommand(() => openDemoAccountPageService.ShowOpenDemoAccountPage(), () => openDemoAccountPageService.IsDemoAccountCreationAllowed);
		LiveAccountPageCommand = new MobileRelayCommand(openLiveAccountPageService.ShowOpenLiveAccountPage, () => openLiveAccountPageService.IsLiveAccountCreationAllowed);

		// Registers IdString as a calculated field under its property name, so each Refresh
		// recomputes it through CalculateIdString.
		_idString = CalculatedFields.CreateCalculatedField<string>(this, nameof(IdString), CalculateIdString);

		_serverConnectionStatusProvider.Authenticated += OnServerConnectionAuthenticated;
		_cIdMainConnectionStatusProvider.LoggedIn += OnCIdMainConnectionStatusProviderLoggedIn;
		_cIdMainConnectionStatusProvider.SignedOut += OnCIdMainConnectionStatusProviderSignedOut;
		_cIdMainConnectionStatusProvider.ProfileUpdated += OnCIdMainConnectionStatusProviderProfileUpdated;
		// Computes the text after the subscriptions are in place, so a user who logged in before
		// this view model existed is shown as well.
		_idString.Refresh();
	}

	public IMobileCommand DemoAccountPageCommand { get; }

	public IMobileCommand LiveAccountPageCommand { get; }

	public string IdString => _idString.Value;

	public string AnalyticScreenId => "ElronexCreateAccount";

	public string Title => string.Empty;

	/// <summary>
	/// Reacts to any authentication the same way, whatever the arguments, by setting the trade app
	/// as the back stack with default parameters.
	/// </summary>
	private void OnServerConnectionAuthenticated(AuthenticatedArgs authenticatedArgs) =>
		_navigationService.SetBackStack(typeof(TradeAppViewModel), new TradeAppViewModelParameters());

	private void OnCIdMainConnectionStatusProviderLoggedIn(CIdLoggedInEventArgs cIdLoggedInEventArgs) =>
		_idString.Refresh();

	private void OnCIdMainConnectionStatusProviderSignedOut() =>
		_idString.Refresh();

	private void OnCIdMainConnectionStatusProviderProfileUpdated() =>
		_idString.Refresh();

	/// <summary>
	/// With a logged-in user whose email is e and a configured ID name N, the result is "N: e";
	/// with no logged-in user it is an empty string.
	/// </summary>
	private string CalculateIdString() =>
		_cIdMainConnectionStatusProvider.LoggedInUser is not null
			? _buildConfiguration.CTraderIdName + ": " + _cIdMainConnectionStatusProvider.LoggedInUser.Email
			: string.Empty;

	/// <summary>
	/// Disposes both commands and removes every handler the constructor added, so the longer-lived
	/// providers stop calling into a disposed view model.
	/// </summary>
	public override void Dispose()
	{
		DemoAccountPageCommand.Dispose();
		LiveAccountPageCommand.Dispose();
		_serverConnectionStatusProvider.Authenticated -= OnServerConnectionAuthenticated;
		_cIdMainConnectionStatusProvider.LoggedIn -= OnCIdMainConnectionStatusProviderLoggedIn;
		_cIdMainConnectionStatusProvider.SignedOut -= OnCIdMainConnectionStatusProviderSignedOut;
		_cIdMainConnectionStatusProvider.ProfileUpdated -= OnCIdMainConnectionStatusProviderProfileUpdated;
		base.Dispose();
	}
}
