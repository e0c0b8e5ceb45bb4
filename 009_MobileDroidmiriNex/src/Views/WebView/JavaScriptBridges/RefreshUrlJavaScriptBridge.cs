/*
 * Passes a parameterless call from a WebView page on to the subscribers of ShouldRefreshUrl.
 */
using System;
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Java.Interop;
using JObject = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class RefreshUrlJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(RefreshUrlJavaScriptBridge));
    
    public event Action? ShouldRefreshUrl;

    [JavascriptInterface]
    [Export("postMessage")]
    public void HandleWebViewCall()
    {
        _logger.Info("Got post message");
        // Subscribers run on the calling JavaScript interface thread, so they must switch threads
        // themselves before they touch views.
        ShouldRefreshUrl?.Invoke();
    }
}
