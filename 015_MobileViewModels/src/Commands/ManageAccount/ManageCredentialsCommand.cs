/*
 * Opens the page where the user manages sign-in credentials. With broker OAuth enabled in the
 * build configuration, it requests an OAuth URL and opens it in the OAuth browser. An expired
 * token that cannot be refreshed goes to the relogin prompt instead, and any other failure shows a
 * generic error. With broker OAuth disabled, it opens a plain credentials URL in the regular
 * browser. Every request uses one private cancellation token that Dispose cancels, and the
 * readiness of the broker settings section feeds CanExecute.
 */
using System;
using System.Threading.Tasks;
using Core.GuiSettings.Model;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.GuiSettings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Settings;

namespace Mobile.ViewModels.Commands.ManageAccount;

using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

public sealed class ManageCredentialsCommand : AsyncMobileCommandBase, IManageAccountCommand
{
    private readonly IAskUserForReloginService _askUserForReloginService;
    private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettingsSection;
    private readonly IBrowserService _browserService;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdOAuthUrlService _cIdOAuthUrlService;
    private readonly ICIdUrlService _cIdUrlService;
    private readonly IDialogService _dialogService;
    private readonly IOAuthBrowserService _oAuthBrowserService;
    private readonly IPrivateCancellationToken _privateCancellationToken;

    public ManageCredentialsCommand(ICIdOAuthUrlService cIdOAuthUrlService,
        ICIdUrlService cIdUrlService,
        IBrowserService browserService,
        IBuildConfiguration buildConfiguration,
        IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettingsSection, IDialogService dialogService,
        IAskUserForReloginService askUserForReloginService, IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IOAuthBrowserService oAuthBrowserService)
    {
        _cIdOAuthUrlService = cIdOAuthUrlService;
        _cIdUrlService = cIdUrlService;
        _browserService = browserService;
        _buildConfiguration = buildConfiguration;
        _brokerOAuthSettingsSection = brokerOAuthSettingsSection;
        _dialogService = dialogService;
        _askUserForReloginService = askUserForReloginService;
        _oAuthBrowserService = oAuthBrowserService;
        // One token serves the command's whole lifetime, and every request receives its
        // PublicToken.
        _privateCancellationToken = privateCancellationTokenFactory.Create();

        // Until the settings section is ready, CanExecute cannot see the page URL, so each
        // readiness change raises CanExecuteChanged again.
        _brokerOAuthSettingsSection.IsReadyChanged += OnGuiSettingsIsReadyChanged;
    }

    private void OnGuiSettingsIsReadyChanged()
    {
        RaiseCanExecuteChanged();
    }

    protected override async Task ExecuteForMainThread()
    {
        await ManageCredentialsAsync().HandleCancellation();
    }

    private async Task ManageCredentialsAsync()
    {
        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            await ManageOAuthCredentialsAsync();
        }
        else
        {
            GetUrlActionResult getUrlActionResult = await _cIdUrlService.GetManageCredentialsUrl(_privateCancellationToken.PublicToken);

            // A null or unsuccessful result is ignored silently; this path shows no browser and no
            // dialog.
            if (getUrlActionResult != null && getUrlActionResult.Succeed)
            {
                _browserService.OpenBrowser(getUrlActionResult.Url.NotNull(), LocalizedStrings.Credentials);
            }
        }
    }

    private async Task ManageOAuthCredentialsAsync()
    {
        GetOAuthUrlActionResult getOAuthUrlActionResult =
            await _cIdOAuthUrlService.GetOAuthManageCredentialsUrl(_privateCancellationToken.PublicToken);

        if (getOAuthUrlActionResult.Succeed)
        {
            // The finish substring may be null and is passed to the OAuth browser together with
            // the URL.
            string? oAuthSignInFinishUrlSubstring = _buildConfiguration.OAuthSignInFinishUrlSubstring;
            _oAuthBrowserService.OpenBrowser(getOAuthUrlActionResult.Url.NotNull(), LocalizedStrings.Credentials,
                oAuthSignInFinishUrlSubstring);
            return;
        }

        // Only this error leads to the relogin dialog, which may log the user out. Every other
        // failure falls through to the generic message.
        if (getOAuthUrlActionResult is
            {
                Error: GetOAuthUrlActionError.ExpiredAccessTokenAndFailedToRefreshAccessToken
            })
        {
            await _askUserForReloginService.ShowDialogAndLogOutIfNeededAsync(_privateCancellationToken.PublicToken);
            return;
        }

        await _dialogService.ShowMessageBoxAsync(LocalizedStrings.Error,
            LocalizedStrings.SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker,
            LocalizedStrings.OK);
    }

    protected override bool CanExecuteForMainThread()
    {
        if (!_buildConfiguration.IsBrokerOAuthEnabled)
        {
            return true;
        }

        // Worked cases: OAuth disabled gives true. OAuth enabled with the section not ready gives
        // true. A ready section with a null or empty CredentialsChangingPageUrl gives false. A
        // ready section with a URL gives true.
        if (_brokerOAuthSettingsSection is
            {
                IsReady: true
            }
            && _brokerOAuthSettingsSection.Section.CredentialsChangingPageUrl.IsNullOrEmpty())
        {
            return false;
        }

        return true;
    }

    public override void Dispose()
    {
        _brokerOAuthSettingsSection.IsReadyChanged -= OnGuiSettingsIsReadyChanged;

        // Cancels the shared token whose PublicToken every request was given, so requests still
        // pending are signalled once the command is disposed.
        _privateCancellationToken.Cancel();

        base.Dispose();
    }
}
