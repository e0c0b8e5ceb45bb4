/*
 * Opens an OAuth page by creating the OAuth browser view model through the factory and pushing it
 * on the navigation stack. The call returns at once, without waiting for the page to finish.
 */
using Core.Container;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Browser
{
    /// <summary>
    /// Opens an OAuth page in the app's own browser screen.
    /// </summary>
    [Export(typeof(IOAuthBrowserService))]
    public class OAuthBrowserService : IOAuthBrowserService
    {
        private readonly INavigationService _navigationService;
        private readonly IBrowserViewModelFactory _browserViewModelFactory;

        public OAuthBrowserService(INavigationService navigationService, IBrowserViewModelFactory browserViewModelFactory)
        {
            _navigationService = navigationService;
            _browserViewModelFactory = browserViewModelFactory;
        }

        public void OpenBrowser(string url, string title, string? finishUrl = null)
        {
            // The new view model is pushed directly and no reference to it is kept here.
            _navigationService.Push(_browserViewModelFactory.CreateForOAuth(url, title, finishUrl));
        }
    }
}
