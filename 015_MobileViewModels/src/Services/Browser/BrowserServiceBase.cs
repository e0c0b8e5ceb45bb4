using System.Threading.Tasks;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Browser;

/// <summary>
/// Opens a page in the app's own browser screen; the platform opens the external and the system's preferred browser.
/// </summary>
public abstract class BrowserServiceBase : IBrowserService
{
    private readonly INavigationService _navigationService;
    private readonly IBrowserViewModelFactory _browserViewModelFactory;

    protected BrowserServiceBase(INavigationService navigationService, IBrowserViewModelFactory browserViewModelFactory)
    {
        _navigationService = navigationService;
        _browserViewModelFactory = browserViewModelFactory;
    }

    public void OpenBrowser(string url, string title, string? finishUrl = null)
    {
        _navigationService.Push(_browserViewModelFactory.Create(url, title, finishUrl));
    }

    public abstract Task OpenExternalBrowser(string url);

    public abstract Task OpenSystemPreferredBrowser(string url);
}
