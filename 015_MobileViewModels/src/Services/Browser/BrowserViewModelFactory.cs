/*
 * Creates browser view models from the dependencies this singleton holds. Every page gets the
 * navigation service and the view interaction factory, and the OAuth page also gets the network
 * state provider and the web view error screen service. Each call returns a new view model, and
 * pushing it is left to the caller.
 */
using System;
using Core.Binding.Interaction;
using Mobile.Domain.Network;
using Mobile.ViewModels.Browser.Internal;
using Mobile.ViewModels.ErrorScreens;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Browser;

/// <summary>
/// Makes the in-app browser's screens: a plain page, or a sign-in page that offers its error screens.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBrowserViewModelFactory))]
public sealed class BrowserViewModelFactory : IBrowserViewModelFactory
{
    private readonly INavigationService _navigationService;
    private readonly INetworkStateProvider _networkStateProvider;
    private readonly Func<IViewInteraction> _viewInteractionFactory;
    private readonly IWebViewErrorScreenService _webViewErrorScreenService;

    public BrowserViewModelFactory(INavigationService navigationService, INetworkStateProvider networkStateProvider,
                                   Func<IViewInteraction> viewInteractionFactory, IWebViewErrorScreenService webViewErrorScreenService)
    {
        _navigationService = navigationService;
        _networkStateProvider = networkStateProvider;
        _viewInteractionFactory = viewInteractionFactory;
        _webViewErrorScreenService = webViewErrorScreenService;
    }

    /// <summary>
    /// finishUrl is optional and is passed on exactly as given, null included.
    /// </summary>
    public IBrowserViewModel Create(string url, string title, string? finishUrl = null) =>
        new BrowserViewModel(url, title, finishUrl, _navigationService, _viewInteractionFactory);

    /// <summary>
    /// Takes the same arguments as Create and adds the network and error-screen services.
    /// </summary>
    public IOAuthBrowserViewModel CreateForOAuth(string url, string title, string? finishUrl = null) =>
        new OAuthBrowserViewModel(url, title, finishUrl, _navigationService, _networkStateProvider, _viewInteractionFactory,
                                  _webViewErrorScreenService);
}
