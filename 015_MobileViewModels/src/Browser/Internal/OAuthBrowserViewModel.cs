/*
 * Browser view model for OAuth pages that adds an error-screen flow to the URL-watching base
 * browser. ShowErrorScreenCommand chooses an error screen from the current network state and
 * awaits the user's answer. A true answer asks the view to reload through RefreshUrlInteraction. A
 * false answer closes the browser through the navigation service. The navigation service and title
 * stored here are the same values handed to the base constructor.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Network;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.ErrorScreens;
using Mobile.ViewModels.Services.Navigation;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using JetBrains.Annotations;

namespace Mobile.ViewModels.Browser.Internal
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    [Export(typeof(IOAuthBrowserViewModel))]
    public class OAuthBrowserViewModel : BrowserViewModel, IOAuthBrowserViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly INetworkStateProvider _networkStateProvider;
        private readonly string _title;
        private readonly IWebViewErrorScreenService _webViewErrorScreenService;

        public OAuthBrowserViewModel(string? initialUrl,
            string title,
            string? finishUrl,
            INavigationService navigationService,
            INetworkStateProvider networkStateProvider,
            Func<IViewInteraction> viewInteractionFactory,
            IWebViewErrorScreenService webViewErrorScreenService)
            : base(initialUrl, title, finishUrl, navigationService, viewInteractionFactory)
        {
            _navigationService = navigationService;
            _networkStateProvider = networkStateProvider;
            _webViewErrorScreenService = webViewErrorScreenService;
            RefreshUrlInteraction = viewInteractionFactory();
            _title = title;
            // The command wraps the private async ShowErrorScreen, so the error flow starts only
            // when the view executes the command.
            ShowErrorScreenCommand = new AsyncMobileRelayCommand(ShowErrorScreen);
        }

        public IMobileCommand ShowErrorScreenCommand { get; }

        public IViewInteraction RefreshUrlInteraction { get; }

        private async Task ShowErrorScreen()
        {
            // Only NetworkState.Disconnected leads to the no-internet screen. Every other network
            // state shows the site-unavailable screen. Both calls yield a boolean answer that is
            // awaited before acting.
            var result = _networkStateProvider.NetworkState == NetworkState.Disconnected
            ? await _webViewErrorScreenService.ShowInternetDisconnectedErrorScreen(_title)
            : await _webViewErrorScreenService.ShowBrokerSiteIsNotAvailableErrorScreen(_title);

            // True means the user chose to retry, so the view is asked to reload the URL. False
            // closes this browser.
            if (result)
            {
                RefreshUrlInteraction.Request();
            }
            else
            {
                _navigationService.TryDisposeAndClose(this);
            }
        }

        public override void Dispose()
        {
            // The command is created in the constructor, so it is disposed here before base
            // disposal releases the URL and back-navigation fields.
            ShowErrorScreenCommand?.Dispose();
            base.Dispose();
        }
    }
}
