/*
 * Creates browser view models, including a separate OAuth variant; both take a URL, a title and an
 * optional finish URL.
 */
using Mobile.ViewModels.Browser.Internal;

namespace Mobile.ViewModels.Services.Browser;

public interface IBrowserViewModelFactory
{
    public IBrowserViewModel Create(string url, string title, string? finishUrl = null);

    IOAuthBrowserViewModel CreateForOAuth(string url, string title, string? finishUrl = null);
}
