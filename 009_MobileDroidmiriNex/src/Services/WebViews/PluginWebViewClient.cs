using Mobile.Droid.miriNex.Views.WebView;
using Mobile.Infrastructure;
using Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

namespace Mobile.Droid.miriNex.Services.WebViews;

/// <summary>
/// Web view client of a plugin page: once a page has loaded, it installs the page-side listener of
/// the plugin's bridge and lets the plugin message dispatcher start the bridge's session.
/// </summary>
public class PluginWebViewClient : CommonWebViewClient
{
    public PluginWebViewClient(EventBasedPluginJavaScriptBridge bridge)
    {
        Bridge = bridge;
    }

    /// <summary>
    /// The bridge of the web view this client serves; it can be given once the web view exists.
    /// </summary>
    public EventBasedPluginJavaScriptBridge Bridge { get; set; }

    public override void OnPageFinished(Android.Webkit.WebView view, string url)
    {
        base.OnPageFinished(view, url);

        if (Bridge == null)
            return;

        Bridge.InjectEventListenerScript();
        CommonInfrastructureServices.PluginMessageDispatcher.InitSync(Bridge.BridgeId);
    }
}
