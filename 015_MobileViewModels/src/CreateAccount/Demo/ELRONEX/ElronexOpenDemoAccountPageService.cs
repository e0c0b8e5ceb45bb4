/*
 * Elronex variant of the demo account entry point. It hands page display to the Elronex browser
 * service and answers whether creation is allowed from the demo settings section.
 */
using System.Threading.Tasks;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.GuiSettings;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using EnvironmentType = Mobile.Domain.Account.EnvironmentType;

namespace Mobile.ViewModels.CreateAccount.Demo.ELRONEX;

/// <summary>
/// The tab always opens a web page, shown by the Elronex browser service for the demo environment.
/// Readiness follows only the demo settings section.
/// </summary>
public sealed class ElronexOpenDemoAccountPageService : ReadyStatusWrapper, IOpenDemoAccountPageService
{
    /// <summary>
    /// Used both as the readiness source and for the creation-allowed flag.
    /// </summary>
    private readonly IGuiSettings<CreateDemoAccountSettingsSection> _createDemoAccountSettings;
    private readonly IElronexBrowserService _elronexBrowserService;

    public ElronexOpenDemoAccountPageService(IGuiSettings<CreateDemoAccountSettingsSection> createDemoAccountSettings, IElronexBrowserService elronexBrowserService)
        : base(createDemoAccountSettings)
    {
        _createDemoAccountSettings = createDemoAccountSettings;
        _elronexBrowserService = elronexBrowserService;
    }

    public bool CreateAccountTabOpensWebPage => true;

    public Task ShowOpenDemoAccountPage()
    {
        // Returns the browser service's task directly, so callers await the page display itself.
        return _elronexBrowserService.ShowCreateAccountPage(EnvironmentType.Demo);
    }

    /// <summary>
    /// Reports false while the demo settings are not ready, so the section is never read before it
    /// is loaded.
    /// </summary>
    public bool IsDemoAccountCreationAllowed => _createDemoAccountSettings.IsReady && _createDemoAccountSettings.Section.AllowCreationOfAdditionalDemoAccounts;
}
