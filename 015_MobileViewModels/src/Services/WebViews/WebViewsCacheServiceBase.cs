/*
 * Base for web view caches. It keeps one web view per app kind, creates it through the factory on
 * the first request and returns that same instance afterwards. Subclasses supply the base URI and
 * implement removal and preloading. BuildWebViewUrl joins the base URI with the kind's fragment
 * and lets the chart settings URL service add parameters on the main thread.
 */
using System.Runtime.CompilerServices;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.CId.Configurations;
using Mobile.ViewModels.Chart.Settings;

namespace Mobile.ViewModels.Services.WebViews;

public abstract class WebViewsCacheServiceBase<TWebView>(
	IWebViewFactory<TWebView> webViewFactory,
	Lazy<IChartSettingsUrlService> chartSettingsUrlServiceLazy) where TWebView : class
{
	protected readonly Dictionary<WebAppKind, TWebView> WebViewWrappers = [];

	protected abstract string BaseUri { get; }

	public virtual TWebView GetOrInitialize(WebAppKind webAppKind)
	{
		if (WebViewWrappers.TryGetValue(webAppKind, out var webView))
			return webView;

		var newWebView = webViewFactory.Create(webAppKind);
		WebViewWrappers[webAppKind] = newWebView;
		return newWebView;
	}

	public abstract void RemoveWebViewFromCacheIfPresent(WebAppKind webAppKind);

	public abstract Task PreloadWebView(WebAppKind webAppKind, bool forceReload = false);

	protected async Task<string> BuildWebViewUrl(WebAppKind webAppKind)
	{
		// A kind without a route returns an empty string instead of throwing, so callers need to
		// check for it.
		if (!WebViewUrls.Map.TryGetValue(webAppKind, out var fragmentUrl))
			return string.Empty;

		var finalUrl = BaseUri + fragmentUrl;

		// Add parameters to fragment only with main thread to avoid double initialization
		return await InfrastructureServices.MainThreadDispatcher.ExecuteAsync(
			() => GetFormattedUrl(chartSettingsUrlServiceLazy.Value.AddUrlParameters(finalUrl)),
			"Add WebView Url Parameters", DispatcherPriority.Background);

		static string GetFormattedUrl(GetUrlActionResult? urlActionResult)
		{
			// A failed result throws with the service's error text, and a null result falls to the
			// last arm.
			return urlActionResult switch
			{
				{ Succeed: true } => urlActionResult.Url,
				{ Succeed: false } => throw new InvalidOperationException($"Failed to format chart settings url: {urlActionResult.Error}"),
				_ => throw new SwitchExpressionException(urlActionResult)
			};
		}
	}
}
