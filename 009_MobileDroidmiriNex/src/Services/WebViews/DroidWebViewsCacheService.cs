/*
 * The Android web view cache. PreloadWebView builds the URL through the base class, then fetches
 * or creates the cached wrapper for that app kind and loads the URL on the UI thread. Removal
 * takes the wrapper out of the cache and destroys it.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.miriNex.Infrastructure.WebViewsInfrastructure;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Services.WebViews;

namespace Mobile.Droid.miriNex.Services.WebViews;

/// <summary>
/// The Android web view cache: the web apps bundled with the app are loaded from its assets, and
/// every web view is touched on the UI thread.
/// </summary>
public sealed class DroidWebViewsCacheService : WebViewsCacheServiceBase<DroidWebViewWrapper>, IDroidWebViewsCacheService
{
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public DroidWebViewsCacheService(IWebViewFactory<DroidWebViewWrapper> webViewFactory, Lazy<IChartSettingsUrlService> chartSettingsUrlServiceLazy,
        IUIThreadDispatcher uiThreadDispatcher)
        : base(webViewFactory, chartSettingsUrlServiceLazy)
    {
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    protected override string BaseUri => "file:///android_asset/webapp/index.html";

    public override async Task PreloadWebView(WebAppKind webAppKind, bool forceReload = false)
    {
        var url = await BuildWebViewUrl(webAppKind);
        // With no URL nothing is loaded, and no web view is created either.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        // GetOrInitialize runs inside the UI action, so wrappers are created from this method only
        // on the UI thread.
        await _uiThreadDispatcher.TryExecuteSyncOrSchedule(() => GetOrInitialize(webAppKind).LoadUrl(url, forceReload), nameof(PreloadWebView));
    }

    public override void RemoveWebViewFromCacheIfPresent(WebAppKind webAppKind)
    {
        // Destroy runs only for a wrapper that was actually cached; a missing kind does nothing.
        if (WebViewWrappers.Remove(webAppKind, out var webViewWrapper))
        {
            webViewWrapper.Destroy();
        }
    }
}
