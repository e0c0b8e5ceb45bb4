using Android.Webkit;
using Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Plugins;

namespace Mobile.Droid.miriNex.Services.WebViews;

/// <summary>
/// The web view of a plugin: it carries the plugin's JavaScript bridge (registered with the plugin
/// message dispatcher for as long as the web view lives) under the name the page script calls.
/// </summary>
public class PluginDroidWebViewWrapper : DroidWebViewWrapper
{
    private const string BridgeName = "EventBasedPluginJavaScriptBridge";

    private readonly PluginWebViewClient _pluginWebViewClient;
    private readonly IPluginInfoProvider _pluginInfoProvider;
    private readonly IPluginErrorAnalyticSender _pluginErrorAnalyticSender;
    private EventBasedPluginJavaScriptBridge _bridge;

    public PluginDroidWebViewWrapper(WebChromeClient webChromeClient, PluginWebViewClient webViewClient,
        IPluginInfoProvider pluginInfoProvider, IPluginErrorAnalyticSender pluginErrorAnalyticSender)
        : base(webChromeClient, webViewClient)
    {
        _pluginWebViewClient = webViewClient;
        _pluginInfoProvider = pluginInfoProvider;
        _pluginErrorAnalyticSender = pluginErrorAnalyticSender;
    }

    protected override void OnInitialized(Android.Webkit.WebView webView)
    {
        base.OnInitialized(webView);

        _bridge = new EventBasedPluginJavaScriptBridge(webView, _pluginErrorAnalyticSender, _pluginInfoProvider.Id, _pluginInfoProvider.Title);
        webView.AddJavascriptInterface(_bridge, BridgeName);
        _pluginWebViewClient.Bridge = _bridge;
    }

    public override void Destroy()
    {
        _pluginWebViewClient.Bridge = null;
        _bridge?.Dispose();
        _bridge = null;

        base.Destroy();
    }
}
