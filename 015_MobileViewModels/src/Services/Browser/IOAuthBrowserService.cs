/*
 * Opens a browser for OAuth with a URL, a title and an optional finish URL.
 */
namespace Mobile.ViewModels.Services.Browser
{
    public interface IOAuthBrowserService
    {
        void OpenBrowser(string url, string title, string? finishUrl = null);
    }
}
