using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Invite;
using Mobile.Domain.MaintenanceMode;
using Mobile.Domain.Network;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Controls.SelectLanguageControl;
using Mobile.ViewModels.ErrorScreens;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CId.WebView;

/// <summary>
/// Sign-in through the broker's own web login page. The web view starts at the OAuth URL; each page
/// it reaches is checked for a token, and a token signs the user in, after which the app opens as
/// after any login. A page that fails to load shows the offline or the site-unavailable screen;
/// "Try again" there reloads the login page, closing it leaves this screen.
/// </summary>
[Export(InstanceKind.Factory, typeof(OAuthWebViewSignInViewModel))]
public sealed class OAuthWebViewSignInViewModel : AuthenticationViewModelBase, IPageViewModelWithoutBackStack
{
    private readonly IOAuthUrlProvider _urlProvider;
    private readonly IOAuthTokenExtractor _tokenExtractor;
    private readonly ICIdMainConnectionManager _connectionManager;
    private readonly IWebViewErrorScreenService _webViewErrorScreenService;
    private readonly INetworkStateProvider _networkStateProvider;
    private string _urlToSetToWebView;
    private string _currentWebViewUrl;

    public OAuthWebViewSignInViewModel(
        IOAuthUrlProvider urlProvider,
        IOAuthTokenExtractor tokenExtractor,
        ICIdMainConnectionManager connectionManager,
        IWebViewErrorScreenService webViewErrorScreenService,
        INetworkStateProvider networkStateProvider,
        Func<IViewInteraction> viewInteractionFactory,
        IFullScreenProgressService fullScreenProgressService,
        IDialogService dialogService,
        Func<ITroubleshootingClickCommand> troubleshootingClickCommandFactory,
        INavigationService navigationService,
        IMaintenanceModeInfoService maintenanceModeInfoService,
        Func<ISelectLanguageControlViewModel> selectLanguageControlViewModelFactory,
        IStartupBackStackConfigurationFactory startupBackStackConfigurationFactory,
        IStartupLinkProvider startupLinkProvider,
        IValidationAdapterFactory validationAdapterFactory,
        IBuildConfiguration buildConfiguration,
        IShowPartnerTabOnAttributionStatusProvider showPartnerTabOnAttributionStatusProvider)
        : base(EmptyValidator.Instance, fullScreenProgressService, dialogService, troubleshootingClickCommandFactory,
            navigationService, maintenanceModeInfoService, selectLanguageControlViewModelFactory,
            startupBackStackConfigurationFactory, startupLinkProvider, validationAdapterFactory, buildConfiguration,
            showPartnerTabOnAttributionStatusProvider)
    {
        _urlProvider = urlProvider;
        _tokenExtractor = tokenExtractor;
        _connectionManager = connectionManager;
        _webViewErrorScreenService = webViewErrorScreenService;
        _networkStateProvider = networkStateProvider;

        RefreshUrlInteraction = viewInteractionFactory();
        ShowErrorScreenCommand = new AsyncMobileRelayCommand(ShowErrorScreen);

        _urlToSetToWebView = _urlProvider.Url;
        _urlProvider.UrlChanged += OnUrlChanged;
    }

    public override string AnalyticScreenId => "OAuthWebViewSignIn";

    /// <summary>
    /// The login page the web view loads; follows the URL provider.
    /// </summary>
    public string UrlToSetToWebView
    {
        get => _urlToSetToWebView;
        private set => SetProperty(ref _urlToSetToWebView, value);
    }

    /// <summary>
    /// Written by the view with each page the web view reaches.
    /// </summary>
    public string CurrentWebViewUrl
    {
        get => _currentWebViewUrl;
        set
        {
            if (SetProperty(ref _currentWebViewUrl, value))
            {
                TryLoginWithTokenFrom(value);
            }
        }
    }

    public IMobileCommand ShowErrorScreenCommand { get; }

    /// <summary>
    /// Asks the view to load the login page again.
    /// </summary>
    public IViewInteraction RefreshUrlInteraction { get; }

    private void OnUrlChanged()
    {
        UrlToSetToWebView = _urlProvider.Url;
    }

    private void TryLoginWithTokenFrom(string url)
    {
        if (string.IsNullOrEmpty(url) || IsBusy)
        {
            return;
        }

        var (hasToken, token) = _tokenExtractor.TryGetToken(url);
        if (!hasToken)
        {
            return;
        }

        _ = ExecuteRequestAsync(() => _connectionManager.LoginWithOAuthTokenAsync(token, PublicCancellationToken.None));
    }

    private async Task ShowErrorScreen()
    {
        // Only Disconnected counts as offline; any other state means the broker's site failed.
        var retry = _networkStateProvider.NetworkState == NetworkState.Disconnected
            ? await _webViewErrorScreenService.ShowInternetDisconnectedErrorScreen(Title)
            : await _webViewErrorScreenService.ShowBrokerSiteIsNotAvailableErrorScreen(Title);

        if (retry)
        {
            RefreshUrlInteraction.Request();
        }
        else
        {
            NavigationService.TryDisposeAndClose(this);
        }
    }

    public override void Dispose()
    {
        _urlProvider.UrlChanged -= OnUrlChanged;
        ShowErrorScreenCommand.Dispose();
        base.Dispose();
    }
}
