using System.Threading.Tasks;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.ViewModels.Services.WebViews;

namespace Mobile.Droid.miriNex.Infrastructure.WebViewsInfrastructure;

/// <summary>
/// The app's web views kept alive between screens, one per web app kind. Without a kind, the algo
/// app's web view is meant.
/// </summary>
public interface IDroidWebViewsCacheService
{
    DroidWebViewWrapper GetOrInitialize(WebAppKind webAppKind = WebAppKind.Algo);

    Task PreloadWebView(WebAppKind webAppKind, bool forceReload = false);

    void RemoveWebViewFromCacheIfPresent(WebAppKind webAppKind);
}
