/*
 * Chooses which web-view error screen to show and returns the user's answer as a task. Each call
 * builds a new screen view model from a factory keyed by title, pushes it over the current screen
 * and returns that view model's Result. The service keeps nothing between calls, so two calls give
 * two independent screens and two independent tasks.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.ViewModels.ErrorScreens.BrokerSiteIsNotAvailable;
using Mobile.ViewModels.ErrorScreens.InternetDisconnected;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.ErrorScreens;

/// <summary>
/// Pushes the error screen over the current one and waits for the user's answer.
/// </summary>
[Export(typeof(IWebViewErrorScreenService))]
public sealed class WebViewErrorScreenService : IWebViewErrorScreenService
{
    private readonly INavigationService _navigationService;
    private readonly Func<string, InternetDisconnectedErrorScreenViewModel> _internetDisconnectedFactory;
    private readonly Func<string, BrokerSiteIsNotAvailableErrorScreenViewModel> _brokerSiteIsNotAvailableFactory;

    public WebViewErrorScreenService(INavigationService navigationService,
        Func<string, InternetDisconnectedErrorScreenViewModel> internetDisconnectedFactory,
        Func<string, BrokerSiteIsNotAvailableErrorScreenViewModel> brokerSiteIsNotAvailableFactory)
    {
        _navigationService = navigationService;
        _internetDisconnectedFactory = internetDisconnectedFactory;
        _brokerSiteIsNotAvailableFactory = brokerSiteIsNotAvailableFactory;
    }

    /// <summary>
    /// Builds an internet-disconnected screen with the given title and shows it.
    /// </summary>
    public Task<bool> ShowInternetDisconnectedErrorScreen(string title) => Show(_internetDisconnectedFactory(title));

    /// <summary>
    /// Builds a broker-site-unavailable screen with the given title and shows it.
    /// </summary>
    public Task<bool> ShowBrokerSiteIsNotAvailableErrorScreen(string title) => Show(_brokerSiteIsNotAvailableFactory(title));

    private Task<bool> Show(WebViewErrorScreenViewModelBase viewModel)
    {
        _navigationService.Push(viewModel);
        // The screen is pushed first and its Result is returned unawaited, so the caller's await
        // ends when that screen delivers its answer.
        return viewModel.Result;
    }
}
