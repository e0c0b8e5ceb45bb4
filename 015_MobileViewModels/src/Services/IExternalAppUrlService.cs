/*
 * Opens a URL in an external app or in a browser.
 */
namespace Mobile.ViewModels.Services;

public interface IExternalAppUrlService
{
    void OpenInExternalAppOrBrowser(string url);
}
