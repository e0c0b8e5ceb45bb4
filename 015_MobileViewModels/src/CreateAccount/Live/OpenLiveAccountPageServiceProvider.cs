/*
 * Resolves the live account page service used by the rest of the app. It holds no logic beyond the
 * choice made in the constructor: readiness, allowance checks and page opening all come from the
 * selected service, which receives only the constructor arguments it needs. The choice cannot
 * change later, because IsElronexBroker is read only during construction.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Social;
using Mobile.ViewModels.CreateAccount.Live.ELRONEX;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.CreateAccount.Live;

/// <summary>
/// Exported implementation of the page service; picks the Elronex or general service once, from
/// build configuration, and forwards every member to it.
/// </summary>
[Export(typeof(IOpenLiveAccountPageService))]
public sealed class OpenLiveAccountPageServiceProvider : IOpenLiveAccountPageService
{
	/// <summary>
	/// Never null after construction, since both branches assign a new instance.
	/// </summary>
	private readonly IOpenLiveAccountPageService _implementation;

	public OpenLiveAccountPageServiceProvider(
		IElronexBrowserService elronexBrowserService,
		IGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings,
		INavigationService navigationService,
		IBrowserService browserService,
		IAnalyticService analyticService,
		IBuildConfiguration buildConfiguration,
		IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
		ICIdOAuthUrlService cIdUrlService,
		IDialogService dialogService,
		IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
		ISingularAsyncOperationFactory singularAsyncOperationFactory,
		IAskUserForReloginService askUserForReloginService,
		ISponsorInfoRepository sponsorInfoRepository,
		IOAuthBrowserService oAuthBrowserService)
	{
		if (buildConfiguration.IsElronexBroker)
		{
			// Only the live settings and the Elronex browser are passed, so the Elronex service
			// never sees build configuration or OAuth settings.
			_implementation = new ElronexOpenLiveAccountPageService(createLiveAccountSettings, elronexBrowserService);
		}
		else
		{
			// All dependencies are requested even though the Elronex branch uses only two of
			// them.
			_implementation = new OpenLiveAccountPageService(createLiveAccountSettings,
				navigationService,
				browserService,
				analyticService,
				buildConfiguration,
				addParametersToUrlServiceIfNeeded,
				cIdUrlService,
				dialogService,
				brokerOAuthSettings,
				singularAsyncOperationFactory,
				askUserForReloginService,
				sponsorInfoRepository,
				oAuthBrowserService);
		}
	}

	public bool IsReady => _implementation.IsReady;

	/// <summary>
	/// The accessors attach handlers directly to the inner service, so it raises them itself, and
	/// removing a handler through this provider detaches it there.
	/// </summary>
	public event Action? IsReadyChanged
	{
		add => _implementation.IsReadyChanged += value;
		remove => _implementation.IsReadyChanged -= value;
	}

	/// <summary>
	/// Returns the inner service's event object itself, so listeners registered through it belong
	/// to the inner service.
	/// </summary>
	public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _implementation.IsReadyChangedEvent;

	public event Action? Ready
	{
		add => _implementation.Ready += value;
		remove => _implementation.Ready -= value;
	}

	public event Action? NotReady
	{
		add => _implementation.NotReady += value;
		remove => _implementation.NotReady -= value;
	}

	public bool IsLiveAccountCreationAllowed => _implementation.IsLiveAccountCreationAllowed;

	public bool CreateAccountTabOpensWebPage => _implementation.CreateAccountTabOpensWebPage;

	/// <summary>
	/// For the general service this starts its async operation and returns at once; for Elronex it
	/// opens the browser page directly.
	/// </summary>
	public void ShowOpenLiveAccountPage() =>
		_implementation.ShowOpenLiveAccountPage();
}
