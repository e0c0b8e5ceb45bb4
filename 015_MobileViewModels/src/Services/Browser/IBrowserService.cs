/*
 * Opens a URL in an in-app browser with a title and an optional finish URL, or in an external or
 * system-preferred browser.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Browser;

public interface IBrowserService
{
    void OpenBrowser(string url, string title, string? finishUrl = null);
    Task OpenExternalBrowser(string url);
    Task OpenSystemPreferredBrowser(string url);
}
