/*
 * Live account page service for the Elronex broker. Opening the page hands the live environment to
 * the Elronex browser service, and creation is allowed only when the live account settings are
 * ready and permit additional accounts. Readiness comes from the wrapped settings, and the create
 * tab always opens a web page.
 */
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.GuiSettings;

namespace Mobile.ViewModels.CreateAccount.Live.ELRONEX;

public sealed class ElronexOpenLiveAccountPageService : ReadyStatusWrapper, IOpenLiveAccountPageService
{
	private readonly IElronexBrowserService _browserService;
	private readonly IGuiSettings<CreateLiveAccountSettingsSection> _createLiveAccountSettings;

	public ElronexOpenLiveAccountPageService(IGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings, IElronexBrowserService browserService)
		: base(createLiveAccountSettings)
	{
		_createLiveAccountSettings = createLiveAccountSettings;
		_browserService = browserService;
	}

	public void ShowOpenLiveAccountPage() =>
		_browserService.ShowCreateAccountPage(EnvironmentType.Live);

	public bool IsLiveAccountCreationAllowed =>
		_createLiveAccountSettings.IsReady && _createLiveAccountSettings.Section.AllowCreationOfAdditionalLiveAccounts;

	public bool CreateAccountTabOpensWebPage => true;
}
