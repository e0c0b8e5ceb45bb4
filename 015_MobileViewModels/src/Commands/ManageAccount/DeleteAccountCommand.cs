/*
 * Requests the deletion URL with this command's own cancellation token, then opens it in the OAuth
 * browser or shows a message box. Executability is re-raised only when the broker OAuth settings
 * section changes readiness. Dispose unsubscribes and then cancels the token.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.GuiSettings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Commands.ManageAccount;

using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

/// <summary>
/// Opens the broker's account deletion page through an OAuth URL. It can run only on broker OAuth
/// builds whose settings name a deletion page; when no URL can be had, an error message is shown.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDeleteAccountCommand))]
public sealed class DeleteAccountCommand : AsyncMobileCommandBase, IDeleteAccountCommand
{
    private readonly IGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettingsSection;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdOAuthUrlService _cIdOAuthUrlService;
    private readonly IDialogService _dialogService;
    private readonly IOAuthBrowserService _oAuthBrowserService;
    /// <summary>
    /// Created once per command. Its public token is passed to each URL request, and it is
    /// cancelled in Dispose.
    /// </summary>
    private readonly IPrivateCancellationToken _privateCancellationToken;

    public DeleteAccountCommand(ICIdOAuthUrlService cIdOAuthUrlService,
        IBuildConfiguration buildConfiguration,
        IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettingsSection,
        IDialogService dialogService,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IOAuthBrowserService oAuthBrowserService)
    {
        _cIdOAuthUrlService = cIdOAuthUrlService;
        _buildConfiguration = buildConfiguration;
        _brokerOAuthSettingsSection = brokerOAuthSettingsSection;
        _dialogService = dialogService;
        _oAuthBrowserService = oAuthBrowserService;
        _privateCancellationToken = privateCancellationTokenFactory.Create();

        _brokerOAuthSettingsSection.IsReadyChanged += OnGuiSettingsIsReadyChanged;
    }

    private void OnGuiSettingsIsReadyChanged()
    {
        RaiseCanExecuteChanged();
    }

    protected override async Task ExecuteForMainThread()
    {
        await DeleteAccountAsync().HandleCancellation();
    }

    private async Task DeleteAccountAsync()
    {
        GetOAuthUrlActionResult getOAuthUrlActionResult =
            await _cIdOAuthUrlService.GetOAuthDeleteAccountUrl(_privateCancellationToken.PublicToken);

        if (getOAuthUrlActionResult.Succeed)
        {
            // The manage-profile title and the build's sign-in finish URL substring are passed
            // along with the URL.
            _oAuthBrowserService.OpenBrowser(getOAuthUrlActionResult.Url.NotNull(), LocalizedStrings.ManageProfile,
                _buildConfiguration.OAuthSignInFinishUrlSubstring);
            return;
        }

        // Any result that did not succeed gives the same generic error text with a single OK
        // button, whatever the cause.
        await _dialogService.ShowMessageBoxAsync(LocalizedStrings.Error,
            LocalizedStrings.SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker,
            LocalizedStrings.OK);
    }

    protected override bool CanExecuteForMainThread()
    {
        // The checks short-circuit in this order, so Section is read only once IsReady is true. A
        // null or empty deletion page URL disables the command. Only readiness changes are
        // followed here, so a change to the URL alone raises nothing from this class.
        return _buildConfiguration.IsBrokerOAuthEnabled
               && _brokerOAuthSettingsSection.IsReady
               && !_brokerOAuthSettingsSection.Section.AccountDeletionPageUrl.IsNullOrEmpty();
    }

    public override void Dispose()
    {
        _brokerOAuthSettingsSection.IsReadyChanged -= OnGuiSettingsIsReadyChanged;

        // Cancels the token that any URL request still running was given.
        _privateCancellationToken.Cancel();

        base.Dispose();
    }
}
